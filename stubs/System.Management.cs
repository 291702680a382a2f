// Stand-in for Windows' WMI (System.Management), which Mono does not implement on Linux.
// Only the members that webpasspro.GetInfo calls; each class is read from this machine:
// Win32_LogicalDisk from /etc/machine-id, Win32_NetworkAdapterConfiguration from /sys/class/net,
// Win32_Processor from /proc/cpuinfo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class PropertyData
    {
        public object Value;
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> values = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        public PropertyData this[string name]
        {
            get
            {
                PropertyData p;
                // Looking up a property name that is not there adds it here with a null Value,
                // unlike System.Management, which throws a ManagementException for a property the
                // object lacks.
                if (!values.TryGetValue(name, out p))
                {
                    values[name] = p = new PropertyData();
                }
                return p;
            }
        }
    }

    public class ManagementObject : IDisposable
    {
        private readonly string path;
        public PropertyDataCollection Properties = new PropertyDataCollection();

        public ManagementObject()
        {
        }

        // path: a WMI object path such as win32_logicaldisk.deviceid="C:"
        public ManagementObject(string path)
        {
            this.path = path;
        }

        public object this[string name]
        {
            get { return Properties[name].Value; }
        }

        public void Get()
        {
            // Only logical-disk paths are answered here, from local files; any other path throws
            // NotSupportedException, where the library would query WMI for it.
            if (path.StartsWith("win32_logicaldisk", StringComparison.OrdinalIgnoreCase))
            {
                // Windows shows a volume serial as 8 hex digits; the machine id is the stable id here.
                string id = ReadFirst("/etc/machine-id", "/var/lib/dbus/machine-id").Trim();
                Properties["VolumeSerialNumber"].Value = id.Substring(0, Math.Min(8, id.Length)).ToUpperInvariant();
                return;
            }
            throw new NotSupportedException("No WMI object " + path);
        }

        public void Dispose()
        {
        }

        internal static string ReadFirst(params string[] files)
        {
            foreach (string f in files)
            {
                if (File.Exists(f))
                {
                    return File.ReadAllText(f);
                }
            }
            throw new FileNotFoundException("None of " + string.Join(", ", files) + " can be read.");
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementClass
    {
        private readonly string name;

        public ManagementClass(string name)
        {
            this.name = name;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> list = new List<ManagementObject>();
            if (name.Equals("Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
            {
                string[] adapters = Directory.Exists("/sys/class/net") ? Directory.GetDirectories("/sys/class/net") : new string[0];
                Array.Sort(adapters, StringComparer.Ordinal);
                foreach (string dir in adapters)
                {
                    ManagementObject mo = new ManagementObject();
                    string mac = File.Exists(Path.Combine(dir, "address")) ? File.ReadAllText(Path.Combine(dir, "address")).Trim() : "";
                    string state = File.Exists(Path.Combine(dir, "operstate")) ? File.ReadAllText(Path.Combine(dir, "operstate")).Trim() : "";
                    // Each directory under /sys/class/net becomes an instance, and IPEnabled is
                    // true only when operstate reads "up", not when TCP/IP is bound as in WMI.
                    mo.Properties["MacAddress"].Value = mac == "" ? null : mac.ToUpperInvariant();
                    mo.Properties["IPEnabled"].Value = state == "up";
                    list.Add(mo);
                }
            }
            else if (name.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                // The fields of the first processor that name the model, not those that change (speed, BogoMIPS, ids of cores).
                string[] fields = { "vendor_id", "cpu family", "model", "stepping", "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };
                string id = "";
                foreach (string line in ManagementObject.ReadFirst("/proc/cpuinfo").Split('\n'))
                {
                    if (line.Trim() == "")
                    {
                        if (id != "") break;
                        continue;
                    }
                    int colon = line.IndexOf(':');
                    if (colon > 0 && Array.IndexOf(fields, line.Substring(0, colon).Trim()) >= 0)
                    {
                        id += line.Substring(colon + 1).Trim().Replace("0x", "");
                    }
                }
                ManagementObject mo = new ManagementObject();
                mo.Properties["ProcessorId"].Value = id.ToUpperInvariant();
                list.Add(mo);
            }
            else
            {
                throw new NotSupportedException("No WMI class " + name);
            }
            return new ManagementObjectCollection(list);
        }
    }
}
