/*
 * Holds one shared instance of each service, created when the class is first used.
 * DeviceStatisticsBll reaches DeviceDeal through here, and none of the four services holds fields.
 */
namespace Device_Admin.Bll
{
    /// <summary>
    /// The services that the controllers call.
    /// </summary>
    public static class ServiceFactory
    {
        public static readonly DeviceBll DeviceDeal = new DeviceBll();
        public static readonly DeviceInOutBll DeviceInOutDeal = new DeviceInOutBll();
        public static readonly DeviceDetailsBll DeviceDetailsDeal = new DeviceDetailsBll();
        public static readonly DeviceStatisticsBll DeviceStatisticsDeal = new DeviceStatisticsBll();
    }
}
