/*
 * Stores and reads stock movement rows through Db. The read methods narrow the rows by device, by
 * the out behavior, or by both. Behavior is plain text, so the In and Out constants are the only
 * values the filters here and the stock replay in DeviceStatisticsBll recognise.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Collections.Generic;

namespace Device_Admin.Bll
{
    /// <summary>
    /// Stock in ("入库") and out ("出库") records.
    /// </summary>
    public class DeviceInOutBll
    {
        /// <summary>
        /// These must equal the stored behavior text exactly; a record with any other text is
        /// skipped by the filters and by the stock replay.
        /// </summary>
        internal const string In = "入库", Out = "出库";

        public Result<int, int> addDeviceInOutInfo(DeviceInOut record)
        {
            return Db.Execute("INSERT INTO deviceinout (deviceid, behavior, dtime, num) VALUES (@DeviceID, @Behavior, @DTime, @Num)", record);
        }

        public Result<List<DeviceInOut>, int> getDeviceInOut()
        {
            return Db.Query<DeviceInOut>("SELECT * FROM deviceinout");
        }

        /// <summary>
        /// The records of device id.
        /// </summary>
        public Result<List<DeviceInOut>, int> getDeviceInOut(string id)
        {
            // int.Parse throws FormatException on an empty or non-numeric id.
            return Db.Query<DeviceInOut>("SELECT * FROM deviceinout WHERE deviceid = @id", new { id = int.Parse(id) });
        }

        public Result<List<DeviceInOut>, int> getDeviceOut()
        {
            // The anonymous member Out becomes the parameter @Out, which carries the out constant.
            return Db.Query<DeviceInOut>("SELECT * FROM deviceinout WHERE behavior = @Out", new { Out });
        }

        public Result<List<DeviceInOut>, int> getDeviceOut(string id)
        {
            // As in the single-device read, a non-numeric id throws before the query runs.
            return Db.Query<DeviceInOut>("SELECT * FROM deviceinout WHERE behavior = @Out AND deviceid = @id", new { Out, id = int.Parse(id) });
        }

        public Result<int, int> deleteDeviceInOut(int[] ids)
        {
            return Db.Execute("DELETE FROM deviceinout WHERE id = ANY(@ids)", new { ids });
        }
    }
}
