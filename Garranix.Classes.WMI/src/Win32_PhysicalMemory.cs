/*
 * Wraps one WMI Win32_PhysicalMemory instance in typed read-only properties and lists every
 * instance through Get(). Unlike the other wrappers, most numeric and boolean getters here use ??
 * to collapse a missing value to 0 or false. Callers get plain value types but cannot tell an
 * absent property from a real zero. Each getter calls SafeParser on the stored ManagementObject at
 * every access.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Text;

namespace Garranix.Classes.WMI {
    public class Win32_PhysicalMemory {
        /// <summary>
        /// Set only by the constructor and read by every getter; no value is cached.
        /// </summary>
        private ManagementObject _obj;

        public string BankLabel { get { return SafeParser.GetString(_obj, "BankLabel"); } }
        /// <summary>
        /// A null from SafeParser becomes 0, so summing Capacity over Get() counts a module with no
        /// reported value as 0. ulong keeps totals above 4,294,967,295 from overflowing, e.g. 2 ×
        /// 4,294,967,296 = 8,589,934,592.
        /// </summary>
        public ulong Capacity { get { return SafeParser.GetUInt64(_obj, "Capacity") ?? 0; } }
        public string Caption { get { return SafeParser.GetString(_obj, "Caption"); } }
        public string CreationClassName { get { return SafeParser.GetString(_obj, "CreationClassName"); } }
        public ushort DataWidth { get { return SafeParser.GetUInt16(_obj, "DataWidth") ?? 0; } }
        public string Description { get { return SafeParser.GetString(_obj, "Description"); } }
        public string DeviceLocator { get { return SafeParser.GetString(_obj, "DeviceLocator"); } }
        public ushort FormFactor { get { return SafeParser.GetUInt16(_obj, "FormFactor") ?? 0; } }
        /// <summary>
        /// A missing boolean reads as false, indistinguishable from an explicit false.
        /// </summary>
        public bool HotSwappable { get { return SafeParser.GetBool(_obj, "HotSwappable") ?? false; } }
        public DateTime InstallDate { get { return SafeParser.GetDateTime(_obj, "InstallDate"); } }
        public ushort InterleaveDataDepth { get { return SafeParser.GetUInt16(_obj, "InterleaveDataDepth") ?? 0; } }
        public uint InterleavePosition { get { return SafeParser.GetUInt32(_obj, "InterleavePosition") ?? 0; } }
        public string Manufacturer { get { return SafeParser.GetString(_obj, "Manufacturer"); } }
        public ushort MemoryType { get { return SafeParser.GetUInt16(_obj, "MemoryType") ?? 0; } }
        public string Model { get { return SafeParser.GetString(_obj, "Model"); } }
        public string Name { get { return SafeParser.GetString(_obj, "Name"); } }
        public string OtherIdentifyingInfo { get { return SafeParser.GetString(_obj, "OtherIdentifyingInfo"); } }
        public string PartNumber { get { return SafeParser.GetString(_obj, "PartNumber"); } }
        public uint PositionInRow { get { return SafeParser.GetUInt32(_obj, "PositionInRow") ?? 0; } }
        public bool PoweredOn { get { return SafeParser.GetBool(_obj, "PoweredOn") ?? false; } }
        public bool Removable { get { return SafeParser.GetBool(_obj, "Removable") ?? false; } }
        public bool Replaceable { get { return SafeParser.GetBool(_obj, "Replaceable") ?? false; } }
        public string SerialNumber { get { return SafeParser.GetString(_obj, "SerialNumber"); } }
        public string SKU { get { return SafeParser.GetString(_obj, "SKU"); } }
        public uint Speed { get { return SafeParser.GetUInt32(_obj, "Speed") ?? 0; } }
        public string Status { get { return SafeParser.GetString(_obj, "Status"); } }
        public string Tag { get { return SafeParser.GetString(_obj, "Tag"); } }
        public ushort TotalWidth { get { return SafeParser.GetUInt16(_obj, "TotalWidth") ?? 0; } }
        public ushort TypeDetail { get { return SafeParser.GetUInt16(_obj, "TypeDetail") ?? 0; } }
        public string Version { get { return SafeParser.GetString(_obj, "Version"); } }

        public Win32_PhysicalMemory(ManagementObject obj) {
            _obj = obj;
        }

        /// <summary>
        /// Fills the list inside the using blocks, so every instance is wrapped before the
        /// ManagementClass and the instance collection are disposed. An empty query yields an empty
        /// list.
        /// </summary>
        public static IEnumerable<Win32_PhysicalMemory> Get() {
            var list = new List<Win32_PhysicalMemory>();
            using (var cls = new ManagementClass("Win32_PhysicalMemory"))
            using (var instances = cls.GetInstances()) {
                foreach (ManagementObject obj in instances)
                    list.Add(new Win32_PhysicalMemory(obj));
            }
            return list;
        }
    }
}
