/*
 * Looks up SKU data through the data-layer DlSku object and copies it into a BlSku or into
 * ArticleRow_rec, a mutable record for one article row. Each lookup creates a fresh DlSku and
 * passes this object's LanguageId where the call takes one. The four Get…DataBySkuNumber methods
 * share one pattern: fetch rows for rec.SkuNumber and an entity id, pick one row, then let
 * VulArticleRowRec reset the record and copy only the columns that belong to the type code S, T, R
 * or H. The static methods pass straight through to DlSku and return its data set or value
 * unchanged.
 */
using System;
using System.Data;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{


    /// <summary>
    /// Field bag for one article row. The constructor gives ids the value -1, text fields an empty
    /// string and IsTrackable "F". SkuNumber, SkuNumberToCompare, OrgSkuNumber, Remark and the
    /// remaining ints start at their language defaults (null or 0).
    /// </summary>
    public class ArticleRow_rec
    {
        public int GrdRegelnr;
        public string   SkuNumber;
        public string SkuNumberToCompare;
        public string OrgSkuNumber;
		public int RowId;
        public int AmtProcessed;
		public int AmtCorrected;
        public string SkuDesc;
        public int SkuSerialId;
        public int SkuId;
        public int UnknownSkuId;
        public int AmtOrdered;
        public int AmtRefused;
        public int AmtAcknowledged;
        public int AmtLayaway;
        public int AmtTRReceived;
        public int ClientActionId;
        public int AmtReturned;
        public int AmtOverdue;
        public int RentalTypeId;
        public string BrandName;
        public string MdseNumber;
        public string ModelName;
        public string LookUpCode;
        public int AmtTotalProcessed;
        public string CharValue1;
        public string CharTypeLabel1;
        public string CharValue2;
        public string CharTypeLabel2;
        public string CharValueList;
        public string CharTypeLabelList;
        /// <summary>
        /// Flag kept as text. "F" is the default written by the constructor and by
        /// VulArticleRowRec.
        /// </summary>
        public string IsTrackable;
        public string Remark;
        public string RemarkOnNotice;
        public int SourceId;
        public int Fout;
        public string FoutProcessNr;
        public decimal SellingPrice;
        public decimal DiscountPrice;
        public int SameSkuGrdRegelnr;

        public ArticleRow_rec()
        {
            SkuDesc = "";
            SkuSerialId = -1;
            SkuId = -1;
            UnknownSkuId = -1;
            BrandName = "";
            MdseNumber = "";
            ModelName = "";
            LookUpCode = "";
            AmtOrdered = 0;
            AmtRefused = 0;
            AmtAcknowledged = 0;
            AmtLayaway = 0;
            AmtTRReceived = 0;
            ClientActionId = 0;
            RemarkOnNotice = "";
            AmtTotalProcessed = 0;
            CharValue1 = "";
            CharTypeLabel1 = "";
            CharValue2 = "";
            CharTypeLabel2 = "";
            CharValueList = "";
            CharTypeLabelList = "";
            IsTrackable = "F";
            Fout = 0;
            FoutProcessNr = "";
            SellingPrice = 0.0M;
            DiscountPrice = 0.0M;
        }
    }

	/// <summary>
	/// Summary description for Sku.
	/// </summary>
	public class BlSku : BusinessObjectBase
	{
        /// <summary>
        /// The ids use -1 as their not-set value. The constructor sets it, and LoadById restores
        /// skuId and itemId to it when nothing is found.
        /// </summary>
        private int skuId;
        private int skuSerialId;
        private int unknownSkuId;
        private string skuDesc;
        private int itemId;
        private int languageId;
        private string preferredSkuNumber;

        public BlSku()
		{
            skuId = -1;
            skuSerialId = -1;
            unknownSkuId = -1;
            skuDesc = "";
            itemId = -1;
            languageId = -1;
            preferredSkuNumber = "";
		}

        public int SkuId
        {
            get { return this.skuId; }
            set { this.skuId = value; }
        }
        public int SkuSerialId
        {
            get { return this.skuSerialId; }
            set { this.skuSerialId = value; }
        }
        public int UnknownSkuId
        {
            get { return this.unknownSkuId; }
            set { this.unknownSkuId = value; }
        }
        public string SkuDesc
        {
            get { return this.skuDesc; }
            set { this.skuDesc = value; }
        }
        public int ItemId
        {
            get { return this.itemId; }
            set { this.itemId = value; }
        }
		public int LanguageId
		{
			get { return this.languageId; }
			set { this.languageId = value; }
		}
        /// <summary>
        /// Read-only from outside; only LoadById fills it.
        /// </summary>
        public string PreferredSkuNumber
        {
            get { return this.preferredSkuNumber; }
        }
 
        /// <summary>
        /// Requires SkuId and LanguageId to be set before the call. On success, the id, item id,
        /// description and preferred number are replaced by the data layer's values. On failure
        /// those four are reset, while SkuSerialId, UnknownSkuId and LanguageId keep their values.
        /// </summary>
        public bool LoadById()
        {
            bool bResultaat = true;
            StoreManApp.DataLayer.DlSku theDlSku = new StoreManApp.DataLayer.DlSku();
            theDlSku.SkuId = skuId;
            theDlSku.LanguageId = languageId;
            if (theDlSku.LoadById())
            {
                // Set waarden
                skuId = theDlSku.SkuId;
                itemId = theDlSku.ItemId;
                skuDesc = theDlSku.SkuDesc;
                preferredSkuNumber = theDlSku.PreferredSkuNumber;
                bResultaat = true;
            }
            else
            {
                // Niet gevonden
                skuId = -1;
                itemId = -1;
                skuDesc = "";
                preferredSkuNumber = "";
                bResultaat = false;
            }
            // Opruimen DataLayer object
            theDlSku.Dispose();
            return bResultaat;
        }

        public string GetDefaultSkuNumber(string SkuNr)
        {
            StoreManApp.DataLayer.DlSku theDlSku = new DlSku();
			theDlSku.LanguageId = this.LanguageId;
            return theDlSku.GetDefaultSkuNumber(SkuNr);
        }

        /// <summary>
        /// Counts as found only when exactly one row comes back. Zero or several rows leave the
        /// outputs at -1, "" and false, and the method returns false.
        /// </summary>
        public bool GetSkuInfo(string SkuNr, out int SkuId, out string SkuNumberToCompare, out bool IsTrackable)
        {
            bool bResultFound = false;

            StoreManApp.DataLayer.DlSku theDlSku = new DlSku();
            theDlSku.LanguageId = this.LanguageId;
            DataRow dr = null;

            SkuId = -1;
            SkuNumberToCompare = "";
            IsTrackable = false;
            System.Data.DataSet   dsResult = theDlSku.GetSkuInfo(SkuNr);
            if (dsResult.Tables[0].Rows.Count == 1)
            {
                dr = dsResult.Tables[0].Rows[0];
                if (dr["SkuId"] != System.DBNull.Value)
                {
                    SkuId = (int)dr["SkuId"];
                }
                if (dr["SkuNumberToCompare"] != System.DBNull.Value)
                {
                    SkuNumberToCompare = (string)dr["SkuNumberToCompare"];
                }
                // Any non-null value other than "F" counts as trackable.
                if (dr["IsTrackable"] != System.DBNull.Value)
                {
                    if ((string)dr["IsTrackable"] == "F")
                    {
                        IsTrackable = false;
                    }
                    else
                    {
                        IsTrackable = true;
                    }
                }

                bResultFound = true;
            }
            theDlSku.Dispose();
            return bResultFound;
        }


        public int GetSkuIdBySkuNumber(string SkuNr)
        {
            StoreManApp.DataLayer.DlSku theDlSku = new DlSku();
			theDlSku.LanguageId = this.LanguageId;
            return theDlSku.GetSkuIdBySkuNumber(SkuNr);
        }

        /// <summary>
        /// Prices are looked up for the store returned by BlStore.GetCurrentStoreId(), and no
        /// language is set here. With no rows, both prices are 0 and the result is false; with
        /// several rows, only the first is used.
        /// </summary>
        public bool GetPricesBySkuNumber(string SkuNr, out decimal SellingPrice, out decimal Discountprice)
        {
            StoreManApp.DataLayer.DlSku theDlSku = new DlSku();
            int nStoreId = BlStore.GetCurrentStoreId();

            DataSet dsResult = theDlSku.GetPricesBySkuNumber(SkuNr, nStoreId);
            if (dsResult.Tables[0].Rows.Count == 0)
            {
                SellingPrice = 0.0M;
                Discountprice = 0.0M;
                return false;
            }
			DataRow dr = dsResult.Tables[0].Rows[0];
            // A DBNull in either price column makes the direct cast throw InvalidCastException.
            SellingPrice = (decimal)dr["SellingPrice"];		
            Discountprice = (decimal)dr["Discountprice"];
			return true;
        }

		/// <summary>
		/// Fills rec from shipment data ("S") for rec.SkuNumber within EntityId. Returns false only
		/// when no row comes back, and rec is still reset in that case.
		/// </summary>
		public bool GetShipmentDataBySkuNumber(ref ArticleRow_rec rec, int EntityId)
		{
			bool bResultFound = false;

			StoreManApp.DataLayer.DlSku theDlSku = new DlSku();
			theDlSku.LanguageId = this.LanguageId;
			DataRow dr = null;
			DataSet dsResult = theDlSku.GetShipmentDataBySkuNumber(rec.SkuNumber, EntityId);
			int nRows = dsResult.Tables[0].Rows.Count;

            // Droplet bestaat wel 1x m.a.w. het is geen 1 op 1 relatie; is hetzelfde product alleen van andere leverancier.
            // Kom tot de eigen variant door te kijken naar best mogelijke match (SkuId<>-1 heeft prioriteit boven SkuId=-1).
            switch (nRows)
            {
                case 1:
				    dr = dsResult.Tables[0].Rows[0];
					bResultFound = true;
                    break;
                case 0:
                    break;
                default:
                    // With several rows, the first row whose SkuId is not -1 is taken, else the
                    // first row is used. Each inspected SkuId is written to this object's SkuId on
                    // the way. Example: rows with SkuId -1, 42, 7 pick the second row and leave
                    // SkuId at 42; if every row has -1, row 0 is used and SkuId stays -1.
                    for (int i = 0; i < nRows; i++)
                    {
                        dr = dsResult.Tables[0].Rows[i];
                        this.skuId = (int)dr["SkuId"];
                        if (this.skuId != -1)
                        {
                            bResultFound = true;
                            break;
                        }
                    }
                    if (!bResultFound)
                    {
                        dr = dsResult.Tables[0].Rows[0];
                        bResultFound = true;
                    }
                    break;
			}
			// Disposed before VulArticleRowRec runs, which reads from the DataRow of the data set
			// already returned.
			theDlSku.Dispose();

			// Vul rec
			VulArticleRowRec("S",dr, ref rec);

			return bResultFound;
		}

		/// <summary>
		/// Same row choice as the shipment lookup, applied to transfer request data and filled with
		/// type "T".
		/// </summary>
		public bool GetTransferRequestDataBySkuNumber(ref ArticleRow_rec rec, int EntityId)
		{
			bool bResultFound = false;

			StoreManApp.DataLayer.DlSku theDlSku = new DlSku();
			theDlSku.LanguageId = this.LanguageId;
			DataRow dr = null;
			DataSet dsResult = theDlSku.GetTransferRequestDataBySkuNumber(rec.SkuNumber, EntityId);
			int nRows = dsResult.Tables[0].Rows.Count;

            // Droplet bestaat wel 1x m.a.w. het is geen 1 op 1 relatie; is hetzelfde product alleen van andere leverancier.
            // Kom tot de eigen variant door te kijken naar best mogelijke match (SkuId<>-1 heeft prioriteit boven SkuId=-1).
            switch (nRows)
            {
                case 1:
				    dr = dsResult.Tables[0].Rows[0];
					bResultFound = true;
                    break;
                case 0:
                    break;
                default:
                    // Like the shipment lookup, this overwrites this object's SkuId with each row
                    // it reads.
                    for (int i = 0; i < nRows; i++)
                    {
                        dr = dsResult.Tables[0].Rows[i];
                        this.skuId = (int)dr["SkuId"];
                        if (this.skuId != -1)
                        {
                            bResultFound = true;
                            break;
                        }
                    }
                    if (!bResultFound)
                    {
                        dr = dsResult.Tables[0].Rows[0];
                        bResultFound = true;
                    }
                    break;
			}
			theDlSku.Dispose();

			// Vul rec
			VulArticleRowRec("T",dr, ref rec);

			return bResultFound;
		}


		/// <summary>
		/// Receipt variant: rows are ranked by SkuSerialId instead of SkuId, and the record is
		/// filled with type "R".
		/// </summary>
		public bool GetReceiptDataBySkuNumber(ref ArticleRow_rec rec, int EntityId)
		{
			bool bResultFound = false;

			StoreManApp.DataLayer.DlSku theDlSku = new DlSku();
			theDlSku.LanguageId = this.LanguageId;
			DataRow dr = null;
			DataSet dsResult = theDlSku.GetReceiptDataBySkuNumber(rec.SkuNumber, EntityId);
			int nRows = dsResult.Tables[0].Rows.Count;

            // Droplet bestaat wel 1x m.a.w. het is geen 1 op 1 relatie; is hetzelfde product alleen van andere leverancier.
            // Kom tot de eigen variant door te kijken naar best mogelijke match (SkuSerialId<>-1 heeft prioriteit boven SkuSerialId=-1).
            switch (nRows)
            {
                case 1:
				    dr = dsResult.Tables[0].Rows[0];
					bResultFound = true;
                    break;
                case 0:
                    break;
                default:
                    // The first row with a SkuSerialId other than -1 wins. This object's
                    // SkuSerialId is overwritten by each row read, as SkuId is in the other
                    // lookups.
                    for (int i = 0; i < nRows; i++)
                    {
                        dr = dsResult.Tables[0].Rows[i];
                        this.skuSerialId = (int)dr["SkuSerialId"];
						if (this.skuSerialId != -1)
                        {
                            bResultFound = true;
                            break;
                        }
                    }
                    if (!bResultFound)
                    {
                        dr = dsResult.Tables[0].Rows[0];
                        bResultFound = true;
                    }
                    break;
			}
			theDlSku.Dispose();

			// Vul rec
			VulArticleRowRec("R",dr, ref rec);

			return bResultFound;
		}



		/// <summary>
		/// Resets the listed fields of rec to the constructor's defaults, then copies non-null
		/// columns from dr, chosen by type. SkuNumber, SkuNumberToCompare, RowId, the prices and
		/// the other unlisted fields are not reset, so they keep earlier values when dr is null or
		/// a column is DBNull. With a null dr the method only resets.
		/// </summary>
		private void VulArticleRowRec(string type, DataRow dr, ref ArticleRow_rec rec)
		{
			rec.SkuDesc = "";
			rec.SkuSerialId = -1;
			rec.SkuId = -1;
			rec.UnknownSkuId = -1;
			rec.BrandName = "";
			rec.MdseNumber = "";
			rec.ModelName = "";
			rec.LookUpCode = "";
			rec.AmtOrdered = 0;
			rec.AmtRefused = 0;
			rec.AmtAcknowledged = 0;
			rec.AmtLayaway = 0;
			rec.AmtTRReceived = 0;
			rec.ClientActionId = 0;
			rec.RemarkOnNotice = "";
			rec.AmtTotalProcessed = 0;
			rec.CharValue1 = "";
			rec.CharTypeLabel1 = "";
			rec.CharValue2 = "";
			rec.CharTypeLabel2 = "";
			rec.CharValueList = "";
			rec.CharTypeLabelList = "";
			rec.IsTrackable = "F";
            rec.Fout = 0;
            rec.FoutProcessNr = "";
			if (dr != null)  
			{
				if (dr["SkuNumber"] != System.DBNull.Value)
				{
					rec.SkuNumber = (string)dr["SkuNumber"];
				}
				// Transfer request rows ("T") are not read for SkuSerialId or UnknownSkuId.
				if (type != "T")
				{
					if (dr["SkuSerialId"] != System.DBNull.Value)
					{
						rec.SkuSerialId = (int)dr["SkuSerialId"];
					}
				}

				// Only "S" and "T" read SkuNumberToCompare and SkuId. For receipts and rentals,
				// rec.SkuId stays -1 even when the row has a SkuId.
				if (type != "R" && type != "H")
				{
					if (dr["SkuNumberToCompare"] != System.DBNull.Value)
					{
						rec.SkuNumberToCompare = (string)dr["SkuNumberToCompare"];
					}
					if (dr["SkuId"] != System.DBNull.Value)
					{
						rec.SkuId = (int)dr["SkuId"];
					}
				}
				if (type != "T")
				{
					if (dr["UnknownSkuId"] != System.DBNull.Value)
					{
						rec.UnknownSkuId = (int)dr["UnknownSkuId"];
					}
				}
				if (dr["SkuDesc"] != System.DBNull.Value)
				{
					rec.SkuDesc = (string)dr["SkuDesc"];
				}
				// Rentals ("H") skip lookup code, brand, mdse number, model and all characteristic
				// columns, which stay empty.
				if (type != "H")
				{
					if (dr["LookUpCode"] != System.DBNull.Value)
					{
						rec.LookUpCode = (string)dr["LookUpCode"];
					}
					if (dr["BrandName"] != System.DBNull.Value)
					{
						rec.BrandName = (string)dr["BrandName"];
					}
					if (dr["MdseNumber"] != System.DBNull.Value)
					{
						rec.MdseNumber = (string)dr["MdseNumber"];
					}
					if (dr["ModelName"] != System.DBNull.Value)
					{
						rec.ModelName = (string)dr["ModelName"];
					}
					if (dr["CharValue1"] != System.DBNull.Value)
					{
						rec.CharValue1 = (string)dr["CharValue1"];
					}
					if (dr["CharTypeLabel1"] != System.DBNull.Value)
					{
						rec.CharTypeLabel1 = (string)dr["CharTypeLabel1"];
					}
					if (dr["CharValue2"] != System.DBNull.Value)
					{
						rec.CharValue2 = (string)dr["CharValue2"];
					}
					if (dr["CharTypeLabel2"] != System.DBNull.Value)
					{
						rec.CharTypeLabel2 = (string)dr["CharTypeLabel2"];
					}
					if (dr["CharValueList"] != System.DBNull.Value)
					{
						rec.CharValueList = (string)dr["CharValueList"];
					}
					if (dr["CharTypeLabelList"] != System.DBNull.Value)
					{
						rec.CharTypeLabelList = (string)dr["CharTypeLabelList"];
					}
				}

				// Amount columns are split by type. "S" and "R" read AmtOrdered, RemarkOnNotice
				// and AmtTotalProcessed, and "H" reads only AmtTotalProcessed. "T" reads the
				// refused, acknowledged, layaway and received amounts instead.
				if (type != "T")
				{
					if (type != "H")
					{
						if (dr["AmtOrdered"] != System.DBNull.Value)
						{
							rec.AmtOrdered = (int)dr["AmtOrdered"];
						}
						if (dr["RemarkOnNotice"] != System.DBNull.Value)
						{
							rec.RemarkOnNotice = (string)dr["RemarkOnNotice"];
						}
					}
					if (dr["AmtTotalProcessed"] != System.DBNull.Value)
					{
						rec.AmtTotalProcessed = (int)dr["AmtTotalProcessed"];
					}
				}
				else
				{
					if (dr["AmtRefused"] != System.DBNull.Value)
					{
						rec.AmtRefused = (int)dr["AmtRefused"];
					}
					if (dr["AmtAcknowledged"] != System.DBNull.Value)
					{
						rec.AmtAcknowledged = (int)dr["AmtAcknowledged"];
					}
					if (dr["AmtLayaway"] != System.DBNull.Value)
					{
						rec.AmtLayaway = (int)dr["AmtLayaway"];
					}
					if (dr["AmtTRReceived"] != System.DBNull.Value)
					{
						rec.AmtTRReceived = (int)dr["AmtTRReceived"];
					}
				}

				// IsTrackable is copied as text for every type code.
				if (dr["IsTrackable"] != System.DBNull.Value)
				{
					rec.IsTrackable = (string)dr["IsTrackable"];
				}
			}
		}
		/// <summary>
		/// Like the other static helpers, this creates a DlSku per call and returns its result
		/// unchanged, without using any BlSku instance state.
		/// </summary>
		public static string[] GetBrandModelMDSEofSkuById(int Id)
		{
			StoreManApp.DataLayer.DlSku theDlSku = new DlSku();
			
			return theDlSku.GetBrandModelMDSEofSkuById(Id);
		}


		public static DataSet DataSetGetSkuNumbersByItem(int itemId, int languageId)
		{
			StoreManApp.DataLayer.DlSku  theDataLayer = new DlSku();
			return theDataLayer.DataSetGetSkuNumbersByItem(itemId, languageId);
		}


        public static DataSet ZoekSkusByDesc(string pZoekstr, int Topn, int pLanguageId)
        {
            StoreManApp.DataLayer.DlSku  theDataLayer = new DlSku();
            return theDataLayer.ZoekSkusByDesc( pZoekstr, Topn, pLanguageId);
        }

        public static DataSet ZoekSkusBySkuNumber(string pZoekstr, int Topn, int pLanguageId)
        {
            StoreManApp.DataLayer.DlSku theDataLayer = new DlSku();
            return theDataLayer.ZoekSkusBySkuNumber(pZoekstr, Topn, pLanguageId);
		}


		public static DataSet ZoekItemsExt(string ZoekBrand, string ZoekModel, string ZoekMdseNumber, string ZoekMdseDesc, int pLanguageId)
		{
			StoreManApp.DataLayer.DlSku theDataLayer = new DlSku();
			return theDataLayer.ZoekItemsExt(ZoekBrand, ZoekModel, ZoekMdseNumber, ZoekMdseDesc, pLanguageId);
		}


		/// <summary>
		/// The id is set on the data layer object and is also passed as an argument.
		/// </summary>
		public static BoSkuDetailedInfo GetSkuDetailedInfo(int skuid, int storeid, int pLanguageId)
		{
		    	StoreManApp.DataLayer.DlSku theDataLayer = new DlSku();
			theDataLayer.SkuId = skuid;
			return theDataLayer.GetSkuDetailedInfo(skuid, storeid, pLanguageId);
		}

        public static string GetSkuCharValuesNormalized(int skuid, int languageid)
        {
            StoreManApp.DataLayer.DlSku theDataLayer = new DlSku();
            theDataLayer.SkuId = skuid;
            return theDataLayer.GetSkuCharValuesNormalized(skuid, languageid);
        }
        /// <summary>
        /// The static form takes the id as an argument. The instance overload below uses this
        /// object's SkuId, so that field must be set first.
        /// </summary>
        public static System.Data.DataSet AliasesOfSku(int skuId)
        {
            StoreManApp.DataLayer.DlSku theDataLayer = new DlSku();
            theDataLayer.SkuId = skuId;
            return theDataLayer.AliasesOfSku();
        }
        public System.Data.DataSet AliasesOfSku()
        {
            StoreManApp.DataLayer.DlSku theDataLayer = new DlSku();
            theDataLayer.SkuId = this.SkuId;
            return theDataLayer.AliasesOfSku();
        }
		/// <summary>
		/// Rental variant: same SkuId-based row choice as the shipment lookup, filled with type
		/// "H". That type leaves rec.SkuId at -1 and skips the descriptive columns.
		/// </summary>
		public bool GetRentalDataBySkuNumber(ref ArticleRow_rec rec, int EntityId)
		{
			bool bResultFound = false;

			StoreManApp.DataLayer.DlSku theDlSku = new DlSku();
			theDlSku.LanguageId = this.LanguageId;
			DataRow dr = null;
			DataSet dsResult = theDlSku.GetRentalDataBySkuNumber(rec.SkuNumber, EntityId);
			int nRows = dsResult.Tables[0].Rows.Count;

            // Droplet bestaat wel 1x m.a.w. het is geen 1 op 1 relatie; is hetzelfde product alleen van andere leverancier.
            // Kom tot de eigen variant door te kijken naar best mogelijke match (SkuId<>-1 heeft prioriteit boven SkuId=-1).
            switch (nRows)
            {
                case 1:
				    dr = dsResult.Tables[0].Rows[0];
					bResultFound = true;
                    break;
                case 0:
                    break;
                default:
                    for (int i = 0; i < nRows; i++)
                    {
                        dr = dsResult.Tables[0].Rows[i];
                        this.skuId = (int)dr["SkuId"];
                        if (this.skuId != -1)
                        {
                            bResultFound = true;
                            break;
                        }
                    }
                    if (!bResultFound)
                    {
                        dr = dsResult.Tables[0].Rows[0];
                        bResultFound = true;
                    }
                    break;
			}
			theDlSku.Dispose();

			// Vul rec
			VulArticleRowRec("H",dr, ref rec);

			return bResultFound;
		}
    }
}
