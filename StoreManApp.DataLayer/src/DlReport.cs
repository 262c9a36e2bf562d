/*
 * Holds one report definition (code, file name, group, selection-criteria fields, display order,
 * descriptions and type code) and loads it by code or by id. It also returns DataSets of a group's
 * reports, a report's selection criteria and its parameters. Unlike the other records, missing
 * values are 0 for integers and string.Empty for strings. The load methods take their parameters
 * from the fields (Language, ReportCode, ReportId), so those are set before the call. LoadByCode
 * fills ReportId from the row and so can precede LoadSelCrit or LoadRepParam. Each load method
 * runs one QueryManager statement and releases QueryManager before returning.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using XQueryManager = LORROLIO.Support.DataLayer.QueryManager.XQueryManager;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlReport.
	/// </summary>
	
	public class DlReport : DataObjectBaseForms
	{
		#region Public Constructors
		/// <summary>
		/// Sets every field to 0 or string.Empty, the same values a failed LoadByCode or LoadById
		/// leaves behind.
		/// </summary>
		public DlReport()
			: base()
		{  
			nReportId = 0;
			sReportCode = string.Empty;
			sReportFileName = string.Empty;
			nFunctionId = 0;
			nGroupId = 0;
			sReportSelCritModule = string.Empty;
			sReportSelCritOptie = string.Empty;
			nReportSelCritCode = 0;
			nReportDisplaySeq = 0;
			nLanguageId = 0;
			sDescr = string.Empty;
			sDescrLong = string.Empty;		
			sReportTypeCode = string.Empty;
		}
		#endregion // Public Constructors
		
		#region Public Properties
		/// <summary>
		/// Filled from the DescLong column by the load methods.
		/// </summary>
		public string DescriptionLong
		{
			get 
			{
				return sDescrLong;
			}
			set
			{
				sDescrLong = value;
			}
		}
		
		/// <summary>
		/// Filled from the StrValue column by the load methods.
		/// </summary>
		public string Description
		{
			get 
			{
				return sDescr;
			}
			set
			{
				sDescr = value;
			}
		}

		public int ReportDisplaySeq
		{
			get
			{
				return nReportDisplaySeq;
			}
			set
			{
				nReportDisplaySeq = value;
			}
		}

		public int ReportSelCritCode
		{
			get
			{
				return nReportSelCritCode;
			}
			set
			{
				nReportSelCritCode = value;
			}
		}

		public string ReportSelCritOptie
		{
			get
			{
				return sReportSelCritOptie;
			}
			set
			{
				sReportSelCritOptie = value;
			}
		}

		public string ReportSelCritModule
		{
			get
			{
				return sReportSelCritModule;
			}
			set
			{
				sReportSelCritModule = value;
			}
		}

		public int GroupId
		{
			get
			{
				return nGroupId;
			}
			set
			{
				nGroupId = value;
			}
		}

		/// <summary>
		/// Loaded from the ReportFunctionId column.
		/// </summary>
		public int FunctionId
		{
			get
			{
				return nFunctionId;
			}
			set
			{
				nFunctionId = value;
			}
		}

		public string ReportFileName
		{
			get
			{
				return sReportFileName;
			}
			set
			{
				sReportFileName = value;
			}
		}

		public string ReportCode
		{
			get
			{
				return sReportCode;
			}
			set
			{
				sReportCode = value;
			}
		}

		public int ReportId
		{
			get
			{
				return nReportId;
			}
			set
			{
				nReportId = value;
			}
		}

		public int Language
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

		/// <summary>
		/// Loaded from the RepTypeCode column.
		/// </summary>
		public string ReportTypeCode
		{
			get
			{
				return sReportTypeCode;
			}
			set
			{
				sReportTypeCode = value;
			}
		}
		#endregion // Public Properties

		#region Public Methods
			
		/// <summary>
		/// Looks the report up through statement 1157 by ReportCode (sent as VarChar) and Language.
		/// Copies the first row into every field except nLanguageId and returns true when a row was
		/// read. Unlike LoadById, it also sets ReportId from the row.
		/// </summary>
		public bool LoadByCode()
		{
			bool DbOkay = true;
			XQueryManager.XQueryStatement qsMyQuery;
			qsMyQuery = QueryManager.GetStatement(1157);

			SqlParameter myParam;
			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@ReportCode";
			myParam.SqlDbType = SqlDbType.VarChar;
			myParam.Value = ReportCode;
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);

			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@MsgLangId";
			myParam.SqlDbType = SqlDbType.Int;
			myParam.Value = nLanguageId;
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);
			
			SqlDataReader dr = qsMyQuery.m_XQueryCommand.ExecuteReader();

			if(dr.Read()) 
			{
          
				// NULL columns become string.Empty or 0, so a successful load never leaves a null
				// string in these fields.
				if(dr.IsDBNull(dr.GetOrdinal("ReportCode"))) 
				{
					sReportCode = string.Empty;
				}
				else
				{
					sReportCode = (string)dr["ReportCode"];
				}
				// ReportId is cast without a NULL check, so the row must carry a non-null int
				// ReportId or the cast throws.
				nReportId = (int)dr["ReportId"];
				if(dr.IsDBNull(dr.GetOrdinal("ReportFileName"))) 
				{
					sReportFileName = string.Empty;
				}
				else
				{
					sReportFileName = (string)dr["ReportFileName"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportFunctionId"))) 
				{
					nFunctionId = 0;
				}
				else
				{
					nFunctionId = (int)dr["ReportFunctionId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("GroupId"))) 
				{
					nGroupId = 0;
				}
				else
				{
					nGroupId = (int)dr["GroupId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportSelCritModule")))
				{
					sReportSelCritModule = string.Empty;
				}
				else
				{
					sReportSelCritModule = (string)dr["ReportSelCritModule"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportSelCritOptie"))) 
				{
					sReportSelCritOptie = string.Empty;
				}
				else
				{
					sReportSelCritOptie = (string)dr["ReportSelCritOptie"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportSelCritCode"))) 
				{
					nReportSelCritCode = 0;
				}
				else
				{
					nReportSelCritCode = (int)dr["ReportSelCritCode"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportDisplaySeq"))) 
				{
					nReportDisplaySeq = 0;
				}
				else
				{
					nReportDisplaySeq = (int)dr["ReportDisplaySeq"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("StrValue"))) 
				{
					sDescr = string.Empty;
				}
				else
				{
					sDescr = (string)dr["StrValue"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("DescLong"))) 
				{
					sDescrLong = string.Empty;
				}
				else
				{
					sDescrLong = (string)dr["DescLong"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("RepTypeCode"))) 
				{
					sReportTypeCode = string.Empty;
				}
				else
				{
					sReportTypeCode = (string)dr["RepTypeCode"];
				}

				DbOkay = true;
			}
			else
			{
				// No row: all fields return to 0 or string.Empty, including Language and the code
				// just looked up, so Language must be set again before the next load.
				nReportId = 0;
				sReportCode = string.Empty;
				sReportFileName = string.Empty;
				nFunctionId = 0;
				nGroupId = 0;
				sReportSelCritModule = string.Empty;
				sReportSelCritOptie = string.Empty;
				nReportSelCritCode = 0;
				nReportDisplaySeq = 0;
				nLanguageId = 0;
				sDescr = string.Empty;
				sDescrLong = string.Empty;
				sReportTypeCode = string.Empty;
				DbOkay=false;
			}

			dr.Close();      // close the cursor
			QueryManager.Dispose();	// close the connection
			return DbOkay;
		}

		/// <summary>
		/// Looks the report up through statement 1104 by ReportId and Language. ReportId is not
		/// read back from the row, so on success it keeps the value that was sent.
		/// </summary>
		public bool LoadById()
		{
			bool DbOkay = true;
			XQueryManager.XQueryStatement qsMyQuery;
			qsMyQuery = QueryManager.GetStatement(1104);

			SqlParameter myParam;
			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@ReportId";
			myParam.SqlDbType = SqlDbType.Int;
			myParam.Value = nReportId;
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);

			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@MsgLangId";
			myParam.SqlDbType = SqlDbType.Int;
			myParam.Value = nLanguageId;
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);
	
			SqlDataReader dr = qsMyQuery.m_XQueryCommand.ExecuteReader();

			if(dr.Read()) 
			{
				if(dr.IsDBNull(dr.GetOrdinal("ReportCode"))) 
				{
					sReportCode = string.Empty;
				}
				else
				{
					sReportCode = (string)dr["ReportCode"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportFileName"))) 
				{
					sReportFileName = string.Empty;
				}
				else
				{
					sReportFileName = (string)dr["ReportFileName"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportFunctionId"))) 
				{
					nFunctionId = 0;
				}
				else
				{
					nFunctionId = (int)dr["ReportFunctionId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("GroupId"))) 
				{
					nGroupId = 0;
				}
				else
				{
					nGroupId = (int)dr["GroupId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportSelCritModule"))) 
				{
					sReportSelCritModule = string.Empty;
				}
				else
				{
					sReportSelCritModule = (string)dr["ReportSelCritModule"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportSelCritOptie"))) 
				{
					sReportSelCritOptie = string.Empty;
				}
				else
				{
					sReportSelCritOptie = (string)dr["ReportSelCritOptie"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportSelCritCode"))) 
				{
					nReportSelCritCode = 0;
				}
				else
				{
					nReportSelCritCode = (int)dr["ReportSelCritCode"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ReportDisplaySeq"))) 
				{
					nReportDisplaySeq = 0;
				}
				else
				{
					nReportDisplaySeq = (int)dr["ReportDisplaySeq"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("StrValue"))) 
				{
					sDescr = string.Empty;
				}
				else
				{
					sDescr = (string)dr["StrValue"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("DescLong"))) 
				{
					sDescrLong = string.Empty;
				}
				else
				{
					sDescrLong = (string)dr["DescLong"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("RepTypeCode"))) 
				{
					sReportTypeCode = string.Empty;
				}
				else
				{
					sReportTypeCode = (string)dr["RepTypeCode"];
				}

				DbOkay = true;
			}
			else
			{
				// No row: ReportId and Language are also reset to 0, so LoadById(5) followed by a
				// miss leaves ReportId at 0, not 5.
				nReportId = 0;
				sReportCode = string.Empty;
				sReportFileName = string.Empty;
				nFunctionId = 0;
				nGroupId = 0;
				sReportSelCritModule = string.Empty;
				sReportSelCritOptie = string.Empty;
				nReportSelCritCode = 0;
				nReportDisplaySeq = 0;
				nLanguageId = 0;
				sDescr = string.Empty;
				sDescrLong = string.Empty;
				sReportTypeCode = string.Empty;
				DbOkay=false;
			}

			dr.Close();      // close the cursor
			QueryManager.Dispose();	// close the connection
			return DbOkay;
		}

		/// <summary>
		/// Stores the id through the ReportId property and then runs the parameterless LoadById, so
		/// all of that method's rules apply.
		/// </summary>
		public bool LoadById(int TheReportId)
		{
			ReportId = TheReportId;
			return LoadById();
		}

		/// <summary>
		/// Returns the reports of one group, with descriptions in the current Language. Both the
		/// DataSet and its single filled table are named BoRepDef. The argument shadows the
		/// nGroupId field, which is neither read nor changed here.
		/// </summary>
		public DataSet LoadReportsOfGroup(int nGroupId)
		{
			XQueryManager.XQueryStatement qsMyQuery;
			qsMyQuery = QueryManager.GetStatement(1105);

			SqlParameter myParam;
			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@GroupId";

			// Any id of 0 or less is sent as a typed NULL instead of the number. For example, 0
			// and -3 both go to statement 1105 as NULL for @GroupId.
			if(nGroupId > 0)
			{
				myParam.SqlDbType = SqlDbType.Int;
				myParam.Value = nGroupId;
			}
			else
			{
				myParam.SqlDbType = SqlDbType.Int;
				myParam.Value = DBNull.Value;
			}
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);

			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@MsgLangId";
			myParam.SqlDbType = SqlDbType.Int;
			myParam.Value = nLanguageId;
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);


			// The adapter fills the DataSet from the prepared command. If the connection is
			// closed, Fill opens it and closes it again around the fill.
			SqlDataAdapter daMy = new SqlDataAdapter(qsMyQuery.m_XQueryCommand);
			SqlCommandBuilder cbMy = new SqlCommandBuilder(daMy);
			DataSet dsMy = new DataSet();
			dsMy.DataSetName = "BoRepDef";
			daMy.Fill(dsMy, "BoRepDef");
			daMy.Dispose();
			QueryManager.Dispose();	// close the connection
			return dsMy;
		}

		public DataSet LoadSelCrit()
		{
			XQueryManager.XQueryStatement qsMyQuery;
			qsMyQuery = QueryManager.GetStatement(1106);

			SqlParameter myParam;
			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@ReportId";

			if(nReportId > 0)
			{
				myParam.SqlDbType = SqlDbType.Int;
				myParam.Value = nReportId;
			}
			else
			{
				myParam.SqlDbType = SqlDbType.Int;
				myParam.Value = DBNull.Value;
			}
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);

			SqlDataAdapter daMy = new SqlDataAdapter(qsMyQuery.m_XQueryCommand);
			SqlCommandBuilder cbMy = new SqlCommandBuilder(daMy);
			DataSet dsMy = new DataSet();
			dsMy.DataSetName = "BoRepSelCrit";
			daMy.Fill(dsMy, "BoRepSelCrit");
			daMy.Dispose();
			QueryManager.Dispose();	// close the connection
			return dsMy;
		}

		/// <summary>
		/// Follows the same pattern as LoadSelCrit, but runs statement 1107 and fills a DataSet and
		/// table named BoRepParam. ReportId must be set first, through LoadByCode, LoadById or the
		/// property.
		/// </summary>
		public DataSet LoadRepParam()
		{
			XQueryManager.XQueryStatement qsMyQuery;
			qsMyQuery = QueryManager.GetStatement(1107);

			SqlParameter myParam;
			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@ReportId";

			if(nReportId > 0)
			{
				myParam.SqlDbType = SqlDbType.Int;
				myParam.Value = nReportId;
			}
			else
			{
				myParam.SqlDbType = SqlDbType.Int;
				myParam.Value = DBNull.Value;
			}
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);

			SqlDataAdapter daMy = new SqlDataAdapter(qsMyQuery.m_XQueryCommand);
			SqlCommandBuilder cbMy = new SqlCommandBuilder(daMy);
			DataSet dsMy = new DataSet();
			dsMy.DataSetName = "BoRepParam";
			daMy.Fill(dsMy, "BoRepParam");
			daMy.Dispose();
			QueryManager.Dispose();	// close the connection
			return dsMy;
		}

		#endregion //Public Methods

		#region Private Members
	
		/// <summary>
		/// nLanguageId is sent to the database as a parameter but never read back from a row.
		/// nGroupId is read from rows but never sent.
		/// </summary>
		int nReportId;
		string sReportCode;
		string sReportFileName;
		int nFunctionId;
		int nGroupId;
		string sReportSelCritModule;
		string sReportSelCritOptie;
		int nReportSelCritCode;
		int nReportDisplaySeq;
		int nLanguageId;
		string sDescr;
		string sDescrLong;
		string sReportTypeCode;
		 
		#endregion //Private Members
	}
}
