/*
 * Wraps the Modbus library's block-write query so this namespace can write a run of registers to
 * one slave from a start address. The data can be given as 16-bit words or as raw bytes. Both
 * constructors pass their arguments unchanged to the base, which builds the request.
 */
namespace TransportReadWrite
{
    public class CommonBlockWrite : Modbus.ModbusRtuWriteBlockQuery
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:TransportReadWrite.CommonBlockWrite"/> class.
        /// </summary>
        /// <param name="slaveAddress">The slave address.</param>
        /// <param name="parameterAddress">The parameter address.</param>
        /// <param name="data">The data.</param>
        public CommonBlockWrite(byte slaveAddress, ushort parameterAddress, ushort[] data)
            : base(slaveAddress, parameterAddress, data)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:TransportReadWrite.CommonBlockWrite"/> class.
        /// </summary>
        /// <param name="slaveAddress">The slave address.</param>
        /// <param name="parameterAddress">The parameter address.</param>
        /// <param name="data">The data.</param>
        public CommonBlockWrite(byte slaveAddress, ushort parameterAddress, byte[] data)
            : base(slaveAddress, parameterAddress, data)
        {
        }
    }
}
