/*
 * Wraps one WMI Win32_TerminalServiceSetting instance as typed, read-only properties. The static
 * Get picks a WMI namespace by OS major version, wraps each returned ManagementObject, and builds
 * the list before the query objects are disposed. Each property reads its value from the wrapped
 * object at call time through SafeParser, passing the WMI property name, so nothing is cached in
 * the wrapper. String, number and flag values go through GetString, GetUInt32 and GetBool.
 * ActiveDesktop alone reduces its value to a plain bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;

namespace Garranix.Classes.WMI
{
    /// <summary>
    /// Instances come from Get, or from any caller holding a ManagementObject of this class. The
    /// wrapper holds no state beyond that object.
    /// </summary>
    public class Win32_TerminalServiceSetting
    {
        /// <summary>
        /// The only source for every property. It is set once by the constructor and never
        /// reassigned, so all getters read the same instance.
        /// </summary>
        private ManagementObject _obj;

        /// <summary>
        /// The string literal passed to SafeParser selects the WMI property. Renaming the C#
        /// property leaves the read unchanged, but editing the literal changes which value is read.
        /// </summary>
        public string Caption
        {
            get { return SafeParser.GetString(_obj, "Caption"); }
        }

        public string Description
        {
            get { return SafeParser.GetString(_obj, "Description"); }
        }
       
        public string SettingID
        {
            get { return SafeParser.GetString(_obj, "SettingID"); }
        }
       
        public string ServerName
        {
            get
            {
                return SafeParser.GetString(_obj, "ServerName");
            }
        }

        /// <summary>
        /// Numeric values are exposed as uint?, so callers can tell a null result apart from 0.
        /// </summary>
        public uint? TerminalServerMode
        {
            get
            {
                return SafeParser.GetUInt32(_obj, "TerminalServerMode");
            }
        }
        
        public uint? GetCapabilitiesID
        {
            get
            {
                return SafeParser.GetUInt32(_obj, "GetCapabilitiesID");
            }
        }
        
        public uint? LicensingType
        {
            get
            {
                return SafeParser.GetUInt32(_obj, "LicensingType");
            }
        }
        
        public uint? PolicySourceLicensingType
        {
            get
            {
                return SafeParser.GetUInt32(_obj, "PolicySourceLicensingType");
            }
        }
        
        public uint? PossibleLicensingTypes
        {
            get
            {
                return SafeParser.GetUInt32(_obj, "PossibleLicensingTypes");
            }
        }

        public string LicensingName
        {
            get { return SafeParser.GetString(_obj, "LicensingName"); }
        }
        
        public string LicensingDescription
        {
            get { return SafeParser.GetString(_obj, "LicensingDescription"); }
        }

        /// <summary>
        /// Unlike the neighbouring flags, this one reads a number and reduces it to bool, so
        /// callers never see null here.
        /// </summary>
        public bool ActiveDesktop
        {
            get
            {
                uint? activeDesktop = SafeParser.GetUInt32(_obj, "ActiveDesktop");
                // Only exactly 1 yields true. A value of 1 gives true, 0 or 2 gives false, and
                // null gives false because the lifted comparison null == 1 is false.
                return activeDesktop == 1 && activeDesktop != null;
            }
        }

        /// <summary>
        /// Flags are exposed as bool?, so a null result from GetBool reaches the caller instead of
        /// turning into false.
        /// </summary>
        public bool? UserPermission
        {
            get { return SafeParser.GetBool(_obj, "UserPermission"); }
        }
        
        public bool? DeleteTempFolders
        {
            get { return SafeParser.GetBool(_obj, "DeleteTempFolders"); }
        }
        
        /// <summary>
        /// Each PolicySource property sits beside the setting it is named after. It is a separate
        /// read of the same object, under its own WMI name.
        /// </summary>
        public uint? PolicySourceDeleteTempFolders
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceDeleteTempFolders"); }
        }
        
        public bool? UseTempFolders
        {
            get { return SafeParser.GetBool(_obj, "UseTempFolders"); }
        }
      
        public uint? PolicySourceUseTempFolders
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceUseTempFolders"); }
        }
        
        public bool? AllowTSConnections
        {
            get { return SafeParser.GetBool(_obj, "AllowTSConnections"); }
        }
        
        public uint? PolicySourceAllowTSConnections
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceAllowTSConnections"); }
        }
        
        public bool? SingleSession
        {
            get { return SafeParser.GetBool(_obj, "SingleSession"); }
        }
        
        public uint? PolicySourceSingleSession
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceSingleSession"); }
        }
        
        public string ProfilePath
        {
            get { return SafeParser.GetString(_obj, "ProfilePath"); }
        }

        public uint? PolicySourceProfilePath
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceProfilePath"); }
        }
        
        public string HomeDirectory
        {
            get { return SafeParser.GetString(_obj, "HomeDirectory"); }
        }
        
        public uint? PolicySourceHomeDirectory
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceHomeDirectory"); }
        }
        
        public bool? TimeZoneRedirection
        {
            get { return SafeParser.GetBool(_obj, "TimeZoneRedirection"); }
        }
        
        public uint? PolicySourceTimeZoneRedirection
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceTimeZoneRedirection"); }
        }
       
        public string Logons
        {
            get { return SafeParser.GetString(_obj, "Logons"); }
        }
       
        public string DirectConnectLicenseServers
        {
            get { return SafeParser.GetString(_obj, "DirectConnectLicenseServers"); }
        }
        
        public uint? PolicySourceDirectConnectLicenseServers
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceDirectConnectLicenseServers"); }
        }
        
        public uint? PolicySourceConfiguredLicenseServers
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceConfiguredLicenseServers"); }
        }
        
        public bool? DisableForcibleLogoff
        {
            get { return SafeParser.GetBool(_obj, "DisableForcibleLogoff"); }
        }

        public uint? FallbackPrintDriverType
        {
            get { return SafeParser.GetUInt32(_obj, "FallbackPrintDriverType"); }
        }
        
        public uint? PolicySourceFallbackPrintDriverType
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceFallbackPrintDriverType"); }
        }
        
        public uint? SessionBrokerDrainMode
        {
            get { return SafeParser.GetUInt32(_obj, "SessionBrokerDrainMode"); }
        }

        public uint? LimitedUserSessions
        {
            get { return SafeParser.GetUInt32(_obj, "LimitedUserSessions"); }
        }

        public bool? EnableDFSS
        {
            get { return SafeParser.GetBool(_obj, "EnableDFSS"); }
        }

        /// <summary>
        /// Read with GetBool, while most PolicySource values in this class go through GetUInt32.
        /// Switching the helper also changes the type callers receive.
        /// </summary>
        public bool? PolicySourceEnableDFSS
        {
            get { return SafeParser.GetBool(_obj, "PolicySourceEnableDFSS"); }
        }
       
        public bool? EnableRemoteDesktopMSI
        {
            get { return SafeParser.GetBool(_obj, "EnableRemoteDesktopMSI"); }
        }

        public bool? PolicySourceEnableRemoteDesktopMSI
        {
            get { return SafeParser.GetBool(_obj, "PolicySourceEnableRemoteDesktopMSI"); }
        }

        /// <summary>
        /// Read as a number rather than through GetBool, so callers get the raw value and not a
        /// true/false flag.
        /// </summary>
        public uint? EnableAutomaticReconnection
        {
            get { return SafeParser.GetUInt32(_obj, "EnableAutomaticReconnection"); }
        }

        public uint? PolicySourceEnableAutomaticReconnection
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceEnableAutomaticReconnection"); }
        }

        public uint? UseRDEasyPrintDriver
        {
            get { return SafeParser.GetUInt32(_obj, "UseRDEasyPrintDriver"); }
        }

        public uint? PolicySourceUseRDEasyPrintDriver
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceUseRDEasyPrintDriver"); }
        }

        public uint? RedirectSmartCards
        {
            get { return SafeParser.GetUInt32(_obj, "RedirectSmartCards"); }
        }

        public uint? PolicySourceRedirectSmartCards
        {
            get { return SafeParser.GetUInt32(_obj, "PolicySourceRedirectSmartCards"); }
        }

        public uint? EnableDiskFSS
        {
            get { return SafeParser.GetUInt32(_obj, "EnableDiskFSS"); }
        }

        public uint? EnableNetworkFSS
        {
            get { return SafeParser.GetUInt32(_obj, "EnableNetworkFSS"); }
        }

        /// <summary>
        /// The three NetworkFSS weights are read independently. No relation between them is checked
        /// or enforced here.
        /// </summary>
        public uint? NetworkFSSUserSessionWeight
        {
            get { return SafeParser.GetUInt32(_obj, "NetworkFSSUserSessionWeight"); }
        }

        public uint? NetworkFSSLocalSystemWeight
        {
            get { return SafeParser.GetUInt32(_obj, "NetworkFSSLocalSystemWeight"); }
        }

        public uint? NetworkFSSCatchAllWeight
        {
            get { return SafeParser.GetUInt32(_obj, "NetworkFSSCatchAllWeight"); }
        }

        /// <summary>
        /// Stores the reference as given. Get passes in objects taken from a collection that it
        /// disposes once the list is built.
        /// </summary>
        public Win32_TerminalServiceSetting(ManagementObject obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Returns a fully built list, so enumerating the result again does not query WMI again. An
        /// empty list means the query returned no instances.
        /// </summary>
        public static IEnumerable<Win32_TerminalServiceSetting> Get()
        {
            // Only the major version decides the namespace. For example, major 5 gives root\CIMV2,
            // while major 6 or 10 gives root\CIMV2\TerminalServices.
            string path = (Environment.OSVersion.Version.Major < 6) ? @"root\CIMV2" : @"root\CIMV2\TerminalServices";
            // Both the class object and the instance collection are disposed when this block
            // exits.
            using (var mngmt = new ManagementClass(path, "Win32_TerminalServiceSetting", null))
            using (var instances = mngmt.GetInstances())
            {
                // ToList forces enumeration inside the using block. A deferred Select returned
                // from here would enumerate the collection after it had been disposed.
                return instances.Cast<ManagementObject>().Select(obj => new Win32_TerminalServiceSetting(obj)).ToList();
            }
        } 

        
        
    }
}
