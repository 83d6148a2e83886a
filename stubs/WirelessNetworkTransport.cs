/*
 * Stands in for the GeoNet wireless network transport (not available here): the base that holds
 * the port manager and leaves the port parameters to its subclass.
 */
using ProtocolHelper.Serial;

namespace GeoNet.Proxy.Transport
{
    public abstract class WirelessNetworkTransport
    {
        private readonly IPortManager _portManager;

        protected WirelessNetworkTransport(IPortManager portManager)
        {
            _portManager = portManager;
        }

        protected abstract SerialPortParameters DefaultParameters(string portName);

        protected abstract int DefaultBaudRate { get; }
    }
}
