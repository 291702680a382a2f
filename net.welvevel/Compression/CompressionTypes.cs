using System;

namespace net.welvevel.Compression
{
    /// <summary>
    /// Enumeration of the Compresson types
    /// </summary>
    public enum CompressionType
    {
        /// <summary>
        /// Type ZIP
        /// </summary>
        ZIP
    }
}
