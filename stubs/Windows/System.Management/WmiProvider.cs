/*
 * Stands in for the WMI providers behind the classes the Garranix libraries query. Each class is
 * answered from this machine (/proc, /sys, the environment), Win32_OptionalFeature from the
 * feature state file. Values carry the CIM types WMI hands out: uint16 as ushort, uint32 as uint,
 * uint64 as ulong, sint16 as short, arrays as typed arrays.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    internal static class WmiProvider
    {
        internal const string DefaultNamespace = @"root\cimv2";
        private const string TerminalServicesNamespace = @"root\cimv2\terminalservices";

        public static List<IDictionary<string, object>> GetInstances(string ns, string className)
        {
            ns = ns.ToLowerInvariant();
            if (ns != DefaultNamespace && ns != TerminalServicesNamespace)
                throw new ManagementException("Invalid namespace");
            switch (ns == TerminalServicesNamespace ? "ts:" + className.ToLowerInvariant() : className.ToLowerInvariant())
            {
                case "win32_optionalfeature": return OptionalFeatures();
                case "win32_processor": return Processors();
                case "win32_computersystem": return ComputerSystem();
                case "win32_physicalmemory": return PhysicalMemory();
                case "win32_cdromdrive": return CdromDrives();
                case "win32_videocontroller": return VideoControllers();
                case "win32_terminalservicesetting":
                // This class is answered in both namespaces here, while Windows Vista and later
                // expose it only under root\cimv2\terminalservices.
                case "ts:win32_terminalservicesetting": return TerminalServiceSetting();
            }
            throw new ManagementException("Not found");
        }

        private static IDictionary<string, object> Props(string className, params object[] namesAndValues)
        {
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "CreationClassName", className } };
            for (var i = 0; i < namesAndValues.Length; i += 2)
                result[(string)namesAndValues[i]] = namesAndValues[i + 1];
            return result;
        }

        private static List<IDictionary<string, object>> OptionalFeatures()
        {
            return FeatureStateFile.Features(FeatureStateFile.ReadLines())
                .Select(f => Props("Win32_OptionalFeature", "Name", f[0], "InstallState", uint.Parse(f[1]),
                                   "Caption", f.Length > 2 ? f[2] : f[0]))
                .ToList();
        }

        private static string ReadText(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The blocks of /proc/cpuinfo, one per logical processor, as name/value pairs.
        /// </summary>
        private static List<Dictionary<string, string>> CpuInfo()
        {
            var result = new List<Dictionary<string, string>>();
            Dictionary<string, string> block = null;
            foreach (var line in (ReadText("/proc/cpuinfo") ?? "").Split('\n'))
            {
                var colon = line.IndexOf(':');
                if (colon < 0)
                {
                    block = null;
                    continue;
                }
                if (block == null)
                    result.Add(block = new Dictionary<string, string>());
                block[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            return result;
        }

        private static string Get(Dictionary<string, string> block, string key)
        {
            string value;
            return block.TryGetValue(key, out value) ? value : null;
        }

        private static uint CacheSizeKb(int level)
        {
            foreach (var dir in Directory.Exists("/sys/devices/system/cpu/cpu0/cache") ? Directory.GetDirectories("/sys/devices/system/cpu/cpu0/cache") : new string[0])
            {
                if (ReadText(Path.Combine(dir, "level")) == level.ToString())
                    return uint.Parse((ReadText(Path.Combine(dir, "size")) ?? "0K").TrimEnd('K'));
            }
            return 0;
        }

        private static List<IDictionary<string, object>> Processors()
        {
            var width = (ushort)(Environment.Is64BitOperatingSystem ? 64 : 32);
            return CpuInfo().GroupBy(b => Get(b, "physical id") ?? "0").Select(g =>
            {
                var b = g.First();
                var caption = string.Format("{0} Family {1} Model {2} Stepping {3}", width == 64 ? "x86_64" : "x86",
                                            Get(b, "cpu family"), Get(b, "model"), Get(b, "stepping"));
                // CurrentClockSpeed and MaxClockSpeed both take the current MHz of the package's
                // first logical processor, whereas Windows reports the rated maximum separately
                // from the current speed.
                var mhz = (uint)double.Parse(Get(b, "cpu MHz") ?? "0", Globalization.CultureInfo.InvariantCulture);
                return Props("Win32_Processor",
                             "DeviceID", "CPU" + g.Key, "Name", Get(b, "model name"), "Manufacturer", Get(b, "vendor_id"),
                             "Caption", caption, "Description", caption, "AddressWidth", width, "DataWidth", width,
                             "Architecture", (ushort)(width == 64 ? 9 : 0), "ProcessorType", (ushort)3,
                             "CurrentClockSpeed", mhz, "MaxClockSpeed", mhz,
                             "NumberOfCores", uint.Parse(Get(b, "cpu cores") ?? "1"),
                             "NumberOfLogicalProcessors", (uint)g.Count(),
                             "L2CacheSize", CacheSizeKb(2), "L3CacheSize", CacheSizeKb(3),
                             "SocketDesignation", "CPU " + g.Key, "Role", "CPU", "Status", "OK",
                             "SystemCreationClassName", "Win32_ComputerSystem", "SystemName", Environment.MachineName);
            }).ToList<IDictionary<string, object>>();
        }

        private static ulong MemTotalBytes()
        {
            var line = (ReadText("/proc/meminfo") ?? "").Split('\n').FirstOrDefault(l => l.StartsWith("MemTotal:"));
            return line == null ? 0 : ulong.Parse(line.Substring(9).Trim().Split(' ')[0]) * 1024;
        }

        private static List<IDictionary<string, object>> ComputerSystem()
        {
            var domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            if (domain == "(none)")
                domain = null;
            var now = DateTime.Now;
            var packages = CpuInfo().Select(b => Get(b, "physical id") ?? "0").Distinct().Count();
            // PartOfDomain is always false here, even when a DNS domain name fills Domain, whereas
            // Windows sets it true on a domain-joined machine.
            return new List<IDictionary<string, object>>
            {
                Props("Win32_ComputerSystem",
                      "Name", Environment.MachineName, "Caption", Environment.MachineName,
                      "DNSHostName", System.Net.Dns.GetHostName(),
                      "Domain", string.IsNullOrEmpty(domain) ? "WORKGROUP" : domain, "PartOfDomain", false,
                      "Workgroup", string.IsNullOrEmpty(domain) ? "WORKGROUP" : null,
                      "Manufacturer", ReadText("/sys/class/dmi/id/sys_vendor"), "Model", ReadText("/sys/class/dmi/id/product_name"),
                      "NumberOfProcessors", (uint)packages, "NumberOfLogicalProcessors", (uint)Environment.ProcessorCount,
                      "TotalPhysicalMemory", MemTotalBytes(),
                      "UserName", Environment.UserDomainName + "\\" + Environment.UserName,
                      "SystemType", Environment.Is64BitOperatingSystem ? "x64-based PC" : "X86-based PC",
                      "CurrentTimeZone", (short)TimeZoneInfo.Local.GetUtcOffset(now).TotalMinutes,
                      "DaylightInEffect", TimeZoneInfo.Local.IsDaylightSavingTime(now),
                      "EnableDaylightSavingsTime", TimeZoneInfo.Local.SupportsDaylightSavingTime,
                      "Status", "OK")
            };
        }

        /// <summary>
        /// The memory modules are only known to root (SMBIOS), so this is one bank holding all of
        /// the memory the kernel reports.
        /// </summary>
        private static List<IDictionary<string, object>> PhysicalMemory()
        {
            // MemoryType and FormFactor are fixed at 0 here instead of being read from each module
            // as Windows does.
            return new List<IDictionary<string, object>>
            {
                Props("Win32_PhysicalMemory",
                      "Tag", "Physical Memory 0", "Name", "Physical Memory", "Caption", "Physical Memory",
                      "DeviceLocator", "RAM", "Capacity", MemTotalBytes(), "MemoryType", (ushort)0, "FormFactor", (ushort)0)
            };
        }

        private static List<IDictionary<string, object>> CdromDrives()
        {
            return (Directory.Exists("/sys/block") ? Directory.GetDirectories("/sys/block", "sr*") : new string[0]).Select(dir =>
            {
                var device = "/dev/" + Path.GetFileName(dir);
                var model = ReadText(Path.Combine(dir, "device/model"));
                // DeviceID and Drive carry the Linux device path and Name the sysfs model string,
                // unlike Windows, which gives the drive letter in Drive.
                return Props("Win32_CDROMDrive",
                             "DeviceID", device, "Drive", device, "Id", device, "Name", model, "Caption", model,
                             "Manufacturer", ReadText(Path.Combine(dir, "device/vendor")), "MediaType", "CD-ROM",
                             "MediaLoaded", (ReadText(Path.Combine(dir, "size")) ?? "0") != "0", "Status", "OK");
            }).ToList();
        }

        private static List<IDictionary<string, object>> VideoControllers()
        {
            var cards = Directory.Exists("/sys/class/drm") ? Directory.GetDirectories("/sys/class/drm", "card*").Where(d => !Path.GetFileName(d).Contains("-")) : new string[0];
            return cards.Select(dir =>
            {
                var vendor = ReadText(Path.Combine(dir, "device/vendor")) ?? "0x0";
                var device = ReadText(Path.Combine(dir, "device/device")) ?? "0x0";
                var driverLink = new DirectoryInfo(Path.Combine(dir, "device/driver"));
                var driver = driverLink.Exists ? Path.GetFileName(Path.GetFullPath(Path.Combine(dir, "device/driver/."))) : null;
                var mode = Directory.GetDirectories("/sys/class/drm", Path.GetFileName(dir) + "-*")
                    .Select(c => (ReadText(Path.Combine(c, "modes")) ?? "").Split('\n')[0]).FirstOrDefault(m => m.Contains("x"));
                // Name, Caption and AdapterCompatibility all carry the kernel driver's name, or
                // null when no driver is bound, whereas Windows gives the adapter's name and
                // vendor.
                var props = Props("Win32_VideoController",
                                  "DeviceID", "VideoController" + Path.GetFileName(dir).Substring(4),
                                  "Name", driver, "Caption", driver, "AdapterCompatibility", driver,
                                  "PNPDeviceID", string.Format("PCI\\VEN_{0}&DEV_{1}", vendor.Substring(2).ToUpperInvariant(), device.Substring(2).ToUpperInvariant()),
                                  "Status", "OK");
                if (mode != null)
                {
                    props["CurrentHorizontalResolution"] = uint.Parse(mode.Split('x')[0]);
                    props["CurrentVerticalResolution"] = uint.Parse(new string(mode.Split('x')[1].TakeWhile(char.IsDigit).ToArray()));
                }
                return props;
            }).ToList();
        }

        /// <summary>
        /// Remote desktop connections count as allowed when something listens on its port, 3389.
        /// </summary>
        private static List<IDictionary<string, object>> TerminalServiceSetting()
        {
            var listening = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == 3389);
            // TerminalServerMode, SingleSession and LicensingType are fixed values in this stub,
            // whereas Windows reports the machine's configured settings.
            return new List<IDictionary<string, object>>
            {
                Props("Win32_TerminalServiceSetting",
                      "ServerName", Environment.MachineName, "Caption", "Terminal Service Setting",
                      "TerminalServerMode", 0u, "AllowTSConnections", listening ? 1u : 0u, "SingleSession", 1u,
                      "LicensingType", 5u, "LicensingName", "Remote Desktop for Administration")
            };
        }
    }
}
