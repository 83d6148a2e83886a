/*
 * Stands in for the Modbus RTU library (not available here): read (0x03) and write-multiple
 * (0x10) request frames, and a response base that checks a reply's CRC and exception bit and
 * decodes its data into typed fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtocolHelper.DataFieldTypes;

namespace Modbus
{
    internal static class ModbusCrc
    {
        /// <summary>
        /// Modbus CRC-16 (initial 0xFFFF, polynomial 0xA001) of the first length bytes.
        /// </summary>
        public static ushort Compute(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// The frame with its CRC appended, low byte first.
        /// </summary>
        public static byte[] Append(byte[] body)
        {
            byte[] frame = new byte[body.Length + 2];
            Array.Copy(body, frame, body.Length);
            ushort crc = Compute(body, body.Length);
            frame[body.Length] = (byte)crc;
            frame[body.Length + 1] = (byte)(crc >> 8);
            return frame;
        }

        public static bool Check(byte[] frame)
        {
            if (frame.Length < 4)
            {
                return false;
            }
            ushort crc = Compute(frame, frame.Length - 2);
            return frame[frame.Length - 2] == (byte)crc && frame[frame.Length - 1] == (byte)(crc >> 8);
        }
    }

    public class ModbusRegisterDefinition
    {
        public ModbusRegisterDefinition(byte slaveAddress, ushort register)
        {
            SlaveAddress = slaveAddress;
            Register = register;
        }

        public byte SlaveAddress { get; private set; }

        public ushort Register { get; private set; }
    }

    public class ModbusRtuMessageQueryBase
    {
        private readonly byte[] _frame;

        public ModbusRtuMessageQueryBase(byte address, ushort register, ushort registerCount)
            : this(address, 0x03, new byte[]
            {
                (byte)(register >> 8), (byte)register, (byte)(registerCount >> 8), (byte)registerCount
            })
        {
        }

        public ModbusRtuMessageQueryBase(ModbusRegisterDefinition definition, ushort registerCount)
            : this(definition.SlaveAddress, definition.Register, registerCount)
        {
        }

        protected ModbusRtuMessageQueryBase(byte address, byte function, byte[] data)
        {
            byte[] body = new byte[data.Length + 2];
            body[0] = address;
            body[1] = function;
            Array.Copy(data, 0, body, 2, data.Length);
            _frame = ModbusCrc.Append(body);
        }

        public byte[] AsBytes
        {
            get { return (byte[])_frame.Clone(); }
        }
    }

    public class ModbusRtuWriteBlockQuery : ModbusRtuMessageQueryBase
    {
        public ModbusRtuWriteBlockQuery(byte address, ushort register, ushort[] data)
            : this(address, register, ToBytes(data))
        {
        }

        /// <summary>
        /// Bytes go two to a register in order; an odd last byte is padded with zero.
        /// </summary>
        public ModbusRtuWriteBlockQuery(byte address, ushort register, byte[] data)
            : base(address, 0x10, BlockData(register, data))
        {
        }

        private static byte[] ToBytes(ushort[] words)
        {
            byte[] bytes = new byte[words.Length * 2];
            for (int i = 0; i < words.Length; i++)
            {
                bytes[2 * i] = (byte)(words[i] >> 8);
                bytes[2 * i + 1] = (byte)words[i];
            }
            return bytes;
        }

        private static byte[] BlockData(ushort register, byte[] data)
        {
            int count = (data.Length + 1) / 2;
            byte[] block = new byte[5 + count * 2];
            block[0] = (byte)(register >> 8);
            block[1] = (byte)register;
            block[2] = (byte)(count >> 8);
            block[3] = (byte)count;
            block[4] = (byte)(count * 2);
            Array.Copy(data, 0, block, 5, data.Length);
            return block;
        }
    }

    public abstract class ModbusRtuMessageResponseBase
    {
        protected List<IDataField> FieldList = new List<IDataField>();

        public abstract double Value { get; }

        /// <summary>
        /// Checks the CRC and the exception bit, throwing InvalidDataException with the reason,
        /// then decodes a 0x03 reply's data into FieldList in order.
        /// </summary>
        public void UnPack(byte[] frame)
        {
            if (!ModbusCrc.Check(frame))
            {
                throw new InvalidDataException("Modbus reply CRC mismatch");
            }
            if ((frame[1] & 0x80) != 0)
            {
                throw new InvalidDataException(string.Format(
                    "Modbus exception reply to function 0x{0:X2}: code 0x{1:X2}", frame[1] & 0x7F, frame[2]));
            }
            if (frame[1] == 0x03)
            {
                uint offset = 3;
                foreach (IDataField field in FieldList)
                {
                    field.UnPack(frame, ref offset);
                }
            }
        }
    }
}
