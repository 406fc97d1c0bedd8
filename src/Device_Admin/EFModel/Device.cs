namespace Device_Admin.EFModel
{
    /// <summary>
    /// A row of table device: a rentable device, its stock (Num), price and place.
    /// </summary>
    public class Device
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Mode { get; set; }
        public string Brand { get; set; }
        public int? Num { get; set; }
        public decimal? Price { get; set; }
        public int? PlaceID { get; set; }
    }
}
