/*
 * Stands in for the GeoNet wireless network transport (not available here): the base that opens
 * each named port once through the port manager, with the parameters its subclass gives, sends a
 * Modbus RTU query and hands the whole reply frame to the response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Modbus;
using ProtocolHelper.Serial;

namespace GeoNet.Proxy.Transport
{
    public abstract class WirelessNetworkTransport
    {
        private readonly IPortManager _portManager;
        private readonly Dictionary<string, Stream> _ports = new Dictionary<string, Stream>();

        protected WirelessNetworkTransport(IPortManager portManager)
        {
            _portManager = portManager;
        }

        protected abstract SerialPortParameters DefaultParameters(string portName);

        protected abstract int DefaultBaudRate { get; }

        /// <summary>
        /// Writes the query and reads one reply: five bytes for an exception, eight for a 0x10
        /// echo, else five plus the byte count. A port with no reply throws its TimeoutException.
        /// </summary>
        public void Send(string portName, ModbusRtuMessageQueryBase query, ModbusRtuMessageResponseBase response)
        {
            Stream port;
            if (!_ports.TryGetValue(portName, out port))
            {
                port = _portManager.Open(portName, DefaultParameters(portName));
                _ports[portName] = port;
            }
            byte[] request = query.AsBytes;
            port.Write(request, 0, request.Length);

            byte[] head = new byte[3];
            port.ReadExactly(head, 0, head.Length);
            int length = (head[1] & 0x80) != 0 ? 5 : head[1] == 0x10 ? 8 : 5 + head[2];
            byte[] frame = new byte[length];
            Array.Copy(head, frame, head.Length);
            port.ReadExactly(frame, head.Length, length - head.Length);
            response.UnPack(frame);
        }
    }
}
