using System.ComponentModel;
using LORROLIO.Support.Tools;
using Xceed.Grid;
using LORROLIO.Support.DataLayer;


namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Container class for managing the grid columns.
	/// </summary>
	public class BlFormGridColumn : BusinessObjectBase
	{
		#region Data Members

		private int nFormGridColumnId; // form grid identifier (pk)
		private int nFormGridId; // grid identifier (fk)
		private string sFormColumnName; // column name (unique name)

		#endregion // Data Members

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public BlFormGridColumn()
		{
			nFormGridColumnId = -1;
			nFormGridId = -1;
			sFormColumnName = null;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets or set the form grid column id property.
		/// </summary>
		public int FormGridColumnId
		{
			get
			{
				return nFormGridColumnId;
			}
			set
			{
				nFormGridColumnId = value;
			}
		}

		/// <summary>
		/// Gets of sets the form grid id corresponding with this column.
		/// </summary>
		public int FormGridId
		{
			get
			{
				return nFormGridId;
			}
			set
			{
				nFormGridId = value;
			}
		}

		/// <summary>
		/// Gets or sets the unique (in combination with the grid id) form
		/// column name property.
		/// </summary>
		public string FormColumnName
		{
			get
			{
				return sFormColumnName;
			}
			set
			{
				sFormColumnName = value;
			}
		}

		#endregion // Properties

		#region Loading and Saving

		/// <summary>
		/// Attempts to load a form grid column by its id.
		/// </summary>
		public bool LoadById()
		{
			bool retVal = true;
			DlFormGridColumn oFgc = new DlFormGridColumn();
			oFgc.FormGridColumnId = nFormGridColumnId;
			if (oFgc.LoadById())
			{
				nFormGridColumnId = oFgc.FormGridColumnId;
				nFormGridId = oFgc.FormGridId;
				sFormColumnName = oFgc.FormColumnName;
				retVal = true;
			}
			else
			{
				nFormGridColumnId = -1;
				nFormGridId = -1;
				sFormColumnName = null;
				retVal = false;
			}
			oFgc.Dispose();
			return retVal;
		}

		/// <summary>
		/// Attempts to load a form grid column by its id.
		/// </summary>
		public bool LoadById(int nFormGridColumnId)
		{
			FormGridColumnId = nFormGridColumnId;
			return LoadById();
		}


		/// <summary>
		/// Attempts to load a form grid column by its owning grid and its (unique) name.
		/// </summary>
		/// <returns></returns>
		public bool LoadByGridColumnName()
		{
			bool retVal = true;
			DlFormGridColumn dlFgc = new DlFormGridColumn();
			dlFgc.FormGridId = FormGridId;
			dlFgc.FormColumnName = FormColumnName;
			if (dlFgc.LoadByGridColumnName())
			{
				nFormGridColumnId = dlFgc.FormGridColumnId;
				nFormGridId = dlFgc.FormGridId;
				sFormColumnName = dlFgc.FormColumnName;
				retVal = true;
			}
			else
			{
				nFormGridColumnId = -1;
				nFormGridId = -1;
				sFormColumnName = null;
				retVal = false;
			}
			dlFgc.Dispose();
			return retVal;
		}

		#endregion // Loading and Saving
	}
}
