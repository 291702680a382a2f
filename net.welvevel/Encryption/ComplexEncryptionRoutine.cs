/*
 * Declares a stream-based encryption contract that adds stream handling and start, step and end
 * methods to the byte-block routine, plus a matrix that returns such routines by integer position.
 */
using System.IO;

namespace net.welvevel.Encryption
{
    public interface ComplexEncryptionRoutine : SimpleEncryptionRoutine {
        void SetStreams(Stream inStrm, Stream outStrm);
        void Encrypt(Stream inStrm, Stream outStrm);
        void EncryptStart();
        /// <summary>
        /// The meaning of the returned int is left to each implementation.
        /// </summary>
        int EncryptStep();
        void EncryptEnd();
        void Decrypt(Stream inStrm, Stream outStrm);
        void DecryptStart();
        int DecryptStep();
        void DecryptEnd();
        void SetInStream(Stream In);
        Stream GetInStream();
        void SetOutStream(Stream Out);
        Stream GetOutStream();
        void ResetBuffer();
        void CloseStreams();
        void CloseInStream();
        void CloseOutStream();
    }

    public interface ComplexEncryptionRoutineMatrix
    {
        ComplexEncryptionRoutine GetEncoder(int pos);
        EncodeType GetEncodeType();
    }
}
