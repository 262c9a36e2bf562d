/*
 * Reads a licence key for BlSI_Licenses. The key format and its decoder are not part of this
 * code base, so no key is decoded: FromBase64String accepts none and the codes stay 0. No key
 * can be made for it.
 */
namespace LORROLIO.Support.Tools.Licensing
{
	public class LicenseKeyCheck
	{
		private int nApplicationCode;
		private int nModuleCode;
		private int nKeyId;

		public LicenseKeyCheck()
		{
		}

		public int ApplicationCode
		{
			get { return nApplicationCode; }
		}

		public int ModuleCode
		{
			get { return nModuleCode; }
		}

		public int KeyId
		{
			get { return nKeyId; }
		}

		/// <summary>
		/// Decodes a key. No key is accepted.
		/// </summary>
		/// <returns>false</returns>
		public bool FromBase64String(string sKey)
		{
			return false;
		}
	}
}
