/*
 * Holds three floats, A axis, B axis and temperature, decoded in that order with the
 * register-inverted byte order. The field list is exposed so a response can unpack into it. This
 * class has no channel, timestamp or unit handling.
 */
using System.Collections.Generic;
using ProtocolHelper.DataFieldTypes;

namespace TransportReadWrite.Models
{
    public class ReadingData
    {
        private readonly List<IDataField> _data;

        private readonly FloatOrderField _axisA = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly FloatOrderField _axisB = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        private readonly FloatOrderField _temp = new FloatOrderField(Int32ByteOrder.BigEndianRegisterInverted);
        public ReadingData()
        {
            _data = new List<IDataField>
            {
                _axisA,
                _axisB,
                _temp
            };
        }

        public IEnumerable<IDataField> ReadingDataList
        {
            get { return _data; }
        }

        public float AxisA { get { return _axisA.Value; } }
        public float AxisB { get { return _axisB.Value; } }
        public float Temp { get { return _temp.Value; } }
    }
}
