/*
 * Row type for the storage grid that StatisticsController.GetAllStorage builds. It carries the
 * device's identity fields plus its storage extremes.
 */
namespace Device_Admini_System.Model
{
    public class StorageExt
    {
        private int _ID;
        private string _Name;
        private string _Mode;
        private string _Brand;
        /// <summary>
        /// Num is a plain int, filled from the device's nullable count.
        /// </summary>
        private int _Num;
        /// <summary>
        /// The storage extremes are strings, so a row can carry placeholder text when the service
        /// reports no data.
        /// </summary>
        private string _maxStorage;
        private string _minStorage;
        public int ID {
            get { return _ID; }
            set { _ID = value; }
        }
        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Mode {
            get { return _Mode; }
            set { _Mode = value; }
        }
        public string Brand {
            get { return _Brand; }
            set { _Brand = value; }
        }
        public int Num {
            get { return _Num; }
            set { _Num = value; }
        }
        public string MaxStorage {
            get { return _maxStorage; }
            set { _maxStorage = value; }
        }
        public string MinStorage {
            get { return _minStorage; }
            set { _minStorage = value; }
        }
    }
}
