/*
 * Holds a Modbus response for one channel as a Reading built with default SensorParameters; the
 * reply's one register decodes into that reading's raw value. Only the channel constructor creates
 * that reading, so the other two leave SensorReading null. Value always throws.
 */
using System;
using AddressableStrings.Utils;
using Modbus;
using ProtocolHelper.DataFieldTypes;
using TransportReadWrite.Models;

namespace TransportReadWrite
{
    public class CommonDataResponse : ModbusRtuMessageResponseBase
    {
        public CommonDataResponse()
        {
        }

        public CommonDataResponse(int chNum)
        {
            _sensorReading = new Reading(chNum, new SensorParameters());
            FieldList.AddRange(_sensorReading.ReadingDataList);
        }

        public CommonDataResponse(bool nop)
        {
        }

        public Reading SensorReading
        {
            get { return _sensorReading; }
        }

        public override double Value
        {
            get { throw new NotImplementedException(); }
        }

        private readonly Reading _sensorReading = null;
    }
}
