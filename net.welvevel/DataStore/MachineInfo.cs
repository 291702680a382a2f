using System;

namespace net.welvevel.DataStore
{
    /// <summary>
    /// The ids of this machine that a data store is bound to, read through the program's GetInfo.
    /// </summary>
    public class MachineInfo : webpasspro.GetInfo
    {
        /// <summary>
        /// Renames the base lookups to the names the data stores call.
        /// </summary>
        public string GetMacAddress()
        {
            return GetMACAddress();
        }

        public string GetCpuId()
        {
            return GetCPUId();
        }
    }
}
