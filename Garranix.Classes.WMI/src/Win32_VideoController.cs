/*
 * Wraps one WMI Win32_VideoController instance in typed, read-only properties and exposes all
 * instances through Get(). Getters return nullable values or lists, passing the stored
 * ManagementObject and a WMI property name to SafeParser each time they are read. Nothing is
 * cached, so every read goes back to the wrapped object. Get() builds the complete list before its
 * ManagementClass and instance collection are disposed, while the ManagementObject instances
 * themselves stay referenced by the wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;

namespace Garranix.Classes.WMI {
    public class Win32_VideoController {
        /// <summary>
        /// The only state, assigned once in the constructor and passed to SafeParser by every
        /// getter.
        /// </summary>
        private ManagementObject _obj;

        /// <summary>
        /// Read as a list of codes. Each getter's return type is fixed by the SafeParser call on
        /// its line, so changing one means changing both together.
        /// </summary>
        public List<UInt16> AcceleratorCapabilities { get { return SafeParser.GetUInt16List(_obj, "AcceleratorCapabilities"); } }
        public string AdapterCompatibility { get { return SafeParser.GetString(_obj, "AdapterCompatibility"); } }
        public string AdapterDACType { get { return SafeParser.GetString(_obj, "AdapterDACType"); } }
        public UInt32? AdapterRAM { get { return SafeParser.GetUInt32(_obj, "AdapterRAM"); } }
        public UInt16? Availability { get { return SafeParser.GetUInt16(_obj, "Availability"); } }
        public string CapabilityDescriptions { get { return SafeParser.GetString(_obj, "CapabilityDescriptions"); } }
        public string Caption { get { return SafeParser.GetString(_obj, "Caption"); } }
        public UInt32? ColorTableEntries { get { return SafeParser.GetUInt32(_obj, "ColorTableEntries"); } }
        public UInt32? ConfigManagerErrorCode { get { return SafeParser.GetUInt32(_obj, "ConfigManagerErrorCode"); } }
        public bool? ConfigManagerUserConfig { get { return SafeParser.GetBool(_obj, "ConfigManagerUserConfig"); } }
        public string CreationClassName { get { return SafeParser.GetString(_obj, "CreationClassName"); } }
        public UInt32? CurrentBitsPerPixel { get { return SafeParser.GetUInt32(_obj, "CurrentBitsPerPixel"); } }
        /// <summary>
        /// Horizontal and vertical resolution are separate nullable reads. A pixel count such as
        /// 1920 × 1080 = 2,073,600 needs both to be non-null, and the product of two UInt32 values
        /// can exceed UInt32, so widen to ulong before multiplying.
        /// </summary>
        public UInt32? CurrentHorizontalResolution { get { return SafeParser.GetUInt32(_obj, "CurrentHorizontalResolution"); } }
        /// <summary>
        /// UInt64 fits the colour count of deep modes: 32 bits per pixel gives 2^32 = 4,294,967,296
        /// colours, one more than UInt32 can hold.
        /// </summary>
        public UInt64? CurrentNumberOfColors { get { return SafeParser.GetUInt64(_obj, "CurrentNumberOfColors"); } }
        public UInt32? CurrentNumberOfColumns { get { return SafeParser.GetUInt32(_obj, "CurrentNumberOfColumns"); } }
        public UInt32? CurrentNumberOfRows { get { return SafeParser.GetUInt32(_obj, "CurrentNumberOfRows"); } }
        /// <summary>
        /// The minimum and maximum refresh rates below are read separately, so the current rate can
        /// be compared with them only when all three are non-null.
        /// </summary>
        public UInt32? CurrentRefreshRate { get { return SafeParser.GetUInt32(_obj, "CurrentRefreshRate"); } }
        public UInt16? CurrentScanMode { get { return SafeParser.GetUInt16(_obj, "CurrentScanMode"); } }
        public UInt32? CurrentVerticalResolution { get { return SafeParser.GetUInt32(_obj, "CurrentVerticalResolution"); } }
        public string Description { get { return SafeParser.GetString(_obj, "Description"); } }
        public string DeviceID { get { return SafeParser.GetString(_obj, "DeviceID"); } }
        public UInt32? DeviceSpecificPens { get { return SafeParser.GetUInt32(_obj, "DeviceSpecificPens"); } }
        public UInt32? DitherType { get { return SafeParser.GetUInt32(_obj, "DitherType"); } }
        /// <summary>
        /// The nullable DateTime leaves room for a missing date to come back as null.
        /// </summary>
        public DateTime? DriverDate { get { return SafeParser.GetDateTime(_obj, "DriverDate"); } }
        public string DriverVersion { get { return SafeParser.GetString(_obj, "DriverVersion"); } }
        public bool? ErrorCleared { get { return SafeParser.GetBool(_obj, "ErrorCleared"); } }
        public string ErrorDescription { get { return SafeParser.GetString(_obj, "ErrorDescription"); } }
        public UInt32? ICMIntent { get { return SafeParser.GetUInt32(_obj, "ICMIntent"); } }
        public UInt32? ICMMethod { get { return SafeParser.GetUInt32(_obj, "ICMMethod"); } }
        public string InfFilename { get { return SafeParser.GetString(_obj, "InfFilename"); } }
        public string InfSection { get { return SafeParser.GetString(_obj, "InfSection"); } }
        public DateTime? InstallDate { get { return SafeParser.GetDateTime(_obj, "InstallDate"); } }
        public string InstalledDisplayDrivers { get { return SafeParser.GetString(_obj, "InstalledDisplayDrivers"); } }
        public UInt32? LastErrorCode { get { return SafeParser.GetUInt32(_obj, "LastErrorCode"); } }
        public UInt32? MaxMemorySupported { get { return SafeParser.GetUInt32(_obj, "MaxMemorySupported"); } }
        public UInt32? MaxNumberControlled { get { return SafeParser.GetUInt32(_obj, "MaxNumberControlled"); } }
        public UInt32? MaxRefreshRate { get { return SafeParser.GetUInt32(_obj, "MaxRefreshRate"); } }
        public UInt32? MinRefreshRate { get { return SafeParser.GetUInt32(_obj, "MinRefreshRate"); } }
        public bool? Monochrome { get { return SafeParser.GetBool(_obj, "Monochrome"); } }
        public string Name { get { return SafeParser.GetString(_obj, "Name"); } }
        public UInt16? NumberOfColorPlanes { get { return SafeParser.GetUInt16(_obj, "NumberOfColorPlanes"); } }
        public UInt32? NumberOfVideoPages { get { return SafeParser.GetUInt32(_obj, "NumberOfVideoPages"); } }
        public string PNPDeviceID { get { return SafeParser.GetString(_obj, "PNPDeviceID"); } }
        public UInt16? PowerManagementCapabilities { get { return SafeParser.GetUInt16(_obj, "PowerManagementCapabilities"); } }
        public bool? PowerManagementSupported { get { return SafeParser.GetBool(_obj, "PowerManagementSupported"); } }
        public UInt16? ProtocolSupported { get { return SafeParser.GetUInt16(_obj, "ProtocolSupported"); } }
        public UInt32? ReservedSystemPaletteEntries { get { return SafeParser.GetUInt32(_obj, "ReservedSystemPaletteEntries"); } }
        public UInt32? SpecificationVersion { get { return SafeParser.GetUInt32(_obj, "SpecificationVersion"); } }
        public string Status { get { return SafeParser.GetString(_obj, "Status"); } }
        public UInt16? StatusInfo { get { return SafeParser.GetUInt16(_obj, "StatusInfo"); } }
        public string SystemCreationClassName { get { return SafeParser.GetString(_obj, "SystemCreationClassName"); } }
        public string SystemName { get { return SafeParser.GetString(_obj, "SystemName"); } }
        public UInt32? SystemPaletteEntries { get { return SafeParser.GetUInt32(_obj, "SystemPaletteEntries"); } }
        public DateTime? TimeOfLastReset { get { return SafeParser.GetDateTime(_obj, "TimeOfLastReset"); } }
        public UInt16? VideoArchitecture { get { return SafeParser.GetUInt16(_obj, "VideoArchitecture"); } }
        public UInt16? VideoMemoryType { get { return SafeParser.GetUInt16(_obj, "VideoMemoryType"); } }
        public UInt16? VideoMode { get { return SafeParser.GetUInt16(_obj, "VideoMode"); } }
        public string VideoModeDescription { get { return SafeParser.GetString(_obj, "VideoModeDescription"); } }
        public string VideoProcessor { get { return SafeParser.GetString(_obj, "VideoProcessor"); } }

        /// <summary>
        /// Accepts any ManagementObject without checking for null or for its WMI class; nothing is
        /// read until a getter runs.
        /// </summary>
        public Win32_VideoController(ManagementObject obj) {
            _obj = obj;
        }

        /// <summary>
        /// Enumerates all instances of the class in the default namespace on the local machine.
        /// Several adapters yield one wrapper each, and none yields an empty list.
        /// </summary>
        public static IEnumerable<Win32_VideoController> Get() {
            using (var mc = new ManagementClass("Win32_VideoController"))
            using (var instances = mc.GetInstances()) {
                // ToList forces the Select while the collection is still open. A deferred query
                // returned from inside the using blocks would only be enumerated after disposal.
                return instances.Cast<ManagementObject>().Select(obj => new Win32_VideoController(obj)).ToList();
            }
        }
    }
}
