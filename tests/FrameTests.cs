/*
 * Checks frame and conversion code directly, with no transport or simulated line. It covers the
 * bytes of read, block-write and checksummed queries, the decoding of a 0x03 reply into a
 * MemsReading, the exceptions for a bad CRC or an exception reply, and the register-inverted float
 * layout of ReadingData. It also checks how the static unit switches change formatted values and
 * raise PropertyChanged, and how thermistor raw counts and ohms become temperatures through
 * SensorParameters.
 */
using System;
using System.IO;
using System.Linq;
using AddressableStrings.Utils;
using Modbus;
using ProtocolHelper.DataFieldTypes;
using TransportReadWrite;
using TransportReadWrite.Models;
using Xunit;

// Reading's unit flags and its notified instance are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class FrameTests
    {
        /// <summary>
        /// A 0x03 reply from slave 01 with byte count 0x10, so sixteen data bytes hold four
        /// register-inverted floats (00 00 3F C0 is 0x3FC00000, or 1.5), followed by two CRC bytes.
        /// </summary>
        private static readonly byte[] MemsReply = Convert.FromHexString("0103100000" + "3FC00000C0100000" + "3F00000041AC27B9");

        [Fact]
        public void ReadQueryFrameFromRegisterOrDefinition()
        {
            // Slave 01, function 03, start register 0x0100, count 0x0008, then the CRC low byte
            // first; the count is the MemsReading register count, four floats of two registers
            // each.
            byte[] expected = Convert.FromHexString("0103010000" + "0845F0");
            ushort count = new MemsReading(1).RegisterCount;

            Assert.Equal(expected, new CommonDataQuery(1, Constants.MEMS_A_AXIS, count).AsBytes);
            Assert.Equal(expected, new CommonDataQuery(new ModbusRegisterDefinition(1, Constants.MEMS_A_AXIS), count).AsBytes);
        }

        [Fact]
        public void BlockWriteFrameFromWordsOrBytes()
        {
            // Slave 01, function 0x10, register 0x0119, two registers, four data bytes, the data,
            // then the CRC; words are sent high byte first, so the two words and the four bytes
            // build the same frame.
            byte[] expected = Convert.FromHexString("0110011900020412345678446D");

            Assert.Equal(expected, new CommonBlockWrite(1, Constants.PSWD_ADDR, new ushort[] { 0x1234, 0x5678 }).AsBytes);
            Assert.Equal(expected, new CommonBlockWrite(1, Constants.PSWD_ADDR, new byte[] { 0x12, 0x34, 0x56, 0x78 }).AsBytes);
        }

        [Fact]
        public void QueryBuildsChecksummedFrameAndReadsItBack()
        {
            byte[] bytes = new Query(0x05, 0x1234).AsBytes;
            // The 0x1234 field comes first, high byte first, then 0x05; the last byte 0x4B is the
            // 8-bit sum 0x12 + 0x34 + 0x05 of the bytes before it.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x05, 0x4B }, bytes);

            var back = new Query();
            uint offset = 0;
            // Unpacking from offset 0 and packing again must give the same bytes, checksum
            // included.
            back.UnPack(bytes, ref offset);
            Assert.Equal(bytes, back.AsBytes);
        }

        [Fact]
        public void MemsReplyDecodesIntoReading()
        {
            var reading = new MemsReading(1, false);
            new ReadingDataResponse(reading).UnPack(MemsReply);

            Assert.Equal(1.5f, reading.AAxis);
            Assert.Equal(-2.25f, reading.BAxis);
            Assert.Equal(0.5f, reading.CAxis);
            // Axes print with four decimals and the temperature with two, in Celsius because
            // CelsiusUnits is true outside the unit test, which sets it back in its finally block.
            Assert.Equal("A Axis: 1.5000,  B Axis: -2.2500,  C Axis: 0.5000,  Temperature (°C): 21.50", reading.FormattedOutput);
        }

        [Fact]
        public void FirstGenerationMemsShowsTwoAxes()
        {
            Assert.Equal("A Axis: 1.5000      B Axis: -2.2500      Temperature (°C): 21.50",
                new MemsReading(1, 1.5f, -2.25f, 21.5f).FormattedOutput);
        }

        [Fact]
        public void BadCrcAndExceptionRepliesThrow()
        {
            byte[] corrupt = (byte[])MemsReply.Clone();
            // Flipping one bit in a data byte breaks the CRC, which is checked before anything is
            // decoded.
            corrupt[5] ^= 0x01;
            Assert.Throws<InvalidDataException>(() => new ReadingDataResponse(new MemsReading(1)).UnPack(corrupt));

            // 01 83 02 with its CRC: function 0x03 with the exception bit set and exception code
            // 0x02, which the message must report.
            var error = Assert.Throws<InvalidDataException>(() => new CommonDataResponse().UnPack(Convert.FromHexString("018302C0F1")));
            Assert.Contains("0x02", error.Message);
        }

        [Fact]
        public void ReadingDataDecodesRegisterInvertedFloats()
        {
            var data = new ReadingData();
            // Data only, with no frame header: each float is four bytes, low register first, so 00
            // 00 3F C0 decodes to 1.5; the field list holds AxisA, AxisB and Temp in that order.
            byte[] bytes = Convert.FromHexString("00003FC0" + "0000C010" + "000041AC");
            uint offset = 0;
            foreach (IDataField field in data.ReadingDataList)
            {
                field.UnPack(bytes, ref offset);
            }

            Assert.Equal(new[] { 1.5f, -2.25f, 21.5f }, new[] { data.AxisA, data.AxisB, data.Temp });
        }

        [Fact]
        public void UnitSwitchesChangeOutputAndNotifyLastReading()
        {
            var mems = new MemsReading(1, 1f, 2f, 20f);
            var wire = new VibWireReading(1, 2500f, 3000f);
            var changed = new System.Collections.Generic.List<string>();
            mems.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            try
            {
                Reading.CelsiusUnits = false;
                Reading.FreqUnits = false;
                // 20 °C becomes 20 * 9 / 5 + 32 = 68 °F once CelsiusUnits is off.
                Assert.Equal(68, mems.Degrees, 3);
                // With FreqUnits off the wire shows digits, frequency squared over 1000: 2500 *
                // 2500 / 1000 = 6250, printed with one decimal.
                Assert.Equal("6250.0", wire.VwOut);
                // The handler on mems receives one name per switch, in the order the switches were
                // set.
                Assert.Equal(new[] { "Degrees", "VwOut" }, changed);
            }
            finally
            {
                // Restored in finally so that a failed assertion can't leave the static flags
                // changed for later tests.
                Reading.CelsiusUnits = true;
                Reading.FreqUnits = true;
            }
            Assert.Equal(20, mems.Degrees, 3);
            Assert.Equal("2500.000", wire.VwOut);
        }

        [Fact]
        public void ThermistorOhmsGiveSteinhartHartTemperature()
        {
            // 3000 ohms is the 25 °C point of the default thermistor, checked to within 0.05.
            Assert.Equal(25.0, new ThermReading(1, 3000f).DegC, 0.05);
        }

        [Fact]
        public void StoredRawValueRebuildsOhmsAndTemperature()
        {
            var ts = new DateTime(2026, 1, 2, 3, 4, 5);
            var reading = new Reading(1, new SensorParameters(), 32768, ts);

            Assert.Equal(ts, reading.TimeStamp);
            // R = 3000 * 32768 / (65535 - 32768), about 3000.09 ohms with no offset, so within 0.5
            // of 3000.
            Assert.Equal(3000, reading.Ohms, 0.5);
            Assert.Equal(25.0, reading.DegC, 0.05);
            // With a 1000 ohm reference and a 100 ohm offset, raw 16384 gives 1000 * 16384 / 49151
            // + 100, about 433.34 ohms.
            Assert.Equal(1000 * 16384.0 / (65535 - 16384) + 100, new Reading(1, new SensorParameters(1e-3, 2e-4, 1e-7, 100, 1000), 16384, ts).Ohms, 3);
        }

        [Fact]
        public void ThermReadingCopyTakesOhmsFromRawValue()
        {
            var ts = new DateTime(2026, 1, 2, 3, 4, 5);
            // The copy keeps the source's timestamp and raw count, and recomputes ohms and
            // temperature from that count.
            var copy = new ThermReading(1, new Reading(1, new SensorParameters(), 32768, ts));

            Assert.Equal(ts, copy.TimeStamp);
            Assert.Equal(32768, copy.Value);
            Assert.Equal(3000, copy.Ohms, 0.5);
            Assert.Equal(25.0, copy.DegC, 0.05);
        }
    }
}
