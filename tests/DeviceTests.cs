/*
 * Exercises device, place, stock-record and period-amount actions against a live site, reading
 * paged lists through Site.Rows. Each test builds names from Site.Unique, so a key or name search
 * sees only that test's rows even on a shared database.
 */
using System.Linq;
using Xunit;

namespace Device_Admini_System.Tests
{
    public class DeviceTests
    {
        private readonly Site site = new Site(signedIn: true);

        [Fact]
        public void DevicesAreAddedFoundPagedSortedChangedAndDeleted()
        {
            string key = Site.Unique();
            // The key sits at the end of one name and the start of the other, so a containment
            // search must find both.
            int first = site.AddDevice(key + "a", 1), second = site.AddDevice("x" + key, 2);
            // The third device carries the key only in Mode, which checks that the search also
            // looks at that column.
            site.Post("Device/AddDevice", "jsonDevice", new { Name = "n", Mode = key, Brand = "b", Num = 3 });
            Assert.Equal(3, site.Rows("Device/GetDevice", "key", key).Count);
            // A key of one space is expected to return every device, including one whose name has
            // no space.
            Assert.Contains(site.Rows("Device/GetDevice", "key", " "), row => (int)row["ID"] == first);

            // With three matches sorted descending and two rows per page, page 2 holds only the
            // last row, which is expected to be the first-added device.
            var page = site.Json("Device/GetDevice", "key", key, "page", "2", "pagesize", "2", "sortorder", "desc");
            Assert.Equal(3, (int)page["Total"]);
            Assert.Equal(first, (int)page["Rows"].AsArray().Single()["ID"]);
            // In the default order with one row per page, page 2 is the second device added.
            Assert.Equal(second, (int)site.Json("Device/GetDevice", "key", key, "page", "2", "pagesize", "1")["Rows"][0]["ID"]);

            // The update sends only some fields, and Data 1 means that exactly one row changed.
            Assert.Equal(1, (int)site.Json("Device/UpdateDevice", "jsonDevice", new { ID = first, Name = key + "new", Num = 7, Price = 2.5 })["Data"]);
            var changed = site.Rows("Device/GetDevice", "key", key + "new").Single();
            Assert.Equal(7, (int)changed["Num"]);
            Assert.Equal(2.5m, (decimal)changed["Price"]);

            // Deleting takes device objects, and only their ID is needed; Data 2 counts both rows.
            Assert.Equal(2, (int)site.Json("Device/DeleteDevice", "jsonDevice", new[] { new { ID = first }, new { ID = second } })["Data"]);
            // Only the device matched through its Mode survives.
            Assert.Single(site.Rows("Device/GetDevice", "key", key));
        }

        [Fact]
        public void PlacesAreAddedAndListed()
        {
            string name = Site.Unique();
            // Adding a place gives Data 1, the inserted-row count.
            Assert.Equal(1, (int)site.Json("Device/AddDevicePlace", "param", new { Name = name })["Data"]);
            Assert.Contains(site.Rows("Device/GetDevicePlace"), row => (string)row["Name"] == name);
            // GetDevicePlaceWithNormal returns a plain Data array rather than paged Rows.
            Assert.Contains(site.Json("Device/GetDevicePlaceWithNormal")["Data"].AsArray(), row => (string)row["Name"] == name);
        }

        [Fact]
        public void InAndOutRecordsAreAddedListedAndDeleted()
        {
            string name = Site.Unique();
            int device = site.AddDevice(name, 0, 2.5m), other = site.AddDevice(name + "b", 0);
            // The two records for device fall on different dates, so their order and their dates
            // can be checked.
            site.Post("Device/AddDeviceInOut", "param", new { DeviceID = device, Behavior = "入库", Num = 5, DTime = "2026-01-02T00:00:00" });
            site.Post("Device/AddDeviceInOut", "param", new { DeviceID = device, Behavior = "出库", Num = 3, DTime = "2026-01-03T08:00:00" });
            site.Post("Device/AddDeviceInOut", "param", new { DeviceID = other, Behavior = "出库", Num = 1, DTime = "2026-01-03T00:00:00" });

            var records = site.Rows("Device/GetDeviceInOut", "id", device.ToString());
            // DTime comes back as the date alone, so the time of the out record is dropped.
            Assert.Equal(new[] { "2026-01-02", "2026-01-03" }, records.Select(row => (string)row["DTime"]));
            // Each record row carries the name of its device as DeviceName.
            Assert.Equal(name, (string)records[0]["DeviceName"]);
            Assert.Contains(site.Rows("Device/GetDeviceInOut"), row => (int)row["DeviceID"] == other);

            var outs = site.Rows("Device/GetDeviceOut", "id", device.ToString());
            // SumMoney is the out quantity times the price: 3 × 2.5 = 7.5.
            Assert.Equal(7.5, (double)outs.Single()["SumMoney"]);
            // An empty id is expected to list the outs of every device.
            Assert.Contains(site.Rows("Device/GetDeviceOut", "id", ""), row => (int)row["DeviceID"] == other);
            Assert.DoesNotContain(site.Rows("Device/GetDeviceOut"), row => (string)row["Behavior"] != "出库");

            // The listed rows themselves are posted back for deletion, and both go.
            Assert.Equal(2, (int)site.Json("Device/DeleteDeviceInOut", "param", records)["Data"]);
            Assert.Empty(site.Rows("Device/GetDeviceInOut", "id", device.ToString()));
        }

        [Fact]
        public void PeriodAmountsAreAddedListedChangedAndDeleted()
        {
            string name = Site.Unique();
            int device = site.AddDevice(name, 1);
            site.Post("Device/AddDevicePeriodAmount", "param", new { DeviceID = device, Period = 7, Amount = 100 });
            // Rows of this list use the key DeviceId, not DeviceID.
            var row = site.Rows("Device/GetDevicePeriodAmount").Single(r => (int)r["DeviceId"] == device);
            Assert.Equal(name, (string)row["DeviceName"]);
            Assert.Equal(7, (int)row["Period"]);

            // The update is keyed by the ID that the listing returned.
            site.Post("Device/UpdateDevicePeriodAmount", "param", new { ID = (int)row["ID"], DeviceId = device, Period = 30, Amount = 350 });
            row = site.Rows("Device/GetDevicePeriodAmount").Single(r => (int)r["DeviceId"] == device);
            Assert.Equal(new[] { 30, 350 }, new[] { (int)row["Period"], (int)row["Amount"] });

            // Deleting takes the listed row objects, and Data 1 counts the single row.
            Assert.Equal(1, (int)site.Json("Device/DeleteDevicePeriodAmount", "param", new[] { row })["Data"]);
            Assert.DoesNotContain(site.Rows("Device/GetDevicePeriodAmount"), r => (int)r["DeviceId"] == device);
        }
    }
}
