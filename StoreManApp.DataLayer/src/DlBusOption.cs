/*
 * Holds one business option row in memory and moves it between the object's fields and the
 * database through numbered statements fetched from the inherited QueryManager. The caller sets a
 * key (BusOptionId or BusOptionSystemCode) and calls a Load method. The Load method then
 * overwrites every field, either from the first returned row or with the constructor defaults when
 * nothing matched. Every operation adds typed SqlParameters to the statement's command, executes
 * it and calls QueryManager.Dispose before returning. LoadAllWithDescr returns rows in a DataSet
 * instead of filling fields, and UpdateValueById writes only the value column back.
 */
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using System.Data;
using System.Data.SqlClient;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Data layer object
	/// </summary>
	public class DlBusOption : DataObjectBaseForms
	{
		// Private members
		private int nBusOptionId;
		private string sBusOptionSystemCode;
		private string sBusOptionValue;
		private string sBusValueType;
		private string sBusOptionDescr;
		private string sBusOptionDefaultValue;
		private string sIsDeleted;

		/// <summary>
		/// -1 and null are the "no row" markers. Each Load method resets to exactly these values
		/// when no row matches, so after a miss the object looks the same as a freshly constructed
		/// one.
		/// </summary>
		public DlBusOption()
			: base()	// call the base constructor
		{
			#region Initialize private members

			// initialize to default values
			nBusOptionId = -1;
			sBusOptionSystemCode = null;
			sBusOptionValue = null;
			sBusValueType = null;
			sBusOptionDescr = null;
			sBusOptionDefaultValue = null;
			sIsDeleted = null;

			#endregion
		}

		#region Public Properties

		/// <summary>
		/// Get/Set property for primary key
		/// Primary key: either existing value, or -1 if no row is selected
		///
		/// This property should be used by the client to:
		///		pass an arbitrary primary key value when using Load or Query (sort of as "parameters"), or
		///		receive a value from the object when using AddNew (which may be a new unique ID)
		/// </summary>
		public int BusOptionId
		{
			get { return nBusOptionId; }
			set { nBusOptionId = value; }
		}

		/// <summary>
		/// Serves both as input, the lookup key for the two system-code loads, and as output, since
		/// those loads overwrite it from the row or clear it.
		/// </summary>
		public string BusOptionSystemCode
		{
			get { return sBusOptionSystemCode; }
			set { sBusOptionSystemCode = value; }
		}

		public string BusOptionValue
		{
			get { return sBusOptionValue; }
			set { sBusOptionValue = value; }
		}

		public string BusValueType
		{
			get { return sBusValueType; }
			set { sBusValueType = value; }
		}

		public string BusOptionDescr
		{
			get { return sBusOptionDescr; }
			set { sBusOptionDescr = value; }
		}

		public string BusOptionDefaultValue
		{
			get { return sBusOptionDefaultValue; }
			set { sBusOptionDefaultValue = value; }
		}

		public string IsDeleted
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; }
		}

		#endregion

		#region Data Operations

		/// <summary>
		/// Load an object by its primary key
		/// </summary>
		/// <returns>True if data was loaded</returns>
		public bool LoadById()
		{
			bool bReturn = true;				// assume success (no PK or database error)

			#region Create a command object

			// The current nBusOptionId is sent as the only parameter and is not checked first, so
			// a new object sends -1.
			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1509);		// load by PK
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();

			// pass in the specified PK
			sqlParameter.ParameterName = "@BusOptionId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nBusOptionId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			#endregion

			#region Open a data reader and fill attributes

			// Only the first row is read; any further rows the statement returns are ignored.
			SqlDataReader SqlReader = XQueryStatement.m_XQueryCommand.ExecuteReader();

			if (SqlReader.Read())
			{
				// Each column is found by name, so a missing column makes GetOrdinal throw. A
				// DBNull becomes the same default the constructor uses. Example: a row with
				// BusOptionId 12 and a null BusOptionDescr leaves nBusOptionId at 12 and
				// sBusOptionDescr at null.
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionId")))
					nBusOptionId = -1;
				else nBusOptionId = (int)SqlReader["BusOptionId"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionSystemCode")))
					sBusOptionSystemCode = null;
				else sBusOptionSystemCode = (string)SqlReader["BusOptionSystemCode"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionValue")))
					sBusOptionValue = null;
				else sBusOptionValue = (string)SqlReader["BusOptionValue"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusValueType")))
					sBusValueType = null;
				else sBusValueType = (string)SqlReader["BusValueType"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionDescr")))
					sBusOptionDescr = null;
				else sBusOptionDescr = (string)SqlReader["BusOptionDescr"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionDefaultValue")))
					sBusOptionDefaultValue = null;
				else sBusOptionDefaultValue = (string)SqlReader["BusOptionDefaultValue"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("IsDeleted")))
					sIsDeleted = null;
				else sIsDeleted = (string)SqlReader["IsDeleted"];
				bReturn = true;
			}
			else
			{
				// No match: every field, including the key that was just used, goes back to its
				// constructor default. The key must be set again before a retry.
				nBusOptionId = -1;
				sBusOptionSystemCode = null;
				sBusOptionValue = null;
				sBusValueType = null;
				sBusOptionDescr = null;
				sBusOptionDefaultValue = null;
				sIsDeleted = null;
				bReturn = false;
			}
			// The reader is closed before QueryManager.Dispose is called.
			SqlReader.Close();

			#endregion

			#region Dispose of the query manager
			QueryManager.Dispose();
			#endregion

			return bReturn;
		}

		/// <summary>
		/// Load an object by its system code
		/// </summary>
		/// <returns>True if data was loaded</returns>
		public bool LoadBySystemCode()
		{
			bool bReturn = true;				// assume success (no PK or database error)

			#region Create a command object

			// Same flow as LoadById, but the lookup uses the system code, sent as VarChar. The
			// current BusOptionId is not used as input and is replaced by the row's value.
			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1511);		// load by system code
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();

			// pass in the specified system code
			sqlParameter.ParameterName = "@BusOptionSystemCode";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = this.sBusOptionSystemCode;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			#endregion

			#region Open a data reader and fill attributes

			SqlDataReader SqlReader = XQueryStatement.m_XQueryCommand.ExecuteReader();

			if (SqlReader.Read())
			{
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionId")))
					nBusOptionId = -1;
				else nBusOptionId = (int)SqlReader["BusOptionId"];
				// The lookup key itself is overwritten with the code stored in the row, so after a
				// hit the field holds the database's value rather than the caller's.
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionSystemCode")))
					sBusOptionSystemCode = null;
				else sBusOptionSystemCode = (string)SqlReader["BusOptionSystemCode"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionValue")))
					sBusOptionValue = null;
				else sBusOptionValue = (string)SqlReader["BusOptionValue"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusValueType")))
					sBusValueType = null;
				else sBusValueType = (string)SqlReader["BusValueType"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionDescr")))
					sBusOptionDescr = null;
				else sBusOptionDescr = (string)SqlReader["BusOptionDescr"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionDefaultValue")))
					sBusOptionDefaultValue = null;
				else sBusOptionDefaultValue = (string)SqlReader["BusOptionDefaultValue"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("IsDeleted")))
					sIsDeleted = null;
				else sIsDeleted = (string)SqlReader["IsDeleted"];
				bReturn = true;
			}
			else
			{
				// On a miss the system code used for the lookup is cleared as well, so a retry
				// needs BusOptionSystemCode set again.
				nBusOptionId = -1;
				sBusOptionSystemCode = null;
				sBusOptionValue = null;
				sBusValueType = null;
				sBusOptionDescr = null;
				sBusOptionDefaultValue = null;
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


		/// <summary>
		/// Load an object with its description
		/// </summary>
		/// <returns>True if data was loaded</returns>
		public bool LoadByIdWithDescr(int nLanguageId)
		{
			bool bReturn = true;				// assume success (no PK or database error)

			#region Create a command object

			// Takes the key plus a second parameter, @LanguageId. The language id is only passed
			// to the statement and is never stored on the object.
			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1510);		// load by PK
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();

			// pass in the specified PK
			sqlParameter.ParameterName = "@BusOptionId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nBusOptionId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the language Id
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@LanguageId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nLanguageId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			#endregion

			#region Open a data reader and fill attributes

			SqlDataReader SqlReader = XQueryStatement.m_XQueryCommand.ExecuteReader();

			// The row is mapped into the same seven fields as LoadById; no separate
			// language-specific field exists, so whatever the statement returns in these columns
			// replaces the earlier values.
			if (SqlReader.Read())
			{
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionId")))
					nBusOptionId = -1;
				else nBusOptionId = (int)SqlReader["BusOptionId"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionSystemCode")))
					sBusOptionSystemCode = null;
				else sBusOptionSystemCode = (string)SqlReader["BusOptionSystemCode"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionValue")))
					sBusOptionValue = null;
				else sBusOptionValue = (string)SqlReader["BusOptionValue"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusValueType")))
					sBusValueType = null;
				else sBusValueType = (string)SqlReader["BusValueType"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionDescr")))
					sBusOptionDescr = null;
				else sBusOptionDescr = (string)SqlReader["BusOptionDescr"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionDefaultValue")))
					sBusOptionDefaultValue = null;
				else sBusOptionDefaultValue = (string)SqlReader["BusOptionDefaultValue"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("IsDeleted")))
					sIsDeleted = null;
				else sIsDeleted = (string)SqlReader["IsDeleted"];
				bReturn = true;
			}
			else
			{
				nBusOptionId = -1;
				sBusOptionSystemCode = null;
				sBusOptionValue = null;
				sBusValueType = null;
				sBusOptionDescr = null;
				sBusOptionDefaultValue = null;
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

		/// <summary>
		/// Load an object by its system code, with its description
		/// </summary>
		/// <returns>True if data was loaded</returns>
		public bool LoadBySystemCodeWithDescr(int nLanguageId)
		{
			bool bReturn = true;				// assume success (no PK or database error)

			#region Create a command object

			// Combines both variants: keyed on sBusOptionSystemCode like LoadBySystemCode and
			// given @LanguageId like LoadByIdWithDescr.
			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1512);		// load by system code
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();

			// pass in the specified system code
			sqlParameter.ParameterName = "@BusOptionSystemCode";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = this.sBusOptionSystemCode;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the language Id
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@LanguageId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nLanguageId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			#endregion

			#region Open a data reader and fill attributes

			SqlDataReader SqlReader = XQueryStatement.m_XQueryCommand.ExecuteReader();

			if (SqlReader.Read())
			{
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionId")))
					nBusOptionId = -1;
				else nBusOptionId = (int)SqlReader["BusOptionId"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionSystemCode")))
					sBusOptionSystemCode = null;
				else sBusOptionSystemCode = (string)SqlReader["BusOptionSystemCode"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionValue")))
					sBusOptionValue = null;
				else sBusOptionValue = (string)SqlReader["BusOptionValue"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusValueType")))
					sBusValueType = null;
				else sBusValueType = (string)SqlReader["BusValueType"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionDescr")))
					sBusOptionDescr = null;
				else sBusOptionDescr = (string)SqlReader["BusOptionDescr"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("BusOptionDefaultValue")))
					sBusOptionDefaultValue = null;
				else sBusOptionDefaultValue = (string)SqlReader["BusOptionDefaultValue"];
				if (SqlReader.IsDBNull(SqlReader.GetOrdinal("IsDeleted")))
					sIsDeleted = null;
				else sIsDeleted = (string)SqlReader["IsDeleted"];
				bReturn = true;
			}
			else
			{
				// On a miss this also clears the system code that served as the key, so it must be
				// set again before another lookup.
				nBusOptionId = -1;
				sBusOptionSystemCode = null;
				sBusOptionValue = null;
				sBusValueType = null;
				sBusOptionDescr = null;
				sBusOptionDefaultValue = null;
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


		/// <summary>
		/// Load all entries, with their descriptions
		/// </summary>
		/// <returns>DataSet containing all entries</returns>
		public DataSet LoadAllWithDescr(int nLanguageId)
		{
			#region Create a command object

			// Reads no field of this object and changes none; the language id is the only input.
			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1513);
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();

			// pass in the language
			sqlParameter.ParameterName = "@LanguageId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nLanguageId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			#endregion

			#region Open a data adapter and fill specified data set

			// The adapter runs the command and copies all returned rows into a new DataSet.
			SqlDataAdapter SqlAdapter = new SqlDataAdapter(XQueryStatement.m_XQueryCommand);
			SqlCommandBuilder objCommandBuilder = new SqlCommandBuilder(SqlAdapter);
			DataSet objDataSet = new DataSet();
			// Callers that look up the rows by name depend on both the DataSet name and the table
			// name being "BusOption".
			objDataSet.DataSetName = "BusOption";					// name of the dataset as returned
			SqlAdapter.Fill(objDataSet, "BusOption");				// name of the table as returned

			// Disposing the adapter leaves the DataSet usable, because a DataSet keeps its own
			// disconnected copy of the rows.
			SqlAdapter.Dispose();

			#endregion

			#region Dispose of the query manager
			QueryManager.Dispose();
			#endregion

			return objDataSet;
		}


		/// <summary>
		/// Sends only nBusOptionId and sBusOptionValue, so changes to the description, type or
		/// default value are not saved by this call. Returns true whenever ExecuteNonQuery does not
		/// throw, including when no row has that id.
		/// </summary>
		public bool UpdateValueById()
		{
			#region Create a command object

			XQueryManager.XQueryStatement XQueryStatement = QueryManager.GetStatement(1515);
			SqlParameter sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();

			// pass in the specified PK
			sqlParameter.ParameterName = "@BusOptionId";
			sqlParameter.SqlDbType = System.Data.SqlDbType.Int;
			sqlParameter.Value = nBusOptionId;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// pass in the value
			sqlParameter = XQueryStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName = "@BusOptionValue";
			sqlParameter.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlParameter.Value = sBusOptionValue;
			XQueryStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			XQueryStatement.m_XQueryCommand.ExecuteNonQuery();
			#endregion

			#region Dispose of the query manager
			QueryManager.Dispose();
			#endregion
			
			return true;
		}


		#endregion // Data Operations
	}
}
