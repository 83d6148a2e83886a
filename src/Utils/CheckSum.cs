/*
 * The one-byte checksum of a command frame: the 8-bit sum of every byte before the last, which is
 * the checksum's own place.
 */
namespace AddressableStrings.Utils
{
    public static class CheckSum
    {
        public static byte CalculateChecksum(byte[] frame)
        {
            byte sum = 0;
            for (int i = 0; i < frame.Length - 1; i++)
            {
                sum += frame[i];
            }
            return sum;
        }
    }
}
