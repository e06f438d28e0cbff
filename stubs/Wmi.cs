// STAND-IN for WMI (System.Management, class Win32_Service) on machines without Windows.
// Compiled into upgrade_db instead of System.Management when not building on Windows (see upgrade_db.csproj).
// The services are the files of $STUBS_ROOT/services (default /var/tmp/retail-stubs/services), one per
// service, named after it, holding "Key=Value" lines (PathName, StartName ...), as stubs/bin/sc keeps them.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    internal class SelectQuery
    {
        public readonly string ClassName;

        public SelectQuery(string ClassName)
        {
            this.ClassName = ClassName;
        }
    }

    internal class ManagementObject
    {
        private readonly Dictionary<string, string> _Properties = new Dictionary<string, string>();

        public object this[string Name]
        {
            get { string v; return _Properties.TryGetValue(Name, out v) ? v : null; }
        }

        internal static ManagementObject FromServiceFile(string FileName)
        {
            ManagementObject o = new ManagementObject();
            o._Properties["Name"] = Path.GetFileName(FileName);
            o._Properties["PathName"] = "";
            o._Properties["StartName"] = "LocalSystem";
            foreach (string line in File.ReadAllLines(FileName))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                    o._Properties[line.Substring(0, i)] = line.Substring(i + 1);
            }
            return o;
        }
    }

    internal class ManagementObjectSearcher
    {
        private readonly SelectQuery _Query;

        public ManagementObjectSearcher(SelectQuery Query)
        {
            _Query = Query;
        }

        public IEnumerable<ManagementObject> Get()
        {
            if (_Query.ClassName != "Win32_Service")
                throw new NotSupportedException("Stand-in WMI : seule la classe Win32_Service est connue");
            string root = Environment.GetEnvironmentVariable("STUBS_ROOT");
            string dir = Path.Combine(string.IsNullOrEmpty(root) ? "/var/tmp/retail-stubs" : root, "services");
            List<ManagementObject> services = new List<ManagementObject>();
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                    services.Add(ManagementObject.FromServiceFile(file));
            }
            return services;
        }
    }
}
