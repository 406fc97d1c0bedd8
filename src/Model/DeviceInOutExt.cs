/*
 * Plain holder for one device record with a name, behaviour, quantity, price, money total, time
 * and mode, each property wrapping a private field without checks.
 */
using System;

namespace Device_Admini_System.Model
{
    public class DeviceInOutExt
    {
         private int _ID;
        private string _DeviceName;
        /// <summary>
        /// DeviceID and Num are nullable, so a row can lack a linked device or a quantity, and
        /// readers must handle null.
        /// </summary>
        private Nullable<int> _DeviceID;
        private string _Behavior;
        private Nullable<int> _Num;
        /// <summary>
        /// Price and SumMoney are independent doubles; nothing here derives one from the other.
        /// </summary>
        private double _Price;
        private double _SumMoney;
        /// <summary>
        /// DTime is kept as text, so it is formatted before being stored and any ordering by it is
        /// textual.
        /// </summary>
        private string _DTime;
        private string _Mode;
        public int ID {
            get { return _ID; }
            set { _ID = value; }
        }
        public string DeviceName {
            get { return _DeviceName; }
            set { _DeviceName = value; }
        }
        public Nullable<int> DeviceID {
            get { return _DeviceID; }
            set { _DeviceID = value; }
        }
        public string Behavior {
            get { return _Behavior; }
            set { _Behavior = value; }
        }
        public Nullable<int> Num {
            get { return _Num; }
            set { _Num = value; }
        }
        public double Price {
            get { return _Price; }
            set { _Price = value; }
        }
        public double SumMoney {
            get { return _SumMoney; }
            set { _SumMoney = value; }
        }
        public string DTime {
            get { return _DTime; }
            set { _DTime = value; }
        }
        public string Mode {
            get { return _Mode; }
            set { _Mode = value; }
        }
    }
}
