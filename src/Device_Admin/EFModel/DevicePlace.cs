namespace Device_Admin.EFModel
{
    /// <summary>
    /// A row of table deviceplace.
    /// </summary>
    public class DevicePlace
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
