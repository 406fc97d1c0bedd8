/*
 * Serves the device screens: devices, places, stock in/out records and price-per-period settings.
 * Write actions take a JSON string, deserialize it with Newtonsoft into an EF entity or a view
 * model copied onto one, and return the ServiceFactory service's Result as JSON. List actions load
 * every row and may add the linked device's name, mode and price through DeviceDeal.getOneDevice.
 * They then sort by ID and cut one page in memory from the sortorder, page and pagesize request
 * values. Json is called without JsonRequestBehavior.AllowGet, so a GET to these actions throws
 * and ends in BaseController's error redirect.
 */
using Device_Admin.Bll;
using Device_Admin.Common;
using Device_Admin.EFModel;
using Device_Admini_System.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Device_Admini_System.Controllers
{
    /// <summary>
    /// 设备
    /// </summary>
    public class DeviceController : BaseController
    {
        // GET: Device
        public ActionResult Index()
        {
            // Sends the bare controller route to the Home welcome page, so there is no device
            // landing view.
            return RedirectToAction("Welcome", "Home");
        }
        /// <summary>
        /// 设备列表
        /// </summary>
        /// <returns></returns>
        public ActionResult DeviceList()
        {
            return View("~/Views/Device/DeviceList.cshtml");
        }

        /// <summary>
        /// 添加设备
        /// </summary>
        /// <param name="jsonDevice"></param>
        /// <returns></returns>
        public ActionResult AddDevice(string jsonDevice)
        {
            // A null or malformed jsonDevice makes the deserializer throw, which BaseController
            // turns into a redirect to Account/Error; the client then gets that redirect instead
            // of a JSON result.
            Device_Admin.EFModel.Device postDevice = (Device_Admin.EFModel.Device)JsonConvert.DeserializeObject(jsonDevice, typeof(Device_Admin.EFModel.Device));
            // The service Result is serialized as-is, so the client reads the outcome from
            // whatever that type exposes.
            Result<int,int> result = ServiceFactory.DeviceDeal.AddDevice(postDevice);
            return Json(result);
        }

        /// <summary>
        /// 查询设备--不查询地区
        /// </summary>
        /// <returns></returns>
        public ActionResult GetDeviceAll()
        {
            Result<List<Device_Admin.EFModel.Device>, int> result = ServiceFactory.DeviceDeal.getDevice();
            // Only Data is sent, so this action returns a bare JSON array rather than the Result
            // wrapper that the write actions return.
            return Json(result.Data);
        }

        /// <summary>
        /// 查询设备ByKey
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ActionResult GetDevice(string key)
        {
            Result<List<Device_Admin.EFModel.Device>, int> result;
            // A null, empty or whitespace-only key falls back to the unfiltered overload; any
            // other text goes to the keyed overload unchanged and untrimmed.
            if (key == null || key.Trim() == "")
            {
                result = ServiceFactory.DeviceDeal.getDevice();
            }
            else
            {
                result = ServiceFactory.DeviceDeal.getDevice(key);
            }
            //将服务端获取的参数保存到临时变量，用于之后操作
            string sortname = Request.Params["sortname"];
            string sortorder = Request.Params["sortorder"];
            // A missing page or pagesize parameter converts to 0 and yields an empty page below;
            // non-numeric text throws FormatException and ends in the error redirect.
            int page = System.Convert.ToInt32(Request.Params["page"]);
            //每页大小
            int pagesize = System.Convert.ToInt32(Request.Params["pagesize"]);
            //总数据量
            int OrderCount = result.Data.Count;
            //获取排序列表
            IList<Device_Admin.EFModel.Device> devicesByOrderList;
            // Only the exact lowercase string "desc" sorts descending; any other value, or none,
            // sorts ascending, and the order is always by ID.
            if (sortorder == "desc")
                devicesByOrderList = result.Data.OrderByDescending(c => c.ID).ToList();
            else
                //如果服务器端不判断排序方式的话，会导致默认只能按倒序排列
                devicesByOrderList = result.Data.OrderBy(c => c.ID).ToList();
            List<Device_Admin.EFModel.Device> devicePage = new List<Device_Admin.EFModel.Device>();
            for (int i = 0; i < OrderCount; i++)
            {
                // Keeps rows whose zero-based index lies in [(page-1)*pagesize, page*pagesize).
                // Example: page 3 with pagesize 10 selects indices 20–29; with 25 rows that gives
                // 5 rows, and page 4 gives none. Page 0 or pagesize 0 selects nothing.
                if (i >= (page - 1) * pagesize && i < page * pagesize)
                {
                    devicePage.Add(devicesByOrderList[i]);
                }
            }
            // Pairs the page with OrderCount, the count before slicing, so the grid can show the
            // total and work out the number of pages.
            DataResult<List<Device_Admin.EFModel.Device>, int> jsonDevice = new DataResult<List<Device_Admin.EFModel.Device>, int>(devicePage, OrderCount);

            return Json(jsonDevice);
        }

        /// <summary>
        /// 修改设备
        /// </summary>
        /// <param name="jsonDevice"></param>
        /// <returns></returns>
        public ActionResult UpdateDevice(string jsonDevice)
        {
            // The whole posted object goes to updateDevice, and any field the JSON leaves out
            // arrives at its default value.
            Device_Admin.EFModel.Device postDevice = (Device_Admin.EFModel.Device)JsonConvert.DeserializeObject(jsonDevice, typeof(Device_Admin.EFModel.Device));
            Result<int, int> result = ServiceFactory.DeviceDeal.updateDevice(postDevice);
            return Json(result);
        }
        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="jsonDevice"></param>
        /// <returns></returns>
        public ActionResult DeleteDevice(string jsonDevice)
        {
            List<int> arrID = new List<int>();
            // The client posts full device objects, but only each ID is used; an empty JSON array
            // passes an empty ID array to deleteDevice, and a null string throws.
            List<Device_Admin.EFModel.Device> postDevice = (List<Device_Admin.EFModel.Device>)JsonConvert.DeserializeObject(jsonDevice, (typeof(List<Device_Admin.EFModel.Device>)));
            foreach (Device_Admin.EFModel.Device item in postDevice)
            {
                arrID.Add(item.ID);
            }
            Result<int, int> result = ServiceFactory.DeviceDeal.deleteDevice(arrID.ToArray());
            return Json(result);
        }


        //地区管理开始
        /// <summary>
        /// 添加地区
        /// </summary>
        /// <returns></returns>
        public ActionResult AddDevicePlace(string param)
        {
            // Place JSON arrives in a parameter named param, unlike the device actions, so client
            // code must post it under that name.
            Device_Admin.EFModel.DevicePlace postDevicePlace = (Device_Admin.EFModel.DevicePlace)JsonConvert.DeserializeObject(param, typeof(Device_Admin.EFModel.DevicePlace));
            Result<int,int> result = ServiceFactory.DeviceDeal.AddDevicePlace(postDevicePlace);
            return Json(result);
        }

        /// <summary>
        /// 查询地区
        /// </summary>
        /// <returns></returns>
        public ActionResult GetDevicePlace()
        {
            // Loads all places with no key filter, then applies the same desc/asc-by-ID sort and
            // page window as GetDevice.
            Result<List<Device_Admin.EFModel.DevicePlace>,int> result = ServiceFactory.DeviceDeal.getDevicePlace();
            //将服务端获取的参数保存到临时变量，用于之后操作
            string sortname = Request.Params["sortname"];
            string sortorder = Request.Params["sortorder"];
            int page = System.Convert.ToInt32(Request.Params["page"]);
            //每页大小
            int pagesize = System.Convert.ToInt32(Request.Params["pagesize"]);
            //总数据量
            int OrderCount = result.Data.Count;
            //获取排序列表
            IList<Device_Admin.EFModel.DevicePlace> placesByOrderList;
            if (sortorder == "desc")
                placesByOrderList = result.Data.OrderByDescending(c => c.ID).ToList();
            else
                //如果服务器端不判断排序方式的话，会导致默认只能按倒序排列
                placesByOrderList = result.Data.OrderBy(c => c.ID).ToList();
            List<Device_Admin.EFModel.DevicePlace> placePage = new List<Device_Admin.EFModel.DevicePlace>();
            for (int i = 0; i < OrderCount; i++)
            {
                // The window rule is the same: for page 2 with pagesize 5, this keeps indices 5
                // through 9.
                if (i >= (page - 1) * pagesize && i < page * pagesize)
                {
                    placePage.Add(placesByOrderList[i]);
                }
            }
            DataResult<List<Device_Admin.EFModel.DevicePlace>, int> jsonPlace = new DataResult<List<Device_Admin.EFModel.DevicePlace>, int>(placePage, OrderCount);

            return Json(jsonPlace);
        }

        /// <summary>
        /// 带有默认0已选是的地区0
        /// </summary>
        /// <returns></returns>
        public ActionResult GetDevicePlaceWithNormal()
        {
            // Returns the whole Result, unsorted and unpaged, for callers that need every place at
            // once rather than a grid page.
            Result<List<Device_Admin.EFModel.DevicePlace>, int> result = ServiceFactory.DeviceDeal.getDevicePlace();
            return Json(result);
        }
        //地区管理结束

        /* 设备的出入库处理开始 */
        public ActionResult DeviceInOut()
        {
            return View("~/Views/Device/DeviceInOut.cshtml");
        }
        public ActionResult AddDeviceInOut(string param)
        {
            // DeviceInOutExt serves only as the posted shape: just Behavior, DeviceID, DTime and
            // Num reach the EF entity, so any posted ID, Price, Mode or name values are not
            // copied.
            DeviceInOutExt postDeviceInout = (DeviceInOutExt)JsonConvert.DeserializeObject(param, typeof(DeviceInOutExt));
            Device_Admin.EFModel.DeviceInOut deviceinout = new Device_Admin.EFModel.DeviceInOut();
            deviceinout.Behavior = postDeviceInout.Behavior;
            deviceinout.DeviceID = postDeviceInout.DeviceID;
            // Keeps the text before the last 'T', so an ISO-style date-time string is stored as
            // its date part only. A DTime with no 'T' gives LastIndexOf -1, so Substring throws
            // ArgumentOutOfRangeException and the request ends in the error redirect; a null DTime
            // also throws.
            deviceinout.DTime = postDeviceInout.DTime.Substring(0, postDeviceInout.DTime.LastIndexOf("T"));
            deviceinout.Num = postDeviceInout.Num;
            Result<int,int> result = ServiceFactory.DeviceInOutDeal.addDeviceInOutInfo(deviceinout);
            return Json(result);

        }
        public ActionResult GetDeviceOut(string id)
        {
            List<DeviceInOutExt> deviceInoutlist = new List<DeviceInOutExt>();
            Result<List<Device_Admin.EFModel.DeviceInOut>,int> result;
            // Null, blank or the literal text "undefined" all mean no filter and load every record
            // from getDeviceOut; anything else is passed to the filtered overload as it is.
            if (id == null || id.Trim() == "" || id == "undefined")
            {
                result = ServiceFactory.DeviceInOutDeal.getDeviceOut();
            }
            else
            {
                result = ServiceFactory.DeviceInOutDeal.getDeviceOut(id);
            }
            
            foreach (var item in result.Data)
            {
                DeviceInOutExt entry = new DeviceInOutExt();
                entry.Behavior = item.Behavior;
                entry.DeviceID = item.DeviceID;
                entry.DTime = item.DTime;
                entry.ID = item.id;
                entry.Num = item.Num;
                // Price comes from the linked device record; if DeviceID or the device's Price is
                // null, .Value throws and the whole listing fails to the error redirect.
                entry.Price =(double) ServiceFactory.DeviceDeal.getOneDevice(item.DeviceID.Value).Data.Price.Value;
                // SumMoney is quantity times unit price rounded to two decimals. For example, Num
                // 3 and Price 1.237 give 3.711, returned as 3.71. Num must be non-null, or .Value
                // throws.
                entry.SumMoney = Math.Round(entry.Num.Value*entry.Price,2);
                // Mode and DeviceName each fetch the same device again through getOneDevice, so
                // each row costs three lookups here.
                entry.Mode = ServiceFactory.DeviceDeal.getOneDevice(item.DeviceID.Value).Data.Mode;
                entry.DeviceName= ServiceFactory.DeviceDeal.getOneDevice(item.DeviceID.Value).Data.Name;
                
                deviceInoutlist.Add(entry);
            }
            //将服务端获取的参数保存到临时变量，用于之后操作
            string sortname = Request.Params["sortname"];
            string sortorder = Request.Params["sortorder"];
            int page = System.Convert.ToInt32(Request.Params["page"]);
            //每页大小
            int pagesize = System.Convert.ToInt32(Request.Params["pagesize"]);
            //总数据量
            int OrderCount = deviceInoutlist.Count;
            //获取排序列表
            IList<DeviceInOutExt> DeviceInoutsByOrderList;
            // Sorting and paging run on the enriched list, after every row's lookups, using the
            // record's id copied into ID.
            if (sortorder == "desc")
                DeviceInoutsByOrderList = deviceInoutlist.OrderByDescending(c => c.ID).ToList();
            else
                //如果服务器端不判断排序方式的话，会导致默认只能按倒序排列
                DeviceInoutsByOrderList = deviceInoutlist.OrderBy(c => c.ID).ToList();
            List<DeviceInOutExt> deviceInoutPage = new List<DeviceInOutExt>();
            for (int i = 0; i < OrderCount; i++)
            {
                // Same window rule as GetDevice: indices from (page-1)*pagesize up to, but not
                // including, page*pagesize.
                if (i >= (page - 1) * pagesize && i < page * pagesize)
                {
                    deviceInoutPage.Add(DeviceInoutsByOrderList[i]);
                }
            }
            DataResult<List<DeviceInOutExt>, int> jsonDeviceInOut = new DataResult<List<DeviceInOutExt>, int>(deviceInoutPage, OrderCount);
            return Json(jsonDeviceInOut);

        }

        /// <summary>
        /// 查询设备出入库ById
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult GetDeviceInOut(string id)
        {
            // Builds the same rows as GetDeviceOut but from getDeviceInOut, and never fills Price
            // or SumMoney, so those stay at their defaults in the JSON.
            List<DeviceInOutExt> deviceInoutlist = new List<DeviceInOutExt>();
            Result<List<Device_Admin.EFModel.DeviceInOut>, int> result;
            if (id == null || id.Trim() == "" || id == "undefined")
            {
                result = ServiceFactory.DeviceInOutDeal.getDeviceInOut();
            }
            else
            {
                result = ServiceFactory.DeviceInOutDeal.getDeviceInOut(id);
            }

            foreach (var item in result.Data)
            {
                DeviceInOutExt entry = new DeviceInOutExt();
                entry.Behavior = item.Behavior;
                entry.DeviceID = item.DeviceID;
                entry.DTime = item.DTime;
                entry.ID = item.id;
                entry.Num = item.Num;
                // Each row makes two getOneDevice lookups; a null DeviceID throws before either
                // one.
                entry.Mode = ServiceFactory.DeviceDeal.getOneDevice(item.DeviceID.Value).Data.Mode;
                entry.DeviceName = ServiceFactory.DeviceDeal.getOneDevice(item.DeviceID.Value).Data.Name;

                deviceInoutlist.Add(entry);
            }
            //将服务端获取的参数保存到临时变量，用于之后操作
            string sortname = Request.Params["sortname"];
            string sortorder = Request.Params["sortorder"];
            int page = System.Convert.ToInt32(Request.Params["page"]);
            //每页大小
            int pagesize = System.Convert.ToInt32(Request.Params["pagesize"]);
            //总数据量
            int OrderCount = deviceInoutlist.Count;
            //获取排序列表
            IList<DeviceInOutExt> DeviceInoutsByOrderList;
            if (sortorder == "desc")
                DeviceInoutsByOrderList = deviceInoutlist.OrderByDescending(c => c.ID).ToList();
            else
                //如果服务器端不判断排序方式的话，会导致默认只能按倒序排列
                DeviceInoutsByOrderList = deviceInoutlist.OrderBy(c => c.ID).ToList();
            List<DeviceInOutExt> deviceInoutPage = new List<DeviceInOutExt>();
            for (int i = 0; i < OrderCount; i++)
            {
                if (i >= (page - 1) * pagesize && i < page * pagesize)
                {
                    deviceInoutPage.Add(DeviceInoutsByOrderList[i]);
                }
            }
            DataResult<List<DeviceInOutExt>, int> jsonDeviceInOut = new DataResult<List<DeviceInOutExt>, int>(deviceInoutPage, OrderCount);
            return Json(jsonDeviceInOut);

        }
        /// <summary>
        /// 删除设备出入库记录
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ActionResult DeleteDeviceInOut(string param)
        {
            List<int> arrID = new List<int>();
            // Only each posted record's ID is kept, and the resulting array goes to
            // deleteDeviceInOut in posted order, duplicates included.
            List<DeviceInOutExt> postDeviceInOut = (List<DeviceInOutExt>)JsonConvert.DeserializeObject(param, (typeof(List<DeviceInOutExt>)));
            foreach (DeviceInOutExt item in postDeviceInOut)
            {
                arrID.Add(item.ID);
            }
            Result<int, int> result = ServiceFactory.DeviceInOutDeal.deleteDeviceInOut(arrID.ToArray());
            return Json(result);
        }

        /* 设备的出入库处理结束 */


        /* 设备的价格和租赁时长匹配设定开始 */
        public ActionResult DevicePeriodAmount()
        {
            return View("~/Views/Device/DevicePeriodAmount.cshtml");
        }
        public ActionResult AddDevicePeriodAmount(string param)
        {
            // Add binds the JSON straight to the EF DeviceDetails entity, while Update and Delete
            // below bind to the DevicePeriodAmount view model and copy fields across.
            DeviceDetails postDeviceperiodamount = (DeviceDetails)JsonConvert.DeserializeObject(param, typeof(DeviceDetails));
           
            Result<int, int> result = ServiceFactory.DeviceDetailsDeal.addDeviceDetails(postDeviceperiodamount);
            return Json(result);

        }
        public ActionResult GetDevicePeriodAmount()
        {
            List<Device_Admini_System.Model.DevicePeriodAmount> periodAmounts = new List<Device_Admini_System.Model.DevicePeriodAmount>();
            // Every DeviceDetails row is loaded and mapped to the view model before sorting and
            // paging.
            Result<List<DeviceDetails>, int> result = ServiceFactory.DeviceDetailsDeal.getDeviceDetails();
            
            foreach (var item in result.Data)
            {
                Device_Admini_System.Model.DevicePeriodAmount entry = new Device_Admini_System.Model.DevicePeriodAmount();
                entry.ID = item.id;

                // Amount, Period and DeviceID are read with .Value, so any stored row with one of
                // them null makes the whole list request throw and redirect to the error page.
                entry.Amount = item.Amount.Value;
                entry.Period = item.Period.Value;
                entry.DeviceId = item.DeviceID.Value;
                // Mode and name come from two separate getOneDevice calls for the row's device.
                entry.Mode = ServiceFactory.DeviceDeal.getOneDevice(item.DeviceID.Value).Data.Mode;
                entry.DeviceName = ServiceFactory.DeviceDeal.getOneDevice(item.DeviceID.Value).Data.Name;
               
                periodAmounts.Add(entry);
            }
            //将服务端获取的参数保存到临时变量，用于之后操作
            string sortname = Request.Params["sortname"];
            string sortorder = Request.Params["sortorder"];
            int page = System.Convert.ToInt32(Request.Params["page"]);
            //每页大小
            int pagesize = System.Convert.ToInt32(Request.Params["pagesize"]);
            //总数据量
            int OrderCount = periodAmounts.Count;
            //获取排序列表
            IList<Device_Admini_System.Model.DevicePeriodAmount> PeriodAmountsByOrderList;
            // Ordering uses the details record id (copied into ID), not the device ID.
            if (sortorder == "desc")
                PeriodAmountsByOrderList = periodAmounts.OrderByDescending(c => c.ID).ToList();
            else
                //如果服务器端不判断排序方式的话，会导致默认只能按倒序排列
                PeriodAmountsByOrderList = periodAmounts.OrderBy(c => c.ID).ToList();
            List<Device_Admini_System.Model.DevicePeriodAmount> periodAmountPage = new List<Device_Admini_System.Model.DevicePeriodAmount>();
            for (int i = 0; i < OrderCount; i++)
            {
                // For example, page 1 with pagesize 20 keeps indices 0–19, the first twenty
                // records in the chosen order.
                if (i >= (page - 1) * pagesize && i < page * pagesize)
                {
                    periodAmountPage.Add(PeriodAmountsByOrderList[i]);
                }
            }
            DataResult<List<Device_Admini_System.Model.DevicePeriodAmount>, int> jsonPeriodAmount = new DataResult<List<Device_Admini_System.Model.DevicePeriodAmount>, int>(periodAmountPage, OrderCount);
            return Json(jsonPeriodAmount);

        }
        public ActionResult UpdateDevicePeriodAmount(string param)
        {
            // The posted JSON is read as the view model, then copied field by field onto a new
            // DeviceDetails. The id taken from ID identifies the row for updateDeviceDetails, and
            // Mode and DeviceName are not copied.
            Device_Admini_System.Model.DevicePeriodAmount postDeviceperiodamount = (Device_Admini_System.Model.DevicePeriodAmount)JsonConvert.DeserializeObject(param, typeof(Device_Admini_System.Model.DevicePeriodAmount));
            DeviceDetails post = new DeviceDetails();
            post.Amount =postDeviceperiodamount.Amount;
            post.Period = postDeviceperiodamount.Period;
            post.DeviceID = postDeviceperiodamount.DeviceId;
            post.id = postDeviceperiodamount.ID;
            Result<int, int> result = ServiceFactory.DeviceDetailsDeal.updateDeviceDetails(post);
            return Json(result);

        }
        public ActionResult DeleteDevicePeriodAmount(string param)
        {
            List<int> arrID = new List<int>();
            // As with the other deletes, full objects are posted, but only their IDs reach
            // deleteDeviceDetails.
            List<Device_Admini_System.Model.DevicePeriodAmount> post = (List<Device_Admini_System.Model.DevicePeriodAmount>)JsonConvert.DeserializeObject(param, (typeof(List<Device_Admini_System.Model.DevicePeriodAmount>)));
            foreach (Device_Admini_System.Model.DevicePeriodAmount item in post)
            {
                arrID.Add(item.ID);
            }
            Result<int, int> result = ServiceFactory.DeviceDetailsDeal.deleteDeviceDetails(arrID.ToArray());
            return Json(result);

        }
        /* 设备的价格和租赁时长匹配设定结束 */


    }
}
