/*
 * Adds, lists, rewrites and deletes rental-period rows through Db, one SQL statement per call. The
 * parameters bind to DeviceDetails properties by name, and Data carries the rows or the
 * changed-row count.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Collections.Generic;

namespace Device_Admin.Bll
{
    /// <summary>
    /// Rental periods of devices and their amounts.
    /// </summary>
    public class DeviceDetailsBll
    {
        public Result<int, int> addDeviceDetails(DeviceDetails details)
        {
            return Db.Execute("INSERT INTO devicedetails (deviceid, period, amount) VALUES (@DeviceID, @Period, @Amount)", details);
        }

        public Result<List<DeviceDetails>, int> getDeviceDetails()
        {
            return Db.Query<DeviceDetails>("SELECT * FROM devicedetails");
        }

        public Result<int, int> updateDeviceDetails(DeviceDetails details)
        {
            // @id binds to the lowercase id property, and all three other columns are replaced
            // even when their properties are null.
            return Db.Execute("UPDATE devicedetails SET deviceid = @DeviceID, period = @Period, amount = @Amount WHERE id = @id", details);
        }

        public Result<int, int> deleteDeviceDetails(int[] ids)
        {
            // When the array is empty, nothing is deleted and Data is 0.
            return Db.Execute("DELETE FROM devicedetails WHERE id = ANY(@ids)", new { ids });
        }
    }
}
