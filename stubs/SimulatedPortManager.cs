/*
 * Stand-in for the serial port manager and the radio line behind it: puts simulated sensors on
 * named ports and hands out a stream to the line. Every sensor on the line hears each request at
 * the baud rate the port was opened with; a read with no reply waiting throws TimeoutException,
 * as a serial port does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtocolHelper.Serial;

namespace SensorSimulator
{
    public class SimulatedPortManager : IPortManager
    {
        private readonly Dictionary<string, List<SimulatedSensor>> _lines = new Dictionary<string, List<SimulatedSensor>>();

        public void Add(string portName, SimulatedSensor sensor)
        {
            SensorsOn(portName).Add(sensor);
        }

        public Stream Open(string portName, SerialPortParameters parameters)
        {
            return new Line(SensorsOn(portName), parameters.BaudRate);
        }

        private List<SimulatedSensor> SensorsOn(string portName)
        {
            List<SimulatedSensor> sensors;
            if (!_lines.TryGetValue(portName, out sensors))
            {
                sensors = new List<SimulatedSensor>();
                _lines[portName] = sensors;
            }
            return sensors;
        }

        private class Line : Stream
        {
            private readonly List<SimulatedSensor> _sensors;
            private readonly int _baudRate;
            private readonly Queue<byte> _pending = new Queue<byte>();

            public Line(List<SimulatedSensor> sensors, int baudRate)
            {
                _sensors = sensors;
                _baudRate = baudRate;
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }

            public override long Position
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                byte[] request = new byte[count];
                Array.Copy(buffer, offset, request, 0, count);
                foreach (SimulatedSensor sensor in _sensors)
                {
                    byte[] reply = sensor.Answer(request, _baudRate);
                    if (reply != null)
                    {
                        foreach (byte b in reply)
                        {
                            _pending.Enqueue(b);
                        }
                    }
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (_pending.Count == 0)
                {
                    // Throws at once when no reply is queued, whereas a System.IO.Ports serial
                    // port first blocks until its ReadTimeout runs out and only then throws
                    // TimeoutException.
                    throw new TimeoutException("No reply on the line.");
                }
                int read = 0;
                while (read < count && _pending.Count > 0)
                {
                    buffer[offset + read++] = _pending.Dequeue();
                }
                return read;
            }

            public override void Flush()
            {
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }
        }
    }
}
