/*
 * Converts between primitive values and byte arrays, storing integers and chars lowest byte first.
 * The GetBytes overloads allocate an array sized to the value and fill it through the private
 * toByteArray overloads. The To* readers take a caller's array and a startIndex and rebuild the
 * value through the GetXxxDataFromBytesLI helpers, so bytes written by one side read back
 * unchanged through the other. Float and double go straight to BitConverter, so their byte order
 * is the platform's. Private helpers that use highest-byte-first order sit alongside, and every
 * member is static with no shared state.
 */
using System;

namespace net.welvevel.Encryption
{
    /// <summary>
    /// 目前只支持小端存储模式
    /// </summary>
    public class BitConvert
    {
        #region GetBytes

        /// <summary>
        /// Produces a single byte, 1 for true and 0 for false; ToBool reads it back and treats any
        /// nonzero byte as true.
        /// </summary>
        public static byte[] GetBytes(bool value)
        {
            if (value)
            {
                byte[] tByte = new byte[1] { 1 };
                return tByte;
            }
            else
            {
                byte[] tByte = new byte[1];
                return tByte;
            }
        }

        /// <summary>
        /// Keeps only the low 8 bits of the char, so 0x4E2D becomes the single byte 0x2D and cannot
        /// be read back as the original.
        /// </summary>
        public static byte[] GetBytes(char value)
        {
            byte[] tByte = new byte[1];
            tByte[0] = (byte)value;
            return tByte;
        }

        /// <summary>
        /// With unicode set, the char's full 16 bits are written low byte first, so 0x4E2D becomes
        /// {0x2D, 0x4E}. Otherwise it behaves like the one-argument overload.
        /// </summary>
        public static byte[] GetBytes(char value, bool unicode)
        {
            if (unicode)
            {
                byte[] tByte = new byte[2];
                return toByteArray((short)value, tByte);
            }
            else
            {
                byte[] tByte = new byte[1];
                tByte[0] = (byte)value;
                return tByte;
            }
        }

        public static byte[] GetBytes(short value)
        {
            byte[] tByte = new byte[2];
            return toByteArray(value, tByte);
        }

        public static byte[] GetBytes(int value)
        {
            byte[] tByte = new byte[4];
            return toByteArray(value, tByte);
        }

        public static byte[] GetBytes(long value)
        {
            byte[] tByte = new byte[8];
            return toByteArray(value, tByte);
        }

        /// <summary>
        /// BitConverter uses the machine's own byte order, so the bytes match the integer
        /// overloads' low-first layout only on little-endian platforms.
        /// </summary>
        public static byte[] GetBytes(float value)
        {
            return BitConverter.GetBytes(value);
        }

        public static byte[] GetBytes(double value)
        {
            return BitConverter.GetBytes(value);
        }

        #endregion
        #region ToBoolean

        /// <summary>
        /// Reads one byte; indexing past the array's end throws IndexOutOfRangeException, as it
        /// does in every reader here.
        /// </summary>
        public static bool ToBool(byte[] value, int startIndex)
        {
            if (value[startIndex] == 0)
            {
                return false;
            }
            return true;
        }

        #endregion
        #region ToChar

        public static char ToChar(byte[] value, int startIndex)
        {
            return (char)value[startIndex];
        }

        /// <summary>
        /// The unicode path reads two bytes at startIndex and startIndex+1, so the array must hold
        /// both.
        /// </summary>
        public static char ToChar(byte[] value, int startIndex, bool unicode)
        {
            if (unicode)
            {
                // A short of 0x8000 or above is negative, and the cast to char wraps it back to
                // the same 16-bit code.
                return (char)ToInt16(value, startIndex);
            }
            else
            {
                return (char)value[startIndex];
            }
        }

        public static char ToUnicodeChar(byte[] value, int startIndex)
        {
            short tData = ToInt16(value, startIndex);
            return (char)tData;
        }

        #endregion
        #region ToInt/Float/Double...

        /// <summary>
        /// Needs eight bytes from startIndex onward, read lowest first.
        /// </summary>
        public static Int64 ToInt64(byte[] value, int startIndex)
        {
            return GetLongDataFromBytesLI(value, startIndex);
        }

        public static Int32 ToInt32(byte[] value, int startIndex)
        {
            return GetIntDataFromBytesLI(value, startIndex);
        }

        public static Int16 ToInt16(byte[] value, int startIndex)
        {
            return GetShortDataFromBytesLI(value, startIndex);
        }

        public static float ToFloat(byte[] value, int startIndex)
        {
            return BitConverter.ToSingle(value, startIndex);
        }

        public static double ToDouble(byte[] value, int startIndex)
        {
            return BitConverter.ToDouble(value, startIndex);
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Writes the low 16 bits of d high byte first at a[i] and a[i+1], the reverse of the order
        /// the public methods use.
        /// </summary>
        private static void PutShortDataIntoBytes(byte[] a, int i, int d)
        {
            a[i] = (byte)((d >> 8));
            a[i + 1] = (byte)(d);
        }

        private static void PutIntDataIntoBytes(byte[] a, int i, int d)
        {
            a[i] = (byte)((d >> 24));
            a[i + 1] = (byte)((d >> 16));
            a[i + 2] = (byte)((d >> 8));
            a[i + 3] = (byte)(d);
        }

        /// <summary>
        /// Stores a bool as a 4-byte big-endian int, 1 or 0, which GetBooleanDataFromBytes decodes.
        /// </summary>
        private static void PutBooleanDataIntoBytes(byte[] a, int i, bool d)
        {
            if (d)
            {
                PutIntDataIntoBytes(a, i, 1);
            }
            else
            {
                PutIntDataIntoBytes(a, i, 0);
            }
        }

        private static bool GetBooleanDataFromBytes(byte[] a, int i)
        {
            int d = GetIntDataFromBytes(a, i);
            // Only an exact 1 counts as true, unlike ToBool, which accepts any nonzero byte.
            if (d == 1)
            {
                return true;
            }
            else
            {
                return false;

            }
        }

        private static short GetShortDataFromBytes(byte[] a, int i)
        {
            // Reads a[i] as the high byte, so {0x12, 0x34} gives 0x1234.
            return (short)((a[i] << 8) + FORCE_UBYTE(a[i + 1]));
        }

        private static short GetShortDataFromBytesLI(byte[] a, int i)
        {
            // Reads a[i] as the low byte, so {0x34, 0x12} gives 0x1234. Results of 0x8000 or above
            // wrap negative in the short cast.
            return (short)((a[i + 1] << 8) + FORCE_UBYTE(a[i]));
        }

        private static int GetIntDataFromBytes(byte[] a, int i)
        {
            return (((a[i]) << 24) + (FORCE_UBYTE(a[i + 1]) << 16) + (FORCE_UBYTE(a[i + 2]) << 8) + FORCE_UBYTE(a[i + 3]));
        }

        private static int GetIntDataFromBytesLI(byte[] a, int i)
        {
            // The top byte shifted left by 24 can overflow into the sign bit, and in the default
            // unchecked context this yields the negative int that has the same bits.
            return (((a[i + 3]) << 24) + (FORCE_UBYTE(a[i + 2]) << 16) + (FORCE_UBYTE(a[i + 1]) << 8) + FORCE_UBYTE(a[i]));
        }

        private static long GetLongDataFromBytes(byte[] a, int i)
        {
            long d = 0;
            long le = 0;
            le = FORCE_UBYTE(a[i + 0]); le <<= (8 * 7); d += le;
            le = FORCE_UBYTE(a[i + 1]); le <<= (8 * 6); d += le;
            le = FORCE_UBYTE(a[i + 2]); le <<= (8 * 5); d += le;
            le = FORCE_UBYTE(a[i + 3]); le <<= (8 * 4); d += le;
            le = FORCE_UBYTE(a[i + 4]); le <<= (8 * 3); d += le;
            le = FORCE_UBYTE(a[i + 5]); le <<= (8 * 2); d += le;
            le = FORCE_UBYTE(a[i + 6]); le <<= (8 * 1); d += le;
            le = FORCE_UBYTE(a[i + 7]); d += le;
            return d;
        }

        private static long GetLongDataFromBytesLI(byte[] a, int i)
        {
            long d = 0;
            long le = 0;
            // Each byte is widened to long before its shift, so byte 7 moved up by 56 bits is not
            // lost. The additions never overlap, so they act as bitwise OR.
            le = FORCE_UBYTE(a[i + 7]); le <<= (8 * 7); d += le;
            le = FORCE_UBYTE(a[i + 6]); le <<= (8 * 6); d += le;
            le = FORCE_UBYTE(a[i + 5]); le <<= (8 * 5); d += le;
            le = FORCE_UBYTE(a[i + 4]); le <<= (8 * 4); d += le;
            le = FORCE_UBYTE(a[i + 3]); le <<= (8 * 3); d += le;
            le = FORCE_UBYTE(a[i + 2]); le <<= (8 * 2); d += le;
            le = FORCE_UBYTE(a[i + 1]); le <<= (8 * 1); d += le;
            le = FORCE_UBYTE(a[i + 0]); d += le;
            return d;
        }

        /// <summary>
        /// Writes the high 32 bits, then the low 32, big-endian into array[0..7] regardless of its
        /// length, so the array needs at least eight elements.
        /// </summary>
        private static byte[] longToBytes(long n, byte[] array)
        {
            int i;
            i = (int)(n >> 32);
            array[0] = (byte)(i >> 24);
            array[1] = (byte)((i >> 16) & 0xFF);
            array[2] = (byte)((i >> 8) & 0xFF);
            array[3] = (byte)i;
            i = (int)n;
            array[4] = (byte)(i >> 24);
            array[5] = (byte)((i >> 16) & 0xFF);
            array[6] = (byte)((i >> 8) & 0xFF);
            array[7] = (byte)i;
            return array;
        }

        /// <summary>
        /// Masks to 0..255, so -1 gives 255.
        /// </summary>
        private static int FORCE_UBYTE(int a)
        {
            return (a & 0xFF);
        }

        private static int FORCE_USHORT(int a)
        {
            return (a & 0xFFFF);
        }

        /// <summary>
        /// 将一个16位的整数转换为二进制码
        /// </summary>
        private static byte[] toByteArray(short j, byte[] array)
        {
            short i;
            byte o;
            // Byte x is the value shifted right by 8x bits and then cut to its lowest byte, so
            // array[0] holds the lowest byte.
            for (int x = 0; x < array.Length; x++)
            {
                i = j;
                if (x > 0)
                {
                    //需要右移的位数 
                    i >>= (x * 8);
                }
                //取最后一个字节码 
                i = (Int16)(i % (0xFF00));
                o = (byte)(i);
                array[x] = o;
            }
            return array;
        }

        /// <summary>
        /// 将一个32位的整数转换为二进制码
        /// </summary>
        private static byte[] toByteArray(int j, byte[] array)
        {
            int i;
            byte o;
            for (int x = 0; x < array.Length; x++)
            {
                i = j;
                if (x > 0)
                {
                    //需要右移的位数 
                    i >>= (x * 8);
                }
                //取最后一个字节码 
                i = (int)(i % (0xFF000000L));
                o = (byte)(i);
                array[x] = o;
            }
            return array;
        }

        /// <summary>
        /// 将一个64位的整数转换为二进制码
        /// </summary>
        private static byte[] toByteArray(Int64 j, byte[] array)
        {
            Int64 i;
            byte o;
            for (int x = 0; x < array.Length; x++)
            {
                i = j;
                if (x > 0)
                {
                    //需要右移的位数 
                    i >>= (x * 8);
                }
                //取最后一个字节码 
                i = (i % (0xFF000000L));
                o = (byte)(i);
                array[x] = o;
            }
            return array;
        }

        /// <summary>
        /// 输入转换位boolean
        /// </summary>
        private static bool intToBoolean(int i)
        {
            // Only 1 maps to true; every other value, including 2 or -1, gives false.
            if (i == 1)
            {
                return true;
            }
            return false;
        }

        private static int booleanToInt(bool b)
        {
            if (b == true)
            {
                return 1;
            }
            return 0;
        }

        #endregion
    }
}
