/*
 * Builds a fixed four-byte command frame. Pack writes the command word, the address byte and the
 * checksum byte in that order, and UnPack reads them back in the same order. AsBytes packs into a
 * new buffer, then replaces the last byte with a checksum computed over the whole buffer.
 */
using AddressableStrings.Utils;
using ProtocolHelper.DataFieldTypes;
using System.Collections.Generic;

namespace TransportReadWrite
{
    public class Query : IDataField
    {
        private readonly UInt16DataField _command = new UInt16DataField(true);
        private readonly ByteDataField _address = new ByteDataField();
        private readonly ByteDataField _chkSum = new ByteDataField();

        private List<IDataField> Fields;

        public Query()
        {
            Fields = new List<IDataField>()
            {
                _command,
                _address,
                _chkSum
            };
        }

        public Query(byte address) : this()
        {
            _address.Value = address;
        }

        public Query(byte address, ushort command) : this()
        {
            _address.Value = address;
            _command.Value = command;
        }

        public uint Length { get; private set; }

        public bool BigEndian { get; set; }

        public void Pack(byte[] array, ref uint offset)
        {
            foreach (IDataField df in Fields)
            {
                df.Pack(array, ref offset);
            }
        }

        public void UnPack(byte[] array, ref uint offset)
        {
            foreach (IDataField df in Fields)
            {
                df.UnPack(array, ref offset);
            }
        }

        public byte[] AsBytes
        {
            get
            {
                uint ofst = 0;
                // The buffer is sized for exactly two command bytes, one address byte and one
                // checksum byte.
                byte[] bytes = new byte[4];
                Pack(bytes, ref ofst);
                // The checksum is computed while byte 3 still holds the packed _chkSum value. That
                // byte is then overwritten with the result.
                bytes[3] = CheckSum.CalculateChecksum(bytes);
                return bytes;
            }
        }
    }
}
