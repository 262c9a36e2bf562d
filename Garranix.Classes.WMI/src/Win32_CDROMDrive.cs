/*
 * Wraps one WMI Win32_CDROMDrive instance and exposes its properties as typed, read-only C#
 * values. Get() enumerates every instance of the class through a ManagementClass, wraps each
 * ManagementObject in a new wrapper, and returns the wrappers as a fully built list. On every
 * access, each property getter passes the stored object and a WMI property name to SafeParser.
 * Nothing is cached here, so the wrapper must hold on to its ManagementObject for as long as
 * properties are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;

namespace Garranix.Classes.WMI {
    public class Win32_CDROMDrive {
        /// <summary>
        /// The only state in the class: set once by the constructor and read by every getter.
        /// Nothing in this class replaces or disposes it.
        /// </summary>
        private ManagementObject _obj;

        /// <summary>
        /// Getters return nullable or list types, so SafeParser can report an absent value. The
        /// quoted string is the WMI property name used for the lookup and must match it exactly,
        /// whatever the C# property is called.
        /// </summary>
        public UInt16? Availability { get { return SafeParser.GetUInt16(_obj, "Availability"); } }
        /// <summary>
        /// Array-valued WMI properties like this one are read as List&lt;UInt16&gt; rather than as
        /// a single number.
        /// </summary>
        public List<UInt16> Capabilities { get { return SafeParser.GetUInt16List(_obj, "Capabilities"); } }
        public List<String> CapabilityDescriptions { get { return SafeParser.GetStringList(_obj, "CapabilityDescriptions"); } }
        public string Caption { get { return SafeParser.GetString(_obj, "Caption"); } }
        public string CompressionMethod { get { return SafeParser.GetString(_obj, "CompressionMethod"); } }
        public UInt32? ConfigManagerErrorCode { get { return SafeParser.GetUInt32(_obj, "ConfigManagerErrorCode"); } }
        public bool? ConfigManagerUserConfig { get { return SafeParser.GetBool(_obj, "ConfigManagerUserConfig"); } }
        public string CreationClassName { get { return SafeParser.GetString(_obj, "CreationClassName"); } }
        public UInt64? DefaultBlockSize { get { return SafeParser.GetUInt64(_obj, "DefaultBlockSize"); } }
        public string Description { get { return SafeParser.GetString(_obj, "Description"); } }
        public string DeviceID { get { return SafeParser.GetString(_obj, "DeviceID"); } }
        public string Drive { get { return SafeParser.GetString(_obj, "Drive"); } }
        public bool? DriveIntegrity { get { return SafeParser.GetBool(_obj, "DriveIntegrity"); } }
        public bool? ErrorCleared { get { return SafeParser.GetBool(_obj, "ErrorCleared"); } }
        public string ErrorDescription { get { return SafeParser.GetString(_obj, "ErrorDescription"); } }
        public string ErrorMethodology { get { return SafeParser.GetString(_obj, "ErrorMethodology"); } }
        public UInt16? FileSystemFlags { get { return SafeParser.GetUInt16(_obj, "FileSystemFlags"); } }
        public UInt32? FileSystemFlagsEx { get { return SafeParser.GetUInt32(_obj, "FileSystemFlagsEx"); } }
        public String Id { get { return SafeParser.GetString(_obj, "Id"); } }
        public DateTime? InstallDate { get { return SafeParser.GetDateTime(_obj, "InstallDate"); } }
        public UInt32? LastErrorCode { get { return SafeParser.GetUInt32(_obj, "LastErrorCode"); } }
        public string Manufacturer { get { return SafeParser.GetString(_obj, "Manufacturer"); } }
        public UInt64? MaxBlockSize { get { return SafeParser.GetUInt64(_obj, "MaxBlockSize"); } }
        public UInt32? MaximumComponentLength { get { return SafeParser.GetUInt32(_obj, "MaximumComponentLength"); } }
        public UInt64? MaxMediaSize { get { return SafeParser.GetUInt64(_obj, "MaxMediaSize"); } }
        public bool? MediaLoaded { get { return SafeParser.GetBool(_obj, "MediaLoaded"); } }
        public string MediaType { get { return SafeParser.GetString(_obj, "MediaType"); } }
        public string MfrAssignedRevisionLevel { get { return SafeParser.GetString(_obj, "MfrAssignedRevisionLevel"); } }
        public UInt64? MinBlockSize { get { return SafeParser.GetUInt64(_obj, "MinBlockSize"); } }
        public string Name { get { return SafeParser.GetString(_obj, "Name"); } }
        public bool? NeedsCleaning { get { return SafeParser.GetBool(_obj, "NeedsCleaning"); } }
        public UInt32? NumberOfMediaSupported { get { return SafeParser.GetUInt32(_obj, "NumberOfMediaSupported"); } }
        public string PNPDeviceID { get { return SafeParser.GetString(_obj, "PNPDeviceID"); } }
        public List<UInt16> PowerManagementCapabilities { get { return SafeParser.GetUInt16List(_obj, "PowerManagementCapabilities"); } }
        public bool? PowerManagementSupported { get { return SafeParser.GetBool(_obj, "PowerManagementSupported"); } }
        public string RevisionLevel { get { return SafeParser.GetString(_obj, "RevisionLevel"); } }
        public UInt32? SCSIBus { get { return SafeParser.GetUInt32(_obj, "SCSIBus"); } }
        public UInt16? SCSILogicalUnit { get { return SafeParser.GetUInt16(_obj, "SCSILogicalUnit"); } }
        public UInt16? SCSIPort { get { return SafeParser.GetUInt16(_obj, "SCSIPort"); } }
        public UInt16? SCSITargetId { get { return SafeParser.GetUInt16(_obj, "SCSITargetId"); } }
        public UInt16? SerialNumber { get { return SafeParser.GetUInt16(_obj, "SerialNumber"); } }
        /// <summary>
        /// UInt64 holds sizes above 4,294,967,295, the UInt32 ceiling; a value such as
        /// 4,700,000,000 fits only in the wider type.
        /// </summary>
        public UInt64? Size { get { return SafeParser.GetUInt64(_obj, "Size"); } }
        public string Status { get { return SafeParser.GetString(_obj, "Status"); } }
        public UInt16? StatusInfo { get { return SafeParser.GetUInt16(_obj, "StatusInfo"); } }
        public string SystemCreationClassName { get { return SafeParser.GetString(_obj, "SystemCreationClassName"); } }
        public string SystemName { get { return SafeParser.GetString(_obj, "SystemName"); } }
        /// <summary>
        /// The Decimal return type can carry a fractional rate, unlike the integer getters around
        /// it.
        /// </summary>
        public Decimal? TransferRate { get { return SafeParser.GetDecimal(_obj, "TransferRate"); } }
        public string VolumeName { get { return SafeParser.GetString(_obj, "VolumeName"); } }
        public string VolumeSerialNumber { get { return SafeParser.GetString(_obj, "VolumeSerialNumber"); } }

        /// <summary>
        /// Stores the object without checking it for null or for its WMI class; no property is read
        /// at construction.
        /// </summary>
        public Win32_CDROMDrive(ManagementObject obj) {
            _obj = obj;
        }

        /// <summary>
        /// Queries every Win32_CDROMDrive instance. A ManagementClass given only a class name
        /// resolves against the default namespace on the local machine. Both the class and the
        /// instance collection are disposed when the using blocks end.
        /// </summary>
        public static IEnumerable<Win32_CDROMDrive> Get() {
            using (var mc = new ManagementClass("Win32_CDROMDrive"))
            using (var instances = mc.GetInstances()) {
                // ToList runs the Select before the using blocks dispose the collection. Returning
                // the lazy query instead would enumerate a disposed collection once the caller
                // iterates. With no drives the result is an empty list, not null.
                return instances.Cast<ManagementObject>().Select(obj => new Win32_CDROMDrive(obj)).ToList();
            }
        }
    }
}
