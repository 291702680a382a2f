using System;

namespace net.welvevel.Encryption
{
    /**
     * \brief Interface for a Encryption Routine Matrix
     */
    public interface SimpleEncryptionRoutineMatrix
    {
        /**
         * \brief Get the SimpleEncryption Routine on the position pos
         * \param pos The position of the Encoder
         * \return Encoder at position pos with Type SimpleEncryptionRoutine
         */
        SimpleEncryptionRoutine GetEncoder(int pos);

        /**
         * \brief Return the EncryptionType
         * \return EncryptionType of the EncodingRoutine
         */
        EncodeType GetEncodeType();
    }
}
