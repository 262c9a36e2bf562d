/*
 * Reads merchandise structure rows from the database through numbered statements taken from the
 * inherited QueryManager. LoadById fills the instance fields from the one row matching the current
 * MdseId. It then looks up the description in the current LanguageId through a separate
 * DlMdseStructureDesc object. The other methods take all their inputs as arguments and return a
 * DataSet or a string without reading or changing the fields. Each method binds its parameters on
 * the statement's command, executes it, and calls QueryManager.Dispose before returning.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;
using LORROLIO.Support.DataLayer;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;


namespace StoreManApp.DataLayer
{
	/// <summary>
	/// The fields hold one row. The values -1 and null mark a value that is not loaded or that came
	/// back as database NULL, which are the same values LoadById writes in those cases.
	/// </summary>
	public class DlMdseStructure : DataObjectBaseForms
	{
		#region fields

		private int nMdseId;
		private string sMdseNumber;
		private int nMdseLevelId;
		private int nParentId;
		private string sIsDeleted;
		/// <summary>
		/// Never read from the database. It must be set before LoadById, because it selects the
		/// language of the description that LoadById fetches.
		/// </summary>
		private int nLanguageId;
		/// <summary>
		/// Filled only by the description lookup inside LoadById, not from a column of the
		/// structure row.
		/// </summary>
		private string sMdseDesc;

		#endregion

		public DlMdseStructure()
		{

			nMdseId = -1;
			sMdseNumber = null;
			nMdseLevelId = -1;
			nParentId = -1;
			sIsDeleted = null;
			nLanguageId = -1;
			// Starts as an empty string rather than null, the same value LoadById uses when no
			// description is found.
			sMdseDesc = string.Empty;
		}
		
		
		public int LanguageId
		{
			get 
			{ 
				return nLanguageId;
			}
			set 
			{
				nLanguageId = value;
			}
		}
		public string MdseDesc
		{
			get 
			{ 
				return sMdseDesc;
			}
			set 
			{
				sMdseDesc = value;
			}
		}
		public int MdseId
		{
			get 
			{ 
				return nMdseId;
			}
			set 
			{
				nMdseId = value;
			}
		}
		public string MdseNumber
		{
			get 
			{ 
				return sMdseNumber;
			}
			set 
			{
				sMdseNumber = value;
			}
		}
		public int MdseLevelId
		{
			get 
			{ 
				return nMdseLevelId;
			}
			set 
			{
				nMdseLevelId = value;
			}
		}
		public int ParentId
		{
			get 
			{ 
				return nParentId;
			}
			set 
			{
				nParentId = value;
			}
		}
		public string IsDeleted
		{
			get 
			{ 
				return sIsDeleted;
			}
			set 
			{
				sIsDeleted = value;
			}
		}

		/// <summary>
		/// Returns true when a row with the current MdseId exists. Columns that are NULL become -1
		/// or null. On success MdseDesc is refreshed from DlMdseStructureDesc using MdseId and
		/// LanguageId, and it becomes empty when that lookup returns false.
		/// </summary>
		public bool LoadById()
		{
			bool retval = true;
			
			XQueryStatement cmd = this.QueryManager.GetStatement(1128);
			SqlParameter paramMdseId	= cmd.m_XQueryCommand.CreateParameter();

			paramMdseId.ParameterName = "@MdseId";
			paramMdseId.SqlDbType = SqlDbType.Int;
			paramMdseId.Value = nMdseId;
			cmd.m_XQueryCommand.Parameters.Add(paramMdseId);

			SqlDataReader dr = cmd.m_XQueryCommand.ExecuteReader();

			// Only the first row is read; any further rows the statement returns are ignored.
			if (dr.Read())
			{
				if(dr.IsDBNull(dr.GetOrdinal("MdseId")))
				{
					nMdseId = -1;
				}
				else
				{
					// The unboxing cast requires the column to arrive as int; any other numeric
					// type throws InvalidCastException.
					nMdseId = (int)dr["MdseId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("MdseNumber")))
				{
					sMdseNumber = null;
				}
				else
				{
					sMdseNumber = (string)dr["MdseNumber"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("MdseLevelId")))
				{
					nMdseLevelId = -1;
				}
				else
				{
					nMdseLevelId = (int)dr["MdseLevelId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ParentId")))
				{
					nParentId = -1;
				}
				else
				{
					nParentId = (int)dr["ParentId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("IsDeleted")))
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string)dr["IsDeleted"];
				}
			
				retval = true;
			}
			else
			{
				// No row was found, so the row fields fall back to their constructor defaults.
				// LanguageId and MdseDesc are not reset, so MdseDesc still holds its previous
				// value after a miss.
				nMdseId = -1;
				sMdseNumber = null;
				nMdseLevelId = -1;
				nParentId = -1;
				sIsDeleted = null;
				retval = false;
			}
			// The reader is closed before the description lookup runs on its own
			// DlMdseStructureDesc instance.
			dr.Close();

			if (retval)
			{
				DlMdseStructureDesc desc = new DlMdseStructureDesc();
				desc.MdseId = nMdseId;
				desc.LanguageId = nLanguageId;
				if (desc.LoadById())
				{
					this.MdseDesc = desc.MdseDesc;
				}
				else
				{
					this.MdseDesc = string.Empty;
				}
			}

			QueryManager.Dispose();
			return retval;
		}

		/// <summary>
		/// Fills a DataSet with one table named MdseStructure from statement 1197. No parameters
		/// are bound here.
		/// </summary>
		public DataSet GetMdseAll()
		{
			XQueryStatement cmd = this.QueryManager.GetStatement(1197);
			SqlDataAdapter dta = new SqlDataAdapter(cmd.m_XQueryCommand);
			SqlCommandBuilder cb = new SqlCommandBuilder (dta);
			DataSet ds = new DataSet();
			ds.DataSetName = "MdseStructure"; 
			dta.Fill(ds, "MdseStructure"); 
			QueryManager.Dispose();
			return ds;
		}

		/// <summary>
		/// Looks up a description by merchandise number and language, reading only the first row.
		/// An empty string comes back both when no row matches and when the column is NULL, so
		/// callers cannot tell these cases apart.
		/// </summary>
		public string GetMdseDesc(string MdseNumber, int pLanguageId)
		{
			string retval = string.Empty;

			XQueryStatement cmd = this.QueryManager.GetStatement(1301);
			SqlParameter paramMdseNumber	= cmd.m_XQueryCommand.CreateParameter();
		
			paramMdseNumber.ParameterName = "@MdseNumber";
			paramMdseNumber.SqlDbType = SqlDbType.VarChar;
			paramMdseNumber.Value = MdseNumber;
			cmd.m_XQueryCommand.Parameters.Add(paramMdseNumber);

			SqlParameter paramLanguageId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramLanguageId.ParameterName = "@LanguageId";
			paramLanguageId.SqlDbType = SqlDbType.Int;
			paramLanguageId.Value = pLanguageId;
			cmd.m_XQueryCommand.Parameters.Add(paramLanguageId);

			SqlDataReader dr = cmd.m_XQueryCommand.ExecuteReader();

			if (dr.Read())
			{
				if((dr.IsDBNull(dr.GetOrdinal("MdseDesc"))))
				{
					retval = string.Empty;
				}
				else
				{
					// ToString is used here instead of a cast, so a column of a non-string type
					// still yields text.
					retval = dr["MdseDesc"].ToString();
				}
			}

			dr.Close();
			QueryManager.Dispose();
			return retval;
		}

		/// <summary>
		/// Does a SELECT of the Artgr items for the level given.
		/// </summary>
		/// <returns></returns>
		public DataSet GetMdseOfLevel(int nLevel, int pLanguageId)
		{
			// The rows go into a table named Artgr. LoadChildrenOf, LoadByCodePart and
			// GetMdseOfModel use the same DataSet name and table name.
			XQueryStatement cmd = this.QueryManager.GetStatement(1132);
			SqlDataAdapter dta = new SqlDataAdapter(cmd.m_XQueryCommand);

			// add Level parameter
			SqlParameter paramLevel	= cmd.m_XQueryCommand.CreateParameter();
		
			paramLevel.ParameterName = "@Level";
			paramLevel.SqlDbType = SqlDbType.Int;
			paramLevel.Value = nLevel;
			cmd.m_XQueryCommand.Parameters.Add(paramLevel);

			// add langauge parameter
			SqlParameter paramLanguageId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramLanguageId.ParameterName = "@LanguageId";
			paramLanguageId.SqlDbType = SqlDbType.Int;
			paramLanguageId.Value = pLanguageId;
			cmd.m_XQueryCommand.Parameters.Add(paramLanguageId);
			
			SqlCommandBuilder cb = new SqlCommandBuilder (dta);
			DataSet ds = new DataSet();
			ds.DataSetName = "Artgr"; 
			dta.Fill(ds, "Artgr"); 

			QueryManager.Dispose();
			return ds;
		}

		/// <summary>
		/// Does a SELECT of all children of a given MdseId.
		/// </summary>
		/// <returns></returns>
		public DataSet LoadChildrenOf(int nMdseId, int pLanguageId)
		{
			// The nMdseId argument hides the field of the same name, so this query never uses or
			// changes the loaded MdseId.
			XQueryStatement cmd = this.QueryManager.GetStatement(1133);
			SqlDataAdapter dta = new SqlDataAdapter(cmd.m_XQueryCommand);

			// add MdseId parameter
			SqlParameter paramMdseId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramMdseId.ParameterName = "@MdseId";
			paramMdseId.SqlDbType = SqlDbType.Int;
			paramMdseId.Value = nMdseId;
			cmd.m_XQueryCommand.Parameters.Add(paramMdseId);

			// add langauge parameter
			SqlParameter paramLanguageId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramLanguageId.ParameterName = "@LanguageId";
			paramLanguageId.SqlDbType = SqlDbType.Int;
			paramLanguageId.Value = pLanguageId;
			cmd.m_XQueryCommand.Parameters.Add(paramLanguageId);

			SqlCommandBuilder cb = new SqlCommandBuilder (dta);
			DataSet ds = new DataSet();
			ds.DataSetName = "Artgr"; 
			dta.Fill(ds, "Artgr"); 
			dta.Dispose();
			QueryManager.Dispose();
			return ds;
		}

		/// <summary>
		/// Does a SELECT of all Artgr items whose description starts with the given part.
		/// A '%' wildcard is appended to the part when it does not already end with one.
		/// </summary>
		/// <param name="sPart"></param>
		/// <returns></returns>
		public DataSet LoadByCodePart(string sPart, int pLanguageId)
		{
			string sToSrch;

			// sPart must not be null, because Length is read first. For example, "AB" becomes
			// "AB%" and "AB%" stays as it is. An empty string becomes "%", and "A%B" becomes
			// "A%B%" because only the last character is checked.
			if(sPart.Length == 0 || sPart[sPart.Length - 1] != '%')
			{
				sToSrch = sPart + '%';
			}
			else
			{
				sToSrch = sPart;
			}
		
			XQueryStatement cmd = this.QueryManager.GetStatement(1134);
			SqlDataAdapter dta = new SqlDataAdapter(cmd.m_XQueryCommand);

			// add description parameter
			SqlParameter paramDesc	= cmd.m_XQueryCommand.CreateParameter();
			paramDesc.ParameterName = "@Desc";
			paramDesc.SqlDbType = SqlDbType.VarChar;
			paramDesc.Value = sToSrch;
			cmd.m_XQueryCommand.Parameters.Add(paramDesc);

			SqlParameter paramLanguageId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramLanguageId.ParameterName = "@LanguageId";
			paramLanguageId.SqlDbType = SqlDbType.Int;
			paramLanguageId.Value = pLanguageId;
			cmd.m_XQueryCommand.Parameters.Add(paramLanguageId);

			SqlCommandBuilder cb = new SqlCommandBuilder (dta);
			DataSet ds = new DataSet();
			ds.DataSetName = "Artgr"; 
			dta.Fill(ds, "Artgr"); 
			QueryManager.Dispose();
			return ds;
		}

		public DataSet GetMdseOfModel(int ModelId, int pLanguageId)
		{
			// The adapter is built before the parameters are added. This works because the adapter
			// keeps a reference to this same command object, so the parameters added afterwards
			// are used by Fill.
			XQueryStatement cmd = this.QueryManager.GetStatement(1079);

			SqlDataAdapter dta = new SqlDataAdapter(cmd.m_XQueryCommand);

			// add Model parameter
			SqlParameter paramModelId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramModelId.ParameterName = "@ModelId";
			paramModelId.SqlDbType = SqlDbType.Int;
			paramModelId.Value = ModelId;
			cmd.m_XQueryCommand.Parameters.Add(paramModelId);

			// add langauge parameter
			SqlParameter paramLanguageId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramLanguageId.ParameterName = "@LanguageId";
			paramLanguageId.SqlDbType = SqlDbType.Int;
			paramLanguageId.Value = pLanguageId;
			cmd.m_XQueryCommand.Parameters.Add(paramLanguageId);

			SqlCommandBuilder cb = new SqlCommandBuilder (dta);
			DataSet ds = new DataSet();
			ds.DataSetName = "Artgr"; 
			dta.Fill(ds, "Artgr"); 
			QueryManager.Dispose();
			return ds;
		}

		/// <summary>
		/// Searches using four optional text filters plus a char type, a language and a deleted
		/// flag, and returns a DataSet with a table named ItemSel. A text filter equal to
		/// string.Empty is sent as database NULL. The test uses ==, so only empty strings are
		/// converted, and null is passed on unchanged.
		/// </summary>
		public DataSet LoadByCriteria(string sBrand, string sModel, string sMDSENumber, string sCharValue, int nCharTypeId, int nLanguageId, bool IncludeDeleteds)
		{
			// The nLanguageId argument hides the field, so any LanguageId set on the object is not
			// used here.
			XQueryStatement cmd = this.QueryManager.GetStatement(1152); 

			SqlParameter paramBrand	= cmd.m_XQueryCommand.CreateParameter();
		
			paramBrand.ParameterName = "@brandname";
			paramBrand.SqlDbType = SqlDbType.VarChar;
			if (sBrand == string.Empty)
				paramBrand.Value = System.DBNull.Value;
			else
				paramBrand.Value = sBrand;
			cmd.m_XQueryCommand.Parameters.Add(paramBrand);

			SqlParameter paramModel	= cmd.m_XQueryCommand.CreateParameter();
		
			paramModel.ParameterName = "@modelname";
			paramModel.SqlDbType = SqlDbType.VarChar;
			if (sModel == string.Empty)
				paramModel.Value = System.DBNull.Value;
			else
				paramModel.Value = sModel;
			cmd.m_XQueryCommand.Parameters.Add(paramModel);

			SqlParameter paramDescCode	= cmd.m_XQueryCommand.CreateParameter();
		
			paramDescCode.ParameterName = "@mdsenumber";
			paramDescCode.SqlDbType = SqlDbType.VarChar;
			if (sMDSENumber == string.Empty)
				paramDescCode.Value = System.DBNull.Value;
			else
				paramDescCode.Value = sMDSENumber;
			cmd.m_XQueryCommand.Parameters.Add(paramDescCode);
			

			SqlParameter paramCharValue	= cmd.m_XQueryCommand.CreateParameter();
		
			paramCharValue.ParameterName = "@charvalue";
			paramCharValue.SqlDbType = SqlDbType.VarChar;
			if (sCharValue == string.Empty)
				paramCharValue.Value = System.DBNull.Value;
			else
				paramCharValue.Value = sCharValue;
			cmd.m_XQueryCommand.Parameters.Add(paramCharValue);

			SqlParameter paramCharTypeId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramCharTypeId.ParameterName = "@chartypeid";
			paramCharTypeId.SqlDbType = SqlDbType.Int;
			// The char type and the language are always sent exactly as given, with no NULL
			// mapping.
			paramCharTypeId.Value = nCharTypeId;
			cmd.m_XQueryCommand.Parameters.Add(paramCharTypeId);

			SqlParameter paramLanguageId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramLanguageId.ParameterName = "@languageid";
			paramLanguageId.SqlDbType = SqlDbType.Int;
			paramLanguageId.Value = nLanguageId;
			cmd.m_XQueryCommand.Parameters.Add(paramLanguageId);

			SqlParameter paramIncludeDeleteds	= cmd.m_XQueryCommand.CreateParameter();
		
			paramIncludeDeleteds.ParameterName = "@IncludeDeleteds";
			paramIncludeDeleteds.SqlDbType = SqlDbType.Char;
			// The flag travels as a single character: true becomes 'T' and false becomes 'F'.
			if (IncludeDeleteds)
				paramIncludeDeleteds.Value = 'T';
			else
				paramIncludeDeleteds.Value = 'F';
			cmd.m_XQueryCommand.Parameters.Add(paramIncludeDeleteds);

			// The adapter is created only after all seven parameters are attached, and Fill
			// executes the command with them.
			SqlDataAdapter dta = new SqlDataAdapter(cmd.m_XQueryCommand);
			SqlCommandBuilder cb = new SqlCommandBuilder (dta);
			DataSet ds = new DataSet();
			ds.DataSetName = "ItemSel"; 
			dta.Fill(ds, "ItemSel"); 
			dta.Dispose();
			QueryManager.Dispose();
			return ds;
		}
			
	}//End DlMdseStructure

}//StoreManApp.DataLayer
