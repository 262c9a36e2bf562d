/*
 * One label type description, keyed by label type and language and loaded through DlLabelTypeDesc.
 * LoadById sends both keys. On success it copies the four returned fields; on failure it resets
 * all of them, keys included, to -1 and null. The overload with two arguments sets both keys
 * through the properties before loading, and the data object is disposed after each load.
 */
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{	
	public class BlLabelTypeDesc : BusinessObjectBase 
	{	
		private int nLabelTypeId;
		private int nLanguageId;
		private string sLabelTypeDesc;
		private string sIsDeleted;

		#region Public Properties
		/// <summary>
		/// Returns LabelTypeId
		/// </summary>
		public int LabelTypeId
		{
			set
			{
				nLabelTypeId = value;
			}
			get
			{
				return nLabelTypeId;
			}
		}
		/// <summary>
		/// Returns LanguageId
		/// </summary>
		public int LanguageId
		{
			set
			{
				nLanguageId = value;
			}
			get
			{
				return nLanguageId;
			}
		}
		/// <summary>
		/// Returns LabelTypeDesc
		/// </summary>
		public string LabelTypeDesc
		{
			set
			{
				sLabelTypeDesc = value;
			}
			get
			{
				return sLabelTypeDesc;
			}
		}
		/// <summary>
		/// Returns IsDeleted
		/// </summary>
		public string IsDeleted
		{
			set
			{
				sIsDeleted = value;
			}
			get
			{
				return sIsDeleted;
			}
		}
		#endregion Public Properties
		
		public BlLabelTypeDesc()
		{
			// -1 and null mark a description that has not been loaded.
			nLabelTypeId = -1;
			nLanguageId = -1;
			sLabelTypeDesc = null;
			sIsDeleted = null;  
		}

		public bool LoadById()
		{
			bool success = true;
			DlLabelTypeDesc labelTypeDescription = new DlLabelTypeDesc();
			
			labelTypeDescription.LabelTypeId = nLabelTypeId;
			labelTypeDescription.LanguageId = nLanguageId;

			if(labelTypeDescription.LoadById())
			{
				nLabelTypeId = labelTypeDescription.LabelTypeId;
				nLanguageId = labelTypeDescription.LanguageId;
				sLabelTypeDesc = labelTypeDescription.LabelTypeDesc;
				sIsDeleted = labelTypeDescription.IsDeleted;
				success = true;
			}
			else
			{
				// A failed load also clears both keys, so they must be set again before a retry.
				nLabelTypeId = -1;
				nLanguageId = -1;
				sLabelTypeDesc = null;
				sIsDeleted = null;
				success = false;
			}
			labelTypeDescription.Dispose();
			return success;    
		}
		// overloaded version of LoadById
		public bool LoadById(int nLabelTypeId, int nLanguageId)
		{
			this.LabelTypeId = nLabelTypeId;
			this.LanguageId = nLanguageId;
			return this.LoadById();
		}
	}
}
