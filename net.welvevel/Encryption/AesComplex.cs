/*
 * Encrypts and decrypts whole byte arrays with AES, and inherits the buffer-by-buffer stream
 * members from StreamEncryptionRoutine, which call Encode and Decode once per block.
 */
using System;
using System.Security.Cryptography;

namespace net.welvevel.Encryption
{
    /**
     * \brief AES with the stream members; the 256-bit key and the IV are derived from the arrays given.
     */
    public class AesComplex : StreamEncryptionRoutine
    {
        protected byte[] key;
        protected byte[] iv;

        /// <summary>
        /// Leaves key and iv null for subclasses that derive them another way, as Aes2Complex does;
        /// both must be set before Encode or Decode is called.
        /// </summary>
        protected AesComplex()
        {
        }

        public AesComplex(byte[] Key, byte[] IV)
        {
            // SHA-256 gives 32 bytes, so AES runs with a 256-bit key; MD5 gives 16 bytes, the AES
            // block size that an IV needs.
            key = SHA256.Create().ComputeHash(Key);
            iv = MD5.Create().ComputeHash(IV);
        }

        public override byte[] Encode(byte[] src)
        {
            using (Aes aes = CreateAes())
            {
                return aes.CreateEncryptor().TransformFinalBlock(src, 0, src.Length);
            }
        }

        public override byte[] Decode(byte[] src)
        {
            using (Aes aes = CreateAes())
            {
                return aes.CreateDecryptor().TransformFinalBlock(src, 0, src.Length);
            }
        }

        public override EncodeType GetEncodeType()
        {
            return EncodeType.AES;
        }

        private Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Key = key;
            aes.IV = iv;
            return aes;
        }
    }
}
