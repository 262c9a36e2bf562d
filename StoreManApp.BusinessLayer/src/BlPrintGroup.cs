/*
 * Holds one print group record, including its print spool directory and print queue, and moves it
 * to and from a DlPrintGroup data object. Each method creates its own DlPrintGroup, copies the
 * needed fields into it, makes one call and disposes it. LoadById fills or resets every field.
 * Insert and Update send the id, queue, spool directory, external code and system code, but not
 * IsDeleted. The static GetPrintGroups returns a DataSet of groups for a language id.
 */
using System.Data;
using StoreManApp.DataLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlPrintGroup.
	/// </summary>
	public class BlPrintGroup: BusinessObjectBase
	{
		#region Fields
			int nPrintGroupId;
			string sSystemCode;
			string sExternalCode;
			string sIsDeleted;
			string sPrintSpoolDir;
			string sPrintQueue;
		#endregion

		#region Constructors
			/// <summary>
			/// Initialize Bl-object
			/// </summary>
			public BlPrintGroup() : base()
			{
				// sPrintSpoolDir and sPrintQueue are not set here, so they start as null by C#
				// default. That matches what LoadById's failure branch assigns to them.
				nPrintGroupId = -1;
				sSystemCode = null;
				sExternalCode = null;
				sIsDeleted = null;
			}
		#endregion
		
		#region Properties
			/// <summary>
			/// Returns PrintGroupId
			/// </summary>
			public int PrintGroupId
			{
				get {return nPrintGroupId;}
				set {nPrintGroupId = value;}
			}
			/// <summary>
			/// Returns SystemCode
			/// </summary>
			public string SystemCode
			{
				get {return sSystemCode;}
				set {sSystemCode = value;}
			}
			/// <summary>
			/// Returns ExternalCode
			/// </summary>
			public string ExternalCode
			{
				get {return sExternalCode;}
				set {sExternalCode = value;}
			}
			/// <summary>
			/// Returns IsDeleted
			/// </summary>
			public string IsDeleted
			{
				get {return sIsDeleted;}
				set {sIsDeleted = value;}
			}
            /// <summary>
            /// Returns properties PrintSpoolDir
            /// </summary>
            public string PrintSpoolDir
            {
                get {return sPrintSpoolDir; }
                set {sPrintSpoolDir = value; }
            }
            /// <summary>
            /// Returns properties PrintQueue
            /// </summary>
            public string PrintQueue
            {
                get { return sPrintQueue; }
                set { sPrintQueue = value; }
            }
		#endregion 

		#region Methods
			/// <summary>
			/// Load PrintGroup record by PrintGroupId
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public bool LoadById()
			{
				bool blnLoaded = true;
				DlPrintGroup objDa = new DlPrintGroup();
				// Only the id goes to the data object. On success all six fields are then taken
				// back from it.
				objDa.PrintGroupId = nPrintGroupId;
				if(objDa.LoadById())
				{
					nPrintGroupId = objDa.PrintGroupId;
					sSystemCode = objDa.SystemCode;
					sExternalCode = objDa.ExternalCode;
					sIsDeleted = objDa.IsDeleted;
                    sPrintQueue = objDa.PrintQueue;
                    sPrintSpoolDir = objDa.PrintSpoolDir;
					blnLoaded = true;
				}
				else
				{
					// On failure every field, the id included, is reset, so a false return leaves
					// no trace of the requested id.
					nPrintGroupId = -1;
					sSystemCode = null;
					sExternalCode = null;
					sIsDeleted = null;
                    sPrintQueue = null;
                    sPrintSpoolDir = null;
					blnLoaded = false;
				}
				objDa.Dispose();
				return blnLoaded;
			}
		public bool LoadById(int nPrintGroupId)
		{
			// This goes through the property setter and then the parameterless overload, so both
			// share one load path.
			PrintGroupId =nPrintGroupId ;
			return LoadById();
		}
        /// <summary>
        /// Gets the PrintGroup  by language
        /// </summary>
        public static DataSet GetPrintGroups(int languageId)
        {
            DlPrintGroup objDa= new DlPrintGroup();
            // objDa is disposed before the method returns, and the caller receives only the
            // DataSet.
            DataSet dsPrintGroups = objDa.GetPrintGroups(languageId);
            objDa.Dispose();
            return dsPrintGroups;
        }
        /// <summary>
        /// Delete a PrintGroup
        /// </summary>
        public int Delete()
        {
            DlPrintGroup objDa =new DlPrintGroup();
            objDa.PrintGroupId=PrintGroupId;
            // Only PrintGroupId is sent, so the id must be set or loaded first. The int from the
            // data object is passed back unchanged.
            int nResult = objDa.Delete();
            objDa.Dispose();
            return nResult;
        }
        /// <summary>
        /// Insert a PrintGroup
        /// </summary>
        public int Insert()
        {
            DlPrintGroup objDa=new DlPrintGroup();
            objDa.PrintGroupId=PrintGroupId;
            objDa.PrintQueue=PrintQueue;
            objDa.PrintSpoolDir=PrintSpoolDir;
            objDa.ExternalCode=ExternalCode;
            objDa.SystemCode=SystemCode;
            // IsDeleted is not copied to the data object. The int that DlPrintGroup.Insert returns
            // goes back to the caller unchanged.
            int nResult = objDa.Insert();
            objDa.Dispose();
            return nResult;

        }
        /// <summary>
        /// Update a PrintGroup
        /// </summary>
        public void Update()
        {
            DlPrintGroup objDa=new DlPrintGroup() ;
            objDa.PrintGroupId=PrintGroupId;
            objDa.PrintQueue=PrintQueue;
            objDa.PrintSpoolDir=PrintSpoolDir;
            objDa.ExternalCode=ExternalCode;
            objDa.SystemCode=SystemCode;
            // This method returns nothing, so no row count or status from the data object reaches
            // the caller.
            objDa.Update();
            objDa.Dispose();
        }
		#endregion
	}
}
