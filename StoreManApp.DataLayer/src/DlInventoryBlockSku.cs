/*
 * Holds one inventory block SKU row as plain get/set properties and fills them from the database
 * in LoadById, which looks the row up by InventoryBlockSkuId. Integer fields use -1 and string
 * fields null to mean no value, both on a new object and when a column is NULL or no row is found.
 * A caller sets InventoryBlockSkuId, calls LoadById, then reads the properties.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using XQueryManager = LORROLIO.Support.DataLayer.QueryManager.XQueryManager;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlInventoryBlockSku.
	/// </summary>
	public class DlInventoryBlockSku : DataObjectBaseForms
	{
		#region Public Constructors

		/// <summary>
		/// Starts every field at its no-value marker, so a fresh object looks the same as one whose
		/// LoadById found no row.
		/// </summary>
		public DlInventoryBlockSku()
		{
			nInventoryBlockSkuId = -1;
			nInventoryBlockId = -1;
			sDateCounted = null;
			nAmtCounted = -1;
			nSkuSerialId = -1;
			nUnknownSkuId = -1;
			sIsDeleted = null;
		}
		#endregion // Public Constructors

		#region Public Properties

		public int InventoryBlockSkuId
		{
			get { return nInventoryBlockSkuId; }
			set { nInventoryBlockSkuId = value; }
		}

		public int InventoryBlockId
		{
			get { return nInventoryBlockId; }
			set { nInventoryBlockId = value; }
		}

		public string DateCounted
		{
			get { return sDateCounted; }
			set { sDateCounted = value; }
		}

		public int AmtCounted
		{
			get { return nAmtCounted; }
			set { nAmtCounted = value; }
		}

		public int SkuSerialId
		{
			get { return nSkuSerialId; }
			set { nSkuSerialId = value; }
		}

		public int UnknownSkuId
		{
			get { return nUnknownSkuId; }
			set { nUnknownSkuId = value; }
		}

		public string IsDeleted
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; }
		}
		#endregion // Public Properties

		#region Public Methods

		/// <summary>
		/// Runs statement 6710 with the current InventoryBlockSkuId as its only parameter and
		/// copies only the first returned row into the fields. Returns true when a row was read and
		/// false otherwise. If the id was never set, -1 is sent as a number, not as NULL.
		/// </summary>
		public bool LoadById()
		{
			bool DbOkay = true;
			XQueryManager.XQueryStatement qsMyQuery;
			qsMyQuery = QueryManager.GetStatement(6710);

			SqlParameter myParam;
			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@InventoryBlockSkuId";
			myParam.SqlDbType = SqlDbType.Int;
			myParam.Value = nInventoryBlockSkuId;
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);

			SqlDataReader dr = qsMyQuery.m_XQueryCommand.ExecuteReader();

			if(dr.Read()) 
			{

				// Each column is tested for NULL before the cast, because casting DBNull to int or
				// string throws; a NULL becomes -1 or null. Non-null columns must hold values
				// matching the int or string casts.
				if(dr.IsDBNull(dr.GetOrdinal("InventoryBlockSkuId"))) 
				{
					nInventoryBlockSkuId = -1;
				}
				else
				{
					nInventoryBlockSkuId = (int)dr["InventoryBlockSkuId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("InventoryBlockId"))) 
				{
					nInventoryBlockId = -1;
				}
				else
				{
					nInventoryBlockId = (int)dr["InventoryBlockId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("DateCounted"))) 
				{
					sDateCounted = null;
				}
				else
				{
					sDateCounted = (string)dr["DateCounted"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("AmtCounted"))) 
				{
					nAmtCounted = -1;
				}
				else
				{
					nAmtCounted = (int)dr["AmtCounted"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("SkuSerialId"))) 
				{
					nSkuSerialId = -1;
				}
				else
				{
					nSkuSerialId = (int)dr["SkuSerialId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("UnknownSkuId"))) 
				{
					nUnknownSkuId = -1;
				}
				else
				{
					nUnknownSkuId = (int)dr["UnknownSkuId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("IsDeleted"))) 
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string)dr["IsDeleted"];
				}

				DbOkay = true;
			}
			else
			{
				// No row: every field is reset, including the id that was looked up, so the id
				// must be set again before another LoadById.
				nInventoryBlockSkuId = -1;
				nInventoryBlockId = -1;
				sDateCounted = null;
				nAmtCounted = -1;
				nSkuSerialId = -1;
				nUnknownSkuId = -1;
				sIsDeleted = null;
				
				DbOkay=false;
			}

			dr.Close();      // close the cursor
			QueryManager.Dispose();	// close the connection
			return DbOkay;
		}
		#endregion // Public Methods

		#region Private Members

		private int nInventoryBlockSkuId;
		private int nInventoryBlockId;
		private string sDateCounted;
		private int nAmtCounted;
		private int nSkuSerialId;
		private int nUnknownSkuId;
		private string sIsDeleted;

		#endregion // Private Members
	}
}
