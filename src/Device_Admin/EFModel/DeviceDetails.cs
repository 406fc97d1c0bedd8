namespace Device_Admin.EFModel
{
    /// <summary>
    /// A row of table devicedetails: a device's rental period and its amount.
    /// </summary>
    public class DeviceDetails
    {
        public int id { get; set; }
        public int? DeviceID { get; set; }
        public int? Period { get; set; }
        public int? Amount { get; set; }
    }
}
