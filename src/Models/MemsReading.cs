/*
 * Models a MEMS reading of A, B and C axis values and a temperature, decoded as four floats in
 * that order. DegC returns the decoded temperature directly, bypassing the base class's resistance
 * conversion. The _is1stGen flag picks the display layout: two axes for first generation and three
 * otherwise. The flag defaults to true from Reading.
 */
using AddressableStrings.Utils;
using ProtocolHelper.DataFieldTypes;

namespace TransportReadWrite.Models
{
    public class MemsReading : Reading
    {
        private readonly string _serialNum = null;

        private readonly FloatOrderField _axisA = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly FloatOrderField _axisB = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly FloatOrderField _axisC = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly FloatOrderField _temp = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly Int16DataField _reserved = new Int16DataField(true);
        private readonly UInt16DataField _errorCode = new UInt16DataField(true);
        private readonly UInt16DataField _packetNumber = new UInt16DataField(true);

        public MemsReading(int channel) :
            base(channel, new SensorParameters())
        {
            _instance = this;
            // The list order is the decode order and matches MEMS_A_AXIS, MEMS_B_AXIS, MEMS_C_AXIS
            // and MEMS_TEMP.
            _data = new System.Collections.Generic.List<IDataField>
            {
                _axisA,
                _axisB,
                _axisC,
                _temp,
            };
        }

        public MemsReading(int channel, bool isFirstGen) : this(channel)
        {
            _is1stGen = isFirstGen;
        }

        public MemsReading(int channel, string serialNum) : this(channel)
        {
            _serialNum = serialNum;
        }

        /// <summary>
        /// Builds a reading from known values without a C axis and marks it first generation, so
        /// FormattedOutput shows only A and B.
        /// </summary>
        public MemsReading(int channel, float a, float b, float temp) : this(channel)
        {
            _axisA.Value = a;
            _axisB.Value = b;
            _temp.Value = temp;
            _is1stGen = true;
        }

        /// <summary>
        /// Chains to the four-argument form, then clears the first-generation flag and sets C, so
        /// all three axes are shown.
        /// </summary>
        public MemsReading(int channel, float a, float b, float c, float temp) : this(channel,a,b,temp)
        {
            _is1stGen = false;
            _axisC.Value = c;
        }

        public float AAxis { get { return _axisA.Value; } }
        public float BAxis { get { return _axisB.Value; } }
        public float CAxis { get { return _axisC.Value; } }
        public float Thermistor { get { return _temp.Value; } }

        public string SerialNumber { get { return _serialNum; } } // 5 char ASCII
        public ushort ErrorNum { get { return _errorCode.Value; } } // Error state 0=C & D ok; 1=C bad, D ok; 2=D bad, C ok; 3=C & D bad
        public ushort PacketCount { get { return _packetNumber.Value; } }// Number of valid readings; increment after each valid reading; resets to 0 when unit is turned off

        /// <summary>
        /// DegF and Degrees in Reading build on this value, so 25 here gives a DegF of 77.
        /// </summary>
        public override double DegC
        {
            get
            {
                return _temp.Value;
            }
        }

        public override string FormattedOutput
        {
            get
            {
                string outputString =
                    "A Axis: " + AAxis.ToString("F4") +
                    "      B Axis: " + BAxis.ToString("F4") +
                    "      Temperature (°C): " + DegC.ToString("F2");
                // Only a reading marked as not first generation shows C. MemsReading(channel)
                // keeps the inherited true, so it prints A, B and temperature even after C is
                // decoded.
                if (!_is1stGen)
                outputString =
                    "A Axis: " + AAxis.ToString("F4") +
                    ",  B Axis: " + BAxis.ToString("F4") +
                    ",  C Axis: " + CAxis.ToString("F4") +
                    ",  Temperature (°C): " + DegC.ToString("F2");
                return outputString;
            }
        }

    }
}
