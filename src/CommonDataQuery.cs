/*
 * Builds a Modbus RTU read request for one slave and register. The two-argument form asks for
 * exactly one register; the other forms take an explicit count or a register definition.
 */
using Modbus;

namespace TransportReadWrite
{
    public class CommonDataQuery : ModbusRtuMessageQueryBase
    {
        public CommonDataQuery(byte address, ushort register): base(address, register, 1)
        {
        }

        public CommonDataQuery(byte address, ushort register, ushort registerCount):base (address,register,registerCount)
        {
        }

        public CommonDataQuery(ModbusRegisterDefinition definition, ushort registerCount):base(definition, registerCount)
        {
        
        }
    }
}
