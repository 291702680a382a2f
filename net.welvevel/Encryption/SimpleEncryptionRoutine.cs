using System;

namespace net.welvevel.Encryption {
    /**
    * \brief Interface only for simple Encrypters that can only Encrypt byteblocks
    * and have no special methods
    */
    public interface SimpleEncryptionRoutine {
        /**
        * \brief Encrypt a byte block to a encrypted bytearray
        * \param src Byte block to encrypt
        * \return Encrypted Byte array
        */
        byte[] Encode(byte[] src); 

        /**
        * \brief Decrypt a byte block to a the original bytearray
        * \param src Encrypted byte block
        * \return Decrypted Byte array
        */
        byte[] Decode(byte[] src);

        /**
        * \brief Return the EncryptionType of the Encrypter
        * \return EncryptionType of the encrypter
        */
        EncodeType GetEncodeType();
    }
}
