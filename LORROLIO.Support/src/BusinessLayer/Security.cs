/*
 * Checks a user's logon and builds new passwords. A stored password is the hex text of
 * UserEncryption.WWWEncrypt with the user's log name as key; an empty stored password means that
 * no password is active. ValidateAccount loads the account through DataLayer.Security and
 * accepts the password when it decodes to the same text. GetNewPassword checks the entries of the
 * change-password dialog and returns the stored form of the new password.
 */
using System.Data;
using LORROLIO.Support.Tools;

namespace LORROLIO.Support.BusinessLayer
{
	public class Security : BusinessObjectBase
	{
		private string sAccount;
		private string sPassword;
		private int nEmployee;
		private int nLanguageId;

		public Security()
		{
			nEmployee = -1;
			nLanguageId = SecurityCache.GetInstance().LanguageId;
		}

		public string Account
		{
			get { return sAccount; }
			set { sAccount = value; }
		}

		public string Password
		{
			set { sPassword = value; }
		}

		/// <summary>
		/// The employee id of the account, after a successful ValidateAccount.
		/// </summary>
		public int Employee
		{
			get { return nEmployee; }
		}

		/// <summary>
		/// The language of the logged-on user; after a successful ValidateAccount the account's own.
		/// </summary>
		public int LanguageId
		{
			get { return nLanguageId; }
			set { nLanguageId = value; }
		}

		public bool ValidateAccount()
		{
			LORROLIO.Support.DataLayer.Security dl = new LORROLIO.Support.DataLayer.Security();
			dl.Account = sAccount;
			dl.LoadByAccount();
			dl.Dispose();
			// LoadByAccount leaves PasswordEncrypted null when no row was found.
			if (dl.PasswordEncrypted == null)
				return false;

			string sStored = new UserEncryption().WWWDecrypt(sAccount, dl.PasswordEncrypted);
			if (!sStored.Equals(sPassword == null ? string.Empty : sPassword))
				return false;

			nEmployee = dl.EmployeeId;
			nLanguageId = dl.LanguageId;
			return true;
		}

		/// <summary>
		/// All users (table "BoEmployee") in the language of the logged-on user.
		/// </summary>
		public DataSet GetUpdatableDataSet()
		{
			LORROLIO.Support.DataLayer.Security dl = new LORROLIO.Support.DataLayer.Security();
			DataSet ds = dl.GetUpdatableDataSet(nLanguageId, false);
			dl.Dispose();
			return ds;
		}

		/// <summary>
		/// Checks a password change of sAccount and returns the new password as stored, encoded
		/// with sKey. The current password must be given unless the logged-on user holds the right
		/// to change other users' passwords, changes another user's and leaves it empty.
		/// </summary>
		public string GetNewPassword(string sAccount, string sKey, string sOld, string sNew, string sNew2)
		{
			if (sNew != sNew2)
				throw new LORROLIOBusinessLogicException("The new passwords are not the same.");

			LORROLIO.Support.DataLayer.Security dl = new LORROLIO.Support.DataLayer.Security();
			dl.Account = sAccount;
			dl.LoadByAccount();
			dl.Dispose();
			if (dl.PasswordEncrypted != null && dl.PasswordEncrypted != string.Empty
				&& (sOld != string.Empty || dl.EmployeeId == SecurityCache.GetInstance().EmployeeId
					|| !SecurityCache.GetInstance().HasAccess2((int)SecurityCache.SecurityFunctions.ADMIN_CHANGE_PASSWORD))
				&& !new UserEncryption().WWWDecrypt(sAccount, dl.PasswordEncrypted).Equals(sOld))
			{
				throw new LORROLIOBusinessLogicException("The current password is not correct.");
			}

			return new UserEncryption().WWWEncrypt(sKey, sNew);
		}
	}
}
