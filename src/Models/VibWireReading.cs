/*
 * Models a vibrating-wire reading of two floats: the frequency, then a second value that Ohms
 * returns. The inherited DegC turns that second value into temperature using the coefficients
 * given to SensorParameters. VwOut shows either frequency or digits, depending on the static
 * FreqUnits flag.
 */
using AddressableStrings.Utils;
using ProtocolHelper.DataFieldTypes;

namespace TransportReadWrite.Models
{
    public class VibWireReading : Reading
    {
        private readonly FloatOrderField _frequency = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly FloatOrderField _resistance = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);

        public VibWireReading(int channel) :
            base(channel, new SensorParameters(Constants.COEF_A, Constants.COEF_B, Constants.COEF_C, 0, 3000))
        {
            _instance = this;
            _data = new System.Collections.Generic.List<IDataField>
            {
                _frequency,
                _resistance
            };
        }

        /// <summary>
        /// Sets both values directly, without building _data or registering _instance.
        /// </summary>
        public VibWireReading(
            int channel, float val1, float val2) :
            base(channel, new SensorParameters(Constants.COEF_A, Constants.COEF_B, Constants.COEF_C, 0, 3000))
        {
            _frequency.Value = val1;
            _resistance.Value = val2;
        }

        public float Digits
        {
            get
            {
                // Frequency squared divided by 1000: a frequency of 2500 gives 6,250,000 / 1000 =
                // 6250.
                return (Frequency * Frequency) / 1000f;
            }
        }

        public float Frequency { get { return _frequency.Value; } }

        public override string FormattedOutput
        {
            get
            {
                return
                    "Digits: " + Digits.ToString("F1") +
                    "      Temperature (°C): " + DegC.ToString("F2");
            }
        }

        public override double Ohms
        {
            get { return _resistance.Value; }
        }

        public override string ToString()
        {
            return _dataField.Value.ToString();
        }

        public string VwOut
        {
            // With FreqUnits true, a frequency of 2500 prints as 2500.000; otherwise it prints as
            // digits, 6250.0.
            get { return _freqUnits ? Frequency.ToString("F3") : Digits.ToString("F1"); }
        }


    }
}
