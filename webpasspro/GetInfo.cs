/*
 * Reads hardware identifiers through WMI queries: a logical disk's volume serial, the MAC address
 * of the first IP-enabled network adapter, and the first processor's ProcessorId. It can also
 * check whether a given MAC address belongs to any adapter. Each method builds its own WMI object
 * or class, so the methods share no state and can be called in any order.
 */
using System;
using System.Management;

//Used to generate CPU and HD Serial Number
namespace webpasspro
{
	public class GetInfo
	{
		public string GetVolumeSerial(string strDriveLetter)
		{
			// An empty or null letter falls back to drive C, so the query path becomes
			// win32_logicaldisk.deviceid="C:".
			if(strDriveLetter =="" || strDriveLetter == null) {strDriveLetter = "C";}
			ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");
			// Get loads the instance's properties before the indexer reads VolumeSerialNumber.
			disk.Get();		
			return(disk["VolumeSerialNumber"].ToString());
		}

		public string GetMACAddress()
		{
			ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
			ManagementObjectCollection moc = mc.GetInstances();
			string macAddress = String.Empty;
			foreach(ManagementObject mo in moc)
			{
				// Only the first IP-enabled adapter is kept; later adapters are read past but
				// still disposed.
				if(macAddress == String.Empty && (bool)mo["IPEnabled"])
					macAddress = mo["MacAddress"].ToString();
				mo.Dispose();
			}
			return(macAddress);
		}

		public bool CheckMACAddress(string mac)
		{
			if(mac!=null)
			{
				// Both the argument and each adapter's address are upper-cased before comparing,
				// so the case of the hex digits doesn't matter.
				mac=mac.ToUpper();
			}
			ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
			ManagementObjectCollection moc = mc.GetInstances();
			string macAddress = string.Empty;
			foreach(ManagementObject mo in moc)
			{
				if(mo!=null)
				{
					object oMacAddress=mo["MacAddress"];
					if(oMacAddress!=null)
					{
						macAddress=oMacAddress.ToString();
					}
					mo.Dispose();
					if(macAddress!=null)
					{
						macAddress=macAddress.ToUpper();
					}
					if(macAddress==mac)
					{
						return(true);
					}
				}
			}
			return false;
		}

		public string GetCPUId()
		{
			string cpuInfo = String.Empty;
			ManagementClass mc = new ManagementClass("Win32_Processor");
			ManagementObjectCollection moc = mc.GetInstances();
			foreach(ManagementObject mo in moc)
			{
				// Keeps the first processor's ProcessorId; on a machine with several processors
				// the rest are ignored.
				if(cpuInfo == String.Empty)
				{		
					cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
				}
			}
			return(cpuInfo);
		}
	}
}
