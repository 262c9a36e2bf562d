/*
 * Reads SKU characteristic values through the data-layer DlSkuCharValue object. An instance holds
 * one value keyed by SkuId and CharRefValueId and is filled by LoadById. Static methods either
 * return data sets from the data layer or build jagged string arrays of values grouped by
 * characteristic type. In those arrays, each inner array holds the CharTypeId as text in slot 0,
 * followed by that type's values in row order.
 */
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for SkuCharValue.
	/// </summary>
	public class BlSkuCharValue : BusinessObjectBase
	{
		// Declaratie vars
		protected int nSkuId;
		/// <summary>
		/// Like nSkuId, this id starts at -1 from the constructor. nSequence is not set there and
		/// starts at 0.
		/// </summary>
		protected int nCharRefValueId;
		protected int nItemId;
		protected int nSequence;
		protected string sCharValue;
		private string sIsDeleted;
		protected int nCharTypeId;

		// Constructors
		public BlSkuCharValue() 
		{
			// Initialiseer waarden
			this.nSkuId = -1;
			this.nCharRefValueId = -1;
			this.sCharValue = null;
			this.sIsDeleted = null;
			this.nItemId = -1;
			this.nCharTypeId = -1;
		}


		#region Properties
		// Get/Set properties			
		 public int CharTypeId
		 {
			 get { return this.nCharTypeId; }
			 set { this.nCharTypeId = value; }
		 }
  
		/// <summary>Get/Set: SkuId.</summary>
		/// <value> Property containing SkuId.</value>
		public int SkuId
		{
			get { return this.nSkuId; }
			set { this.nSkuId = value; }
		}
		/// <summary>Get/Set: CharRefValueId.</summary>
		/// <value> Property containing CharRefValueId.</value>
		public int CharRefValueId
		{
			get { return this.nCharRefValueId; }
			set { this.nCharRefValueId = value; }
		}
		/// <summary>Get/Set: CharValue.</summary>
		/// <value> Property containing CharValue.</value>
		public string CharValue
		{
			get { return this.sCharValue; }
			set { this.sCharValue = value; }
		}
		/// <summary>Get/Set: IsDeleted.</summary>
		/// <value> Property containing IsDeleted.</value>
		public string IsDeleted
		{
			get { return this.sIsDeleted; }
			set { this.sIsDeleted = value; }
		}
        /// <summary>Get/Set: Sequence</summary>
        /// <value> Property containing Sequence</value>
        public int Sequence
        {
            get { return this.nSequence; }
            set { this.nSequence = value; }
        }
        public int ItemId
        {
            get { return this.nItemId; }
            set { this.nItemId = value; }
        }
		#endregion
		#region Metode(n)

        /// <summary>
        /// This overload takes the language from the SecurityCache singleton instead of from a
        /// parameter.
        /// </summary>
        public static System.Data.DataSet GetAllChar(int pItemId, int nCharTypeId)
        {
            int localLanguageId;
            SecurityCache theSecurityCache = SecurityCache.GetInstance();
            localLanguageId = theSecurityCache.LanguageId;


            StoreManApp.DataLayer.DlSkuCharValue theDlSkuCharValue = new StoreManApp.DataLayer.DlSkuCharValue();
            return theDlSkuCharValue.GetAllChar(pItemId, nCharTypeId, localLanguageId);
        }
        public static System.Data.DataSet GetAllChar(int pItemId, int nCharTypeId, int nLanguageId)
        {

            StoreManApp.DataLayer.DlSkuCharValue theDlSkuCharValue = new StoreManApp.DataLayer.DlSkuCharValue();
            return theDlSkuCharValue.GetAllChar(pItemId, nCharTypeId, nLanguageId);
        }

        public static System.Data.DataSet GetCharOfSku(int nSkuId)
        {
            StoreManApp.DataLayer.DlSkuCharValue theDlSkuCharValue = new StoreManApp.DataLayer.DlSkuCharValue();
            return theDlSkuCharValue.GetCharOfSku(nSkuId);
        }

		/// <summary>Load SkuCharValue from database by key field.</summary>
		/// <returns>true = SkuCharValue uit database geladen; false = Fout bij laden SkuCharValue uit database.</returns>
		public bool LoadById()
		{
			// Init vars
			bool bResultaat = true;

			// Pak SkuCharValue uit database
			StoreManApp.DataLayer.DlSkuCharValue theDlSkuCharValue = new StoreManApp.DataLayer.DlSkuCharValue();
			// The key pair must be set first, either through the properties or through the
			// overload below.
			theDlSkuCharValue.SkuId = nSkuId;
			theDlSkuCharValue.CharRefValueId = nCharRefValueId;
			// On success, only the two keys, CharValue and IsDeleted are refreshed. ItemId,
			// Sequence and CharTypeId keep their values in both outcomes.
			if (theDlSkuCharValue.LoadById())
			{
				// Set waarden
				nSkuId = theDlSkuCharValue.SkuId;
				nCharRefValueId = theDlSkuCharValue.CharRefValueId;
				sCharValue = theDlSkuCharValue.CharValue;
				sIsDeleted = theDlSkuCharValue.IsDeleted;
				bResultaat = true;
			}
			else
			{
				// Niet gevonden
				nSkuId = -1;
				nCharRefValueId = -1;
				sCharValue = null;
				sIsDeleted = null;
				bResultaat = false;
			}
			// Opruimen DataLayer object
			theDlSkuCharValue.Dispose();
			return bResultaat;
		}

		/// <summary>Load SkuCharValue from database by key field.</summary>
		/// <param name="nSkuId">Primary key DlSkuCharValue.SkuId</param>
		/// <returns>true = SkuCharValue uit database geladen; false = Fout bij laden SkuCharValue uit database.</returns>
		public bool LoadById(int nSkuId, int nCharRefValueId)
		{
			// Sets the key through the properties so the parameterless LoadById reads it from the
			// fields.
			this.SkuId = nSkuId;
			this.CharRefValueId = nCharRefValueId;
			return LoadById();
		}

        /// <summary>
        /// Builds one inner array per registered characteristic type for the item and tab filter.
        /// nDim receives the product of the value counts of the types whose first kept row has
        /// Sequence above 2, or 1 if there are none; the incoming nDim is ignored.
        /// </summary>
        public static string[][] GetCharValuesOfItemsInRowsForTab(int itemId, int tabCharTypeId, string tabCharValue, ref int nDim, out bool IndexFout)
        {
            int nDim1 = 1;
            IndexFout = false;

            System.Data.DataSet dsSkuCharVals;
            StoreManApp.DataLayer.DlSkuCharValue dl;

            int nMaxRows;
            int iRowNr;

            string[][] theStringArray;
            System.Collections.Specialized.StringDictionary theCharCountDict;
            System.Collections.Specialized.StringDictionary theRowNrCountDict = new System.Collections.Specialized.StringDictionary();
            theCharCountDict = new System.Collections.Specialized.StringDictionary();
            System.Collections.Specialized.StringDictionary theCharTypeDict = new System.Collections.Specialized.StringDictionary();
            System.Collections.ArrayList theCharTypeIds = new System.Collections.ArrayList();

            dl = new StoreManApp.DataLayer.DlSkuCharValue();
            dsSkuCharVals = dl.GetCharValuesOfItemsInRowsForTab(itemId, tabCharTypeId, tabCharValue);

            // The first pass counts rows per CharTypeId and gives each type a row index in order
            // of first appearance. A Sequence 99 row seen before any other row of its type sets
            // IndexFout and is not registered, but a later non-99 row of that type still registers
            // it. Once a type is registered, all its rows are counted whatever their Sequence.
            foreach (System.Data.DataRow theRow in dsSkuCharVals.Tables[0].Rows)
            {
               if (theRowNrCountDict.ContainsKey(theRow["CharTypeId"].ToString()))
               {
                   theRowNrCountDict[theRow["CharTypeId"].ToString()] = ((int.Parse(theRowNrCountDict[theRow["CharTypeId"].ToString()]) + 1)).ToString();
               }
               else
               {
                   if ((int)theRow["Sequence"] != 99)
                   {
                       theRowNrCountDict.Add(theRow["CharTypeId"].ToString(), "1");
                       int iIx = theCharTypeIds.Add((int)theRow["CharTypeId"]);
                       theCharTypeDict.Add(theRow["CharTypeId"].ToString(), iIx.ToString());
                   }
                   else
                   {
                       IndexFout = true;
                   }
               }
            }

            // One output row per registered type.
            nMaxRows = theRowNrCountDict.Count;
            iRowNr = 0;
 
            theStringArray = new string[nMaxRows][];

            int iColNr;
            int newType;
            int currentType = -1;

            foreach (System.Data.DataRow myRow in dsSkuCharVals.Tables[0].Rows)
            {
                // The second pass skips Sequence 99 rows. A registered type that also had later 99
                // rows therefore gets an inner array longer than its values, with null slots at
                // the end.
                if ((int)myRow["Sequence"] != 99)
                {
                    // The row index is looked up only when the type changes. theCharCountDict
                    // keeps the last filled column per row, so the values of one type need not be
                    // contiguous.
                    if (currentType != (int)myRow["CharTypeId"])
                    {
                        newType = (int)myRow["CharTypeId"];
                        if (theRowNrCountDict.ContainsKey(newType.ToString())) iRowNr = int.Parse(theCharTypeDict[newType.ToString()]);
                        else iRowNr = -1;

                        currentType = newType;
                    }

                    if (iRowNr >= 0)
                    {
                        if (theCharCountDict.ContainsKey(iRowNr.ToString()))
                        {
                            iColNr = (int.Parse(theCharCountDict[iRowNr.ToString()]) + 1);
                            theCharCountDict[iRowNr.ToString()] = iColNr.ToString();
                            theStringArray[iRowNr][iColNr] = (string)myRow["CharValue"];
                        }
                        else
                        {
                            iColNr = 1;
                            theCharCountDict[iRowNr.ToString()] = iColNr.ToString();
                            // On a row's first value, the inner array is sized as count + 1 to
                            // leave slot 0 for the type id. Example: type 5 with three counted
                            // rows, the first at Sequence 3, gives ["5", v1, v2, v3] and
                            // multiplies nDim by 3. A type whose first row has Sequence 1 or 2
                            // leaves nDim unchanged.
                            int h = (int.Parse(theRowNrCountDict[((int)myRow["CharTypeId"]).ToString()]) + 1);
                            if ((int)myRow["Sequence"] > 2)
                            {
                                nDim1 *= (h - 1);
                            }
                            theStringArray[iRowNr] = new string[h];
                            theStringArray[iRowNr][0] = theCharTypeIds[iRowNr].ToString();
                            theStringArray[iRowNr][iColNr] = (string)myRow["CharValue"];
                        }
                    }

                }
            }
            nDim = nDim1;
            return theStringArray;                                 
       }


        /// <summary>
        /// Sizes each inner array from a separate count query (CharCount per CharTypeId), then
        /// fills it from the value query in row order. Example: counts (12, 2) and (15, 1) with
        /// values 12 "red", 12 "blue", 15 "L" give [["12","red","blue"],["15","L"]]. Values of a
        /// type missing from the count query are skipped. More values than CharCount run past the
        /// array and throw, and a CharTypeId listed twice in the count query makes
        /// StringDictionary.Add throw.
        /// </summary>
        public static string[][] GetCharValuesOfItemInRows(int nItemId)
        {
            System.Data.DataSet dsSkuCharVals;
            System.Data.DataSet dsCharValCount;
            System.Collections.Specialized.StringDictionary theCharTypeDict = new System.Collections.Specialized.StringDictionary();

            dsCharValCount = BlSkuInStock.GetCharValuesOfItemCount(nItemId);

            int nMaxRows = dsCharValCount.Tables[0].Rows.Count; ;
            dsSkuCharVals = BlSkuInStock.GetCharValuesOfItem(nItemId);
            int iColNr;
            int iRowNr = -1;

            string[][] theStringArray = new string[nMaxRows][];
            int[] theCharTypeCount = new int[nMaxRows];
            int i;
            // These -1 entries are all overwritten with 0 by the next loop, since it visits every
            // count row.
            for (i=0; i < nMaxRows; i++)
            {
                theCharTypeCount[i] =  -1;
            }
            int nCt = 0;
            foreach (System.Data.DataRow myRow in dsCharValCount.Tables[0].Rows)
            {
                int nC = (int)myRow["CharCount"];
                int nT = (int)myRow["CharTypeId"];
                theStringArray[nCt] = new string[nC+1];
                theStringArray[nCt][0] = ((int)myRow["CharTypeId"]).ToString();
                theCharTypeCount[nCt] = 0;
                theCharTypeDict.Add(nT.ToString(), nCt.ToString());
                nCt++;
            }

            int currentType = -1;
            int newType ;

            foreach (System.Data.DataRow myRow in dsSkuCharVals.Tables[0].Rows)
            {
                if (currentType != (int)myRow["CharTypeId"])
                {
                    newType = (int)myRow["CharTypeId"];
                    if (theCharTypeDict.ContainsKey(newType.ToString())) iRowNr = int.Parse(theCharTypeDict[newType.ToString()]);
                    else iRowNr = -1;

                    currentType = newType;
                }

                if (iRowNr >= 0)
                {
                    // Column 1 receives the first value because slot 0 holds the type id.
                    iColNr = theCharTypeCount[iRowNr] + 1;
                    theCharTypeCount[iRowNr] = theCharTypeCount[iRowNr] + 1;
                    theStringArray[iRowNr][iColNr] = (string)myRow["CharValue"];
                }

            }
            return theStringArray;
        }
        /// <summary>
        /// Passes every criterion and the IncludeDeleteds flag on to the data layer unchanged.
        /// </summary>
        public static System.Data.DataSet LoadByCriteria(string sBrand, string sModel, string sMDSENumber,string sCharValue, int nCharTypeId, int nLanguageId, bool IncludeDeleteds)
        {
            StoreManApp.DataLayer.DlSkuCharValue theDlSkuCharValue = new StoreManApp.DataLayer.DlSkuCharValue();
            return theDlSkuCharValue.LoadByCriteria(sBrand, sModel, sMDSENumber,sCharValue, nCharTypeId, nLanguageId, IncludeDeleteds);
        }

        public static string GetColorOfSerie(int selSerieChartypeId, string selSerieNummer, int kleurCharTypeId)
        {
            StoreManApp.DataLayer.DlSkuCharValue theDl = new StoreManApp.DataLayer.DlSkuCharValue();
            return theDl.GetColorOfSerie(selSerieChartypeId, selSerieNummer, kleurCharTypeId);
        }
        #endregion
    }
}
