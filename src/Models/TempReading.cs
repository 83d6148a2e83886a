/*
 * Models a temperature probe reading as one decoded float, which DegC returns as Celsius. No
 * SensorParameters are given, so the base resistance conversion is never set up.
 */
using AddressableStrings.Utils;
using ProtocolHelper.DataFieldTypes;

namespace TransportReadWrite.Models
{
    public class TempReading : Reading
    {
        private readonly FloatOrderField _temp = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        public TempReading(int channel) : base(channel)
        {
            _instance = this;
            _data = new System.Collections.Generic.List<IDataField>
            {
                _temp
            };
        }

        /// <summary>
        /// Sets the value directly and leaves _data and _instance unset.
        /// </summary>
        public TempReading(int chan, float val) : base(chan)
        {
            _temp = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
            _temp.Value = val;
        }

        public override string FormattedOutput
        {
            get { return string.Format("Temperature (°C): {0:F2}", DegC); }
        }

        public override double DegC { get { return _temp.Value; } }

    }
}
