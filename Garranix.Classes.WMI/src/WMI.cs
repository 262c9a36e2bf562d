/*
 * Wraps the two WMI classes Win32_Processor and Win32_ComputerSystem as typed C# objects that read
 * their values straight from a held ManagementObject. Each class's static Get asks WMI for every
 * instance of its class. It wraps each returned ManagementObject in a new instance and hands back
 * the finished list. The object stays as the only state, and nothing is copied at construction.
 * Every property read calls into SafeParser with the WMI property name, so values reflect the
 * object as it stands at read time. Null results from the nullable getters are replaced with fixed
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace Garranix.Classes.WMI
{
    #region Win32_Processor

    /// <summary>
    /// Provides access to the Win32_Processor WMI class.
    /// </summary>
    public class Win32_Processor
    {
        /// <summary>
        /// The only state of a processor wrapper, set once by the constructor and read by every
        /// property; no property writes back to it.
        /// </summary>
        private ManagementObject _obj;

        /// <summary>
        /// Each numeric and bool property follows this pattern: a SafeParser getter returns a
        /// nullable value and ?? turns null into a default, 0 or false here. A reported 0 and an
        /// absent value therefore look the same to callers.
        /// </summary>
        public ushort AddressWidth => SafeParser.GetUInt16(_obj, "AddressWidth") ?? 0;
        public ushort Architecture => SafeParser.GetUInt16(_obj, "Architecture") ?? 0;
        public ushort Availability => SafeParser.GetUInt16(_obj, "Availability") ?? 0;
        /// <summary>
        /// String properties apply no fallback of their own, so whatever GetString returns,
        /// including any null, passes straight to the caller.
        /// </summary>
        public string Caption => SafeParser.GetString(_obj, "Caption");
        public uint ConfigManagerErrorCode => SafeParser.GetUInt32(_obj, "ConfigManagerErrorCode") ?? 0;
        public bool ConfigManagerUserConfig => SafeParser.GetBool(_obj, "ConfigManagerUserConfig") ?? false;
        public ushort CpuStatus => SafeParser.GetUInt16(_obj, "CpuStatus") ?? 0;
        public string CreationClassName => SafeParser.GetString(_obj, "CreationClassName");
        public uint CurrentClockSpeed => SafeParser.GetUInt32(_obj, "CurrentClockSpeed") ?? 0;
        public ushort CurrentVoltage => SafeParser.GetUInt16(_obj, "CurrentVoltage") ?? 0;
        public ushort DataWidth => SafeParser.GetUInt16(_obj, "DataWidth") ?? 0;
        public string Description => SafeParser.GetString(_obj, "Description");
        public string DeviceID => SafeParser.GetString(_obj, "DeviceID");
        public bool ErrorCleared => SafeParser.GetBool(_obj, "ErrorCleared") ?? false;
        public string ErrorDescription => SafeParser.GetString(_obj, "ErrorDescription");
        public uint ExtClock => SafeParser.GetUInt32(_obj, "ExtClock") ?? 0;
        public ushort Family => SafeParser.GetUInt16(_obj, "Family") ?? 0;
        /// <summary>
        /// InstallDate is non-nullable and has no ?? fallback, so the value for an absent date is
        /// whatever GetDateTime itself returns.
        /// </summary>
        public DateTime InstallDate => SafeParser.GetDateTime(_obj, "InstallDate");
        public uint L2CacheSize => SafeParser.GetUInt32(_obj, "L2CacheSize") ?? 0;
        public uint L2CacheSpeed => SafeParser.GetUInt32(_obj, "L2CacheSpeed") ?? 0;
        public uint L3CacheSize => SafeParser.GetUInt32(_obj, "L3CacheSize") ?? 0;
        public uint L3CacheSpeed => SafeParser.GetUInt32(_obj, "L3CacheSpeed") ?? 0;
        public uint LastErrorCode => SafeParser.GetUInt32(_obj, "LastErrorCode") ?? 0;
        public ushort Level => SafeParser.GetUInt16(_obj, "Level") ?? 0;
        public ushort LoadPercentage => SafeParser.GetUInt16(_obj, "LoadPercentage") ?? 0;
        public string Manufacturer => SafeParser.GetString(_obj, "Manufacturer");
        public uint MaxClockSpeed => SafeParser.GetUInt32(_obj, "MaxClockSpeed") ?? 0;
        public string Name => SafeParser.GetString(_obj, "Name");
        /// <summary>
        /// Unlike the other numeric properties, the core and logical processor counts fall back to
        /// 1 rather than 0. For example, a null from GetUInt32 for NumberOfCores yields 1, so code
        /// that divides by this count does not hit zero.
        /// </summary>
        public uint NumberOfCores => SafeParser.GetUInt32(_obj, "NumberOfCores") ?? 1;
        public uint NumberOfLogicalProcessors => SafeParser.GetUInt32(_obj, "NumberOfLogicalProcessors") ?? 1;
        public string OtherFamilyDescription => SafeParser.GetString(_obj, "OtherFamilyDescription");
        public string PNPDeviceID => SafeParser.GetString(_obj, "PNPDeviceID");
        /// <summary>
        /// List properties return the getter's list directly with no fallback, and each read calls
        /// the getter again, so two reads are not guaranteed to return the same list object.
        /// </summary>
        public List<ushort> PowerManagementCapabilities => SafeParser.GetUInt16List(_obj, "PowerManagementCapabilities");
        public bool PowerManagementSupported => SafeParser.GetBool(_obj, "PowerManagementSupported") ?? false;
        public string ProcessorId => SafeParser.GetString(_obj, "ProcessorId");
        public ushort ProcessorType => SafeParser.GetUInt16(_obj, "ProcessorType") ?? 0;
        public ushort Revision => SafeParser.GetUInt16(_obj, "Revision") ?? 0;
        public string Role => SafeParser.GetString(_obj, "Role");
        public string SocketDesignation => SafeParser.GetString(_obj, "SocketDesignation");
        public string Status => SafeParser.GetString(_obj, "Status");
        public ushort StatusInfo => SafeParser.GetUInt16(_obj, "StatusInfo") ?? 0;
        public string Stepping => SafeParser.GetString(_obj, "Stepping");
        public string SystemCreationClassName => SafeParser.GetString(_obj, "SystemCreationClassName");
        public string SystemName => SafeParser.GetString(_obj, "SystemName");
        public string UniqueId => SafeParser.GetString(_obj, "UniqueId");
        public ushort UpgradeMethod => SafeParser.GetUInt16(_obj, "UpgradeMethod") ?? 0;
        public string Version => SafeParser.GetString(_obj, "Version");
        public uint VoltageCaps => SafeParser.GetUInt32(_obj, "VoltageCaps") ?? 0;

        /// <summary>
        /// Stores the given object without checking it; a null argument is only passed on to
        /// SafeParser later, when a property is read.
        /// </summary>
        public Win32_Processor(ManagementObject obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Returns all instances of the Win32_Processor class.
        /// </summary>
        public static IEnumerable<Win32_Processor> Get()
        {
            // ManagementClass names the WMI class, and GetInstances enumerates all of its
            // instances; both are disposed when the using blocks end.
            using (var searcher = new ManagementClass("Win32_Processor"))
            using (var instances = searcher.GetInstances())
            {
                // The list is filled completely inside the using blocks, so enumeration of the
                // instance collection finishes before it is disposed. The caller gets a
                // materialized list, which is empty when WMI returns no instances.
                var result = new List<Win32_Processor>();
                // The foreach casts each collection element to ManagementObject; each one becomes
                // the backing object of exactly one wrapper.
                foreach (ManagementObject obj in instances)
                {
                    result.Add(new Win32_Processor(obj));
                }
                // Returning from inside the using blocks still disposes the collection and the
                // ManagementClass, while the wrapped ManagementObject instances stay referenced by
                // the returned wrappers.
                return result;
            }
        }
    }

    #endregion

    #region Win32_ComputerSystem

    /// <summary>
    /// Provides access to the Win32_ComputerSystem WMI class.
    /// </summary>
    public class Win32_ComputerSystem
    {
        /// <summary>
        /// Backing object for a computer system wrapper, read the same way as in the processor
        /// wrapper: every property call goes back to it through SafeParser.
        /// </summary>
        private ManagementObject _obj;

        public ushort AdminPasswordStatus => SafeParser.GetUInt16(_obj, "AdminPasswordStatus") ?? 0;
        public bool AutomaticManagedPagefile => SafeParser.GetBool(_obj, "AutomaticManagedPagefile") ?? false;
        public bool AutomaticResetBootOption => SafeParser.GetBool(_obj, "AutomaticResetBootOption") ?? false;
        public bool AutomaticResetCapability => SafeParser.GetBool(_obj, "AutomaticResetCapability") ?? false;
        public ushort BootOptionOnLimit => SafeParser.GetUInt16(_obj, "BootOptionOnLimit") ?? 0;
        public ushort BootOptionOnWatchDog => SafeParser.GetUInt16(_obj, "BootOptionOnWatchDog") ?? 0;
        public bool BootROMSupported => SafeParser.GetBool(_obj, "BootROMSupported") ?? false;
        public string BootupState => SafeParser.GetString(_obj, "BootupState");
        public string Caption => SafeParser.GetString(_obj, "Caption");
        public ushort ChassisBootupState => SafeParser.GetUInt16(_obj, "ChassisBootupState") ?? 0;
        public string CreationClassName => SafeParser.GetString(_obj, "CreationClassName");
        /// <summary>
        /// Signed 16-bit, so negative values are kept; a null still falls back to 0, which cannot
        /// be told apart from a real zero.
        /// </summary>
        public short CurrentTimeZone => SafeParser.GetInt16(_obj, "CurrentTimeZone") ?? 0;
        public bool DaylightInEffect => SafeParser.GetBool(_obj, "DaylightInEffect") ?? false;
        public string Description => SafeParser.GetString(_obj, "Description");
        public string DNSHostName => SafeParser.GetString(_obj, "DNSHostName");
        public string Domain => SafeParser.GetString(_obj, "Domain");
        public ushort DomainRole => SafeParser.GetUInt16(_obj, "DomainRole") ?? 0;
        public bool EnableDaylightSavingsTime => SafeParser.GetBool(_obj, "EnableDaylightSavingsTime") ?? false;
        public ushort FrontPanelResetStatus => SafeParser.GetUInt16(_obj, "FrontPanelResetStatus") ?? 0;
        public bool InfraredSupported => SafeParser.GetBool(_obj, "InfraredSupported") ?? false;
        public string InitialLoadInfo => SafeParser.GetString(_obj, "InitialLoadInfo");
        public DateTime InstallDate => SafeParser.GetDateTime(_obj, "InstallDate");
        public ushort KeyboardPasswordStatus => SafeParser.GetUInt16(_obj, "KeyboardPasswordStatus") ?? 0;
        public string LastLoadInfo => SafeParser.GetString(_obj, "LastLoadInfo");
        public string Manufacturer => SafeParser.GetString(_obj, "Manufacturer");
        public string Model => SafeParser.GetString(_obj, "Model");
        public string Name => SafeParser.GetString(_obj, "Name");
        public string NameFormat => SafeParser.GetString(_obj, "NameFormat");
        public bool NetworkServerModeEnabled => SafeParser.GetBool(_obj, "NetworkServerModeEnabled") ?? false;
        /// <summary>
        /// Here the logical processor count falls back to 0, not 1 as in the processor wrapper, so
        /// a missing value gives 0 and callers dividing by it must guard against zero.
        /// </summary>
        public uint NumberOfLogicalProcessors => SafeParser.GetUInt32(_obj, "NumberOfLogicalProcessors") ?? 0;
        public uint NumberOfProcessors => SafeParser.GetUInt32(_obj, "NumberOfProcessors") ?? 0;
        /// <summary>
        /// The bitmap is read with GetUInt8List and exposed as List&lt;ushort&gt;, taking whatever
        /// element values that getter produces, with no fallback for null.
        /// </summary>
        public List<ushort> OEMLogoBitmap => SafeParser.GetUInt8List(_obj, "OEMLogoBitmap");
        public List<string> OEMStringArray => SafeParser.GetStringList(_obj, "OEMStringArray");
        public bool PartOfDomain => SafeParser.GetBool(_obj, "PartOfDomain") ?? false;
        /// <summary>
        /// Read as a signed 64-bit value; null becomes 0.
        /// </summary>
        public long PauseAfterReset => SafeParser.GetInt64(_obj, "PauseAfterReset") ?? 0;
        public ushort PCSystemType => SafeParser.GetUInt16(_obj, "PCSystemType") ?? 0;
        public List<ushort> PowerManagementCapabilities => SafeParser.GetUInt16List(_obj, "PowerManagementCapabilities");
        public bool PowerManagementSupported => SafeParser.GetBool(_obj, "PowerManagementSupported") ?? false;
        public ushort PowerOnPasswordStatus => SafeParser.GetUInt16(_obj, "PowerOnPasswordStatus") ?? 0;
        public ushort PowerState => SafeParser.GetUInt16(_obj, "PowerState") ?? 0;
        public ushort PowerSupplyState => SafeParser.GetUInt16(_obj, "PowerSupplyState") ?? 0;
        public string PrimaryOwnerContact => SafeParser.GetString(_obj, "PrimaryOwnerContact");
        public string PrimaryOwnerName => SafeParser.GetString(_obj, "PrimaryOwnerName");
        public ushort ResetCapability => SafeParser.GetUInt16(_obj, "ResetCapability") ?? 0;
        /// <summary>
        /// ResetCount and ResetLimit are signed, so negative values reported by WMI come through
        /// unchanged; only null becomes 0.
        /// </summary>
        public short ResetCount => SafeParser.GetInt16(_obj, "ResetCount") ?? 0;
        public short ResetLimit => SafeParser.GetInt16(_obj, "ResetLimit") ?? 0;
        public List<string> Roles => SafeParser.GetStringList(_obj, "Roles");
        public string Status => SafeParser.GetString(_obj, "Status");
        public List<string> SupportContactDescription => SafeParser.GetStringList(_obj, "SupportContactDescription");
        public ushort SystemStartupDelay => SafeParser.GetUInt16(_obj, "SystemStartupDelay") ?? 0;
        public List<string> SystemStartupOptions => SafeParser.GetStringList(_obj, "SystemStartupOptions");
        /// <summary>
        /// Read through GetUInt8 but exposed as ushort; a null result becomes 0.
        /// </summary>
        public ushort SystemStartupSetting => SafeParser.GetUInt8(_obj, "SystemStartupSetting") ?? 0;
        public string SystemType => SafeParser.GetString(_obj, "SystemType");
        public ushort ThermalState => SafeParser.GetUInt16(_obj, "ThermalState") ?? 0;
        /// <summary>
        /// Read as unsigned 64-bit so large totals fit without overflow; null becomes 0.
        /// </summary>
        public ulong TotalPhysicalMemory => SafeParser.GetUInt64(_obj, "TotalPhysicalMemory") ?? 0;
        public string UserName => SafeParser.GetString(_obj, "UserName");
        public ushort WakeUpType => SafeParser.GetUInt16(_obj, "WakeUpType") ?? 0;
        public string Workgroup => SafeParser.GetString(_obj, "Workgroup");

        /// <summary>
        /// Keeps the given object as the sole source of all property values, with no validation or
        /// copying.
        /// </summary>
        public Win32_ComputerSystem(ManagementObject obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Returns all instances of the Win32_ComputerSystem class.
        /// </summary>
        public static IEnumerable<Win32_ComputerSystem> Get()
        {
            // Same flow as the processor Get: open the class, enumerate all its instances, wrap
            // each one, then dispose the searcher and collection.
            using (var searcher = new ManagementClass("Win32_ComputerSystem"))
            using (var instances = searcher.GetInstances())
            {
                // Built fully before the using blocks close, so callers receive a complete list,
                // empty if no instances exist.
                var result = new List<Win32_ComputerSystem>();
                foreach (ManagementObject obj in instances)
                {
                    // Each instance is wrapped one-to-one, in the order the collection enumerates
                    // them.
                    result.Add(new Win32_ComputerSystem(obj));
                }
                return result;
            }
        }
    }

    #endregion
}
