using System.ComponentModel;
using Xceed.Grid;
using LORROLIO.Support.Tools;
using LORROLIO.Support.DataLayer;


namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Container class for a grid within a form.
	/// </summary>
	public class BlFormGrid : BusinessObjectBase
	{
		#region Data Members

		private int nFormId; // Owning form's id.
		private string sFormGridName; // Name of the grid.
		private int nFormGridId; // Database id of the grid.
		#endregion // Data Members

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public BlFormGrid()
		{
			nFormId = -1;
			sFormGridName = null;
			nFormGridId = -1;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the owning form's id.
		/// </summary>
		public int FormId
		{
			get
			{
				return nFormId;
			}
			set
			{
				nFormId = value;
			}
		}

		/// <summary>
		/// Gets or set the unique (in combination with the form) grid name.
		/// </summary>
		public string FormGridName
		{
			get
			{
				return sFormGridName;
			}
			set
			{
				sFormGridName = value;
			}
		}

		/// <summary>
		/// Gets or sets the grid's database identifier.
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

		#endregion // Properties

		#region Loading and Saving

		/// <summary>
		/// Attempts to load an instance with a known form grid id.
		/// </summary>
		public bool LoadById()
		{
			bool retVal = true;
			DlFormGrid oFg = new DlFormGrid();
			oFg.FormGridId = nFormGridId;
			if (oFg.LoadById())
			{
				nFormId = oFg.FormId;
				sFormGridName = oFg.FormGridName;
				nFormGridId = oFg.FormGridId;
				retVal = true;
			}
			else
			{
				nFormId = -1;
				sFormGridName = null;
				nFormGridId = -1;
				retVal = false;
			}
			oFg.Dispose();
			return retVal;
		}

		/// <summary>
		/// Attempts to load an instance by its form grid id.
		/// </summary>
		public bool LoadById(int nFormGridId)
		{
			FormGridId = nFormGridId;
			return LoadById();
		}

		/// <summary>
		/// Attempts to load an instance by the owning form's id and the
		/// (unique) form grid name.
		/// </summary>
		/// <returns></returns>
		public bool LoadByFGn()
		{
			bool retVal = true;
			DlFormGrid dlFg = new DlFormGrid();
			dlFg.FormId = FormId;
			dlFg.FormGridName = FormGridName;
			if (dlFg.LoadByFormGrid())
			{
				nFormId = dlFg.FormId;
				sFormGridName = dlFg.FormGridName;
				nFormGridId = dlFg.FormGridId;
				retVal = true;
			}
			else
			{
				nFormId = -1;
				sFormGridName = null;
				nFormGridId = -1;
				retVal = false;
			}
			dlFg.Dispose();
			return retVal;
		}

		/// <summary>
		/// Attempts to load an instance by the form name, subname and grid name.
		/// </summary>
		/// <param name="formName"></param>
		/// <param name="subName"></param>
		/// <param name="gridName"></param>
		/// <returns></returns>
		public bool LoadByFnGn (string formName, string subName, string gridName)
		{
			bool retVal = true;
			BlForm blF = new BlForm();
			if (blF.LoadByName (formName, subName))
			{
				FormId = blF.FormId;
				FormGridName = gridName;
				retVal = LoadByFGn ();
			}
			else
			{
				retVal = false;
				nFormId = -1;
				sFormGridName = null;
				nFormGridId = -1;
				retVal = false;
			}
			return retVal;
		}

		#endregion // Loading and Saving
	}
}
