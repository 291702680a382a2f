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

        public static float toFloat(byte[] value)
        {
            return BitConverter.ToSingle(value, 0);
        }

        public static double toDouble(byte[] value)
        {
            return BitConverter.ToDouble(value, 0);
        }
    }
}
