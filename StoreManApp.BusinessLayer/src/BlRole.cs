using System.Data;

using StoreManApp.DataLayer;

namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Roles and their descriptions per language (role administration), through DlRole.
	/// </summary>
	public class BlRole : BusinessObjectBase
	{
		/// <summary>Table "BoRole": RoleId, StrValue (description in the language).</summary>
		public static DataSet GetRoleDataSet(int nLanguageId)
		{
			return new DlRole().GetRoleDataSet(nLanguageId);
		}

		/// <summary>Table "RoleDescTalen": RoleId, LanguageId, LanguageDesc, StrValue.</summary>
		public static DataSet GetRoleDescTalen(int nRoleId, int nLanguageId)
		{
			return new DlRole().GetRoleDescTalen(nRoleId, nLanguageId);
		}

		/// <summary>Table "BoRoleDesc" (updatable): RoleId, LanguageId, StrValue.</summary>
		public static DataSet GetRoleDescs(int nRoleId)
		{
			return new DlRole().GetRoleDescs(nRoleId);
		}

		public static bool UpdateRoleDescs(int nRoleId, DataSet dsRoleDescs)
		{
			return new DlRole().UpdateRoleDescs(nRoleId, dsRoleDescs);
		}

		/// <summary>Table "BoRole" (updatable): RoleId.</summary>
		public static DataSet GetRoleIds()
		{
			return new DlRole().GetRoleIds();
		}

		public static bool UpdateRoleIds(DataSet dsRoleIds)
		{
			return new DlRole().UpdateRoleIds(dsRoleIds);
		}

		/// <summary>
		/// Writes the descriptions first, then the role ids (a removed role loses its descriptions first).
		/// </summary>
		public static bool UpdateRoleIdEnDescs(int nRoleId, DataSet dsRoleIds, DataSet dsRoleDescs)
		{
			return UpdateRoleDescs(nRoleId, dsRoleDescs) && UpdateRoleIds(dsRoleIds);
		}
	}

	/// <summary>
	/// The functions of a role, through DlRole.
	/// </summary>
	public class BlRoleFunc : BusinessObjectBase
	{
		/// <summary>Table "BoRoleFunction" (updatable): FunctionId, RoleId, IsDeleted.</summary>
		public static DataSet GetRoleFunctions(int nRoleId)
		{
			return new DlRole().GetRoleFunctions(nRoleId);
		}

		public static bool UpdateRoleFuncsByDataset(DataSet dsRoleFunc, int nRoleId)
		{
			return new DlRole().UpdateRoleFuncsByDataset(dsRoleFunc, nRoleId);
		}
	}

	/// <summary>
	/// The languages (LanguageId, LanguageDesc in the given language), through DlRole.
	/// </summary>
	public class BlLanguages : BusinessObjectBase
	{
		public DataSet GetDSLanguages(int nLanguageId)
		{
			return new DlRole().GetDSLanguages(nLanguageId);
		}
	}
}
