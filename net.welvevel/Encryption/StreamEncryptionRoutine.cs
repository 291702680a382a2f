using System;
using System.IO;

namespace net.welvevel.Encryption
{
    /**
     * \brief The stream members of the complex encrypters, written once for all of them.
     *
     * A stream is encrypted a buffer at a time: each buffer's encoded block is written
     * behind its length, and decrypting reads the blocks back the same way.
     */
    public abstract class StreamEncryptionRoutine : ComplexEncryptionRoutine
    {
        /// <summary>
        /// Each EncryptStep encodes at most this many plain bytes, so an encrypted stream holds one
        /// length-prefixed block per 4096 bytes of input, with the last block shorter.
        /// </summary>
        private const int BufferSize = 4096;
        private byte[] buffer = new byte[BufferSize];
        private Stream inStream;
        private Stream outStream;

        public abstract byte[] Encode(byte[] src);
        public abstract byte[] Decode(byte[] src);
        public abstract EncodeType GetEncodeType();

        public void SetStreams(Stream inStrm, Stream outStrm)
        {
            inStream = inStrm;
            outStream = outStrm;
        }

        public void SetInStream(Stream In)
        {
            inStream = In;
        }

        public Stream GetInStream()
        {
            return inStream;
        }

        public void SetOutStream(Stream Out)
        {
            outStream = Out;
        }

        public Stream GetOutStream()
        {
            return outStream;
        }

        public void Encrypt(Stream inStrm, Stream outStrm)
        {
            SetStreams(inStrm, outStrm);
            EncryptStart();
            while (EncryptStep() > 0)
            {
            }
            EncryptEnd();
        }

        public void EncryptStart()
        {
            ResetBuffer();
        }

        /**
         * \brief Encrypt the next buffer of the in stream to the out stream
         * \return The number of bytes read, 0 at the end of the in stream
         */
        public int EncryptStep()
        {
            // A zero-byte read is the only end signal, so Encrypt stops at the first empty read
            // and never writes a block for it.
            int read = inStream.Read(buffer, 0, buffer.Length);
            if (read == 0)
            {
                return 0;
            }
            // Only the bytes actually read are passed to Encode, because the last read is usually
            // short and the buffer tail still holds bytes from the previous step.
            byte[] plain = new byte[read];
            Array.Copy(buffer, plain, read);
            byte[] block = Encode(plain);
            // BitConverter writes the length in the machine's own byte order, and DecryptStep
            // reads it back the same way, so both sides must run with the same byte order.
            outStream.Write(BitConverter.GetBytes(block.Length), 0, 4);
            outStream.Write(block, 0, block.Length);
            return read;
        }

        public void EncryptEnd()
        {
            outStream.Flush();
            ResetBuffer();
        }

        public void Decrypt(Stream inStrm, Stream outStrm)
        {
            SetStreams(inStrm, outStrm);
            DecryptStart();
            while (DecryptStep() > 0)
            {
            }
            DecryptEnd();
        }

        public void DecryptStart()
        {
            ResetBuffer();
        }

        /**
         * \brief Decrypt the next block of the in stream to the out stream
         * \return The number of bytes read, 0 at the end of the in stream
         */
        public int DecryptStep()
        {
            if (Read(buffer, 4) == 0)
            {
                return 0;
            }
            int len = BitConverter.ToInt32(buffer, 0);
            // Math.Max keeps a negative length from throwing on allocation, so the check below
            // reports it as an EndOfStreamException instead.
            byte[] block = new byte[Math.Max(len, 0)];
            if (len < 0 || Read(block, len) < len)
            {
                throw new EndOfStreamException("The encrypted stream ends inside a block.");
            }
            byte[] plain = Decode(block);
            outStream.Write(plain, 0, plain.Length);
            // An empty block still returns 4, so decryption goes on past it and stops only at the
            // end of the in stream.
            return 4 + len;
        }

        public void DecryptEnd()
        {
            outStream.Flush();
            ResetBuffer();
        }

        public void ResetBuffer()
        {
            Array.Clear(buffer, 0, buffer.Length);
        }

        public void CloseStreams()
        {
            CloseInStream();
            CloseOutStream();
        }

        public void CloseInStream()
        {
            if (inStream != null)
            {
                inStream.Close();
            }
        }

        public void CloseOutStream()
        {
            if (outStream != null)
            {
                outStream.Close();
            }
        }

        // Reads count bytes from the in stream, fewer only at its end
        private int Read(byte[] b, int count)
        {
            int got = 0;
            int n;
            while (got < count && (n = inStream.Read(b, got, count - got)) > 0)
            {
                got += n;
            }
            return got;
        }
    }
}
