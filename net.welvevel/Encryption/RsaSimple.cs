using System;

namespace net.welvevel.Encryption
{
    /**
     * \brief The program's RSA black box as a SimpleEncryptionRoutine.
     *
     * A block is a char's one byte or an int's four, little-endian as BitConvert,
     * read as an unsigned number below n; it is returned as four bytes.
     */
    public class RsaSimple : webpasspro.blackbox, SimpleEncryptionRoutine
    {
        public RsaSimple(long p, long q, long n, long e, long d)
        {
            setVars(p, q, n, e, d);
        }

        public byte[] Encode(byte[] src)
        {
            // The cast keeps the low 32 bits, so every block comes back as exactly four bytes.
            return BitConverter.GetBytes((uint)encode(ToNumber(src)));
        }

        public byte[] Decode(byte[] src)
        {
            return BitConverter.GetBytes((uint)decode(ToNumber(src)));
        }

        public EncodeType GetEncodeType()
        {
            return EncodeType.RSA;
        }

        /// <summary>
        /// src[0] is the low byte: {0x01, 0x02} gives 0x0201 = 513. Empty input gives 0; past eight
        /// bytes, the highest-index bytes shift out of the top.
        /// </summary>
        private static long ToNumber(byte[] src)
        {
            long v = 0;
            for (int i = src.Length - 1; i >= 0; i--)
            {
                v = (v << 8) | src[i];
            }
            return v;
        }
    }
}
