using Device_Admin.Common;
using Device_Admin.EFModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Device_Admin.Bll
{
    /// <summary>
    /// Stock levels computed from the in and out records.
    /// </summary>
    public class DeviceStatisticsBll
    {
        /// <summary>
        /// Replays the device's records in date order from a stock of 0; Max and Min are the highest
        /// and lowest levels reached. With no records, Max is 9999999999999 and Min is -1.
        /// </summary>
        public void CalculateStorage(int deviceID, ref double Max, ref double Min)
        {
            List<DeviceInOut> records = Db.Query<DeviceInOut>("SELECT * FROM deviceinout WHERE deviceid = @deviceID ORDER BY dtime, id", new { deviceID }).Data;
            if (records.Count == 0)
            {
                Max = 9999999999999d;
                Min = -1d;
                return;
            }
            double level = 0;
            Max = double.MinValue;
            Min = double.MaxValue;
            foreach (DeviceInOut record in records)
            {
                if (record.Behavior == DeviceInOutBll.In)
                    level += record.Num ?? 0;
                else if (record.Behavior == DeviceInOutBll.Out)
                    level -= record.Num ?? 0;
                Max = Math.Max(Max, level);
                Min = Math.Min(Min, level);
            }
        }

        /// <summary>
        /// The devices whose stock is above their Max.
        /// </summary>
        public Result<List<Device>, int> getOverLoadDevice()
        {
            return Filter((num, max, min) => num > max);
        }

        /// <summary>
        /// The devices whose stock is below their Min.
        /// </summary>
        public Result<List<Device>, int> getLowDevice()
        {
            return Filter((num, max, min) => num < min);
        }

        private Result<List<Device>, int> Filter(Func<int?, double, double, bool> warn)
        {
            List<Device> devices = ServiceFactory.DeviceDeal.getDevice().Data.Where(device =>
            {
                double max = 0, min = 0;
                CalculateStorage(device.ID, ref max, ref min);
                return warn(device.Num, max, min);
            }).ToList();
            return new Result<List<Device>, int> { Data = devices };
        }
    }
}
