/*
 * Business object for an inventory reason with a language-dependent description, loaded through
 * DlInventoryReason by id, by system code or as the default reason. Each load copies the data
 * object's values into the fields, or resets them on failure, and disposes the data object before
 * returning. GetReasonDS returns the reasons as a DataSet in the instance's LanguageId.
 */
using System.Data;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlInventoryReason.
	/// </summary>
	public class BlInventoryReason : LoadableBusinessObjectBase
	{

		private	int		nInventoryReasonId;
		private	string	sInventoryReasonSystemCode;
		private	string	sIsDeleted;
		private	string	sInventoryReasonDesc;
		private int		nLanguageId;

		/// <summary>
		/// The description is left null here and only becomes a string after LoadById or
		/// LoadDefaultInventoryReason.
		/// </summary>
		public BlInventoryReason()
		{
			nInventoryReasonId					= -1;
			sInventoryReasonSystemCode			= null;
			sIsDeleted							= null;
			nLanguageId							= -1;
		}

		#region Properties

		public int LanguageId
		{
			get { return this.nLanguageId; }
			set { this.nLanguageId = value; }
		}
	
		public string InventoryReasonDesc
		{
			get { return this.sInventoryReasonDesc; }
			set { this.sInventoryReasonDesc = value; }
		}
		
		public int InventoryReasonId
		{
			get { return this.nInventoryReasonId; }
			set { this.nInventoryReasonId = value; }
		}

		public string InventoryReasonSystemCode
		{
			get { return this.sInventoryReasonSystemCode; }
			set { this.sInventoryReasonSystemCode = value; }
		}



		public string IsDeleted
		{
			get { return this.sIsDeleted; }
			set { this.sIsDeleted = value; }
		}


		#endregion


		//---------------------------------

		public override bool LoadById()
		{
			bool fSuccess = true;

			DlInventoryReason dl = new DlInventoryReason();

			// Both the id and LanguageId must be set before the call; the language is passed on to
			// the data layer together with the id.
			dl.InventoryReasonId	= this.nInventoryReasonId;
			dl.LanguageId			= this.nLanguageId;

			if (dl.LoadById())
			{
				this.nInventoryReasonId			= dl.InventoryReasonId;
				this.sInventoryReasonSystemCode	= dl.InventoryReasonSystemCode;
				this.sIsDeleted					= dl.IsDeleted;
				this.sInventoryReasonDesc		= dl.InventoryReasonDesc;



						
				fSuccess = true;
			}
			else
			{
				this.nInventoryReasonId			= -1;
				this.sInventoryReasonSystemCode	= null;
				this.sIsDeleted					= null;
				this.sInventoryReasonDesc		= null;
				fSuccess = false;

			}
			
			dl.Dispose();

			// Whether or not the load succeeded, the description ends up as a string, never null.
			if (this.sInventoryReasonDesc == null)
			{
				this.sInventoryReasonDesc = string.Empty;
			}




			return fSuccess;
		}

		/// <summary>
		/// Sets the language and the id, then runs the parameterless load.
		/// </summary>
		public bool LoadById(int nInventoryReasonId, int languageid)
		{
			this.LanguageId			= languageid;
			this.InventoryReasonId	= nInventoryReasonId;
			return LoadById();
		}


		public bool LoadBySystemCode(string systemcode)
		{
			this.InventoryReasonSystemCode	= systemcode;
			return LoadBySystemCode();
		}


		/// <summary>
		/// Needs only LanguageId. InventoryReasonSystemCode is neither read nor updated here, and
		/// on failure the description becomes an empty string.
		/// </summary>
		public bool LoadDefaultInventoryReason()
		{
			bool fSuccess = true;

			DlInventoryReason dl = new DlInventoryReason();

			dl.LanguageId					= this.nLanguageId;
			
			
			if (dl.LoadDefaultInventoryReason())
			{
				this.nInventoryReasonId			= dl.InventoryReasonId;
				this.sInventoryReasonDesc		= dl.InventoryReasonDesc;
				this.sIsDeleted					= dl.IsDeleted;
						
				fSuccess = true;
			}
			else
			{
				this.nInventoryReasonId			= -1;
				this.sInventoryReasonDesc		= "";
				this.sIsDeleted					= null;

				fSuccess = false;
			}
			
			dl.Dispose();

			return fSuccess;
		}


		/// <summary>
		/// Refreshes only the id and the deleted flag; the description and LanguageId are left as
		/// they were.
		/// </summary>
		public bool LoadBySystemCode()
		{
			bool fSuccess = true;

			DlInventoryReason dl = new DlInventoryReason();

			dl.InventoryReasonSystemCode = this.InventoryReasonSystemCode;
			
			if (dl.LoadBySystemCode())
			{
				this.nInventoryReasonId			= dl.InventoryReasonId;
				this.sIsDeleted					= dl.IsDeleted;
						
				fSuccess = true;
			}
			else
			{
				this.nInventoryReasonId			= -1;
				this.sIsDeleted					= null;

				fSuccess = false;
			}
			
			dl.Dispose();

			return fSuccess;
		}

		/// <summary>
		/// Same as GetReasonDS(false).
		/// </summary>
		public DataSet GetReasonDS()
		{
			DlInventoryReason dl			= new DlInventoryReason();
			dl.LanguageId					= this.LanguageId;
			DataSet ds						= dl.GetReasonDS(false);
			dl.Dispose();
			return ds;
		}
		public DataSet GetReasonDS(bool IncludeDeleteds)
		{
			DlInventoryReason dl			= new DlInventoryReason();
			dl.LanguageId					= this.LanguageId;
			DataSet ds						= dl.GetReasonDS(IncludeDeleteds);
			dl.Dispose();
			return ds;
		}



	}
}
