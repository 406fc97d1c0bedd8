/*
 * Plain holder pairing a device's ID, name and mode with a Period and an Amount, each property
 * wrapping a private field without checks.
 */
namespace Device_Admini_System.Model
{
    public class DevicePeriodAmount
    {
         private int _ID;
        private int _Period;
        private int _Amount;
        /// <summary>
        /// Unlike DeviceInOutExt, DeviceId here is a non-nullable int, so an unset value reads as
        /// 0.
        /// </summary>
        private int _DeviceId;
        private string _DeviceName;
        private string _mode;
        public int ID {
            get { return _ID; }
            set { _ID = value; }
        }
        public int Period {
            get { return _Period; }
            set { _Period = value; }
        }
        public int Amount {
            get { return _Amount; }
            set { _Amount = value; }
        }
        public int DeviceId {
            get { return _DeviceId; }
            set { _DeviceId = value; }
        }
        public string DeviceName {
            get { return _DeviceName; }
            set { _DeviceName = value; }
        }
        public string Mode {
            get { return _mode; }
            set { _mode = value; }
        }
    }
}
