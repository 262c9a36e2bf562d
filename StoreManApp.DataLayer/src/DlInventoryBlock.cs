/*
 * Maps one inventory block row to and from the database. The fields hold the row, LoadById fills
 * them from a query keyed on InventoryBlockId, and StatusChange, UpdateDescription and
 * UpdateUserid send chosen properties back as named statement parameters. Each method takes its
 * statement from the inherited QueryManager by numeric id, adds parameters to that statement's
 * command and executes it. Values that are not there are held as sentinels instead of nullable
 * types: -1 for ints, null for strings and DateTime.MinValue for dates. Callers set
 * InventoryBlockId, plus whatever else a write sends, before calling the method. GetParkedBlocks
 * reads no fields and returns its rows as a DataSet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// The DlInventoryBlock data layer object performs database access
	/// actions for objects of type DlInventoryBlock.
	/// This object may read, create, update or delete records from the database,
	/// using data passed through the DlInvetryBlock.
	/// </summary>

	public class DlInventoryBlock : DataObjectBaseForms
	{
		/// <summary>
		/// Default constructor;
		/// </summary>
		public DlInventoryBlock()
		{
			// Starts every field at its sentinel, the same values LoadById writes for a DBNull
			// column or for a missing row, so a new object and one whose load missed hold the same
			// state.
			nInventoryBlockId        = -1;
			nInventoryId             = -1;
			nStatusId                = -1;
			sEntryDate               = DateTime.MinValue;
			nInventoryBlockNr        = -1;
			sInventoryBlockDesc      = null   ;
			nUserId                  = -1;
			sOriginalStoreCode       = null   ;
			nOriginalBlockNr         = -1;
			sIsDeleted               = null   ;
		}

		/// <summary>
		/// DlInventoryBlock InventoryBlockId.
		/// </summary>

		public int InventoryBlockId 
		{
			get { return nInventoryBlockId; }
			set { nInventoryBlockId = value; }
		}
		/// <summary>
		/// DlInventoryBlock InventoryId.
		/// </summary>

		public int InventoryId 
		{
			get { return nInventoryId; }
			set { nInventoryId = value; }
		}
		/// <summary>
		/// DlInventoryBlock StatusId.
		/// </summary>

		public int StatusId 
		{
			get { return nStatusId; }
			set { nStatusId = value; }
		}
		/// <summary>
		/// DlInventoryBlock EntryDate.
		/// </summary>

		public DateTime EntryDate 
		{
			get { return sEntryDate; }
			set { sEntryDate = value; }
		}
		/// <summary>
		/// DlInventoryBlock InventoryBlockNr.
		/// </summary>

		public int InventoryBlockNr 
		{
			get { return nInventoryBlockNr; }
			set { nInventoryBlockNr = value; }
		}
		/// <summary>
		/// DlInventoryBlock InventoryBlockDesc.
		/// </summary>

		public string InventoryBlockDesc 
		{
			get { return sInventoryBlockDesc; }
			set { sInventoryBlockDesc = value; }
		}
		/// <summary>
		/// DlInventoryBlock UserId.
		/// </summary>

		public int UserId 
		{
			get { return nUserId; }
			set { nUserId = value; }
		}
		/// <summary>
		/// DlInventoryBlock OriginalStoreCode.
		/// </summary>

		public string OriginalStoreCode 
		{
			get { return sOriginalStoreCode; }
			set { sOriginalStoreCode = value; }
		}
		/// <summary>
		/// DlInventoryBlock OriginalBlockNr.
		/// </summary>

		public int OriginalBlockNr 
		{
			get { return nOriginalBlockNr; }
			set { nOriginalBlockNr = value; }
		}
		/// <summary>
		/// DlInventoryBlock IsDeleted.
		/// </summary>

		public string IsDeleted 
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; }
		}

		/// <summary>
		/// DlInventoryBlock data member declaration
		/// </summary>

		private int nInventoryBlockId;
		private int nInventoryId;
		private int nStatusId;
		private DateTime sEntryDate;
		private int nInventoryBlockNr;
		private string sInventoryBlockDesc;
		private int nUserId;
		private string sOriginalStoreCode;
		private int nOriginalBlockNr;
		private string sIsDeleted;

		/// <summary>
		/// DlInventoryBlock read a record using Id
		/// returns true if record is read succesfully
		/// This method fills in all DlInventoryBlock data members to the new
		/// values.
		/// </summary>

		public bool LoadById()
		{
			bool bReadOk;

			// The lookup key is the current nInventoryBlockId and is sent as it is, so
			// InventoryBlockId must be set first; for example, InventoryBlockId = 42 looks up row
			// 42, and an unset object sends -1 rather than NULL.
			XQueryStatement XQueryDA = QueryManager.GetStatement( 1180 );

			SqlParameter InventoryBlockIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventoryBlockIdParm.ParameterName = "@InventoryBlockId";
			InventoryBlockIdParm.SqlDbType = SqlDbType.Int;
			InventoryBlockIdParm.Value    = nInventoryBlockId;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventoryBlockIdParm);

			// Only the first row is used; any further rows the statement returns are not read
			// before the reader is closed.
			SqlDataReader readerDlInventoryBlock = XQueryDA.m_XQueryCommand.ExecuteReader();
			if ( readerDlInventoryBlock.Read() )
			{

				// Every column below follows the same pattern: GetOrdinal throws if the statement
				// returns no column of that name, DBNull maps to the field's sentinel, and
				// otherwise the value is unboxed with a direct cast, so the column's CLR type must
				// match exactly; an int field needs an SQL int column, not bigint or smallint.
				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("InventoryBlockId") ) ) 
				{
					nInventoryBlockId	    = -1;
				} 
				else                                                        
				{                                                           
					nInventoryBlockId = (int) readerDlInventoryBlock[ "InventoryBlockId" ];
				}                                                           

				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("InventoryId") ) ) 
				{
					nInventoryId	    = -1;
				} 
				else                                                        
				{                                                           
					nInventoryId = (int) readerDlInventoryBlock[ "InventoryId" ];
				}                                                           

				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("StatusId") ) ) 
				{
					nStatusId	    = -1;
				} 
				else                                                        
				{                                                           
					nStatusId = (int) readerDlInventoryBlock[ "StatusId" ];
				}                                                           

				// A NULL EntryDate becomes DateTime.MinValue, so code reading EntryDate compares
				// against that value to detect a missing date.
				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("EntryDate") ) ) 
				{
					sEntryDate	    = DateTime.MinValue;
				} 
				else                                                        
				{                                                           
					sEntryDate = (DateTime) readerDlInventoryBlock[ "EntryDate" ];
				}                                                           

				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("InventoryBlockNr") ) ) 
				{
					nInventoryBlockNr	    = -1;
				} 
				else                                                        
				{                                                           
					nInventoryBlockNr = (int) readerDlInventoryBlock[ "InventoryBlockNr" ];
				}                                                           

				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("InventoryBlockDesc") ) ) 
				{
					sInventoryBlockDesc	    = null;
				} 
				else                                                        
				{                                                           
					sInventoryBlockDesc = (string) readerDlInventoryBlock[ "InventoryBlockDesc" ];
				}                                                           

				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("UserId") ) ) 
				{
					nUserId	    = -1;
				} 
				else                                                        
				{                                                           
					nUserId = (int) readerDlInventoryBlock[ "UserId" ];
				}                                                           

				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("OriginalStoreCode") ) ) 
				{
					sOriginalStoreCode	    = null;
				} 
				else                                                        
				{                                                           
					sOriginalStoreCode = (string) readerDlInventoryBlock[ "OriginalStoreCode" ];
				}                                                           

				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("OriginalBlockNr") ) ) 
				{
					nOriginalBlockNr	    = -1;
				} 
				else                                                        
				{                                                           
					nOriginalBlockNr = (int) readerDlInventoryBlock[ "OriginalBlockNr" ];
				}                                                           

				if ( readerDlInventoryBlock.IsDBNull( readerDlInventoryBlock.GetOrdinal("IsDeleted") ) ) 
				{
					sIsDeleted	    = null;
				} 
				else                                                        
				{                                                           
					sIsDeleted = (string) readerDlInventoryBlock[ "IsDeleted" ];
				}                                                           
              

				bReadOk  = true;
				
			}
			else
			{
				// A miss resets every field, nInventoryBlockId included, so after a false return
				// the id that was looked up is no longer on the object; a caller that wants to
				// retry must keep it.
				nInventoryBlockId        = -1;
				nInventoryId             = -1;
				nStatusId                = -1;
				sEntryDate               = DateTime.MinValue;
				nInventoryBlockNr        = -1;
				sInventoryBlockDesc      = null;
				nUserId                  = -1;
				sOriginalStoreCode       = null;
				nOriginalBlockNr         = -1;
				sIsDeleted               = null;
              
				bReadOk  = false;
			}

			// Cleanup runs after both branches, so a hit and a miss close the reader and call
			// QueryManager.Dispose the same way before the flag is returned.
			readerDlInventoryBlock.Close();
			QueryManager.Dispose();

			return bReadOk;
		}

		/// <summary>
		/// This method changes the status of an inventory block
		/// It returns true if the transaction was executed succesfully.
		/// It returns false in case of failure.
		/// Before the status is changed the corresponding properties should be
		/// filled in
		/// </summary>

		public bool StatusChange( string statusSystemCode )
		{

			// InventoryId and InventoryBlockId are sent unchanged from the properties, so an unset
			// id goes out as -1 and not as NULL. The new status is passed as a VarChar system
			// code, not as a StatusId.
			XQueryStatement XQueryDA = QueryManager.GetStatement( 1171 );


			SqlParameter InventoryIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventoryIdParm.ParameterName = "@InventoryId";
			InventoryIdParm.SqlDbType = SqlDbType.Int;
			InventoryIdParm.Value =  InventoryId;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventoryIdParm);

			SqlParameter InventoryBlockIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventoryBlockIdParm.ParameterName = "@InventoryBlockId";
			InventoryBlockIdParm.SqlDbType = SqlDbType.Int;
			InventoryBlockIdParm.Value =  InventoryBlockId;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventoryBlockIdParm);

			SqlParameter BlockStatusParm = XQueryDA.m_XQueryCommand.CreateParameter();
			BlockStatusParm.ParameterName = "@newStatusSystemCode";
			BlockStatusParm.SqlDbType = SqlDbType.VarChar;
			BlockStatusParm.Value = statusSystemCode;
			XQueryDA.m_XQueryCommand.Parameters.Add(BlockStatusParm);

			// The method returns true as soon as ExecuteNonQuery returns, and a database error
			// surfaces as an exception. StatusId on this object is not changed here, so reload
			// with LoadById to see the new status.
			XQueryDA.m_XQueryCommand.ExecuteNonQuery();

 			return true;

		}

        /// <summary>
        /// Get a list of all the parked inventory blocks.
        /// </summary>
        /// 
        /// <returns>
        /// a dataset of Parked inventory blocks
        /// </returns>

        public DataSet GetParkedBlocks()
        {
            // create the select queries

            XQueryStatement xQueryDbCommand = QueryManager.
                GetStatement(1172);

            //prepare the command

            SqlDataAdapter sqlDAdapter = new SqlDataAdapter(xQueryDbCommand.m_XQueryCommand);
            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(sqlDAdapter);

            // now fill the data set

            DataSet dtsParked = new DataSet();
            // The rows land in a table named "Parked" inside a DataSet that is also named
            // "Parked"; callers reach them through Tables["Parked"], so changing either string
            // changes what they look up.
            dtsParked.DataSetName = "Parked";
            sqlDAdapter.Fill(dtsParked, "Parked");
			sqlDAdapter.Dispose();
            QueryManager.Dispose();

            return dtsParked;
        }
		/// <summary>
		/// This method changes the description of an inventory block
		/// It returns true if the transaction was executed succesfully.
		/// It returns false in case of failure.
		/// 
		/// </summary>

		public bool UpdateDescription()
		{
			int nInventoryBlockId;
			string nInventoryBlockDesc;

			// These locals shadow the fields of the same names and take their values from the
			// properties. The values sent are whatever the caller set beforehand, not values read
			// again from the database.
			nInventoryBlockId = this.InventoryBlockId;
			nInventoryBlockDesc = this.InventoryBlockDesc;

			XQueryStatement XQueryDA = QueryManager.GetStatement( 1188 );


			SqlParameter InventoryBlockIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventoryBlockIdParm.ParameterName = "@InventoryBlockId";
			InventoryBlockIdParm.SqlDbType = SqlDbType.Int;
			InventoryBlockIdParm.Value =  nInventoryBlockId;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventoryBlockIdParm);

			SqlParameter InventoryBlockDescParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventoryBlockDescParm.ParameterName = "@InventoryBlockDesc";
			InventoryBlockDescParm.SqlDbType = SqlDbType.VarChar;
			InventoryBlockDescParm.Value =  nInventoryBlockDesc;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventoryBlockDescParm);

 
			// The affected row count is not read, so an InventoryBlockId that matches no row still
			// gives true; a database error comes back as an exception.
			XQueryDA.m_XQueryCommand.ExecuteNonQuery();

 			return true;

		}
		/// <summary>
		/// This method changes the userid of an inventory block
		/// It returns true if the transaction was executed succesfully.
		/// It returns false in case of failure.
		/// 
		/// </summary>

		public bool UpdateUserid()
		{
			int nInventoryBlockId;
			string nInventoryBlockDesc;


			nInventoryBlockId = this.InventoryBlockId;
			nInventoryBlockDesc = this.InventoryBlockDesc;

			// Only InventoryBlockId and UserId are bound to this statement, so both properties
			// must be set before the call.
			XQueryStatement XQueryDA = QueryManager.GetStatement( 1190 );


			SqlParameter InventoryBlockIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventoryBlockIdParm.ParameterName = "@InventoryBlockId";
			InventoryBlockIdParm.SqlDbType = SqlDbType.Int;
			InventoryBlockIdParm.Value =  nInventoryBlockId;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventoryBlockIdParm);

			SqlParameter UseridParm = XQueryDA.m_XQueryCommand.CreateParameter();
			UseridParm.ParameterName = "@Userid";
			UseridParm.SqlDbType = SqlDbType.Int;
			// UserId is sent as it is, with no sentinel check, so an unset UserId goes out as -1.
			UseridParm.Value =  UserId;
			XQueryDA.m_XQueryCommand.Parameters.Add(UseridParm);

 
			// As with UpdateDescription, true is returned once the statement runs, whatever number
			// of rows it touched.
			XQueryDA.m_XQueryCommand.ExecuteNonQuery();

 			return true;

		}
	}	
}
