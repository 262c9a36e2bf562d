/*
 * Holds one licence record as fields and loads licence records through numbered QueryManager
 * statements. Integer fields use -1 and strings null for no value, both after construction and
 * when a column is NULL, so a -1 cannot show whether the column was NULL or never loaded. LoadById
 * fills the current instance from the row matching its LicenceKey; GetApplicationLicenses and
 * GetLicenseList both run statement 1196 filtered by the instance's ApplicationCode, returning a
 * DataSet or a list of new instances. The key or application code must be set before calling the
 * matching method.
 */
using LORROLIO.Support.DataLayer.QueryManager;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// Interactielaag datalaag tabel SI_Licensien
	/// </summary>
	public class DlSI_Licenses : DataObjectBaseForms 
	{
		private string sLicenceKey;
		/// <summary>
		/// Filter for statement 1196 in both list methods, so it must be set before calling either
		/// of them.
		/// </summary>
		private string sApplicationCode;
		private string sModuleCode;
		private string sComputerSID;
		/// <summary>
		/// Like nStoreId and nKeyId, -1 here means unset or a NULL column.
		/// </summary>
		private int nStoreIdReserved;
		private int nStoreId;
		private string sInfo;
		private string sOesiRowVersion;
		private string sComputerName;
		private string sOesiIsCompleted;
		private string sOesiParentCompleted;
		private string sIsDeleted;
		/// <summary>
		/// Loaded from the KeyId column, but no method here uses it to look a row up.
		/// </summary>
		private int nKeyId;

		/// <summary>
		/// Constructor
		/// </summary>
		public DlSI_Licenses()
		{
			// The same empty state that LoadById restores when no row is found.
			sLicenceKey = null;
			sApplicationCode = null;
			sModuleCode = null;
			sComputerSID = null;
			nStoreIdReserved = -1;
			nStoreId = -1;
			sInfo = null;
			sOesiRowVersion = null;
			sComputerName = null;
			sOesiIsCompleted = null;
			sOesiParentCompleted = null;
			sIsDeleted = null;
			nKeyId = -1;
		}

		/// <summary>
		/// LicenceKey
		/// </summary>
		public string LicenceKey
		{
			get { return sLicenceKey; }
			set { sLicenceKey = value; }
		}
		/// <summary>
		/// ApplicationCode
		/// </summary>
		public string ApplicationCode
		{
			get { return sApplicationCode; }
			set { sApplicationCode = value; }
		}
		/// <summary>
		/// ModuleCode
		/// </summary>
		public string ModuleCode
		{
			get { return sModuleCode; }
			set { sModuleCode = value; }
		}
		/// <summary>
		/// ComputerSID
		/// </summary>
		public string ComputerSID
		{
			get { return sComputerSID; }
			set { sComputerSID = value; }
		}
		/// <summary>
		/// StoreIdReserved
		/// </summary>
		public int StoreIdReserved
		{
			get { return nStoreIdReserved; }
			set { nStoreIdReserved = value; }
		}
		/// <summary>
		/// StoreId
		/// </summary>
		public int StoreId
		{
			get { return nStoreId; }
			set { nStoreId = value; }
		}
		/// <summary>
		/// Info
		/// </summary>
		public string Info
		{
			get { return sInfo; }
			set { sInfo = value; }
		}
		/// <summary>
		/// OesiRowVersion
		/// </summary>
		public string OesiRowVersion
		{
			get { return sOesiRowVersion; }
			set { sOesiRowVersion = value; }
		}
		/// <summary>
		/// ComputerName
		/// </summary>
		public string ComputerName
		{
			get { return sComputerName; }
			set { sComputerName = value; }
		}
		/// <summary>
		/// OesiIsCompleted
		/// </summary>
		public string OesiIsCompleted
		{
			get { return sOesiIsCompleted; }
			set { sOesiIsCompleted = value; }
		}
		/// <summary>
		/// OesiParentCompleted
		/// </summary>
		public string OesiParentCompleted
		{
			get { return sOesiParentCompleted; }
			set { sOesiParentCompleted = value; }
		}
		/// <summary>
		/// IsDeleted
		/// </summary>
		public string IsDeleted
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; }
		}
		/// <summary>
		/// KeyId
		/// </summary>
		public int KeyId
		{
			get { return nKeyId; }
			set { nKeyId = value; }
		}

		/// <summary>
		/// Selects current instance.
		/// </summary>
		public bool LoadById()
		{
			// Overwritten in both branches below, so the method returns true only when a row was
			// read.
			bool bResult = true;

			// The row is selected by @LicenceKey, taken from sLicenceKey, so LicenceKey must be
			// set before this call; KeyId plays no part in the lookup.
			XQueryManager.XQueryStatement objQryMgr = QueryManager.GetStatement(6732); 
			SqlParameter param  ;
			param = objQryMgr.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@LicenceKey";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = sLicenceKey;
			objQryMgr.m_XQueryCommand.Parameters.Add(param);

			SqlDataReader dr =objQryMgr.m_XQueryCommand.ExecuteReader();
			// Only the first row is used; any further rows returned by the statement are ignored.
			if (dr.Read()) 
			{
				// Each column is checked for DBNull before the cast, because casting DBNull.Value
				// to string or int would throw. Example: a row with StoreId NULL and KeyId 42
				// leaves nStoreId at -1 and nKeyId at 42.
				if (dr.IsDBNull(dr.GetOrdinal("LicenceKey"))) 
				{
					sLicenceKey = null;
				}
				else
				{
					sLicenceKey = (string)dr["LicenceKey"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("ApplicationCode"))) 
				{
					sApplicationCode = null;
				}
				else
				{
					sApplicationCode = (string)dr["ApplicationCode"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("ModuleCode"))) 
				{
					sModuleCode = null;
				}
				else
				{
					sModuleCode = (string)dr["ModuleCode"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("ComputerSID"))) 
				{
					sComputerSID = null;
				}
				else
				{
					sComputerSID = (string)dr["ComputerSID"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("StoreIdReserved"))) 
				{
					nStoreIdReserved = -1;
				}
				else
				{
					nStoreIdReserved = (int)dr["StoreIdReserved"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("StoreId"))) 
				{
					nStoreId = -1;
				}
				else
				{
					nStoreId = (int)dr["StoreId"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("Info"))) 
				{
					sInfo = null;
				}
				else
				{
					sInfo = (string)dr["Info"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("OesiRowVersion"))) 
				{
					sOesiRowVersion = null;
				}
				else
				{
					sOesiRowVersion = (string)dr["OesiRowVersion"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("ComputerName"))) 
				{
					sComputerName = null;
				}
				else
				{
					sComputerName = (string)dr["ComputerName"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("OesiIsCompleted"))) 
				{
					sOesiIsCompleted = null;
				}
				else
				{
					sOesiIsCompleted = (string)dr["OesiIsCompleted"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("OesiParentCompleted"))) 
				{
					sOesiParentCompleted = null;
				}
				else
				{
					sOesiParentCompleted = (string)dr["OesiParentCompleted"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("IsDeleted"))) 
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string)dr["IsDeleted"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("KeyId"))) 
				{
					nKeyId = -1;
				}
				else
				{
					nKeyId = (int)dr["KeyId"];
				}
				bResult = true;
			}
			else
			{
					// No match resets every field to the constructor defaults, clearing values
					// from an earlier load and also the key that was just searched for.
					sLicenceKey = null;
				sApplicationCode = null;
				sModuleCode = null;
				sComputerSID = null;
				nStoreIdReserved = -1;
				nStoreId = -1;
				sInfo = null;
				sOesiRowVersion = null;
				sComputerName = null;
				sOesiIsCompleted = null;
				sOesiParentCompleted = null;
				sIsDeleted = null;
				nKeyId = -1;
				bResult = false;
			}
			dr.Close();
			QueryManager.Dispose();
			return bResult;
		}
		/// <summary>
		/// Loads the whole result for sApplicationCode into a DataSet named "Licenses" holding a
		/// table of the same name; with no matching rows the table is empty rather than missing.
		/// </summary>
		public DataSet GetApplicationLicenses()
		{

			XQueryManager.XQueryStatement objQryMgr = QueryManager.GetStatement(1196); 
			SqlParameter param  ;
			param = objQryMgr.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@ApplicationCode";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = sApplicationCode;
			objQryMgr.m_XQueryCommand.Parameters.Add(param);

			System.Data.SqlClient.SqlDataAdapter DbAdapter = new System.Data.SqlClient.SqlDataAdapter(objQryMgr.m_XQueryCommand);
			System.Data.SqlClient.SqlCommandBuilder objCmdBuilder = new System.Data.SqlClient.SqlCommandBuilder(DbAdapter);
 
			DataSet dataSet = new DataSet();
			dataSet.DataSetName = "Licenses";
			// Fill creates the "Licenses" table from the result's columns and adds one DataRow per
			// returned row; after the adapter is disposed the DataSet stands on its own.
			DbAdapter.Fill(dataSet,"Licenses");
			DbAdapter.Dispose();
			QueryManager.Dispose();
			return dataSet;
		}

		/// <summary>
		/// Uses the same statement and filter as GetApplicationLicenses but turns each row into a
		/// new DlSI_Licenses in an ArrayList; with no rows the list is empty, not null.
		/// </summary>
		public ArrayList GetLicenseList()
		{
			SqlDataReader dr;
			XQueryManager.XQueryStatement objQryMgr;
			SqlParameter param = null;

			ArrayList liLicences = new ArrayList();

			objQryMgr = QueryManager.GetStatement(1196); 
			param = objQryMgr.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@ApplicationCode";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = sApplicationCode;
			objQryMgr.m_XQueryCommand.Parameters.Add(param);

			dr =objQryMgr.m_XQueryCommand.ExecuteReader();
			while (dr.Read())
			{
				// A fresh instance starts at constructor defaults, and its private fields can be
				// set directly because C# grants private access to the whole class, not per
				// instance.
				DlSI_Licenses oLic = new DlSI_Licenses();
	            if (dr.IsDBNull(dr.GetOrdinal("LicenceKey")))
				{
					oLic.sLicenceKey = null;
				}
				else
				{
					oLic.sLicenceKey = (string)dr["LicenceKey"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("ApplicationCode")))
				{
					oLic.sApplicationCode = null;
				}
				else
				{
					oLic.sApplicationCode = (string)dr["ApplicationCode"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("ModuleCode")))
				{
					oLic.sModuleCode = null;
				}
				else
				{
					oLic.sModuleCode = (string)dr["ModuleCode"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("ComputerSID")))
				{
					oLic.sComputerSID = null;
				}
				else
				{
					oLic.sComputerSID = (string)dr["ComputerSID"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("StoreIdReserved")))
				{
					oLic.nStoreIdReserved = -1;
				}
				else
				{
					oLic.nStoreIdReserved = (int)dr["StoreIdReserved"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("StoreId")))
				{
					oLic.nStoreId = -1;
				}
				else
				{
					oLic.nStoreId = (int)dr["StoreId"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("Info")))
				{
					oLic.sInfo = null;
				}
				else
				{
					oLic.sInfo = (string)dr["Info"];
				}
				// OesiRowVersion, OesiIsCompleted and OesiParentCompleted are not read in this
				// loop, so on list items they always stay null.
				if (dr.IsDBNull(dr.GetOrdinal("ComputerName")))
				{
					oLic.sComputerName = null;
				}
				else
				{
					oLic.sComputerName = (string)dr["ComputerName"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("IsDeleted")))
				{
					oLic.sIsDeleted = null;
				}
				else
				{
					oLic.sIsDeleted = (string)dr["IsDeleted"];
				}
				if (dr.IsDBNull(dr.GetOrdinal("KeyId")))
				{
					oLic.nKeyId = -1;
				}
				else
				{
					oLic.nKeyId = (int)dr["KeyId"];
				}
				// Items are added in the order the statement returns its rows.
				liLicences.Add(oLic);
			}
			dr.Close();
			return liLicences;
		}
	}
}
