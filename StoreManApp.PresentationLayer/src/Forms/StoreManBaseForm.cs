namespace StoreManApp.PresentationLayer.Forms
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using LORROLIO.Support.BusinessLayer;
	using LORROLIO.Support.Tools;
	using LORROLIO.Support.LORROLIOSecurityExtenderInterface;

	/// <summary>
	/// Basisklasse voor alle StoreMan schermen: taalteksten (ACARM), scherm- en gridstatus
	/// (stateSVC) en de security descriptor voor menu items.
	/// </summary>
	public class StoreManBaseForm : Form
	{
		#region Variabelen
		protected LORROLIOWinStateSVC stateSVC;
		protected LORROLIOResourceManager rcManager;
		protected SecurityDescriptor EnheritedSecurityDescriptor;
		private bool stateLoaded;
		#endregion

		#region Constructors, destructor
		public StoreManBaseForm()
		{
			stateSVC = new LORROLIOWinStateSVC();
			stateSVC.EmployeeId = SecurityCache.GetInstance().EmployeeId;
			stateSVC.Parent = this;
			stateSVC.LoadStateEvent += new LORROLIOWinStateSVC.WindowStateDelegate(this.StateSVC_LoadState);
			rcManager = new LORROLIOResourceManager(GetType().Assembly);
			// Keys are asked in more than one spelling (OMSCHRIJVING, Omschrijving): a resource file holds one.
			rcManager.IgnoreCase = true;
			EnheritedSecurityDescriptor = new SecurityDescriptor();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				stateSVC.Dispose();
				EnheritedSecurityDescriptor.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		public LORROLIOResourceManager ACARM
		{
			get { return rcManager; }
		}

		public bool HasState
		{
			get { return stateSVC.HasState; }
			set { stateSVC.HasState = value; }
		}
		#endregion

		#region Methods
		public string GetString(string sName)
		{
			return rcManager.GetString(sName);
		}

		public string NC(string sName)
		{
			return sName;
		}

		/// <summary>
		/// Beginstand van het scherm wanneer er geen opgeslagen stand is.
		/// </summary>
		public virtual void SetInitialState()
		{
		}

		public virtual void RefreshScreen()
		{
			Refresh();
		}

		/// <summary>
		/// Na Load (de statusservice en het scherm zelf zijn dan geladen): zonder opgeslagen
		/// stand krijgt het scherm zijn beginstand; de schermnaam komt in de titel zolang die aan staat.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!stateLoaded)
				SetInitialState();
			GlobalSettings.GetInstance().ShowFormName(this);
		}

		/// <summary>
		/// Mono schaalt de schermen naar de lettertypes in OnCreateControl en vergroot daarbij een tabblad
		/// voordat het de controls erop schaalt: de rechts verankerde knoppen van een tabblad schoven zo
		/// voorgoed buiten het tabblad. Zolang er geschaald wordt, liggen de tabbladen stil.
		/// </summary>
		protected override void OnCreateControl()
		{
			List<TabPage> pages = new List<TabPage>();
			TabPagesOf(this, pages);
			foreach (TabPage page in pages)
				page.SuspendLayout();
			base.OnCreateControl();
			foreach (TabPage page in pages)
				page.ResumeLayout();
		}

		private static void TabPagesOf(Control parent, List<TabPage> pages)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is TabPage)
					pages.Add((TabPage)control);
				TabPagesOf(control, pages);
			}
		}

		private void StateSVC_LoadState(object sender, bool success)
		{
			stateLoaded = success;
		}
		#endregion
	}

	/// <summary>
	/// Basisklasse voor de dialoogschermen van StoreMan.
	/// </summary>
	public class StoreManFormDialogBase : StoreManBaseForm
	{
	}

	/// <summary>
	/// Waarden voor EnheritedSecurityDescriptor.SetSecurityDescriptor.
	/// </summary>
	public class TestSecuritySingleAccess
	{
		public const int ReadWrite = 3;
	}
}
