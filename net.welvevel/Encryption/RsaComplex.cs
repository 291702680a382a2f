/*
 * Encrypts byte arrays with RsaSimple one byte at a time, turning each byte into a four-byte
 * block, and gets its stream members from StreamEncryptionRoutine.
 */
using System;

namespace net.welvevel.Encryption
{
    /**
     * \brief RSA with the stream members: each byte is encoded to a four-byte block.
     */
    public class RsaComplex : StreamEncryptionRoutine
    {
        private RsaSimple rsa;

        public RsaComplex(long p, long q, long n, long e, long d)
        {
            rsa = new RsaSimple(p, q, n, e, d);
        }

        public override byte[] Encode(byte[] src)
        {
            // The output is four times the input: 100 bytes encode to 400.
            byte[] dst = new byte[src.Length * 4];
            for (int i = 0; i < src.Length; i++)
            {
                Array.Copy(rsa.Encode(new byte[] { src[i] }), 0, dst, i * 4, 4);
            }
            return dst;
        }

        public override byte[] Decode(byte[] src)
        {
            // Integer division drops a trailing part shorter than four bytes, so 402 bytes decode
            // to 100.
            byte[] dst = new byte[src.Length / 4];
            byte[] block = new byte[4];
            for (int i = 0; i < dst.Length; i++)
            {
                Array.Copy(src, i * 4, block, 0, 4);
                dst[i] = rsa.Decode(block)[0];
            }
            return dst;
        }

        public override EncodeType GetEncodeType()
        {
            return EncodeType.RSA;
        }
    }
}
