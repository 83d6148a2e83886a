/*
 * Example of use: four simulated sensors on one port, reached through Transport. It unlocks the
 * MEMS sensor with its password, then reads each sensor and prints its formatted reading.
 */
using AddressableStrings.Utils;
using SensorSimulator;
using TransportReadWrite;
using TransportReadWrite.Models;

namespace Example
{
    public class Program
    {
        private const string Port = "COM1";

        public static void Main()
        {
            // Slave address 1 at 9600 baud; the sensor stays silent for a request heard at another
            // rate, so this must match the rate Transport opens the port at, which TransportTests
            // shows is 9600.
            var mems = new SimulatedSensor(1, 9600);
            mems.SetFloat(Constants.MEMS_A_AXIS, 1.5f);
            mems.SetFloat(Constants.MEMS_B_AXIS, -2.25f);
            mems.SetFloat(Constants.MEMS_C_AXIS, 0.5f);
            mems.SetFloat(Constants.MEMS_TEMP, 21.5f);
            mems.SetWords(Constants.ERR_CODE, 0, 0, 0xFFFF, 0xFFFF, 0);
            var vibratingWire = new SimulatedSensor(2, 9600);
            vibratingWire.SetFloat(Constants.VW_FREQUENCY, 2500f);
            vibratingWire.SetFloat(Constants.VW_RESISTANCE, 3000f);
            var thermistor = new SimulatedSensor(3, 9600);
            thermistor.SetWords(Constants.THERM_ADC, 32768, 24);
            thermistor.SetFloat(Constants.THERM_RESISTANCE, 5000f);
            var probe = new SimulatedSensor(4, 9600);
            probe.SetFloat(0x100, 18.25f);

            var ports = new SimulatedPortManager();
            // All four sensors share one line and each one hears every request, so their slave
            // addresses must differ or a single query would queue two replies.
            ports.Add(Port, mems);
            ports.Add(Port, vibratingWire);
            ports.Add(Port, thermistor);
            ports.Add(Port, probe);
            var transport = new Transport(ports);

            // The sensor echoes this 0x10 write only if it holds every register written; otherwise
            // its exception reply makes the response throw InvalidDataException, which Main
            // doesn't catch.
            transport.Send(Port, new CommonBlockWrite(1, Constants.PSWD_ADDR, Constants.MEMS_PASSWORD), new CommonDataResponse());

            var memsReading = new MemsReading(1, false);
            Read(transport, 1, Constants.MEMS_A_AXIS, new ReadingDataResponse(memsReading));
            var wireReading = new VibWireReading(2);
            Read(transport, 2, Constants.VW_FREQUENCY, new ReadingDataResponse(wireReading));
            var thermReading = new ThermReading(3, new SensorParameters());
            Read(transport, 3, Constants.THERM_RESISTANCE, new ReadingDataResponse(thermReading));
            var probeReading = new TempReading(4);
            Read(transport, 4, 0x100, new ReadingDataResponse(probeReading));
        }

        private static void Read(Transport transport, byte address, ushort register, ReadingDataResponse response)
        {
            // The response fills this same reading object, so it can be taken out before Send and
            // printed after it; its RegisterCount sets how many registers the query asks for.
            Reading reading = response.SensorReadings;
            transport.Send(Port, new CommonDataQuery(address, register, reading.RegisterCount), response);
            System.Console.WriteLine(reading.FormattedOutput);
        }
    }
}
