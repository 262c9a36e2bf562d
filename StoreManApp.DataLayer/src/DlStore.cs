/*
 * Represents one store record and gathers the store lookups the application needs. LoadById, keyed
 * by StoreId, and GetStoreByNumber, keyed by store number, fill the same fields from the first
 * returned row and reset them all to the constructor defaults when nothing is found. GetAreaName
 * and GetPhoneNumber read only the StoreId field, so a loader or the StoreId setter must run
 * first. GetCurrentStoreId fetches the current store id through an output parameter and closes the
 * application when it is missing. GetFilialenDS returns a whole table of stores as a DataSet. Each
 * query method calls QueryManager.Dispose once its command has run.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;

using LORROLIO.Support.DataLayer.QueryManager;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	public class DlStore : LORROLIO.Support.DataLayer.DataObjectBaseForms
	{
		private int			nStoreId;
		private string		sStoreNumber;
		private string		sStoreName;
		private string		sStoreEmailAddress;
		private string		sIsDeleted;
		/// <summary>
		/// Kept as a bool, unlike the string flags beside it. It has no setter and changes only
		/// when a loader reads the BlockedForShipment column.
		/// </summary>
		private bool		isBlockedForShipment;

		public DlStore()
			: base()
		{
			nStoreId			= -1;
			sStoreNumber	= null;
			sStoreName		= null;
			sStoreEmailAddress = null;
			sIsDeleted		= null;
			isBlockedForShipment = false;
		}

		public int StoreId
		{
			get
			{
				return nStoreId;
			}

			set
			{
				nStoreId	= value;
			}
		}

		public string StoreNumber
		{
			get
			{
				return sStoreNumber;
			}

			set
			{
				sStoreNumber	= value;
			}
		}

		public string StoreName
		{
			get
			{
				return sStoreName;
			}

			set
			{
				sStoreName	= value;
			}
		}

		public string StoreEmailAddress
		{
			get
			{
				return sStoreEmailAddress;
			}

			set
			{
				sStoreEmailAddress	= value;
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
				sIsDeleted	= value;
			}
		}

		public bool IsBlockedForShipment 
		{
			get
			{
				return isBlockedForShipment;
			}
		}


		///<summary>Load the existing record</summary>
		//+V1.3.4: Added check for isBlockedForShipment
		public bool LoadById()
		{
			bool	bReturn = true;

			XQueryStatement	XDBCmd;
			SqlParameter	Param;
			SqlDataReader	dr;

			XDBCmd	= QueryManager.GetStatement( (int)GlobalQueries.XQueryStoreById );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@StoreId";
			Param.SqlDbType		= SqlDbType.Int;
			// LoadById sends whatever StoreId holds at call time, so the setter must be called
			// first.
			Param.Value			= nStoreId;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			dr	= XDBCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (dr.IsDBNull( dr.GetOrdinal("StoreId") ))
				{
					nStoreId	= -1;
				}
				else
				{
					nStoreId	= (int)dr["StoreId"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("StoreNumber") ))
				{
					sStoreNumber	= null;
				}
				else
				{
					sStoreNumber	= (string)dr["StoreNumber"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("StoreName") ))
				{
					sStoreName	= null;
				}
				else
				{
					sStoreName	= (string)dr["StoreName"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("StoreEmailAddress") ))
				{
					sStoreEmailAddress	= null;
				}
				else
				{
					sStoreEmailAddress	= (string)dr["StoreEmailAddress"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("IsDeleted") ))
				{
					sIsDeleted	= null;
				}
				else
				{
					sIsDeleted	= (string)dr["IsDeleted"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("BlockedForShipment") ))
				{
					isBlockedForShipment = false;
				}
				else
				{
					string sBlockedForShipment = (string)dr["BlockedForShipment"];
					// The comparison ignores case, so both "t" and "T" block shipment and any
					// other text does not.
					if (sBlockedForShipment.ToUpper() == "T")
					{
						isBlockedForShipment = true;
					}
					else
					{
						isBlockedForShipment = false;
					}
				}
				
				bReturn	= true;
			}
			else
			{
				nStoreId	= -1;
				sStoreNumber= null;
				sStoreName	= null;
				sStoreEmailAddress	= null;
				sIsDeleted	= null;
				isBlockedForShipment = false;
				bReturn		= false;
			}
			dr.Close();

			QueryManager.Dispose();
			
			return bReturn;
		}

		///<summary>Load a store by StoreNumber</summary>
		//+V1.3.4: Added check for isBlockedForShipment
		public bool GetStoreByNumber( string StoreNumber, bool IncludeDeleteds )
		{
			bool	bReturn = true;

			XQueryStatement	XDBCmd;
			SqlParameter	Param;
			SqlDataReader	dr;

			XDBCmd	= QueryManager.GetStatement( (int)GlobalQueries.XQueryStoreByNumber );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@StoreNumber";
			Param.SqlDbType		= SqlDbType.VarChar;
			Param.Value			= StoreNumber;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@IncludeDeleteds";
			Param.SqlDbType		= SqlDbType.Char;
			// IncludeDeleteds is sent as a single char, 'T' for true and 'F' for false, not as a
			// bit.
			if ( IncludeDeleteds )
			{
				Param.Value		= 'T';
			}
			else
			{
				Param.Value		= 'F';
			}
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			dr	= XDBCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				// StoreNumber is taken from the argument, not read back from the row, so the field
				// keeps the caller's exact text.
				sStoreNumber	= StoreNumber;

				if (dr.IsDBNull( dr.GetOrdinal("StoreId") ))
				{
					nStoreId	= -1;
				}
				else
				{
					nStoreId	= (int)dr["StoreId"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("StoreName") ))
				{
					sStoreName	= null;
				}
				else
				{
					sStoreName	= (string)dr["StoreName"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("StoreEmailAddress") ))
				{
					sStoreEmailAddress	= null;
				}
				else
				{
					sStoreEmailAddress	= (string)dr["StoreEmailAddress"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("IsDeleted") ))
				{
					sIsDeleted	= null;
				}
				else
				{
					sIsDeleted	= (string)dr["IsDeleted"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("BlockedForShipment") ))
				{
					isBlockedForShipment = false;
				}
				else
				{
					string sBlockedForShipment = (string)dr["BlockedForShipment"];
					if (sBlockedForShipment.ToUpper() == "T")
					{
						isBlockedForShipment = true;
					}
					else
					{
						isBlockedForShipment = false;
					}
				}

				bReturn	= true;
			}
			else
			{
				// On a miss the store number is cleared as well, so a false return keeps no trace
				// of the number that was searched for.
				nStoreId	= -1;
				sStoreNumber= null;
				sStoreName	= null;
				sStoreEmailAddress	= null;
				sIsDeleted	= null;
				isBlockedForShipment = false;
				bReturn		= false;
			}
			dr.Close();

			QueryManager.Dispose();
			
			return bReturn;
		}


		///<summary>Load all filialen</summary>
		public DataSet GetFilialenDS(
			bool IncludeDeleteds )
		{
			XQueryStatement	XDBCmd;
			SqlDataAdapter	XDBAdapter;
			SqlParameter	Param;
			DataSet			DSet;

			XDBCmd				= QueryManager.GetStatement( (int)GlobalQueries.XQueryFilialen );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@IncludeDeleteds";
			Param.SqlDbType		= SqlDbType.Char;
			if ( IncludeDeleteds )
			{
				Param.Value		= 'T';
			}
			else
			{
				Param.Value		= 'F';
			}
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			XDBAdapter		= new SqlDataAdapter( XDBCmd.m_XQueryCommand );
			// SqlCommandBuilder attaches to the adapter and derives insert, update and delete
			// commands from its select command when Update is called. Fill does not use them.
			SqlCommandBuilder XCommandBuilder = new SqlCommandBuilder( XDBAdapter );
			DSet				= new DataSet();
			DSet.DataSetName	= "Filialen";
			XDBAdapter.Fill( DSet, "Filialen" );

			// After Fill the DataSet holds its rows in memory, so it stays usable once the adapter
			// is disposed.
			XDBAdapter.Dispose();
			QueryManager.Dispose();
			return DSet;
		}


		/// <summary>
		/// This function returns the current store id stored in OESI_Param
		/// </summary>
		//+V1.2.3 : Exit app if record not found!
		public int GetCurrentStoreId()
		{
			// This local shadows the nStoreId field, so GetCurrentStoreId never changes the store
			// loaded into the object.
			int			nStoreId		= -1;

			XQueryStatement	XDBCmd;
			SqlParameter	Param;

			XDBCmd				= QueryManager.GetStatement( (int)GlobalQueries.XModGetCurrentStoreIdFromParam );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@CurrentStoreId";
			Param.SqlDbType		= SqlDbType.Int;
			// The id comes back through an output parameter rather than a result set, which is why
			// ExecuteNonQuery is used with no reader.
			Param.Direction		= ParameterDirection.Output;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			XDBCmd.m_XQueryCommand.ExecuteNonQuery();

			// Dispose runs before Param.Value is read. The output value has already been placed in
			// Param by the time ExecuteNonQuery returns.
			QueryManager.Dispose();

			if (Param.Value == System.DBNull.Value)
			{
				MessageBox.Show(@"Store Information could not be located (StoreId parameter in OESI_Param). Please perform datacommunications first.",
					@"Data Completion Error", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				// Application.Exit asks the message loops to close and then returns, so execution
				// goes on and the method still returns -1 to its caller.
				Application.Exit();
			}
			else
			{
				// The value is converted through its text form, e.g. an output value of 42 becomes
				// "42" and then 42.
				nStoreId	= int.Parse(Param.Value.ToString());
			}
			
			return nStoreId;
		}


		/// <summary>
		/// This function returns the area name of the store loaded into the className
		/// </summary>
		public string GetAreaName()
		{
			string sAreaName = string.Empty;

			XQueryStatement	XDBCmd = QueryManager.GetStatement( (int)GlobalQueries.XQueryAreaName );

			SqlParameter Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@StoreId";
			Param.SqlDbType		= SqlDbType.Int;
			// The query uses the StoreId field as it stands. With no store loaded it is -1, and -1
			// is the id that is sent.
			Param.Value			= nStoreId;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			SqlDataReader dr = XDBCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (dr.IsDBNull(dr.GetOrdinal("AreaName")))
				{
					// A missing row and a NULL AreaName both give an empty string, so the result
					// is never null.
					sAreaName = string.Empty;
				}
				else
				{
					sAreaName = dr["AreaName"].ToString();
				}
			}
			else
			{
				sAreaName = string.Empty;
			}
			
			dr.Close();

			QueryManager.Dispose();

			return sAreaName;
		}


		/// <summary>
		/// This function returns the phone number of the store loaded into the class
		/// </summary>
		public string GetPhoneNumber()
		{
			string sPhoneNumber = string.Empty;

			XQueryStatement	XDBCmd = QueryManager.GetStatement( (int)GlobalQueries.XQueryPhoneNumber );

			SqlParameter Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@StoreId";
			Param.SqlDbType		= SqlDbType.Int;
			Param.Value			= nStoreId;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			SqlDataReader dr = XDBCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (dr.IsDBNull(dr.GetOrdinal("PhoneNumber")))
				{
					sPhoneNumber = string.Empty;
				}
				else
				{
					// ToString is used instead of a cast, so a column that is not a string still
					// yields text.
					sPhoneNumber = dr["PhoneNumber"].ToString();
				}
			}
			else
			{
				sPhoneNumber = string.Empty;
			}
			
			dr.Close();

			QueryManager.Dispose();

			return sPhoneNumber;
		}

	}
}
