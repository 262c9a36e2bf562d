using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LORROLIO.Support.Tools.Licensing
{
	/// <summary>
	/// Determines the machine SID through a local account.
	/// </summary>
	public class AccountSid
	{
		// Definitions
		const int NO_ERROR  = 0;
		const int ERROR_INSUFFICIENT_BUFFER   = 122; 

		const uint DOMAIN_USER_RID_ADMIN = 500;
		const uint DOMAIN_ALIAS_RID_ADMINS = 544;
		const uint SECURITY_BUILTIN_DOMAIN_RID = 32;

		/// <summary>
		/// SID_NAME_USE enum type represents the SID type.
		/// </summary>
		private enum SID_NAME_USE
		{
			SidTypeUser = 1,
			SidTypeGroup,
			SidTypeDomain,
			SidTypeAlias,
			SidTypeWellKnownGroup,
			SidTypeDeletedAccount,
			SidTypeInvalid,
			SidTypeUnknown,
			SidTypeComputer,
		}

		/// <summary>
		/// LookupAccountName API from Advapi32.DLL.
		/// </summary>
		/// <returns>The function returns true if successful and false if failed.</returns>
		[DllImport("advapi32.dll",CharSet=CharSet.Auto, SetLastError=true)]
		static extern bool LookupAccountName(
			string lpSystemName,        // name of local or remote computer
			string lpAccountName,       // account name
			[MarshalAs(UnmanagedType.LPArray)] byte [] Sid, // SID
			ref uint cbSid,             // size of security identifier
			StringBuilder ReferencedDomainName, // domain name
			ref uint cchReferencedDomainName,   // size of domain name
			out SID_NAME_USE peUse      // SID type
			);
		
		/// <summary>
		/// Converts a SID structure into a string with format S-R-I-S-S... 
		/// </summary>
		[DllImport("advapi32", CharSet=CharSet.Auto, SetLastError=true)]
		static extern bool ConvertSidToStringSid(
			[MarshalAs(UnmanagedType.LPArray)] byte[] pSID,
			out IntPtr ptrSid
			);

		/// <summary>
		/// Frees a local memory object and invalidates its handle.
		/// </summary>
		[DllImport("kernel32.dll")]
		static extern IntPtr LocalFree(IntPtr hMem);

		public AccountSid ()
		{
		}

		public static string MachineSid (string sLocalAccountName)
		{
			if (sLocalAccountName.IndexOf("\\") > 0)
				throw new ArgumentException("LocalAccountName may not contain a domain.");

			if (DomainControllerOverride())
			{
				return AccountSid.MachineString(SystemInformation.ComputerName,SystemInformation.UserDomainName + "\\" + sLocalAccountName);
			}
			else
			{
				return AccountSid.MachineString(SystemInformation.ComputerName,SystemInformation.ComputerName + "\\" + sLocalAccountName);
			}
		}

		private static bool DomainControllerOverride ()
		{
			if (GlobalSettings.GetAppSetting("SecurityDomainAccounts") == "LocalOverride")
				return true;

			return false;
		}

		/// <summary>
		/// Haalt machine-SID op via een lokaal account
		/// </summary>
		/// <param name="sysname"></param>
		/// <param name="sLocalAdminAccountName"></param>
		public static string MachineString(string sysname, string sLocalAdminAccountName)
		{
			byte [] Sid = null;
			uint cbSid = 0;
			StringBuilder ReferencedDomainName = new StringBuilder();  
			uint cchReferencedDomainName = (uint) ReferencedDomainName.Capacity;
			SID_NAME_USE peUse;
			int lastErr = 0;
			
			//Get the buffer size required for the SID
			if (!LookupAccountName(sysname, sLocalAdminAccountName, Sid, ref cbSid, ReferencedDomainName, ref cchReferencedDomainName, out peUse ))
			{
				lastErr = Marshal.GetLastWin32Error();  //get the error code 
				//Buffer required
				if (lastErr == ERROR_INSUFFICIENT_BUFFER )
				{
					Sid = new byte[cbSid];			//create a buffer. (cbSid)
					ReferencedDomainName.EnsureCapacity((int) cchReferencedDomainName);

					lastErr = 0; 
					//Get the SID
					if(!LookupAccountName(sysname, sLocalAdminAccountName, Sid, ref cbSid, ReferencedDomainName, ref cchReferencedDomainName, out peUse))
					{
						lastErr = Marshal.GetLastWin32Error();  //Get the error code
						throw new ArgumentException(string.Format("LocalAccountName invalid. Err={0}.", lastErr));
					}
				}
			}

			if (lastErr == 0)
			{
				IntPtr pstr = IntPtr.Zero;
				if (!ConvertSidToStringSid(Sid, out pstr))
				{
					lastErr = Marshal.GetLastWin32Error();
					throw new ArgumentException (string.Format("Could not convert sid of {0} to string. Error : {1}",sLocalAdminAccountName,lastErr));
				}

				string strSid = Marshal.PtrToStringAuto(pstr);
				LocalFree(pstr);

				if (peUse != SID_NAME_USE.SidTypeUser)
					throw new ArgumentException (string.Format("The account {0} is not a valid local user account.",sLocalAdminAccountName));

				int pos = strSid.LastIndexOf("-");
				string strMachineSid = strSid.Remove(pos,strSid.Length - pos);
                
				return strMachineSid;
			}

			throw new ArgumentException (string.Format("Security lookup for {0} failed. Error : {1}",sLocalAdminAccountName,lastErr));
		}
	}

	public class AccountSidLocal : AccountSid
	{

		public static string LocalAccountName 
		{
			get
			{
				string LocalAccountName = GlobalSettings.GetAppSetting("LocalAccountName");
				if (LocalAccountName != null && LocalAccountName != string.Empty )
				{
					return LocalAccountName;
				}
				else
				{
					if ( SystemInformation.ComputerName != SystemInformation.UserDomainName)
						throw new AccountSIDException("Error. Computer is part of a domain. Please enter the name of the local administrator account in your application.config file. ", 10);
            
					LocalAccountName = SystemInformation.UserName;
					return LocalAccountName;
				}
			}
		}

		public static string ComputerName
		{
			get
			{
				return SystemInformation.ComputerName;
			}
		}
	}

	public class AccountSIDException : System.ApplicationException
	{
		private int nMessageNo;
		public  int MessageNo
		{
			get { return nMessageNo; }
			set { nMessageNo = value;}
		}

		public AccountSIDException(string sBericht)
			: base ("AccountSIDException: " + sBericht)
		{
		}
		public AccountSIDException(string sBericht, int messageNo)
			: base ("AccountSIDException: " + sBericht)
		{
			this.nMessageNo = messageNo;
		}
		public AccountSIDException(string sBericht, System.Exception innerException)
			: base ("AccountSIDException: " + sBericht, innerException)
		{

		}

		public AccountSIDException(string sBericht, int messageNo, System.Exception innerException)
			: base ("AccountSIDException: " + sBericht, innerException)
		{
			this.nMessageNo = messageNo;
		}


	}
}
