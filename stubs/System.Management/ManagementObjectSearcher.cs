// Stand-in for System.Management (WMI) under Mono, whose own assembly throws
// NotImplementedException on every query. It answers the one query the program makes,
// "SELECT * FROM MSSerial_PortName": every entry named COM<n> in the working folder whose target
// exists (a converter stand-in's pty link) is an active serial port.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string scope, string query)
        {
            this.query = query;
        }

        public ManagementObject[] Get()
        {
            List<ManagementObject> found = new List<ManagementObject>();
            if (query.IndexOf("MSSerial_PortName", StringComparison.OrdinalIgnoreCase) < 0)
            {
                throw new NotSupportedException(query);
            }
            foreach (string entry in Directory.GetFileSystemEntries(Directory.GetCurrentDirectory(), "COM*"))
            {
                string name = Path.GetFileName(entry);
                if (Regex.IsMatch(name, "^COM[0-9]+$") && File.Exists(entry))
                {
                    ManagementObject port = new ManagementObject();
                    port["Active"] = true;
                    port["PortName"] = name;
                    found.Add(port);
                }
            }
            return found.ToArray();
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            set { properties[propertyName] = value; }
        }
    }
}
