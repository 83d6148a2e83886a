/*
 * Links a Modbus response to a reading model. Each constructor stores the reading and appends its
 * field list to FieldList, so the response bytes decode straight into that reading's typed fields.
 * The five overloads run the same two steps for different reading types. Value throws, so callers
 * read values through SensorReadings.
 */
using System;
using System.Collections.Generic;
using Modbus;
using TransportReadWrite.Models;

namespace TransportReadWrite
{
    public class ReadingDataResponse : ModbusRtuMessageResponseBase
    {
        public ReadingDataResponse(GenericReading data)
        {
                SensorReadings = data;
                FieldList.AddRange(data.ReadingDataList);
        }

        public ReadingDataResponse(MemsReading data)
        {
            SensorReadings = data;
            FieldList.AddRange(data.ReadingDataList);
        }

        public ReadingDataResponse(TempReading data)
        {
                SensorReadings = data;
                FieldList.AddRange(data.ReadingDataList);
        }

        public ReadingDataResponse(ThermReading data)
        {
                SensorReadings = data;
                FieldList.AddRange(data.ReadingDataList);
        }

        public ReadingDataResponse(VibWireReading data)
        {
                SensorReadings = data;
                FieldList.AddRange(data.ReadingDataList);
        }

        public Reading SensorReadings { get; private set; }

        public override double Value
        {
            get { throw new NotImplementedException("use individual accessors"); }
        }
    }
}
