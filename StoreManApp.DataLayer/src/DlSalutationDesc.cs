/*
 * Holds one salutation text for a language. Instead of querying a single row, it scans the full
 * per-language list. LoadById fetches that list through GetSalutationsPerLanguage, matches
 * SalutationId in memory and copies the Salutation column into SalutationDesc.
 */
using System;
using System.Data;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using System.Data.SqlClient;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	public class DlSalutationDesc : DataObjectBaseForms
	{
		// used for SELECT, DELETE, UPDATE
		private int nSalutationId;
		private int nSalutationDescId;
		private int nLanguageId;
		private string sSalutationDesc; // this is supposed to be the Salutation
 
		// used for DELETE and UPDATE
		private string sIsDeleted;

		public DlSalutationDesc()
		{
			nSalutationId = -1;
			nSalutationDescId = -1;
			nLanguageId = -1;
			sSalutationDesc = null;
 
			sIsDeleted = null;
		}
		#region

		public int SalutationId
		{
			get { return nSalutationId;	}
			set	{ nSalutationId = value; }
		}
		public int SalutationDescId
		{
			get { return nSalutationDescId;	}
			set	{ nSalutationDescId = value; }
		}
		public int LanguageId
		{
			get { return nLanguageId;	}
			set	{ nLanguageId = value; }
		}
		public string SalutationDesc
		{
			get { return sSalutationDesc; }
			set	{ sSalutationDesc = value; }
		}

		public string IsDeleted
		{
			get { return sIsDeleted; }
			set	{ sIsDeleted = value; }
		}

		#endregion

		public bool LoadById()
		{
			bool bFound = true;

			DataSet ds = GetSalutationsPerLanguage(nLanguageId);
			DataTable dt = ds.Tables[0];

			bFound = false;
			// SalutationDescId is set equal to SalutationId whether or not a match is found. The
			// else branch below assigns the same value again.
			nSalutationDescId = nSalutationId;
			foreach( DataRow row in dt.Rows )
			{
				// The SalutationId column is cast straight to int, so the list must return it
				// non-NULL in every row scanned before a match.
				int Id = (int) row["SalutationId"];
				if( Id == nSalutationId) 
				{
					if( row.IsNull("Salutation"))
					{
						sSalutationDesc = null;
					}
					else
					{
						sSalutationDesc = (String) row["Salutation"];
					}
					bFound = true;
					// IsDeleted is set to "F" on both paths. It is never read from the data.
					sIsDeleted = "F";
					break;
				}
				else
				{
					nSalutationDescId = nSalutationId;
				}
			}

			if( !bFound )
			{
				sSalutationDesc = null;
				sIsDeleted = "F";
				bFound = false;
			}

			dt.Dispose();
			ds.Dispose();
			return bFound;
		}

		/// <summary>
		/// The parameter shadows the field of the same name, so the list is filtered by the
		/// argument, and LoadById passes the field in. The returned DataSet holds one table named
		/// Salutations.
		/// </summary>
		public DataSet GetSalutationsPerLanguage(int nLanguageId)
		{
			XQueryStatement objStmt = QueryManager.GetStatement(1733);
	
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@LanguageId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nLanguageId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			SqlDataAdapter da = new SqlDataAdapter(objStmt.m_XQueryCommand);
			SqlCommandBuilder cmBuilder = new SqlCommandBuilder(da);
	
			DataSet ds = new DataSet();
			ds.DataSetName="Salutations";		
			// Fill the DataSet.
			da.Fill(ds,"Salutations");
		
			// Close SqlObjects
			QueryManager.Dispose();
			return ds;
		}
	}
}
