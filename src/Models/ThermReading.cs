/*
 * Models a thermistor reading in which the decoded float is the resistance. The inherited DegC
 * passes that resistance through the Steinhart coefficients from the given SensorParameters.
 * FormattedOutput shows the resistance and the resulting temperature, both to two decimals.
 */
using AddressableStrings.Utils;
using ProtocolHelper.DataFieldTypes;

namespace TransportReadWrite.Models
{
    public class ThermReading : Reading
    {
        private readonly FloatOrderField _resistance = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);

        public ThermReading(int channel, SensorParameters parameters)
            : base(channel, parameters)
        {
            _instance = this;
            _data = new System.Collections.Generic.List<IDataField>
            {
                _resistance,
            };
        }

        public ThermReading(SensorParameters parameters)
            : base(parameters)
        {
            _instance = this;
        }

        /// <summary>
        /// Copies the raw value and timestamp of another reading but uses default SensorParameters;
        /// the resistance follows from that raw value through the A/D conversion.
        /// </summary>
        public ThermReading(int chan, Reading read)
            : base(chan, new SensorParameters(), read.Value, read.TimeStamp)
        {
            _instance = this;
            _resistance.Value = (float)base.Ohms;
        }

        public ThermReading(int chan, float val)
            : base(chan, new SensorParameters())
        {
            _resistance.Value = val;
        }

        /// <summary>
        /// Replaces the A/D conversion of the raw value with the decoded resistance float.
        /// </summary>
        public override double Ohms
        {
            get { return _resistance.Value; }
        }

        public override string FormattedOutput
        {
            get
            {
                return string.Format("Resistance (Ω): {0:F2}      Temperature (°C): {1:F2}", Ohms, DegC);
            }
        }

        public override double Degrees
        {
            get { return base.Degrees; }
        }

    }
}
