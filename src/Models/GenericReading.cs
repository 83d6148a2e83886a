/*
 * Models a reading of four floats with no named meaning. They are decoded with the
 * register-inverted byte order used by the other reading models and shown to four decimal places.
 */
using AddressableStrings.Utils;
using ProtocolHelper.DataFieldTypes;

namespace TransportReadWrite.Models
{
    public class GenericReading : Reading
    {
        private readonly string _serialNum = null;

        private readonly FloatOrderField _float1 = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly FloatOrderField _float2 = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly FloatOrderField _float3 = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly FloatOrderField _float4 = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);

        /// <summary>
        /// Registers this object as _instance, the reading that Reading's static unit setters
        /// notify. The list sets the decode order, so FloatVal1 comes from the first float in the
        /// response.
        /// </summary>
        public GenericReading(int channel) : base(channel, new SensorParameters())
        {
            _instance = this;
            _data = new System.Collections.Generic.List<IDataField>
            {
                _float1,
                _float2,
                _float3,
                _float4
            };
        }

        public float FloatVal1 { get { return _float1.Value; } }
        public float FloatVal2 { get { return _float2.Value; } }
        public float FloatVal3 { get { return _float3.Value; } }
        public float FloatVal4 { get { return _float4.Value; } }

        public string SerialNumber { get { return _serialNum; } }

        /// <summary>
        /// Example: the values 1.5, 0, -2.25 and 10 print as FloatVal1: 1.5000,  FloatVal2: 0.0000,
        /// FloatVal3: -2.2500,  FloatVal4: 10.0000 in the current culture's number format.
        /// </summary>
        public override string FormattedOutput
        {
            get
            {
                string outputString =
                    "FloatVal1: " + FloatVal1.ToString("F4") +
                    ",  FloatVal2: " + FloatVal2.ToString("F4") +
                    ",  FloatVal3: " + FloatVal3.ToString("F4") +
                    ",  FloatVal4: " + FloatVal4.ToString("F4");
                return outputString;
            }
        }

    }
}
