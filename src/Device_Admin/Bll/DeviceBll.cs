/*
 * Maps device and place operations onto single SQL statements that Db runs, each on its own
 * connection. Dapper binds every @Name-style parameter to the same-named property of the passed
 * object, so device.Name fills @Name. Query methods return the rows in Data, while Execute methods
 * return the changed-row count.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Collections.Generic;
using System.Linq;

namespace Device_Admin.Bll
{
    /// <summary>
    /// Devices and their places.
    /// </summary>
    public class DeviceBll
    {
        public Result<int, int> AddDevice(Device device)
        {
            // The id column is left out, so the database assigns it, and Data is 1 when the row is
            // inserted.
            return Db.Execute("INSERT INTO device (name, mode, brand, num, price, placeid) VALUES (@Name, @Mode, @Brand, @Num, @Price, @PlaceID)", device);
        }

        public Result<List<Device>, int> getDevice()
        {
            return Db.Query<Device>("SELECT * FROM device");
        }

        /// <summary>
        /// The devices whose name, mode or brand contains key.
        /// </summary>
        public Result<List<Device>, int> getDevice(string key)
        {
            // strpos gives a 1-based position, or 0 when absent, so "> 0" means "contains". The
            // one @key is matched against all three columns.
            return Db.Query<Device>("SELECT * FROM device WHERE strpos(name, @key) > 0 OR strpos(mode, @key) > 0 OR strpos(brand, @key) > 0", new { key });
        }

        public Result<Device, int> getOneDevice(int id)
        {
            // FirstOrDefault leaves Data null when no row has that id.
            return new Result<Device, int> { Data = Db.Query<Device>("SELECT * FROM device WHERE id = @id", new { id }).Data.FirstOrDefault() };
        }

        public Result<int, int> updateDevice(Device device)
        {
            // Every column is overwritten, so a property left null on device clears its column.
            return Db.Execute("UPDATE device SET name = @Name, mode = @Mode, brand = @Brand, num = @Num, price = @Price, placeid = @PlaceID WHERE id = @ID", device);
        }

        public Result<int, int> deleteDevice(int[] ids)
        {
            // Npgsql sends the int array as a PostgreSQL array, and Data counts only the ids that
            // matched a row.
            return Db.Execute("DELETE FROM device WHERE id = ANY(@ids)", new { ids });
        }

        public Result<int, int> AddDevicePlace(DevicePlace place)
        {
            return Db.Execute("INSERT INTO deviceplace (name) VALUES (@Name)", place);
        }

        public Result<List<DevicePlace>, int> getDevicePlace()
        {
            // Ordering by id keeps the place list stable between calls.
            return Db.Query<DevicePlace>("SELECT * FROM deviceplace ORDER BY id");
        }
    }
}
