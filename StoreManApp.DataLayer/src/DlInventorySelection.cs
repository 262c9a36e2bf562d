/*
 * Maps one inventory selection to and from the database and runs the queries around it. The fields
 * hold a selection's search criteria: brand, model, a merchandise id, four characteristic type and
 * value pairs, and a zero-stock flag. LoadById fills them from a row keyed on
 * InventorySelectionId. CreateNew sends them as criteria and stores the selection id and SKU count
 * the statement returns, and Delete sends the two ids. GetInventorySelections returns a list as a
 * DataSet and leaves the fields alone. Unset values are held as sentinels: -1, null,
 * DateTime.MinValue or false. CreateNew and Delete turn the int and string sentinels into DBNull
 * before sending them.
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
	/// The DlInventorySelection data layer object performs database access
	/// actions for objects of type DlInventorySelection.
	/// This object may read, create, update or delete records from the database,
	/// using data passed through the DlInvetrySelection.
	/// </summary>

	public class DlInventorySelection : DataObjectBaseForms
	{
		/// <summary>
		/// Default constructor;
		/// </summary>
		/// 
		public DlInventorySelection()
		{
			// Sentinel start values, the same ones LoadById writes on a miss. CreateNew on a new
			// object therefore sends NULL for every criterion except Include0Stock, which goes out
			// as 'F'.
			nInventorySelectionId    = -1;
			nInventorySelectionNr    = -1;
			nInventoryId             = -1;
			sBrandName               = null   ;
			sModelName               = null   ;
			nMdseId                  = -1;
			nCharTypeId1             = -1;
			sCharRefValue1           = null   ;
			nCharTypeId2             = -1;
			sCharRefValue2           = null   ;
			nCharTypeId3             = -1;
			sCharRefValue3           = null   ;
			nCharTypeId4             = -1;
			sCharRefValue4           = null   ;
			bInclude0Stock           = false;
			sRefreshDate             = DateTime.MinValue;
			sIsDeleted               = null   ;
		}

		/// <summary>
		/// DlInventorySelection InventorySelectionId.
		/// </summary>

		public int InventorySelectionId 
		{
			get { return nInventorySelectionId; }
			set { nInventorySelectionId = value; }
		}
		/// <summary>
		/// DlInventorySelection InventorySelectionNr.
		/// </summary>

		public int InventorySelectionNr 
		{
			get { return nInventorySelectionNr; }
			set { nInventorySelectionNr = value; }
		}
		/// <summary>
		/// DlInventorySelection InventoryId.
		/// </summary>

		public int InventoryId 
		{
			get { return nInventoryId; }
			set { nInventoryId = value; }
		}
		/// <summary>
		/// DlInventorySelection BrandName.
		/// </summary>

		public string BrandName 
		{
			get { return sBrandName; }
			set { sBrandName = value; }
		}
		/// <summary>
		/// DlInventorySelection ModelName.
		/// </summary>

		public string ModelName 
		{
			get { return sModelName; }
			set { sModelName = value; }
		}
		/// <summary>
		/// DlInventorySelection MdseId.
		/// </summary>

		public int MdseId 
		{
			get { return nMdseId; }
			set { nMdseId = value; }
		}
		/// <summary>
		/// DlInventorySelection CharTypeId1.
		/// </summary>

		public int CharTypeId1 
		{
			get { return nCharTypeId1; }
			set { nCharTypeId1 = value; }
		}
		/// <summary>
		/// DlInventorySelection CharRefValue1.
		/// </summary>

		public string CharRefValue1 
		{
			get { return sCharRefValue1; }
			set { sCharRefValue1 = value; }
		}
		/// <summary>
		/// DlInventorySelection CharTypeId2.
		/// </summary>

		public int CharTypeId2 
		{
			get { return nCharTypeId2; }
			set { nCharTypeId2 = value; }
		}
		/// <summary>
		/// DlInventorySelection CharRefValue2.
		/// </summary>

		public string CharRefValue2 
		{
			get { return sCharRefValue2; }
			set { sCharRefValue2 = value; }
		}
		/// <summary>
		/// DlInventorySelection CharTypeId3.
		/// </summary>

		public int CharTypeId3 
		{
			get { return nCharTypeId3; }
			set { nCharTypeId3 = value; }
		}
		/// <summary>
		/// DlInventorySelection CharRefValue3.
		/// </summary>

		public string CharRefValue3 
		{
			get { return sCharRefValue3; }
			set { sCharRefValue3 = value; }
		}
		/// <summary>
		/// DlInventorySelection CharTypeId4.
		/// </summary>

		public int CharTypeId4 
		{
			get { return nCharTypeId4; }
			set { nCharTypeId4 = value; }
		}
		/// <summary>
		/// DlInventorySelection CharRefValue4.
		/// </summary>

		public string CharRefValue4 
		{
			get { return sCharRefValue4; }
			set { sCharRefValue4 = value; }
		}
		/// <summary>
		/// DlInventorySelection Include0Stock.
		/// </summary>

		public bool Include0Stock 
		{
			get { return bInclude0Stock; }
			set { bInclude0Stock = value; }
		}
		/// <summary>
		/// DlInventorySelection RefreshDate.
		/// </summary>

		public DateTime RefreshDate 
		{
			get { return sRefreshDate; }
			set { sRefreshDate = value; }
		}
		/// <summary>
		/// DlInventorySelection IsDeleted.
		/// </summary>

		public string IsDeleted 
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; }
		}

		/// <summary>
		/// DlInventorySelection data member declaration
		/// </summary>

		private int nInventorySelectionId;
		private int nInventorySelectionNr;
		private int nInventoryId;
		private string sBrandName;
		private string sModelName;
		private int nMdseId;
		private int nCharTypeId1;
		private string sCharRefValue1;
		private int nCharTypeId2;
		private string sCharRefValue2;
		private int nCharTypeId3;
		private string sCharRefValue3;
		private int nCharTypeId4;
		private string sCharRefValue4;
		private bool bInclude0Stock;
		private DateTime sRefreshDate;
		private string sIsDeleted;

		/// <summary>
		/// DlInventorySelection read a record using Id
		/// returns true if record is read succesfully
		/// This method fills in all DlInventorySelection data members to the new
		/// values.
		/// </summary>

		public bool LoadById()
		{
			bool bReadOk;

			// The lookup key is the current nInventorySelectionId and is sent as it is, so an
			// unset object sends -1, not NULL, unlike CreateNew and Delete, which map -1 to
			// DBNull.
			XQueryStatement XQueryDA = QueryManager.GetStatement( 1178 );

			SqlParameter InventorySelectionIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventorySelectionIdParm.ParameterName = "@InventorySelectionId";
			InventorySelectionIdParm.SqlDbType = SqlDbType.Int;
			InventorySelectionIdParm.Value    = nInventorySelectionId;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventorySelectionIdParm);

			// Only the first row is used. For each column below, GetOrdinal throws if the
			// statement returns no column of that name, DBNull becomes the field's sentinel, and
			// the direct casts need the column's CLR type to match the field exactly.
			SqlDataReader readerDlInventorySelection = XQueryDA.m_XQueryCommand.ExecuteReader();
			if ( readerDlInventorySelection.Read() )
			{

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("InventorySelectionId") ) ) 
				{
					nInventorySelectionId	    = -1;
				} 
				else                                                        
				{                                                           
					nInventorySelectionId = (int) readerDlInventorySelection[ "InventorySelectionId" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("InventorySelectionNr") ) ) 
				{
					nInventorySelectionNr	    = -1;
				} 
				else                                                        
				{                                                           
					nInventorySelectionNr = (int) readerDlInventorySelection[ "InventorySelectionNr" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("InventoryId") ) ) 
				{
					nInventoryId	    = -1;
				} 
				else                                                        
				{                                                           
					nInventoryId = (int) readerDlInventorySelection[ "InventoryId" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("BrandName") ) ) 
				{
					sBrandName	    = null;
				} 
				else                                                        
				{                                                           
					sBrandName = (string) readerDlInventorySelection[ "BrandName" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("ModelName") ) ) 
				{
					sModelName	    = null;
				} 
				else                                                        
				{                                                           
					sModelName = (string) readerDlInventorySelection[ "ModelName" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("MdseId") ) ) 
				{
					nMdseId	    = -1;
				} 
				else                                                        
				{                                                           
					nMdseId = (int) readerDlInventorySelection[ "MdseId" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("CharTypeId1") ) ) 
				{
					nCharTypeId1	    = -1;
				} 
				else                                                        
				{                                                           
					nCharTypeId1 = (int) readerDlInventorySelection[ "CharTypeId1" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("CharRefValue1") ) ) 
				{
					sCharRefValue1	    = null;
				} 
				else                                                        
				{                                                           
					sCharRefValue1 = (string) readerDlInventorySelection[ "CharRefValue1" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("CharTypeId2") ) ) 
				{
					nCharTypeId2	    = -1;
				} 
				else                                                        
				{                                                           
					nCharTypeId2 = (int) readerDlInventorySelection[ "CharTypeId2" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("CharRefValue2") ) ) 
				{
					sCharRefValue2	    = null;
				} 
				else                                                        
				{                                                           
					sCharRefValue2 = (string) readerDlInventorySelection[ "CharRefValue2" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("CharTypeId3") ) ) 
				{
					nCharTypeId3	    = -1;
				} 
				else                                                        
				{                                                           
					nCharTypeId3 = (int) readerDlInventorySelection[ "CharTypeId3" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("CharRefValue3") ) ) 
				{
					sCharRefValue3	    = null;
				} 
				else                                                        
				{                                                           
					sCharRefValue3 = (string) readerDlInventorySelection[ "CharRefValue3" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("CharTypeId4") ) ) 
				{
					nCharTypeId4	    = -1;
				} 
				else                                                        
				{                                                           
					nCharTypeId4 = (int) readerDlInventorySelection[ "CharTypeId4" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("CharRefValue4") ) ) 
				{
					sCharRefValue4	    = null;
				} 
				else                                                        
				{                                                           
					sCharRefValue4 = (string) readerDlInventorySelection[ "CharRefValue4" ];
				}                                                           

				// The flag is stored as text. "T" gives true, while DBNull or any other text, such
				// as "F", "t" or "T " with trailing padding, gives false, because the comparison
				// is exact and case-sensitive. The string cast also means a bit column here would
				// throw. CreateNew writes 'T' or 'F', so a flag saved through CreateNew reads back
				// unchanged.
				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("Include0Stock") ) ) 
				{
					bInclude0Stock	    = false;
				} 
				else if ( ((string) readerDlInventorySelection[ "Include0Stock" ]) == "T" )
				{                                                           
					bInclude0Stock = true;
				}
				else
				{
					bInclude0Stock = false;
				}

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("RefreshDate") ) ) 
				{
					sRefreshDate	    = DateTime.MinValue;
				} 
				else                                                        
				{                                                           
					// A NULL RefreshDate becomes DateTime.MinValue, the value to compare against
					// when checking whether a refresh date was set.
					sRefreshDate = (DateTime) readerDlInventorySelection[ "RefreshDate" ];
				}                                                           

				if ( readerDlInventorySelection.IsDBNull( readerDlInventorySelection.GetOrdinal("IsDeleted") ) ) 
				{
					sIsDeleted	    = null;
				} 
				else                                                        
				{                                                           
					sIsDeleted = (string) readerDlInventorySelection[ "IsDeleted" ];
				}                                                           
              

				bReadOk  = true;

			}
			else
			{
				// A miss resets every field, nInventorySelectionId included, so the id that was
				// looked up is gone after a false return and must be kept by the caller if needed.
				nInventorySelectionId    = -1;
				nInventorySelectionNr    = -1;
				nInventoryId             = -1;
				sBrandName               = null;
				sModelName               = null;
				nMdseId                  = -1;
				nCharTypeId1             = -1;
				sCharRefValue1           = null;
				nCharTypeId2             = -1;
				sCharRefValue2           = null;
				nCharTypeId3             = -1;
				sCharRefValue3           = null;
				nCharTypeId4             = -1;
				sCharRefValue4           = null;
				bInclude0Stock           = false;
				sRefreshDate             = DateTime.MinValue;
				sIsDeleted               = null;
              
				bReadOk  = false;
			}

			// Cleanup runs after both branches, so a hit and a miss close the reader and then call
			// QueryManager.Dispose before the result is returned.
			readerDlInventorySelection.Close();
			QueryManager.Dispose();

			return bReadOk;
		}

		/// <summary>
        /// This method returns a dataset containing a list of 
        /// all inventory selections for a given inventory
        /// if inventoryId is -1 the selections for all not closed inventories
        /// will be returned.
        /// The data is returned as a dataset of type "InvSelectionList"
		/// The data set conains all the fields of the InvSelectionList table

		/// </summary>

        public DataSet GetInventorySelections( int inventoryId, int languageId)
        {

            // The result depends only on the two arguments, not on this object's fields, so the
            // method can be called on a new instance.
            XQueryStatement xQueryDbCommand = QueryManager.
                GetStatement(1161);

            //prepare the command
            SqlParameter linkinventoryId = xQueryDbCommand.m_XQueryCommand.CreateParameter();
            linkinventoryId.ParameterName = "@InventoryId";
            linkinventoryId.SqlDbType = SqlDbType.Int;
            // Only -1 becomes DBNull. For example, GetInventorySelections(-1, 2) sends
            // @InventoryId NULL and @languageid 2, while GetInventorySelections(7, 2) sends 7, and
            // another negative id such as -5 is sent as -5.
            if (inventoryId == -1)
                linkinventoryId.Value = DBNull.Value;
            else
                linkinventoryId.Value = inventoryId;
            xQueryDbCommand.m_XQueryCommand.Parameters.Add(linkinventoryId);

            SqlParameter paramLanguageId = xQueryDbCommand.m_XQueryCommand.CreateParameter();
            paramLanguageId.ParameterName = "@languageid";
            paramLanguageId.SqlDbType = SqlDbType.Int;
            // languageId is sent without a sentinel check, so every value, -1 included, reaches
            // the statement as a number.
            paramLanguageId.Value = languageId;
            xQueryDbCommand.m_XQueryCommand.Parameters.Add(paramLanguageId);

            SqlDataAdapter sqlDAdapter = new SqlDataAdapter(xQueryDbCommand.m_XQueryCommand);
            DataSet dtsMatchList = new DataSet();
            dtsMatchList.DataSetName = "InvSelectionList";
            // Rows land in a table named "InvSelectionList" inside a DataSet of the same name, and
            // callers find the table by that string.
            sqlDAdapter.Fill(dtsMatchList, "InvSelectionList");
			sqlDAdapter.Dispose();
            QueryManager.Dispose();

            return dtsMatchList;

        }



		/// <summary>
		/// This method creates a new selection
		/// It returns true if the transaction was executed succesfully.
		/// It returns false in case of failure.
		/// Before a selection can be created all search criteria should be
		/// filled in
		/// skuCount will return the number of SKUs selected
		/// </summary>

		public bool CreateNew( ref int skuCount  )
		{

			// skuCount is a ref parameter, so this write reaches the caller at once. If anything
			// below throws, the caller's variable already holds 0 and not its earlier value.
			skuCount = 0;
			XQueryStatement XQueryDA = QueryManager.GetStatement( 1175 );

			SqlParameter InventoryIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventoryIdParm.ParameterName = "@InventoryId";
			InventoryIdParm.SqlDbType = SqlDbType.Int;
			// nInventoryId of -1 goes out as NULL; any other value, including 0, is sent as a real
			// id.
			if ( nInventoryId == -1 )
				InventoryIdParm.Value = DBNull.Value;
			else
				InventoryIdParm.Value = nInventoryId;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventoryIdParm);

			SqlParameter BrandNameParm = XQueryDA.m_XQueryCommand.CreateParameter();
			BrandNameParm.ParameterName = "@brandname";
			BrandNameParm.SqlDbType = SqlDbType.VarChar;
			// Null and the empty string both become DBNull, so BrandName "" and BrandName null
			// send the same NULL, while a single space is sent as text. ModelName and the four
			// characteristic values below follow the same rule.
			if ( sBrandName == null || sBrandName == string.Empty)
				BrandNameParm.Value = DBNull.Value;
			else
				BrandNameParm.Value = sBrandName;
			XQueryDA.m_XQueryCommand.Parameters.Add(BrandNameParm);

			SqlParameter ModelNameParm = XQueryDA.m_XQueryCommand.CreateParameter();
			ModelNameParm.ParameterName = "@modelname";
			ModelNameParm.SqlDbType = SqlDbType.VarChar;
			if ( sModelName == null || sModelName == string.Empty)
				ModelNameParm.Value = DBNull.Value;
			else
				ModelNameParm.Value = sModelName;
			XQueryDA.m_XQueryCommand.Parameters.Add(ModelNameParm);

			SqlParameter MdseIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			MdseIdParm.ParameterName = "@MdseId";
			MdseIdParm.SqlDbType = SqlDbType.Int;
			// MdseId, and the four CharTypeId values further down, use -1 to mean "not given"; 0
			// or any other negative number is sent as a real value.
			if ( nMdseId == -1 )
				MdseIdParm.Value = DBNull.Value;
			else
				MdseIdParm.Value = nMdseId;
			XQueryDA.m_XQueryCommand.Parameters.Add(MdseIdParm);

			SqlParameter CharRefValue1Parm = XQueryDA.m_XQueryCommand.CreateParameter();
			// The characteristic values are bound as @CharValue1 to @CharValue4, names that differ
			// from the CharRefValue properties they come from, so renaming a property does not
			// change the parameter the statement receives.
			CharRefValue1Parm.ParameterName = "@CharValue1";
			CharRefValue1Parm.SqlDbType = SqlDbType.VarChar;
			if ( sCharRefValue1 == null || sCharRefValue1 == string.Empty)
				CharRefValue1Parm.Value = DBNull.Value;
			else
				CharRefValue1Parm.Value = sCharRefValue1;
			XQueryDA.m_XQueryCommand.Parameters.Add(CharRefValue1Parm);

			SqlParameter CharRefValue2Parm = XQueryDA.m_XQueryCommand.CreateParameter();
			CharRefValue2Parm.ParameterName = "@CharValue2";
			CharRefValue2Parm.SqlDbType = SqlDbType.VarChar;
			if ( sCharRefValue2 == null || sCharRefValue2 == string.Empty)
				CharRefValue2Parm.Value = DBNull.Value;
			else
				CharRefValue2Parm.Value = sCharRefValue2;
			XQueryDA.m_XQueryCommand.Parameters.Add(CharRefValue2Parm);

			SqlParameter CharRefValue3Parm = XQueryDA.m_XQueryCommand.CreateParameter();
			CharRefValue3Parm.ParameterName = "@CharValue3";
			CharRefValue3Parm.SqlDbType = SqlDbType.VarChar;
			if ( sCharRefValue3 == null || sCharRefValue3 == string.Empty)
				CharRefValue3Parm.Value = DBNull.Value;
			else
				CharRefValue3Parm.Value = sCharRefValue3;
			XQueryDA.m_XQueryCommand.Parameters.Add(CharRefValue3Parm);

			SqlParameter CharRefValue4Parm = XQueryDA.m_XQueryCommand.CreateParameter();
			CharRefValue4Parm.ParameterName = "@CharValue4";
			CharRefValue4Parm.SqlDbType = SqlDbType.VarChar;
			if ( sCharRefValue4 == null || sCharRefValue4 == string.Empty)
				CharRefValue4Parm.Value = DBNull.Value;
			else
				CharRefValue4Parm.Value = sCharRefValue4;
			XQueryDA.m_XQueryCommand.Parameters.Add(CharRefValue4Parm);

			SqlParameter Include0StockParm = XQueryDA.m_XQueryCommand.CreateParameter();
			Include0StockParm.ParameterName = "@Include0Stock";
			Include0StockParm.SqlDbType = SqlDbType.Char;
			// The bool travels as a single character, 'T' for true and 'F' for false, the same
			// text LoadById turns back into a bool.
			if ( this.Include0Stock )
				Include0StockParm.Value    = 'T';
			else
				Include0StockParm.Value    = 'F';
			XQueryDA.m_XQueryCommand.Parameters.Add(Include0StockParm);

			// Each type id pairs by number with the value bound above, so CharTypeId2 goes with
			// CharValue2. Each side is checked for its own sentinel, so a pair can go out with one
			// side NULL and the other set.
			SqlParameter CharTypeId1Parm    = XQueryDA.m_XQueryCommand.CreateParameter();
			CharTypeId1Parm.ParameterName   = "@CharTypeId1";
			CharTypeId1Parm.SqlDbType       = SqlDbType.VarChar;
			if ( this.nCharTypeId1 == -1 )
				CharTypeId1Parm.Value       = DBNull.Value;
			else
				CharTypeId1Parm.Value      = nCharTypeId1;
			XQueryDA.m_XQueryCommand.Parameters.Add(CharTypeId1Parm);

			SqlParameter CharTypeId2Parm    = XQueryDA.m_XQueryCommand.CreateParameter();
			CharTypeId2Parm.ParameterName   = "@CharTypeId2";
			CharTypeId2Parm.SqlDbType       = SqlDbType.VarChar;
			if ( this.nCharTypeId2 == -1 )
				CharTypeId2Parm.Value       = DBNull.Value;
			else
				CharTypeId2Parm.Value      = nCharTypeId2;
			XQueryDA.m_XQueryCommand.Parameters.Add(CharTypeId2Parm);

			SqlParameter CharTypeId3Parm    = XQueryDA.m_XQueryCommand.CreateParameter();
			CharTypeId3Parm.ParameterName   = "@CharTypeId3";
			CharTypeId3Parm.SqlDbType       = SqlDbType.VarChar;
			if ( this.nCharTypeId3 == -1 )
				CharTypeId3Parm.Value       = DBNull.Value;
			else
				CharTypeId3Parm.Value      = nCharTypeId3;
			XQueryDA.m_XQueryCommand.Parameters.Add(CharTypeId3Parm);

			SqlParameter CharTypeId4Parm    = XQueryDA.m_XQueryCommand.CreateParameter();
			CharTypeId4Parm.ParameterName   = "@CharTypeId4";
			CharTypeId4Parm.SqlDbType       = SqlDbType.VarChar;
			if ( this.nCharTypeId4 == -1 )
				CharTypeId4Parm.Value       = DBNull.Value;
			else
				CharTypeId4Parm.Value      = nCharTypeId4;
			XQueryDA.m_XQueryCommand.Parameters.Add(CharTypeId4Parm);

			SqlDataReader readerBlockIncomp;
			int timeout ;
			// The command's timeout is saved, set to 0, which ADO.NET treats as no time limit, for
			// the execute call, and put back right after. The unlimited wait applies only to
			// starting this statement, and the command keeps its earlier value afterwards.
			timeout  = XQueryDA.m_XQueryCommand.CommandTimeout;
			XQueryDA.m_XQueryCommand.CommandTimeout = 0;
			readerBlockIncomp = XQueryDA.m_XQueryCommand.ExecuteReader();
			XQueryDA.m_XQueryCommand.CommandTimeout = timeout;
			if (readerBlockIncomp.Read() )
			{
				// The first row carries SkuCount and the new selection id. SkuCount is cast with
				// no DBNull check, so the statement must return a non-null int there, while a NULL
				// InventorySelectionId falls back to -1.
				skuCount               = (int)readerBlockIncomp["SkuCount"];
				if ( readerBlockIncomp.IsDBNull( readerBlockIncomp.GetOrdinal("InventorySelectionId")) ) 
				{
					nInventorySelectionId = -1;
				} 
				else                                                        
				{                                                           
					nInventorySelectionId = (int) readerBlockIncomp[ "InventorySelectionId" ];
				}                                                           

			}
			else
			{
				// With no row the method still returns true, reporting 0 SKUs and id -1, so
				// InventorySelectionId, not the return value, shows whether a selection id came
				// back.
				skuCount               = 0;
				nInventorySelectionId = -1;
			}

			// The reader is closed and QueryManager.Dispose is called only after skuCount and
			// nInventorySelectionId are taken from the row.
			readerBlockIncomp.Close();
			QueryManager.Dispose();

 			return true;

		}

		/// <summary>
		/// This method deletes a selection
		/// It returns true if the transaction was executed succesfully.
		/// It returns false in case of failure.
		/// </summary>

		public bool Delete(  )
		{

			// Both ids are sent, each -1 mapped to DBNull. For example, nInventoryId 5 with
			// nInventorySelectionId -1 sends @InventoryId 5 and @InventorySelectionId NULL; which
			// rows that covers is up to the statement.
			XQueryStatement XQueryDA = QueryManager.GetStatement( 1176 );

			SqlParameter InventoryIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventoryIdParm.ParameterName = "@InventoryId";
			InventoryIdParm.SqlDbType = SqlDbType.Int;
			if ( nInventoryId == -1 )
				InventoryIdParm.Value = DBNull.Value;
			else
				InventoryIdParm.Value = nInventoryId;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventoryIdParm);

			SqlParameter InventorySelectionIdParm = XQueryDA.m_XQueryCommand.CreateParameter();
			InventorySelectionIdParm.ParameterName = "@InventorySelectionId";
			InventorySelectionIdParm.SqlDbType = SqlDbType.Int;
			if ( nInventorySelectionId == -1 )
				InventorySelectionIdParm.Value = DBNull.Value;
			else
				InventorySelectionIdParm.Value = nInventorySelectionId;
			XQueryDA.m_XQueryCommand.Parameters.Add(InventorySelectionIdParm);

			// The affected row count is not read, and true is returned whenever ExecuteNonQuery
			// does not throw. The fields are left as they were, so the object still holds the
			// deleted selection's values afterwards.
			XQueryDA.m_XQueryCommand.ExecuteNonQuery();
			QueryManager.Dispose();


 			return true;

		}
	}	
}
