/*
 * Runs readings end to end: each query goes through Transport to a SimulatedPortManager line with
 * one SimulatedSensor at slave 1 and 9600 baud, and the reply is decoded into a reading. xUnit
 * builds a new instance for each test, so every test gets its own empty sensor, line and transport
 * and sets only the registers it needs. Besides one read per reading type, the tests write a block
 * and read it back, and decode a raw A/D register. They also check that an unheld register throws
 * with its exception code, and that an unknown slave or a sensor at another baud rate times out.
 */
using System;
using System.IO;
using AddressableStrings.Utils;
using SensorSimulator;
using TransportReadWrite;
using TransportReadWrite.Models;
using Xunit;

namespace Tests
{
    public class TransportTests
    {
        private const string Port = "COM1";
        /// <summary>
        /// 9600 baud matches the rate Transport opens ports at, as the last test shows; at any
        /// other rate the sensor stays silent.
        /// </summary>
        private readonly SimulatedSensor _sensor = new SimulatedSensor(1, 9600);
        private readonly SimulatedPortManager _ports = new SimulatedPortManager();
        private readonly Transport _transport;

        public TransportTests()
        {
            _ports.Add(Port, _sensor);
            _transport = new Transport(_ports);
        }

        private void Read(ushort register, ReadingDataResponse response)
        {
            // Always slave 1, asking for as many registers as the reading decodes, so the reply
            // length fits its fields.
            _transport.Send(Port, new CommonDataQuery(1, register, response.SensorReadings.RegisterCount), response);
        }

        private void SetFloats(params float[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                // Value i goes to register 0x100 + 2i, low word first; for example, three values
                // fill 0x100 to 0x105.
                _sensor.SetFloat((ushort)(0x100 + 2 * i), values[i]);
            }
        }

        [Fact]
        public void ReadsMems()
        {
            // MEMS_A_AXIS is 0x100, so the read covers all four floats: three axes, then the
            // temperature.
            SetFloats(0.25f, -1f, 3f, 19.5f);
            var reading = new MemsReading(1);
            Read(Constants.MEMS_A_AXIS, new ReadingDataResponse(reading));

            Assert.Equal(new[] { 0.25f, -1f, 3f }, new[] { reading.AAxis, reading.BAxis, reading.CAxis });
            Assert.Equal(19.5, reading.DegC);
        }

        [Fact]
        public void ReadsVibratingWire()
        {
            SetFloats(2000f, 3000f);
            var reading = new VibWireReading(1);
            Read(Constants.VW_FREQUENCY, new ReadingDataResponse(reading));

            // Digits are frequency squared over 1000: 2000 * 2000 / 1000 = 4000; the second float,
            // 3000 ohms, gives 25 °C.
            Assert.Equal(4000f, reading.Digits);
            Assert.Equal("2000.000", reading.VwOut);
            Assert.Equal(25.0, reading.DegC, 0.05);
        }

        [Fact]
        public void ReadsThermistor()
        {
            // Set at THERM_RESISTANCE itself, the register the read below starts at.
            _sensor.SetFloat(Constants.THERM_RESISTANCE, 3000f);
            var reading = new ThermReading(1, new SensorParameters());
            Read(Constants.THERM_RESISTANCE, new ReadingDataResponse(reading));

            Assert.Equal(3000, reading.Ohms);
            Assert.Equal(25.0, reading.DegC, 0.05);
        }

        [Fact]
        public void ReadsTemperatureProbe()
        {
            SetFloats(-4.5f);
            var reading = new TempReading(1);
            Read(0x100, new ReadingDataResponse(reading));

            Assert.Equal("Temperature (°C): -4.50", reading.FormattedOutput);
        }

        [Fact]
        public void ReadsGenericFloats()
        {
            SetFloats(1.5f, 0f, -2.25f, 10f);
            var reading = new GenericReading(1);
            Read(0x100, new ReadingDataResponse(reading));

            Assert.Equal(new[] { 1.5f, 0f, -2.25f, 10f }, new[] { reading.FloatVal1, reading.FloatVal2, reading.FloatVal3, reading.FloatVal4 });
        }

        [Fact]
        public void BlockWriteIsReadBack()
        {
            // The sensor answers a write to registers it doesn't hold with an exception reply, so
            // both registers are created first.
            _sensor.SetWords(Constants.PSWD_ADDR, 0, 0);
            // Words 0x0000 then 0x3FC0 sit low word first, which reads back as the float
            // 0x3FC00000, or 1.5.
            _transport.Send(Port, new CommonBlockWrite(1, Constants.PSWD_ADDR, new ushort[] { 0x0000, 0x3FC0 }), new CommonDataResponse());

            var reading = new TempReading(1);
            Read(Constants.PSWD_ADDR, new ReadingDataResponse(reading));
            Assert.Equal(1.5, reading.DegC);
        }

        [Fact]
        public void RawRegisterDecodesIntoChannelReading()
        {
            // A count of 32768 is near half scale; the assertions expect about 3000 ohms from it,
            // hence about 25 °C.
            _sensor.SetWords(Constants.THERM_ADC, 32768);
            var response = new CommonDataResponse(1);
            _transport.Send(Port, new CommonDataQuery(1, Constants.THERM_ADC), response);

            Assert.Equal(32768, response.SensorReading.Value);
            Assert.Equal(25.0, response.SensorReading.DegC, 0.05);

            // With a 3000 ohm reference, 16384 gives 3000 * 16384 / 49151, roughly 1000 ohms,
            // which must read warmer than 40 °C.
            _sensor.SetWords(Constants.THERM_ADC, 16384);
            var warmer = new CommonDataResponse(1);
            _transport.Send(Port, new CommonDataQuery(1, Constants.THERM_ADC), warmer);
            Assert.True(warmer.SensorReading.DegC > 40);
        }

        [Fact]
        public void UnheldRegisterThrowsWithExceptionCode()
        {
            // 0x300 is not held, so the sensor sends an exception reply with code 0x02 and the
            // response throws.
            var error = Assert.Throws<InvalidDataException>(() => Read(0x300, new ReadingDataResponse(new TempReading(1))));
            Assert.Contains("code 0x02", error.Message);
        }

        [Fact]
        public void AddressNobodyAnswersTimesOut()
        {
            SetFloats(1f);
            // No sensor has slave 9, so nothing is queued and reading the reply throws
            // TimeoutException from the line.
            Assert.Throws<TimeoutException>(() =>
                _transport.Send(Port, new CommonDataQuery(9, 0x100, 2), new ReadingDataResponse(new TempReading(9))));
        }

        [Fact]
        public void PortsOpenAt9600WhateverTheirName()
        {
            var fast = new SimulatedSensor(2, 19200);
            fast.SetFloat(0x100, 1f);
            _ports.Add("/dev/ttyUSB0", fast);
            // The port name doesn't change the rate: the line opens at 9600, the 19200 sensor
            // stays silent, and the read times out.
            Assert.Throws<TimeoutException>(() =>
                _transport.Send("/dev/ttyUSB0", new CommonDataQuery(2, 0x100, 2), new ReadingDataResponse(new TempReading(2))));

            var slow = new SimulatedSensor(3, 9600);
            slow.SetFloat(0x100, 7f);
            _ports.Add("radio-7", slow);
            var reading = new TempReading(3);
            // The same 9600 rate on a port with another name reaches the sensor and reads back 7.
            _transport.Send("radio-7", new CommonDataQuery(3, 0x100, 2), new ReadingDataResponse(reading));
            Assert.Equal(7.0, reading.DegC);
        }
    }
}
