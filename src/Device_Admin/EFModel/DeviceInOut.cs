namespace Device_Admin.EFModel
{
    /// <summary>
    /// A row of table deviceinout: Behavior is "入库" (in) or "出库" (out), DTime a date as text.
    /// </summary>
    public class DeviceInOut
    {
        public int id { get; set; }
        public int? DeviceID { get; set; }
        public string Behavior { get; set; }
        public string DTime { get; set; }
        public int? Num { get; set; }
    }
}
