using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using LORROLIO.Support.BusinessLayer;
using Xceed.Grid;


namespace LORROLIO.Support.Tools
{
	#region Class LORROLIOWinStateData

	/// <summary>
	/// Container for a Windows Form state data.
	/// </summary>
	public class LORROLIOWinStateData
	{
		#region Data Members

		private int m_normalLeft;
		private int m_normalTop;
		private int m_normalWidth;
		private int m_normalHeight;
		private System.Windows.Forms.FormWindowState m_windowState;
		private string m_sFormName;
		private string m_sSubName;
		private string m_sUser;
		private int m_nEmployeeId;

		#endregion // Data Members

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public LORROLIOWinStateData()
		{
			SecurityCache sc = SecurityCache.GetInstance();
			m_sSubName = "main";
			m_nEmployeeId = sc.EmployeeId;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Employee id for wich to manage the data for.
		/// </summary>
		public int EmployeeId
		{
			get
			{
				return m_nEmployeeId;
			}
			set
			{
				m_nEmployeeId = value;
			}
		}

		/// <summary>
		/// Subname for the form for wich to manage the data for.
		/// </summary>
		public string SubName
		{
			get
			{
				return m_sSubName;
			}
			set
			{
				m_sSubName = value;
			}
		}

		/// <summary>
		/// User for wich to manage the data.
		/// </summary>
		public string User
		{
			get
			{
				return m_sUser;
			}
			set
			{
				m_sUser = value;
			}
		}

		/// <summary>
		/// Name of the form.
		/// </summary>
		public string FormName
		{
			get
			{
				return m_sFormName;
			}
			set
			{
				m_sFormName = value;
			}
		}

		/// <summary>
		/// Left coordinate for the form's normal format.
		/// </summary>
		public int NormalLeft
		{
			get
			{
				return m_normalLeft;
			}
			set
			{
				m_normalLeft = value;
			}
		}

		/// <summary>
		/// Top coordinate for the form's normal format.
		/// </summary>
		public int NormalTop
		{
			get
			{
				return m_normalTop;
			}
			set
			{
				m_normalTop = value;
			}
		}

		/// <summary>
		/// Width of the form's normal format.
		/// </summary>
		public int NormalWidth
		{
			get
			{
				return m_normalWidth;
			}
			set
			{
				m_normalWidth = value;
			}
		}

		/// <summary>
		/// Height of the form's normal format.
		/// </summary>
		public int NormalHeight
		{
			get
			{
				return m_normalHeight;
			}
			set
			{
				m_normalHeight = value;
			}
		}

		/// <summary>
		/// Form's window's state.
		/// </summary>
		public System.Windows.Forms.FormWindowState WindowState
		{
			get
			{
				return m_windowState;
			}
			set
			{
				m_windowState = value;
			}
		}

		#endregion // Properties
		
		#region Loading and Saving

		/// <summary>
		/// Saves the form's current from state data.
		/// </summary>
		public bool SaveState()
		{
			BlFormState.Store (m_sFormName, m_sSubName, m_nEmployeeId, "NormalLeft", NormalLeft.ToString());
            BlFormState.Store(m_sFormName, m_sSubName, m_nEmployeeId, "NormalTop", NormalTop.ToString());
            BlFormState.Store(m_sFormName, m_sSubName, m_nEmployeeId, "NormalWidth", NormalWidth.ToString());
            BlFormState.Store(m_sFormName, m_sSubName, m_nEmployeeId, "NormalHeight", NormalHeight.ToString());
            BlFormState.Store(m_sFormName, m_sSubName, m_nEmployeeId, "WindowState", ((int)m_windowState).ToString());
			return true;
		}

		/// <summary>
		/// Attempts to load the form state from state data stored in the db.
		/// </summary>
		public bool LoadState()
		{
			bool retVal;
			BlFormState formSt = new BlFormState();
			BlForm frm = new BlForm();
			retVal = true;
			frm.FormName = m_sFormName;
			frm.FormSubName = m_sSubName;
			if (frm.LoadByName())
			{
				formSt.FormId = frm.FormId;
				formSt.FormEmployeeId = m_nEmployeeId;
				formSt.FormPropertyName = "NormalLeft";
				if (formSt.LoadById())
				{
					NormalLeft = Int32.Parse (formSt.FormPropertyValue);
				}
				else
				{
					retVal = false;
				}
				formSt.FormId = frm.FormId;
				formSt.FormEmployeeId = m_nEmployeeId;
				formSt.FormPropertyName = "NormalTop";
				if (formSt.LoadById())
				{
					NormalTop = Int32.Parse (formSt.FormPropertyValue);
				}
				else
				{
					retVal = false;
				}
				formSt.FormId = frm.FormId;
				formSt.FormEmployeeId = m_nEmployeeId;
				formSt.FormPropertyName = "NormalWidth";
				if (formSt.LoadById())
				{
					NormalWidth = Int32.Parse (formSt.FormPropertyValue);
				}
				else
				{
					retVal = false;
				}
				formSt.FormId = frm.FormId;
				formSt.FormEmployeeId = m_nEmployeeId;
				formSt.FormPropertyName = "NormalHeight";
				if (formSt.LoadById())
				{
					NormalHeight = Int32.Parse (formSt.FormPropertyValue);
				}
				else
				{
					retVal = false;
				}
				formSt.FormId = frm.FormId;
				formSt.FormEmployeeId = m_nEmployeeId;
				formSt.FormPropertyName = "WindowState";
				if (formSt.LoadById())
				{
					WindowState = (FormWindowState) Int32.Parse (formSt.FormPropertyValue);
				}
				else
				{
					retVal = false;
				}
			}
			else
			{
				retVal = false;
			}
			return retVal;
		}

		#endregion // Loading and Saving
	}

	#endregion // Class LORROLIOWinStateData

	/// <summary>
	/// Encapsulates data about the state of the grid.
	/// </summary>
	public class LORROLIOWinStateGridDataElement : IDisposable
	{
		#region Data Members

		/// <summary>
		/// Reference to the grid control represented.
		/// </summary>
		private Xceed.Grid.GridControl gc;

		/// <summary>
		/// String collection of the managed columns (by name).
		/// </summary>
		private StringCollection gCols;

		#endregion // Data Members

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public LORROLIOWinStateGridDataElement()
		{
			gCols = new StringCollection();
			gc = null;
		}

		/// <summary>
		/// Constructor defining the grid control.
		/// </summary>
		/// <param name="g"></param>
		public LORROLIOWinStateGridDataElement(Xceed.Grid.GridControl g)
		{
			gc = g;
			gCols = new StringCollection();
		}

		/// <summary>
		/// Constructor defining the grid control and the collection of the
		/// columns.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="fieldNameList"></param>
		public LORROLIOWinStateGridDataElement
		(Xceed.Grid.GridControl g, StringCollection fieldNameList)
		{
			gc = g;
			gCols = fieldNameList;
		}

		#endregion // Constructors

		#region Operations

		/// <summary>
		/// Gets the managed columns' string identifier (collection).
		/// </summary>
		public StringCollection ManagedColumns
		{
			get
			{
				return gCols;
			}
		}

		/// <summary>
		/// Gets the managed grid for read-only purposes.
		/// </summary>
		public Xceed.Grid.GridControl ManagedGrid
		{
			get
			{
				return gc;
			}
		}

		/// <summary>
		/// Adds a managed column's name to the collection.
		/// </summary>
		/// <param name="fieldName"></param>
		public void AddManagedColumn(string fieldName)
		{
			gCols.Add (fieldName);
		}

		/// <summary>
		/// Removes a managed column name from the string collection (if present).
		/// </summary>
		/// <param name="fieldName"></param>
		public void RemoveManagedColumn(string fieldName)
		{
			if (gCols.Contains (fieldName))
			{
				gCols.Remove (fieldName);
			}
		}

		#endregion // Operations

		#region IDisposable Members

		/// <summary>
		/// Dispose the data element.
		/// </summary>
		public void Dispose()
		{
			if (gc != null)
			{
				gc.Dispose();
			}
			if (gCols != null)
			{
				gCols.Clear();
			}
		}

		#endregion
	}
}
