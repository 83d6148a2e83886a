/*
 * Base class for sensor readings. It keeps a channel, a timestamp and one raw 16-bit value, plus
 * an A/D converter and Steinhart coefficients when built with SensorParameters. Built with a channel
 * and SensorParameters, _data holds the raw value; subclasses fill _data with the fields a response
 * decodes into and override Ohms or DegC to use them. The unit
 * flags are static and shared by all readings, and their setters raise PropertyChanged on
 * whichever reading was last stored in _instance.
 */
using AddressableStrings.Utils;
using ProtocolHelper.DataFieldTypes;
using System.Collections.Generic;
using System.ComponentModel;

namespace TransportReadWrite.Models
{
    public class Reading : System.ComponentModel.INotifyPropertyChanged
    {
        private System.DateTime _dateTime;
        protected List<IDataField> _data;

        protected readonly SteinhartHart _sH;
        protected readonly AnalogDigital _a2D;
        protected readonly int _channelNum;

        public event PropertyChangedEventHandler PropertyChanged;

        public Reading()
        {
            _dateTime = System.DateTime.Now;
        }

        public Reading(int channel) : this()
        {
            _channelNum = channel;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so it keeps the given time
        /// instead of the current time.
        /// </summary>
        public Reading(int channel, System.DateTime now)
        {
            _dateTime = now;
            _channelNum = channel;
        }

        public Reading(SensorParameters parameters) : this()
        {
            _a2D = new AnalogDigital(parameters);
            _sH = parameters.SteinhartCoefficents;
        }

        public Reading(int channel, SensorParameters parameters) : this(parameters)
        {
            _channelNum = channel;
            _data = new List<IDataField> { _dataField };
        }

        /// <summary>
        /// Rebuilds a reading from a stored raw value and timestamp.
        /// </summary>
        public Reading(int chan, SensorParameters parameters,
                       ushort val, System.DateTime ts) : this(chan, ts)
        {
           _dataField.Value= val;
            _a2D = new AnalogDigital(parameters);
            _sH = parameters.SteinhartCoefficents;
        }

        public bool BigEndian { get; set; }

        /// <summary>
        /// The setter notifies only _instance, with the property name Degrees. Other readings use
        /// the new unit the next time Degrees is read, because the flag is checked on every call.
        /// </summary>
        public static bool CelsiusUnits
        {
            get { return _celsiusUnits; }
            set
            {
                _celsiusUnits = value;
                if (_instance != null) _instance.OnPropertyChanged("Degrees");
            }
        }

        public int Channel { get { return _channelNum; } }

        public virtual double DegC
        {
            // Needs a constructor that took SensorParameters. The other constructors leave _sH
            // null, and this getter then throws NullReferenceException.
            get { return _sH.Celcius(Ohms); }
        }
        

        public double DegF
        {
            // Example: a DegC of 20 gives 20 * 9 / 5 + 32 = 68.
            get { return DegC * 9 / 5 + 32; }
        }

        public virtual double Degrees
        {
            get { return _celsiusUnits ? DegC : DegF; }
        }

        public virtual string FormattedOutput
        {
            get { return Degrees.ToString("F2"); }
        }

        public static bool FreqUnits
        {
            get { return _freqUnits; }
            set
            {
                _freqUnits = value;
                if (_instance != null) _instance.OnPropertyChanged("VwOut");
            }
        }

        public virtual double InternalDegC
        {
            get { return 0; }
        }

        public uint Length { get; private set; }

        public virtual double Ohms
        {
            get
            {
                // _a2D and _sH are set together, so a reading built without SensorParameters
                // returns NaN here. Otherwise the A/D helper converts the raw 16-bit value to
                // ohms.
                return (_a2D == null)
                           ? double.NaN
                           : _a2D.ToResistance(_dataField.Value);
            }
        }

        public IEnumerable<IDataField> ReadingDataList
        {
            get { return _data; }
        }

        public ushort RegisterCount
        {
            get
            {
                // Counts 16-bit registers as each field's byte length divided by two. A field of
                // length 4 adds two, so four such fields ask for eight registers. _data must be
                // set, or the loop throws.
                uint count = 0;
                foreach (IDataField df in _data)
                {
                    count += df.Length / 2;
                }
                return (ushort)count;
            }
        }

        protected static bool _celsiusUnits = true;
        public System.DateTime TimeStamp
        {
            get { return _dateTime; }
        }

        public ushort Value
        {
            get { return _dataField.Value; }
        }

        protected bool _is1stGen = true;
        protected readonly UInt16DataField _dataField = new UInt16DataField(true);
        protected static bool _freqUnits = true;
        /// <summary>
        /// Static, so only one reading at a time receives unit-change notifications: the last one
        /// whose constructor registered itself.
        /// </summary>
        protected static Reading _instance = null;

        public override string ToString()
        {
            return _dataField.Value.ToString();
        }

        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }
}
