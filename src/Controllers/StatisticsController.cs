/*
 * Feeds the device statistics grids and warning pages with JSON and views. GetAllStorage builds
 * one StorageExt row per device from the storage maximum and minimum the service computes, while
 * OverLoad and LowLoad take ready device lists from the service. All three sort by ID, then cut
 * one page using the page and pagesize request parameters, and return that page together with the
 * full count. Storage returns one device's raw figures, and the remaining actions only pick a
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Device_Admin.Common;
using Device_Admin.EFModel;
using Device_Admini_System.Model;


namespace Device_Admini_System.Controllers
{
    public class StatisticsController : BaseController
    {
        /// <summary>
        /// This action returns Json without JsonRequestBehavior.AllowGet, so ASP.NET MVC refuses it
        /// on GET requests, unlike the other JSON actions here.
        /// </summary>
        public ActionResult GetAllStorage()
        {
            List<StorageExt> resStorage = new List<StorageExt>();
            List<Device_Admin.EFModel.Device> devices = Device_Admin.Bll.ServiceFactory.DeviceDeal.getDevice().Data;
            foreach (var device in devices)
            {
                double Max = 0;
                double Min = 0;
                // The service fills Max and Min through the ref arguments, one call per device,
                // before any paging happens.
                Device_Admin.Bll.ServiceFactory.DeviceStatisticsDeal.CalculateStorage(device.ID, ref Max, ref Min);
                // A Max of 9999999999999 or a Min of -1 is treated as no result and replaced by
                // placeholder text, which is why StorageExt holds both as strings.
                string maxStr = Max == 9999999999999d ? "无数据" : Max.ToString();
                string minStr = Min == -1d ? "无数据" : Min.ToString();
                StorageExt storage = new StorageExt
                {
                    Brand = device.Brand,
                    ID = device.ID,
                    MaxStorage = maxStr,
                    MinStorage = minStr,
                    Mode = device.Mode,
                    Name = device.Name,
                    Num = device.Num.Value
                };
                resStorage.Add(storage);
            }

            string sortname = Request.Params["sortname"];
            string sortorder = Request.Params["sortorder"];
            int page_index = Convert.ToInt32(Request.Params["page"]);
            int page_size = Convert.ToInt32(Request.Params["pagesize"]);
            int total = resStorage.Count;
            IList<StorageExt> orderList;

            // Any sortorder other than "desc", including a missing one, sorts ascending by ID.
            if (sortorder == "desc")
                orderList = resStorage.OrderByDescending(c => c.ID).ToList();
            else
                orderList = resStorage.OrderBy(c => c.ID).ToList();

            var newlist = new List<StorageExt>();

            // Pages are 1-based: page 2 with pagesize 10 keeps indices 10 to 19. A missing page or
            // pagesize converts to 0 and yields an empty page.
            for (int i = 0; i < total; i++)
            {
                if (i >= (page_index - 1) * page_size && i < page_index * page_size)
                {
                    newlist.Add(orderList[i]);
                }
            }
            // Total is the count before paging, so the grid can work out how many pages exist.
            var obj = new
            {
                Rows = newlist,
                Total = total
            };
            return Json(obj);
        }

        public ActionResult Storage(int deviceID) {
            double Max = 0;
            double Min = 0;
            // Unlike GetAllStorage, this passes the sentinel values through unchanged, so callers
            // must recognise 9999999999999 and -1 themselves.
            Device_Admin.Bll.ServiceFactory.DeviceStatisticsDeal.CalculateStorage(deviceID, ref Max, ref Min);
            var obj = new {
                Max = Max,
                Min = Min
            };
            return Json(obj,JsonRequestBehavior.AllowGet);
        }
        public ActionResult OverLoad() {
            // The service returns the already filtered device list; sorting and paging then work
            // exactly as in GetAllStorage, but GET is allowed.
            List<Device_Admin.EFModel.Device> Devices = Device_Admin.Bll.ServiceFactory.DeviceStatisticsDeal.getOverLoadDevice().Data;

            string sortname = Request.Params["sortname"];
            string sortorder = Request.Params["sortorder"];
            int page_index = Convert.ToInt32(Request.Params["page"]);
            int page_size = Convert.ToInt32(Request.Params["pagesize"]);
            //page 实际上要查询的页， pagesize 是每页几条
            int total = Devices.Count;
            IList<Device_Admin.EFModel.Device> orderList;

            if (sortorder == "desc")
                orderList = Devices.OrderByDescending(c => c.ID).ToList();
            else
                orderList = Devices.OrderBy(c => c.ID).ToList();

            var newlist = new List<Device_Admin.EFModel.Device>();

            for (int i = 0; i < total; i++)
            {
                if (i >= (page_index - 1) * page_size && i < page_index * page_size)
                {
                    newlist.Add(orderList[i]);
                }
            }
            var obj = new
            {
                Rows = newlist,
                Total = total
            };
            return Json(obj,JsonRequestBehavior.AllowGet);
        
        }


        public ActionResult LowLoad()
        {
            // Same flow as OverLoad, applied to the list the service returns for low load.
            List<Device_Admin.EFModel.Device> Devices =Device_Admin.Bll.ServiceFactory.DeviceStatisticsDeal.getLowDevice().Data;
            
            string sortname = Request.Params["sortname"];
            string sortorder = Request.Params["sortorder"];
            int page_index = Convert.ToInt32(Request.Params["page"]);
            int page_size = Convert.ToInt32(Request.Params["pagesize"]);
            //page 实际上要查询的页， pagesize 是每页几条
            int total = Devices.Count;
            IList<Device_Admin.EFModel.Device> orderList;

            if (sortorder == "desc")
                orderList = Devices.OrderByDescending(c => c.ID).ToList();
            else
                orderList = Devices.OrderBy(c => c.ID).ToList();

            var newlist = new List<Device_Admin.EFModel.Device>();

            for (int i = 0; i < total; i++)
            {
                if (i >= (page_index - 1) * page_size && i < page_index * page_size)
                {
                    newlist.Add(orderList[i]);
                }
            }
            var obj = new
            {
                Rows = newlist,
                Total = total
            };
            return Json(obj,JsonRequestBehavior.AllowGet);
        
        }

        /// <summary>
        /// Any type other than "high", null included, shows the low-warning detail view.
        /// </summary>
        public ActionResult GetStorageWarnning(string type) {
            if(type == "high")
            {
                return View("~/Views/Shared/HighWarnningDetails.cshtml");
            }
            else
            {
                return View("~/Views/Shared/LowWarnningDetails.cshtml");
            }
        }

        public ActionResult HighWarnning() {
            return View("~/Views/Shared/HighWarnning.cshtml");
        }

        public ActionResult LowWarnning() {
            return View("~/Views/Shared/LowWarnning.cshtml");
        }
    }
}
