/*
 * Business object for a label row, loaded by id through DlLabel. A failed load resets every field
 * to its constructor value, and the data object is disposed after each call.
 * GetLabelsDefinedAndUsed returns a DataSet for a given language straight from the data layer.
 */
using System.Data;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	public class BlLabel : BusinessObjectBase
	{
		//--- data
		private	int		nLabelId;
		private	string	sLabelCode;
		private	string	sLabelDesc;
		private	string	sIsDeleted;

		public BlLabel()
		{
			nLabelId			= -1;
			sLabelCode			= null;
			sLabelDesc			= null;
			sIsDeleted			= null;
		}

		#region Properties



		public int LabelId
		{
			get { return this.nLabelId; }
			set { this.nLabelId = value; }
		}

		public string LabelCode
		{
			get { return this.sLabelCode; }
			set { this.sLabelCode = value; }
		}

		public string LabelDesc
		{
			get { return this.sLabelDesc; }
			set { this.sLabelDesc = value; }
		}

		public string IsDeleted
		{
			get { return this.sIsDeleted; }
			set { this.sIsDeleted = value; }
		}


		#endregion


		//---------------------------------

		public bool LoadById()
		{
			bool fSuccess = true;

			DlLabel dl = new DlLabel();

			// Only LabelId is sent to the data layer. The code, description and deleted flag all
			// come back from it, and a miss sets the id back to -1.
			dl.LabelId = this.nLabelId;
			
			if (dl.LoadById())
			{
				this.nLabelId		= dl.LabelId;
				this.sLabelCode		= dl.LabelCode;
				this.sLabelDesc		= dl.LabelDesc;
				this.sIsDeleted		= dl.IsDeleted;
						
				fSuccess = true;
			}
			else
			{
				this.nLabelId		= -1;
				this.sLabelCode		= null;
				this.sLabelDesc		= null;
				this.sIsDeleted		= null;

				fSuccess = false;
			}
			
			dl.Dispose();

			return fSuccess;
		}

		/// <summary>
		/// Sets the id, then runs the parameterless load.
		/// </summary>
		public bool LoadById(int nLabelId)
		{
			this.LabelId = nLabelId;
			return LoadById();
		}

		public DataSet GetLabelsDefinedAndUsed(int nLanguageId)
		{
			DlLabel dl = new DlLabel();			
			DataSet ds = dl.GetLabelsDefinedAndUsed(nLanguageId);
			dl.Dispose();
			return ds;
		}
	}
}
