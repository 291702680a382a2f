using System;
using System.Security.Cryptography;
using System.Text;

namespace net.welvevel.Encryption
{
    /**
     * \brief AES with a key of keySize bits derived from a pass phrase and an IV from initVector.
     *
     * Each Encode puts a random salt of minSaltLength to maxSaltLength bytes (behind its length)
     * before the plain text, so that the same text encodes differently each time; Decode takes it off.
     */
    public class Aes2Complex : AesComplex
    {
        private int minSaltLength;
        private int maxSaltLength;
        private static RandomNumberGenerator rng = RandomNumberGenerator.Create();

        public Aes2Complex(string passPhrase, string initVector, int minSaltLength, int maxSaltLength, int keySize)
        {
            this.minSaltLength = minSaltLength;
            this.maxSaltLength = maxSaltLength;
            // The IV is the MD5 hash of initVector, 16 bytes to match the AES block, and it also
            // salts the key derivation, so equal pass phrase and initVector always give equal key
            // and IV.
            iv = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(initVector));
            byte[] derived = new Rfc2898DeriveBytes(passPhrase, iv).GetBytes(keySize / 8);
            // AES takes a key of 128, 192 or 256 bits: the derived bits lead, zeros fill the rest
            key = new byte[keySize <= 128 ? 16 : keySize <= 192 ? 24 : 32];
            Array.Copy(derived, key, derived.Length);
        }

        public override byte[] Encode(byte[] src)
        {
            byte[] r = new byte[4];
            rng.GetBytes(r);
            // Salt length lies in minSaltLength..maxSaltLength inclusive: with 4 and 255 the
            // modulus is 252, so 4 + (0..251) gives 4..255.
            int saltLength = minSaltLength + (int)(BitConverter.ToUInt32(r, 0) % (uint)(maxSaltLength - minSaltLength + 1));
            byte[] salted = new byte[4 + saltLength + src.Length];
            // Layout is [4-byte salt length][salt][plain], in the machine byte order BitConverter
            // uses on both sides.
            Array.Copy(BitConverter.GetBytes(saltLength), salted, 4);
            byte[] salt = new byte[saltLength];
            rng.GetBytes(salt);
            Array.Copy(salt, 0, salted, 4, saltLength);
            Array.Copy(src, 0, salted, 4 + saltLength, src.Length);
            return base.Encode(salted);
        }

        public override byte[] Decode(byte[] src)
        {
            byte[] salted = base.Decode(src);
            // With a 7-byte salt and 10 plain bytes, salted is 21 bytes and the plain text starts
            // at offset 11.
            int start = 4 + BitConverter.ToInt32(salted, 0);
            byte[] plain = new byte[salted.Length - start];
            Array.Copy(salted, start, plain, 0, plain.Length);
            return plain;
        }
    }
}
