using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;
using StoreManApp.DataLayer;


namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlLabelType.
	/// Business Layer for LabelType (DtLabelType table)
	/// </summary>
	public class BlLabelType : BusinessObjectBase
	{

		#region "Members"

		/// <summary>Public identification of label type</summary>
		private int nLabelTypeId;

		private string sSystemCode;
		private string sExternalCode;
		private string sIsPromotionLabel;
		private string sIsDeleted;

		#endregion  // Members

		#region "Constructors"

		/// <summary>
		/// Constructor of class BlLabelType
		/// </summary>
		public BlLabelType()
		{
			nLabelTypeId = -1;
			sSystemCode = null;
			sExternalCode = null;
			sIsPromotionLabel = null;
			sIsDeleted = null;
		}
		#endregion

		#region "Properties"

		public int LabelTypeId
		{
			get { return nLabelTypeId; }
			set { nLabelTypeId = value; }
		}

        public string SystemCode
        {
            get { return sSystemCode; }
            set { sSystemCode = value; }
        }

        public string ExternalCode
        {
            get { return sExternalCode; }
            set { sExternalCode = value; }
        }

        public string IsPromotionLabel
        {
            get { return sIsPromotionLabel; }
            set { sIsPromotionLabel = value; }
        }



		public string IsDeleted
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; }
		}
		#endregion // Properties

		#region "Methods"

		/// <summary>
		/// Load a BlLabelType object by filling the object with the information
		/// given in an existing Label
		/// </summary>
		/// <returns>bool True if label type exists, otherwise false</returns>
		public bool LoadById()
		{
			bool bRes = true; // LOAD_BY_ID_OK
			DlLabelType myDlLabelType = new DlLabelType();

			myDlLabelType.LabelTypeId = nLabelTypeId;
			if (myDlLabelType.LoadById())
			{
				nLabelTypeId = myDlLabelType.LabelTypeId;
				sSystemCode = myDlLabelType.SystemCode;
				sExternalCode = myDlLabelType.ExternalCode;
				sIsPromotionLabel = myDlLabelType.IsPromotionLabel;
				sIsDeleted = myDlLabelType.IsDeleted;
				bRes = true; // LOAD_BY_ID_OK
			}
			else
			{
				// Geen correcte label type ID, variabelen op default waarden
				nLabelTypeId = -1;
				sSystemCode = null;
				sExternalCode = null;
				sIsPromotionLabel = null;
				sIsDeleted = null;
				bRes = false; // LOAD_BY_ID_NOT_FOUND
			}
			myDlLabelType.Dispose();
			return bRes;
		}

		/// <summary>
		/// Load label type data by filling the BlLabel object's
		/// attributes with the information given in an existing label type
		/// </summary>
		/// <param name="nLabelTypeId">Unique label type id</param>
		public bool LoadById(int nLabelTypeId)
		{

			LabelTypeId = nLabelTypeId;
			return LoadById();
		}

		/// <summary>
		/// Get the list of label types. Figure out which identified is in use by this application. This function
		/// added primarily for the PromoDetail screen.
		/// </summary>
		/// <param name="LanguageId">Language id to use for the system descriptions</param>
		/// <returns>DataSet with label types</returns>
		public static DataSet GetLabelTypes(int LanguageId)
		{
			DlLabelType myDlLabelType = new DlLabelType();
			DataSet myDataSet = myDlLabelType.GetLabelTypes(LanguageId);
			myDlLabelType.Dispose();
			return myDataSet;
		}

		#endregion // Methods
	}
}
