using System;

namespace net.welvevel.Encryption
{
    /// <summary>
    /// Float and double conversions for BitConvert, little-endian (the byte order of the hosts it runs on) as BitConvert is
    /// </summary>
    public class Converter
    {
        public static byte[] toByte(float value)
        {
            return BitConverter.GetBytes(value);
        }

        public static byte[] toByte(double value)
        {
            return BitConverter.GetBytes(value);
        }

        public static float toFloat(byte[] value, int startIndex)
        {
            return BitConverter.ToSingle(value, startIndex);
        }

        public static double toDouble(byte[] value, int startIndex)
        {
            return BitConverter.ToDouble(value, startIndex);
        }
    }
}
