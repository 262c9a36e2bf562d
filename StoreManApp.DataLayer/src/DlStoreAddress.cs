/*
 * Represents one store address row and loads it by one of two keys. LoadById looks the row up by
 * AddressId, and LoadPrimaryOfStore looks it up by StoreId through a different statement. Both
 * copy the first returned row's columns into the same four fields, with NULL columns and the
 * no-row case mapping to -1 or null. The key property must be set before the call, because each
 * loader sends the current field value as its only parameter.
 */
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer.QueryManager;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	public class DlStoreAddress : LORROLIO.Support.DataLayer.DataObjectBaseForms
	{
		private int		nAddressId;
		private int		nStoreId;
		/// <summary>
		/// IsPrimary and IsDeleted are kept as the raw column text, not converted to bool.
		/// </summary>
		private string	sIsPrimary;
		private string	sIsDeleted;


		public DlStoreAddress()
			: base()
		{
			nAddressId	= -1;
			nStoreId	= -1;
			sIsPrimary	= null;
			sIsDeleted	= null;
		}

		public int AddressId
		{
			get
			{
				return nAddressId;
			}

			set
			{
				nAddressId	= value;
			}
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

		public string IsPrimary
		{
			get
			{
				return sIsPrimary;
			}

			set
			{
				sIsPrimary	= value;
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


		///<summary>Ladda befintlig data</summary>
		public bool LoadById()
		{
			bool	bReturn = true;

			XQueryStatement	XDBCmd;
			SqlParameter	Param;
			SqlDataReader	dr;

			XDBCmd	= QueryManager.GetStatement( (int)GlobalQueries.XQueryStoreAddressById );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@AddressId";
			Param.SqlDbType		= SqlDbType.Int;
			Param.Value			= nAddressId;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			dr	= XDBCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (dr.IsDBNull( dr.GetOrdinal("AddressId") ))
				{
					nAddressId	= -1;
				}
				else
				{
					nAddressId	= (int)dr["AddressId"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("StoreId") ))
				{
					nStoreId	= -1;
				}
				else
				{
					nStoreId	= (int)dr["StoreId"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("IsPrimary") ))
				{
					sIsPrimary	= null;
				}
				else
				{
					sIsPrimary	= (string)dr["IsPrimary"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("IsDeleted") ))
				{
					sIsDeleted	= null;
				}
				else
				{
					sIsDeleted	= (string)dr["IsDeleted"];
				}
				
				bReturn	= true;
			}
			else
			{
				// A false return resets AddressId as well, so the id the caller asked for is no
				// longer held.
				nAddressId	= -1;
				nStoreId	= -1;
				sIsPrimary	= null;
				sIsDeleted	= null;
				bReturn		= false;
			}
			dr.Close();

			QueryManager.Dispose();
			
			return bReturn;
		}
		///<summary>Load the primary record by storeid</summary>
		public bool LoadPrimaryOfStore()
		{
			//+3110 Load primary address of store
			bool	bReturn = true;

			XQueryStatement	XDBCmd;
			SqlParameter	Param;
			SqlDataReader	dr;

			XDBCmd	= QueryManager.GetStatement( (int)GlobalQueries.XQueryStoreAddressByStoreId );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@StoreId";
			Param.SqlDbType		= SqlDbType.Int;
			Param.Value			= nStoreId;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			dr	= XDBCmd.m_XQueryCommand.ExecuteReader();
			// Only the first row is read. If the statement returns several addresses for the
			// store, the rest are ignored.
			if (dr.Read())
			{
				if (dr.IsDBNull( dr.GetOrdinal("AddressId") ))
				{
					nAddressId	= -1;
				}
				else
				{
					nAddressId	= (int)dr["AddressId"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("StoreId") ))
				{
					// The row's own StoreId overwrites the key that was sent.
					nStoreId	= -1;
				}
				else
				{
					nStoreId	= (int)dr["StoreId"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("IsPrimary") ))
				{
					sIsPrimary	= null;
				}
				else
				{
					sIsPrimary	= (string)dr["IsPrimary"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("IsDeleted") ))
				{
					sIsDeleted	= null;
				}
				else
				{
					sIsDeleted	= (string)dr["IsDeleted"];
				}
				
				bReturn	= true;
			}
			else
			{
				nAddressId	= -1;
				// StoreId is cleared too on a miss, so calling LoadPrimaryOfStore again needs
				// StoreId to be set afresh.
				nStoreId	= -1;
				sIsPrimary	= null;
				sIsDeleted	= null;
				bReturn		= false;
			}
			dr.Close();

			QueryManager.Dispose();
			
			return bReturn;
		}

	}
}
