/*
 * Represents one merchandise level row and offers two lookups that span all levels. LoadById works
 * like the other loaders: set MdseLevelId and call it, and the first returned row fills the
 * fields, with NULL columns or no row giving -1 or null. GetCharsPerLevel first calls
 * GetMaxLevelId, which runs, closes and disposes its own query. Only then does it run a second
 * query whose NrOfCodeChars values are packed into an array indexed from zero.
 */
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer.QueryManager;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

using StoreManApp;

//-----------------------------------------------
namespace StoreManApp.DataLayer
{
	public class DlMdseLevel : LORROLIO.Support.DataLayer.DataObjectBaseForms
	{
		private int		nMdseLevelId;
		private string	sAllowFlashSales;
		private int		nNrOfCodeChars;
		private string	sIsDeleted;


		public DlMdseLevel()
			: base()
		{
			nMdseLevelId	= -1;
			sAllowFlashSales= null;
			nNrOfCodeChars	= -1;
			sIsDeleted		= null;
		}

		public int MdseLevelId
		{
			get
			{
				return nMdseLevelId;
			}

			set
			{
				nMdseLevelId	= value;
			}
		}

		public string AllowFlashSales
		{
			get
			{
				return sAllowFlashSales;
			}

			set
			{
				sAllowFlashSales	= value;
			}
		}

		public int NrOfCodeChars
		{
			get
			{
				return nNrOfCodeChars;
			}

			set
			{
				nNrOfCodeChars	= value;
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

		
		///<summary>Hämta högsta MdseLevelId, returnera -1 om tomt</summary>
		public int GetMaxLevelId()
		{
			SqlDataReader	dr;
			// The 0 is never returned: every path below overwrites it, and both an empty result
			// and a NULL MaxId give -1.
			int				nReturn = 0;

			dr		= QueryManager.ExecuteReader( (int)GlobalQueries.XQueryMdseLevelMaxLevel );

			if (dr.Read())
			{
				if (dr.IsDBNull( dr.GetOrdinal("MaxId") ))
				{
					nReturn		= -1;
				}
				else
				{
					nReturn		= (int)dr["MaxId"];
				}
			}
			else
			{
				nReturn		= -1;
			}

			dr.Close();
			QueryManager.Dispose();
			
			return nReturn;
		}


		///<summary>Hämta tecken per nivå i en array</summary>
		public int[] GetCharsPerLevel()
		{
			// The array length is the highest level id plus one, e.g. a max id of 3 gives four
			// slots. An empty table gives -1 + 1 = 0 slots, so the loop below stops at the first
			// row.
			int			i = this.GetMaxLevelId() + 1;
			int[]		intCharsPerlevelArray = new int[i];

			SqlDataReader	dr = QueryManager.ExecuteReader( (int)GlobalQueries.XQueryMdseLevelCharsPerLevelArray );

			i = 0;

			while (dr.Read())
			{
				//---An error can occur when more records are returned than there are levels.
				//	 This can only happen when there is an error in the database.        09-09-2005
				if ( i >= intCharsPerlevelArray.Length )
				{
					break;
				}
				// Slots fill in the order the rows arrive, not by level id. If fewer rows come
				// back than there are slots, the remaining slots keep their default of 0.
				intCharsPerlevelArray[i] = (int)dr["NrOfCodeChars"];
				i++;
			}
			dr.Close();
			QueryManager.Dispose();
			
			return intCharsPerlevelArray;
		}


		///<summary>Ladda befintlig data</summary>
		public bool LoadById()
		{
			bool	bReturn = true;

			XQueryStatement	XDBCmd;
			SqlParameter	Param;
			SqlDataReader	dr;

			XDBCmd	= QueryManager.GetStatement( (int)GlobalQueries.XqueryFilterLevel );

			Param				= XDBCmd.m_XQueryCommand.CreateParameter();
			Param.ParameterName	= "@MdseLevelId";
			Param.SqlDbType		= SqlDbType.Int;
			Param.Value			= nMdseLevelId;
			XDBCmd.m_XQueryCommand.Parameters.Add( Param );

			dr	= XDBCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (dr.IsDBNull( dr.GetOrdinal("MdseLevelId") ))
				{
					nMdseLevelId	= -1;
				}
				else
				{
					nMdseLevelId	= (int)dr["MdseLevelId"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("AllowFlashSales") ))
				{
					sAllowFlashSales	= null;
				}
				else
				{
					sAllowFlashSales	= (string)dr["AllowFlashSales"];
				}
				if (dr.IsDBNull( dr.GetOrdinal("NrOfCodeChars") ))
				{
					nNrOfCodeChars	= -1;
				}
				else
				{
					nNrOfCodeChars	= (int)dr["NrOfCodeChars"];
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
				// A false return also resets MdseLevelId to -1, so the id the caller set is no
				// longer held.
				nMdseLevelId		= -1;
				sAllowFlashSales	= null;
				nNrOfCodeChars		= -1;
				sIsDeleted			= null;
				bReturn				= false;
			}
			dr.Close();

			QueryManager.Dispose();
			
			return bReturn;
		}
	}
}
