/*
 * Sets the wireless serial transport to 9600 baud for every port: DefaultParameters ignores the
 * port name and builds its parameters from DefaultBaudRate alone.
 */
using GeoNet.Proxy.Transport;
using ProtocolHelper.Serial;

namespace TransportReadWrite
{
    public class Transport : WirelessNetworkTransport
    {
        public Transport(IPortManager portManager) : base(portManager)
        {
        }

        protected override SerialPortParameters DefaultParameters(string portName)
        {
            return new SerialPortParameters(DefaultBaudRate);
        }

        protected override int DefaultBaudRate
        {
            get { return 9600; }
        }
    }
}
