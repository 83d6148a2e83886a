/*
 * Stand-in for a sensor device on the wireless network (a device is not rebuilt): a plain Modbus
 * RTU slave in memory with a slave address, a baud rate and holding registers. It answers 0x03
 * and 0x10 for registers it holds, an exception reply (code 0x02) for those it doesn't, and stays
 * silent for another slave address, a bad CRC or a line at another baud rate.
 */
using System;
using System.Collections.Generic;
using Modbus;

namespace SensorSimulator
{
    public class SimulatedSensor
    {
        private readonly Dictionary<ushort, ushort> _registers = new Dictionary<ushort, ushort>();
        private readonly byte _slaveAddress;
        private readonly int _baudRate;

        public SimulatedSensor(byte slaveAddress, int baudRate)
        {
            _slaveAddress = slaveAddress;
            _baudRate = baudRate;
        }

        public void SetWords(ushort register, params ushort[] words)
        {
            for (int i = 0; i < words.Length; i++)
            {
                _registers[(ushort)(register + i)] = words[i];
            }
        }

        /// <summary>
        /// Holds the float register-inverted: its low word at register, its high word after it.
        /// </summary>
        public void SetFloat(ushort register, float value)
        {
            uint bits = BitConverter.SingleToUInt32Bits(value);
            SetWords(register, (ushort)bits, (ushort)(bits >> 16));
        }

        /// <summary>
        /// The reply frame to a request heard at the given baud rate, or null when it stays silent.
        /// </summary>
        public byte[] Answer(byte[] request, int baudRate)
        {
            if (baudRate != _baudRate || request.Length < 8 || request[0] != _slaveAddress || !ModbusCrc.Check(request))
            {
                return null;
            }
            byte function = request[1];
            int register = (request[2] << 8) | request[3];
            int count = (request[4] << 8) | request[5];
            for (int i = 0; i < count; i++)
            {
                if (!_registers.ContainsKey((ushort)(register + i)))
                {
                    return ModbusCrc.Append(new byte[] { _slaveAddress, (byte)(function | 0x80), 0x02 });
                }
            }
            if (function == 0x10)
            {
                for (int i = 0; i < count; i++)
                {
                    _registers[(ushort)(register + i)] = (ushort)((request[7 + 2 * i] << 8) | request[8 + 2 * i]);
                }
                return ModbusCrc.Append(new byte[] { _slaveAddress, 0x10, request[2], request[3], request[4], request[5] });
            }
            byte[] body = new byte[3 + 2 * count];
            body[0] = _slaveAddress;
            body[1] = 0x03;
            body[2] = (byte)(2 * count);
            for (int i = 0; i < count; i++)
            {
                ushort word = _registers[(ushort)(register + i)];
                body[3 + 2 * i] = (byte)(word >> 8);
                body[4 + 2 * i] = (byte)word;
            }
            return ModbusCrc.Append(body);
        }
    }
}
