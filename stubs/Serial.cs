/*
 * Stands in for the ProtocolHelper library's serial port types (not available here): the
 * parameters a port is opened with and the manager that opens a named port as a stream.
 */
using System.IO;

namespace ProtocolHelper.Serial
{
    public class SerialPortParameters
    {
        public SerialPortParameters(int baudRate)
        {
            BaudRate = baudRate;
        }

        public int BaudRate { get; private set; }
    }

    public interface IPortManager
    {
        Stream Open(string portName, SerialPortParameters parameters);
    }
}
