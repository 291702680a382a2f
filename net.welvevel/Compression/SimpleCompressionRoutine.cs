using System;

namespace net.welvevel.Compression {
    /// <summary>
    /// Interface only for simple Compressors that can only Compress byteblocks
    /// and have no special methods
    /// </summary>
    public interface SimpleCompressionRoutine {
        /// <summary>
        /// Compress a byte block to a compressed bytearray
        /// </summary>
        /// <param name="src">Byte block to compress</param>
        /// <returns>Compressed Byte array</returns>
        byte[] Compress(byte[] src);

        /// <summary>
        /// Decompress a byte block to a the original bytearray
        /// </summary>
        /// <param name="src">compressed byte block</param>
        /// <returns>Decompressed Byte array</returns>
        byte[] Decompress(byte[] src);

        /// <summary>
        /// Return the CompressionType of the Compressor
        /// </summary>
        /// <returns>CompressionType of the compressor</returns>
        CompressionType GetCompressionType();
    }
}
