/*
 * Represents one print job and runs the statements that load, create, fill, list and remove jobs.
 * Fields mirror a job row and use -1, Guid.Empty, DateTime.MinValue and null as "no value"
 * markers. LoadById fills every field, while CreateNew and the three GenerateFrom methods set only
 * PrintJobId from the row their statement returns. The GenerateFrom methods read the employee,
 * description, autorelease text and print group from the fields, so those properties must be set
 * before calling them. AddSkuSerial and the parameterless Remove act on whatever PrintJobId
 * currently holds.
 */
using System;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Data layer for a print job
	/// </summary>
	public class DlPrintJob : DataObjectBaseForms
	{
		// Private members
		private int nPrintJobId;
		private Guid gPrintJobGuid;
		private int nPrintJobEmployee;
		private DateTime dPrintJobCreateTime;
		private string sPrintJobDesc;
		/// <summary>
		/// Stored as text. CreateNew turns a bool into "T" or "F", while the GenerateFrom methods
		/// send this field exactly as it is.
		/// </summary>
		private string sPrintJobAutorelease;
		private int nPrintGroupId;
		private string sIsDeleted;

		/// <summary>
		/// These markers are the same values LoadById restores on a miss and the same ones
		/// GetLabelsOfJob checks for (-1).
		/// </summary>
		public DlPrintJob() : base()	// call the base constructor
		{
			#region Initialize private members

			nPrintJobId = -1;
			gPrintJobGuid = Guid.Empty;
			nPrintJobEmployee = -1;
			dPrintJobCreateTime = DateTime.MinValue;
			sPrintJobDesc = null;
			sPrintJobAutorelease = null;
			nPrintGroupId = -1;
			sIsDeleted = null;
			#endregion
		}

		#region Public Properties

		public int PrintJobId
		{
			get { return nPrintJobId; }
			set { nPrintJobId = value; }
		}

		public Guid PrintJobGuid
		{
			get { return gPrintJobGuid; }
			set { gPrintJobGuid = value; }
		}

		public int PrintJobEmployee
		{
			get { return nPrintJobEmployee; }
			set { nPrintJobEmployee = value; }
		}

		public DateTime PrintJobCreateTime
		{
			get { return dPrintJobCreateTime; }
			set { dPrintJobCreateTime = value; }
		}

		public string PrintJobDesc
		{
			get { return sPrintJobDesc; }
			set { sPrintJobDesc = value; }
		}

		public string PrintJobAutorelease
		{
			get { return sPrintJobAutorelease; }
			set { sPrintJobAutorelease = value; }
		}

		public int PrintGroupId
		{
			get { return nPrintGroupId; }
			set { nPrintGroupId = value; }
		}

		public string IsDeleted
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; }
		}
		#endregion

		/// <summary>
		/// Load an object by its primary key
		/// </summary>
		/// <returns>True if data was loaded</returns>
		public bool LoadById()
		{
			bool bReturn = true;				// assume success (no PK or database error)

			#region Create a command object

			// The current nPrintJobId is sent as is, so a new object sends -1.
			XQueryManager.XQueryStatement SkuStatement = QueryManager.GetStatement(1702);
			SqlParameter sqlParameter = SkuStatement.m_XQueryCommand.CreateParameter();

			// specified PK
			sqlParameter.ParameterName = "@PrintJobId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nPrintJobId;
			SkuStatement.m_XQueryCommand.Parameters.Add(sqlParameter);
			#endregion

			#region Open a data reader and fill attributes
			SqlDataReader SqlReader = SkuStatement.m_XQueryCommand.ExecuteReader();

			// Only the first row is used.
			if (SqlReader.Read())
			{
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintJobId")))
					nPrintJobId = -1;
				else nPrintJobId = (int)SqlReader["PrintJobId"];
				// The Guid and DateTime columns are cast directly, so the columns must hold
				// uniqueidentifier and date/time values, or the cast throws.
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintJobGuid")))
					gPrintJobGuid = Guid.Empty;
				else gPrintJobGuid = (Guid)SqlReader["PrintJobGuid"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintJobEmployee")))
					nPrintJobEmployee = -1;
				else nPrintJobEmployee = (int)SqlReader["PrintJobEmployee"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintJobCreateTime")))
					dPrintJobCreateTime = DateTime.MinValue;
				else dPrintJobCreateTime = (DateTime)SqlReader["PrintJobCreateTime"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintJobDesc")))
					sPrintJobDesc = null;
				else sPrintJobDesc = (string)SqlReader["PrintJobDesc"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintJobAutorelease")))
					sPrintJobAutorelease = null;
				else sPrintJobAutorelease = (string)SqlReader["PrintJobAutorelease"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintGroupId")))
					nPrintGroupId = -1;
				else nPrintGroupId = (int)SqlReader["PrintGroupId"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("IsDeleted")))
					sIsDeleted = null;
				else sIsDeleted = (string)SqlReader["IsDeleted"];
				bReturn = true;
			}
			else
			{
				// No matching job: every field returns to its constructor marker, including the id
				// that was just looked up.
				nPrintJobId = -1;
				gPrintJobGuid = Guid.Empty;
				nPrintJobEmployee = -1;
				dPrintJobCreateTime = DateTime.MinValue;
				sPrintJobDesc = null;
				sPrintJobAutorelease = null;
				nPrintGroupId = -1;
				sIsDeleted = null;
				bReturn = false;
			}
			SqlReader.Close();

			#endregion

			#region Dispose of the query manager
			QueryManager.Dispose();
			#endregion

			return bReturn;
		}

		#region Print job management

		/// <summary>
		/// Returns the job's label rows as table "LabelFields" inside a DataSet of the same name;
		/// the object's fields are not changed.
		/// </summary>
		public DataSet GetLabelsOfJob(int nLanguageId)
		{
			#region Create a command object
			XQueryManager.XQueryStatement SkuStatement = QueryManager.GetStatement(1707);
			SqlParameter sqlParameter = SkuStatement.m_XQueryCommand.CreateParameter();

			// specified PK
			sqlParameter.ParameterName = "@PrintJobId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			// -1 is turned into DBNull so the statement receives NULL instead of -1. Example: on a
			// fresh object PrintJobId is -1, so @PrintJobId is sent as NULL.
			if (this.PrintJobId == -1)
				sqlParameter.Value = DBNull.Value;
			else
				sqlParameter.Value = PrintJobId;
			SkuStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the language Id
			sqlParameter = SkuStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@LanguageId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			// The same -1-to-NULL rule applies to the language id. The business option loads, by
			// contrast, send their language id unchanged.
			if (nLanguageId == -1)
				sqlParameter.Value = DBNull.Value;
			else
				sqlParameter.Value = nLanguageId;
			SkuStatement.m_XQueryCommand.Parameters.Add(sqlParameter);
#endregion

			#region Open a data adapter and fill specified data set
			SqlDataAdapter SqlAdapter = new SqlDataAdapter(SkuStatement.m_XQueryCommand);
			DataSet objDataSet = new DataSet();
			objDataSet.DataSetName = "LabelFields";					// name of the dataset as returned
			SqlAdapter.Fill(objDataSet, "LabelFields");				// name of the table as returned

			// Disposing the adapter leaves the filled DataSet usable, because it holds its own
			// copy of the rows.
			SqlAdapter.Dispose();
			#endregion

			#region Dispose of the query manager
			QueryManager.Dispose();
			#endregion

			return objDataSet;
		}


		/// <summary>
		/// Create a new instance of a print job
		/// </summary>
		/// <param name="nEmpId">Employee ID</param>
		/// <param name="Desc">Description</param>
		/// <param name="AutoRel">Auto release flag</param>
		/// <param name="nPrintGrp">Print group ID</param>
		public bool CreateNew(int nEmpId, string Desc, bool AutoRel, int nPrintGrp)
		{
			#region Create a command object
			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1711);
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();

			// pass in the employee ID
			sqlParameter.ParameterName = "@EmployeeId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nEmpId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the description
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@Desc";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = Desc;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the autorelease boolean
			string sAutoRelease;
			// The bool becomes a one-letter flag: true sends "T" and false sends "F".
			if (AutoRel)
				sAutoRelease = "T";
			else
				sAutoRelease = "F";
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@AutoRelease";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sAutoRelease;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the print group Id
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@PrintGroupId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nPrintGrp;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			SqlDataReader SqlReader = XQueryStatement.m_XQueryCommand.ExecuteReader();

			#endregion

			bool bReturn;
			if (SqlReader.Read())
			{
				// The PrintJobId column of the first returned row becomes this object's id.
				nPrintJobId = (int)SqlReader["PrintJobId"];
				bReturn = true;
			}
			else
			{
				// No row returned: the id falls back to the -1 marker and false is returned.
				nPrintJobId = -1;
				bReturn = false;
			}
			SqlReader.Close();
			QueryManager.Dispose();

			return bReturn;
		}

		/// <summary>
		/// Adds one line to the job whose id is in PrintJobId. That id must already be set, either
		/// directly or by CreateNew, LoadById or a GenerateFrom method. The line starts with
		/// IsPrinted "F" and PrintAmt equal to NumberOfCopies, and true is returned once AddNew
		/// completes without throwing.
		/// </summary>
		public bool AddSkuSerial(int SkuSerialId, int NumberOfCopies)
		{
			DlPrintJobLine objPrintJobLine = new DlPrintJobLine();

			objPrintJobLine.PrintJobId = PrintJobId;
			objPrintJobLine.IsPrinted = "F";
			objPrintJobLine.SkuSerialId = SkuSerialId;
			objPrintJobLine.PrintAmt = NumberOfCopies;

			objPrintJobLine.AddNew();

			return true;
		}

		/// <summary>
		/// The parameter has the same name as the field and hides it, so the id passed in is what
		/// gets sent, not necessarily this object's PrintJobId. The object's fields are left
		/// unchanged afterwards.
		/// </summary>
		public bool Remove(int nPrintJobId)
		{
			#region Create a command object
			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1710);
			
			// pass in the Id
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@PrintJobId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nPrintJobId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);
			
			XQueryStatement.m_XQueryCommand.ExecuteNonQuery();
			#endregion

			QueryManager.Dispose();

			return true;
		}

		/// <summary>
		/// Removes the job this object currently refers to, including -1 when no job has been set.
		/// </summary>
		public bool Remove()
		{
			return Remove(PrintJobId);
		}

		/// <summary>
		/// Builds a job from a receipt with one statement. Besides the arguments, it sends the
		/// employee, description, autorelease text and print group from the fields. sWhat is sent
		/// as a Char parameter and sSelectedItems as a VarChar, both passed through without
		/// parsing.
		/// </summary>
		public bool GenerateFromReceipt(int receiptId, int nNumPrintsPerLabel, string sWhat, string sSelectedItems)
		{
			#region Create a command object

			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1714);
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			
			// pass in the receipt ID
			sqlParameter.ParameterName = "@ReceiptId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = receiptId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the employee ID
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@EmployeeId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nPrintJobEmployee;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the description
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@Desc";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sPrintJobDesc;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the autorelease boolean
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@AutoRelease";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			// Sent as the raw field text, unlike CreateNew, which converts a bool to "T" or "F".
			sqlParameter.Value = sPrintJobAutorelease;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the print group Id
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@PrintGroupId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nPrintGroupId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the amount of prints per line
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@NumCopies";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nNumPrintsPerLabel;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in what to print
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@WhatToPrint";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Char;
			sqlParameter.Value = sWhat;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in selected items to print, when only selected lines were chosen
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@ItemIdCollection";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sSelectedItems;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			SqlDataReader SqlReader = XQueryStatement.m_XQueryCommand.ExecuteReader();

			#endregion

			// If a row comes back, its PrintJobId, or -1 for NULL, replaces the field. With no
			// row, the field keeps its previous value, and true is returned either way.
			if (SqlReader.Read())
			{
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintJobId")))
					nPrintJobId = -1;
				else nPrintJobId = (int)SqlReader["PrintJobId"];
			}
			SqlReader.Close();
			QueryManager.Dispose();

			return true;
		}

		/// <summary>
		/// Same parameters and result handling as GenerateFromReceipt, but the statement is looked
		/// up by a receipt notice id instead of a receipt id.
		/// </summary>
		public bool GenerateFromReceiptNotice(int receiptNoticeId, int nNumPrintsPerLabel, string sWhat, string sSelectedItems)
		{
			#region Create a command object

			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1715);
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();

			// pass in the receipt notice ID
			sqlParameter.ParameterName = "@ReceiptNoticeId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = receiptNoticeId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the employee ID
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@EmployeeId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nPrintJobEmployee;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the description
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@Desc";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sPrintJobDesc;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the autorelease boolean
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@AutoRelease";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sPrintJobAutorelease;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the print group Id
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@PrintGroupId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nPrintGroupId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the amount of prints per line
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@NumCopies";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nNumPrintsPerLabel;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in what to print
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@WhatToPrint";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Char;
			sqlParameter.Value = sWhat;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in selected items to print, when only selected lines were chosen
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@ItemIdCollection";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sSelectedItems;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			SqlDataReader SqlReader = XQueryStatement.m_XQueryCommand.ExecuteReader();
			#endregion

			// With no returned row, nPrintJobId keeps whatever it held before the call.
			if (SqlReader.Read())
			{
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintJobId")))
					nPrintJobId = -1;
				else nPrintJobId = (int)SqlReader["PrintJobId"];
			}
			SqlReader.Close();
			QueryManager.Dispose();

			return true;
		}

		public bool GenerateFromStockInfo(int nItemId, int nStoreId, int nNumPrintsPerLabel, string sWhat, string sSkus)
		{
			#region Create a command object

			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1716);
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			
			// pass in the item ID
			sqlParameter.ParameterName = "@ItemId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nItemId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the store ID
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@StoreId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nStoreId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the employee ID
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@EmployeeId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nPrintJobEmployee;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the description
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@Desc";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sPrintJobDesc;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the autorelease boolean
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@AutoRelease";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sPrintJobAutorelease;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the print group Id
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@PrintGroupId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nPrintGroupId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the amount of prints per line
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@NumCopies";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nNumPrintsPerLabel;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in what to print
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@WhatToPrint";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Char;
			sqlParameter.Value = sWhat;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the SKUs to print
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@SkuCollection";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sSkus;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			SqlDataReader SqlReader = XQueryStatement.m_XQueryCommand.ExecuteReader();
			#endregion

			// As in the other GenerateFrom methods, the id changes only when a row comes back, and
			// the method returns true regardless.
			if (SqlReader.Read())
			{
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("PrintJobId")))
					nPrintJobId = -1;
				else nPrintJobId = (int)SqlReader["PrintJobId"];
			}
			SqlReader.Close();
			QueryManager.Dispose();

			return true;
		}

		#endregion
	}
}
