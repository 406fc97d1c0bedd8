/*
 * Checks the stock replay and the high and low warnings across four devices with stocks 9, 1, 3
 * and 0. The first three share the same two records, so each gets Max 5 and Min 2, while the
 * fourth has no records and gets the fallback values.
 */
using System.Linq;
using Xunit;

namespace Device_Admini_System.Tests
{
    public class StatisticsTests
    {
        private readonly Site site = new Site(signedIn: true);

        [Fact]
        public void StorageReplaysTheRecordsInDateOrderAndWarns()
        {
            string name = Site.Unique();
            int high = site.AddDevice(name + "h", 9), low = site.AddDevice(name + "l", 1), within = site.AddDevice(name + "w", 3), none = site.AddDevice(name + "n", 0);
            // The out record is inserted before the in record, so only a replay sorted by date
            // gives 5 then 2; insertion order would give -3 then 2.
            foreach (int device in new[] { high, low, within })
            {
                // Added out of date order: 5 in on the 1st, then 3 out on the 2nd gives levels 5 and 2.
                site.Post("Device/AddDeviceInOut", "param", new { DeviceID = device, Behavior = "出库", Num = 3, DTime = "2026-01-02T00:00:00" });
                site.Post("Device/AddDeviceInOut", "param", new { DeviceID = device, Behavior = "入库", Num = 5, DTime = "2026-01-01T00:00:00" });
            }
            var storage = site.Json("Statistics/Storage?deviceID=" + high);
            Assert.Equal(new[] { 5d, 2d }, new[] { (double)storage["Max"], (double)storage["Min"] });
            // A device with no records gets Max 9999999999999 and Min -1.
            storage = site.Json("Statistics/Storage?deviceID=" + none);
            Assert.Equal(new[] { 9999999999999d, -1d }, new[] { (double)storage["Max"], (double)storage["Min"] });

            var all = site.Rows("Statistics/GetAllStorage");
            // GetAllStorage shows the text "无数据" instead of those fallback numbers.
            Assert.Contains(all, row => (int)row["ID"] == none && (string)row["MaxStorage"] == "无数据" && (string)row["MinStorage"] == "无数据");
            // The levels come back as strings.
            Assert.Contains(all, row => (int)row["ID"] == high && (string)row["MaxStorage"] == "5" && (string)row["MinStorage"] == "2");

            var over = site.Rows("Statistics/OverLoad").Select(row => (int)row["ID"]);
            var under = site.Rows("Statistics/LowLoad").Select(row => (int)row["ID"]);
            // Stock 9 exceeds Max 5, so only high is flagged as over; none's stock of 0 is under
            // its fallback Max.
            Assert.Equal(new[] { true, false, false, false }, new[] { high, low, within, none }.Select(id => over.Contains(id)));
            // Stock 1 is below Min 2, so only low is flagged as under; 3 lies within 2 to 5, and 0
            // is not below -1.
            Assert.Equal(new[] { false, true, false, false }, new[] { high, low, within, none }.Select(id => under.Contains(id)));
        }
    }
}
