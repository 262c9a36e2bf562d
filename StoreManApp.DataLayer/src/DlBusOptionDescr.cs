/*
 * Holds one description row for a business option in one language and fills it from the database
 * by its two keys. A caller sets BusOptionId and LanguageId, then calls LoadById. LoadById binds
 * both as int parameters to the statement it gets from QueryManager, reads only the first returned
 * row and copies its columns into the fields. NULL columns and the no-row case map back to the
 * constructor defaults, -1 for ints and null for strings, so -1 means no value throughout.
 */
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer.QueryManager;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	public class DlBusOptionDescr : LORROLIO.Support.DataLayer.DataObjectBaseForms
	{
		private int		nBusOptionId;
		private int 	nLanguageId;
		private string	sBusOptionDescr;
		private int		nBusOptionDescId;
		private string	sIsDeleted;

		public DlBusOptionDescr()
			: base()
		{
			nBusOptionId	= -1;
			nLanguageId		= -1;
			sBusOptionDescr	= null;
			nBusOptionDescId= -1;
			sIsDeleted		= null;
		}

		public int BusOptionId
		{
			get
			{
				return nBusOptionId;
			}

			set
			{
				nBusOptionId	= value;
			}
		}

		public int LanguageId
		{
			get
			{
				return nLanguageId;
			}

			set
			{
				nLanguageId		= value;
			}
		}
		
		public string BusOptionDescr
		{
			get
			{
				return sBusOptionDescr;
			}

			set
			{
				sBusOptionDescr	= value;
			}
		}

		public int BusOptionDescId
		{
			get
			{
				return nBusOptionDescId;
			}

			set
			{
				nBusOptionDescId		= value;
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

			XDBCmd	= QueryManager.GetStatement( (int)GlobalQueries.XQueryBusOptionDescrById );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@BusOptionId";
			Param.SqlDbType		= SqlDbType.Int;
			Param.Value			= nBusOptionId;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@LanguageId";
			Param.SqlDbType		= SqlDbType.Int;
			Param.Value			= nLanguageId;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			// dr starts as null so the finally block can tell whether ExecuteReader got as far as
			// returning a reader before trying to close it.
			dr	= null;
			try
			{
			dr	= XDBCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (dr.IsDBNull( dr.GetOrdinal("BusOptionId") ))
				{
					nBusOptionId	= -1;
				}
				else
				{
					nBusOptionId	= (int)dr["BusOptionId"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("LanguageId") ))
				{
					nLanguageId	= -1;
				}
				else
				{
					nLanguageId	= (int)dr["LanguageId"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("BusOptionDescr") ))
				{
					sBusOptionDescr	= null;
				}
				else
				{
					sBusOptionDescr	= (string)dr["BusOptionDescr"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("BusOptionDescId") ))
				{
					nBusOptionDescId	= -1;
				}
				else
				{
					nBusOptionDescId	= (int)dr["BusOptionDescId"];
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
				// With no row for the key pair, all five fields go back to their defaults, the
				// keys included, so after a false return BusOptionId and LanguageId both read -1.
				nBusOptionId	= -1;
				nLanguageId		= -1;
				sBusOptionDescr	= null;
				nBusOptionDescId	= -1;
				sIsDeleted		= null;
				bReturn		= false;
			}
			}
			finally
			{
				if (dr != null)
					dr.Close();

				// Because this sits in finally, QueryManager.Dispose is reached even when
				// ExecuteReader or one of the casts above throws, and the reader is closed before
				// it.
				QueryManager.Dispose();
			}
			
			return bReturn;
		}

	}
}
