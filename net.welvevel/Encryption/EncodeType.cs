using System;

namespace net.welvevel.Encryption
{
    /**
     * \brief Enum with all possible Encryption types
     */
    public enum EncodeType {
        /// <summary>
        /// Underlying values: AES is 0, RSA is 1; reordering changes them.
        /// </summary>
        AES, RSA
    }
}
