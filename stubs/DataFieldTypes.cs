/*
 * Stands in for the ProtocolHelper library's data field types (not available here): typed fields
 * that pack into and unpack from a byte buffer at a moving offset.
 */
using System;

namespace ProtocolHelper.DataFieldTypes
{
    public interface IDataField
    {
        uint Length { get; }

        bool BigEndian { get; set; }

        void Pack(byte[] array, ref uint offset);

        void UnPack(byte[] array, ref uint offset);
    }

    /// <summary>
    /// Byte order of a 32-bit value: BigEndianRegisterInverted puts the low 16-bit register first,
    /// each register high byte first.
    /// </summary>
    public enum Int32ByteOrder
    {
        BigEndianRegisterInverted
    }

    public class UInt16DataField : IDataField
    {
        public UInt16DataField(bool bigEndian)
        {
            BigEndian = bigEndian;
        }

        public ushort Value { get; set; }

        public uint Length { get { return 2; } }

        public bool BigEndian { get; set; }

        public void Pack(byte[] array, ref uint offset)
        {
            byte high = (byte)(Value >> 8);
            byte low = (byte)Value;
            array[offset] = BigEndian ? high : low;
            array[offset + 1] = BigEndian ? low : high;
            offset += Length;
        }

        public void UnPack(byte[] array, ref uint offset)
        {
            int first = array[offset];
            int second = array[offset + 1];
            Value = (ushort)(BigEndian ? (first << 8) | second : (second << 8) | first);
            offset += Length;
        }
    }

    public class Int16DataField : IDataField
    {
        private readonly UInt16DataField _word;

        public Int16DataField(bool bigEndian)
        {
            _word = new UInt16DataField(bigEndian);
        }

        public short Value
        {
            get { return (short)_word.Value; }
            set { _word.Value = (ushort)value; }
        }

        public uint Length { get { return 2; } }

        public bool BigEndian
        {
            get { return _word.BigEndian; }
            set { _word.BigEndian = value; }
        }

        public void Pack(byte[] array, ref uint offset)
        {
            _word.Pack(array, ref offset);
        }

        public void UnPack(byte[] array, ref uint offset)
        {
            _word.UnPack(array, ref offset);
        }
    }

    public class ByteDataField : IDataField
    {
        public byte Value { get; set; }

        public uint Length { get { return 1; } }

        public bool BigEndian { get; set; }

        public void Pack(byte[] array, ref uint offset)
        {
            array[offset] = Value;
            offset += Length;
        }

        public void UnPack(byte[] array, ref uint offset)
        {
            Value = array[offset];
            offset += Length;
        }
    }

    public class FloatOrderField : IDataField
    {
        /// <summary>
        /// BigEndianRegisterInverted is the one order this project uses.
        /// </summary>
        public FloatOrderField(Int32ByteOrder order)
        {
            BigEndian = true;
        }

        public float Value { get; set; }

        public uint Length { get { return 4; } }

        public bool BigEndian { get; set; }

        public void Pack(byte[] array, ref uint offset)
        {
            uint bits = BitConverter.SingleToUInt32Bits(Value);
            var low = new UInt16DataField(true) { Value = (ushort)bits };
            var high = new UInt16DataField(true) { Value = (ushort)(bits >> 16) };
            low.Pack(array, ref offset);
            high.Pack(array, ref offset);
        }

        public void UnPack(byte[] array, ref uint offset)
        {
            var low = new UInt16DataField(true);
            var high = new UInt16DataField(true);
            low.UnPack(array, ref offset);
            high.UnPack(array, ref offset);
            Value = BitConverter.UInt32BitsToSingle(((uint)high.Value << 16) | low.Value);
        }
    }
}
