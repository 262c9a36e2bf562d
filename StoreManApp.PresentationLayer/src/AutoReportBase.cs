/*
 * Wraps a report record that is looked up by its code and opens it in a preview form, either a
 * Crystal viewer or a line-printer text preview. Callers set ReportCode, ACARM and, if they want,
 * MdiParent and the report inputs, then call ShowReport or PrintReport. Those methods load the
 * record and ask the subclass for a new form. The subclass then pushes the report and inputs into
 * that form, and the form is shown or printed. AutoReportBase stands apart from the other two
 * classes: it runs the Crystal path inline and also exposes the report's selection criteria.
 */
using System.Collections;
using System.ComponentModel;

namespace StoreManApp.PresentationLayer
{
	using BusinessLayer;
	using LORROLIO.Support.BusinessLayer;
	using LORROLIO.Support.Tools;
	#region AutoReportBaseEx

	/// <summary>
	/// Basisklasse voor alle automatische overzichten
	/// </summary>

	public abstract class AutoReportBaseEx
	{
		#region Variabelen
		/// <summary>
		/// Created in the constructor and kept for the object's whole life; ReportId and ReportCode
		/// read and write straight through to it.
		/// </summary>
		protected StoreManApp.BusinessLayer.BlReport theReport;
		protected System.Windows.Forms.Form mdiParent;
		/// <summary>
		/// Set only by LoadReport. Once it is true, ShowReport and PrintReport never load again, so
		/// changing ReportCode afterwards does not reload the record.
		/// </summary>
		protected bool bIsLoaded;
		/// <summary>
		/// Set by ShowReport before Child_SetReportParameters runs, which reads it to decide
		/// whether to attach MdiParent; PrintReport leaves it unchanged.
		/// </summary>
		protected bool bModal;
		/// <summary>
		/// Holds the form from the latest GetPreviewForm call; each Child_ override casts it to the
		/// type its own GetPreviewForm returns.
		/// </summary>
		protected System.Windows.Forms.Form formReport;
		protected LORROLIO.Support.Tools.LORROLIOResourceManager rcManager;
		#endregion

		#region Hulpfuncties
		/// <summary>
		/// Called on every ShowReport and PrintReport; both subclasses here return a new form each
		/// time.
		/// </summary>
		public abstract System.Windows.Forms.Form GetPreviewForm();
		public abstract void Child_SetReportParameters();
		public abstract void Child_ShowReport(bool modal);
		public abstract void Child_PrintReport();
		#endregion

		#region Properties
		public LORROLIO.Support.Tools.LORROLIOResourceManager ACARM
		{
			get {return rcManager;}
			set {rcManager = value;}
		}
		public string GetString(string sName)
		{
			// Throws a NullReferenceException while ACARM is unset, since the constructor leaves
			// rcManager null. Both subclasses call this while filling the form, so ACARM must be
			// set before showing or printing.
			return rcManager.GetString(sName);
		}
		public string NC(string sName)
		{
			return sName;
		}
		#endregion

		#region Constructors, destructor, initialization
		/// <summary>
		/// Basisconstructor
		/// </summary>

		public AutoReportBaseEx()
		{
			theReport = new StoreManApp.BusinessLayer.BlReport();
			mdiParent = null;
			formReport = null;
			bIsLoaded = false;
			rcManager = null;
		}

		#endregion

		#region Funncties om te benaderen
		/// <summary>
		/// Hiermee kan de mdiparent van het rapport worden gezet.
		/// </summary>
        
		public System.Windows.Forms.Form MdiParent
		{
			get {return mdiParent;}
			set {mdiParent = value;}			
		}
        
		public bool IsLoaded
		{
			get {return bIsLoaded;}
		}
		public int ReportId
		{
			get {return theReport.ReportId;}
			set {theReport.ReportId = value;}
		}
		public string ReportCode
		{
			get {return theReport.ReportCode;}
			set {theReport.ReportCode = value;}
		}
		#endregion

		#region Funcies om het menu samen te stellen
		private bool LoadReport()
		{
			// Het report laden

			if (theReport.LoadByCode())
			{
				// Het laden is gelukt
				bIsLoaded = true;
				ReportId = theReport.ReportId;

				return true;
			}
			// Het laden is mislukt
			bIsLoaded = false;
			// On failure the id becomes -1 and bIsLoaded stays false, so the next ShowReport or
			// PrintReport tries to load again.
			ReportId = -1;
			return false;
		}
		public bool ShowReport()
		{
			return ShowReport(false);
		}
		public bool ShowReport(bool modal)
		{
			// IsLoaded is checked after the load attempt, so a failed load returns false without
			// creating any form.
			if (!IsLoaded)
				LoadReport();

			if (IsLoaded == true)
			{
				formReport = GetPreviewForm();
				// Stored before Child_SetReportParameters so that a modal dialog gets no MDI
				// parent, because WinForms refuses ShowDialog on an MDI child.
				bModal = modal;
								
				// The form gets the report and its inputs here, before Child_ShowReport starts it.
				Child_SetReportParameters();
				Child_ShowReport(modal);
				
				return true;
			}
			return false;
		}
		public bool PrintReport()
		{
			if (!IsLoaded)
				LoadReport();

			if (IsLoaded == true)
			{
				// bModal is not updated here, so Child_SetReportParameters sees the value from the
				// last ShowReport call, or false if there was none.
				formReport = GetPreviewForm();
								
				Child_SetReportParameters();
				Child_PrintReport();
				
				return true;
			}
			return false;
		}
		#endregion

	}
	#endregion
	#region AutoReportCrystal
	/// <summary>
	/// Crystal variant: hands SelectionFormula and ParameterFields to an Overzichten form.
	/// </summary>
	public class AutoReportCrystal: AutoReportBaseEx
	{
		#region Variabelen
		string selectionFormula;
		CrystalDecisions.Shared.ParameterFields parameterFields;
		#endregion
		#region Properties
		public string SelectionFormula
		{
			get {return selectionFormula;}
			set {selectionFormula = value;}
		}
		public CrystalDecisions.Shared.ParameterFields ParameterFields
		{
			get {return parameterFields;}
			set {parameterFields = value;}
		}
		#endregion

		public override System.Windows.Forms.Form GetPreviewForm()
		{
			return new StoreManApp.Overzichten();
		}
		#region Abstracte functies
		public override void Child_SetReportParameters()
		{
			StoreManApp.Overzichten f = (StoreManApp.Overzichten) formReport;			
			f.Status = 1; // Overzichten starten voor automatisch
			// The formula is written into the shared report record, so it stays there for later
			// calls on this object.
			theReport.SelectionFormula = SelectionFormula;
			f.Report = theReport;

			if (MdiParent != null && !bModal)
				f.MdiParent = MdiParent;

			// Title is the resource string followed by the report description.
			f.Text = GetString("OVERZICHT1") + theReport.Description;
			f.ParameterFields = parameterFields;
		}
		public override void Child_ShowReport(bool modal)
		{
			StoreManApp.Overzichten f = (StoreManApp.Overzichten) formReport;
			// In modal mode Start runs before ShowDialog, because ShowDialog does not return until
			// the form closes; non-modal shows first and then starts.
			if (modal)
			{
				f.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				f.Start();
				f.ShowDialog();
			}
			else
			{
				f.Show();
				f.Start();
			}
		}
		public override void Child_PrintReport()
		{
			// Printing here only opens the non-modal preview.
			Child_ShowReport(false);
		}
		#endregion
	}
	#endregion
	#region AutoReportLinePrinter
	/// <summary>
	/// Line-printer variant: passes a list of SqlParameter values to FormLinePrintPreview, which
	/// runs a query and shows or writes its first column as text lines.
	/// </summary>
	public class AutoReportLinePrinter: AutoReportBaseEx
	{
		#region Variabelen
		private System.Collections.ArrayList parameterList;
		#endregion

		public override System.Windows.Forms.Form GetPreviewForm()
		{
			return new StoreManApp.PresentationLayer.Forms.FormLinePrintPreview();
		}

		#region Properties
		public System.Collections.ArrayList Parameters
		{
			get {return parameterList;}
			set {parameterList = value;}
		}
		#endregion

		#region Abstracte functies
		public override void Child_SetReportParameters()
		{
			// The form's setters check their input. Parameters throws ArgumentException if any
			// element is not a SqlParameter, and Report throws unless the report type is the
			// line-printer type. These errors therefore surface from ShowReport or PrintReport.
			Forms.FormLinePrintPreview f = (Forms.FormLinePrintPreview) formReport;			
			f.Parameters = Parameters;
			f.Report = theReport;

			if (MdiParent != null && !bModal)
				f.MdiParent = MdiParent;

			f.Text = GetString("OVERZICHT1") + theReport.Description;
		}
		public override void Child_ShowReport(bool modal)
		{
			Forms.FormLinePrintPreview f = (Forms.FormLinePrintPreview) formReport;
			if (modal)
			{
				f.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				// Start arms the form's one-shot timer, which fires on the UI thread once the
				// dialog's message loop runs and then fills the preview.
				f.Start();
				f.ShowDialog();
			}
			else
			{
				f.Show();
				f.Start();
			}
		}
		public override void Child_PrintReport()
		{
			Forms.FormLinePrintPreview f = (Forms.FormLinePrintPreview) formReport;			
			// Writes the query result to a file in the configured LPDir without ever showing the
			// form, then closes and disposes it.
			f.PrintDirect();
			f.Close();
			f.Dispose();
		}
		#endregion
	}
	#endregion

	#region AutoReportBase
	/// <summary>
	/// Basisklasse voor alle automatische overzichten
	/// </summary>

	public class AutoReportBase
	{
		private string selectionFormula;
		private StoreManApp.Overzichten formReport;
		private StoreManApp.BusinessLayer.BlReport theReport;
		private System.Windows.Forms.Form mdiParent;
		private CrystalDecisions.Shared.ParameterFields parameterFields;
		private bool bIsLoaded;
		private LORROLIO.Support.Tools.LORROLIOResourceManager rcManager;

		/// <summary>
		/// Loads the report on first read, as ShowReport does, and returns null when the record
		/// cannot be loaded.
		/// </summary>
		public StoreManApp.BusinessLayer.BlRepSelCrits SelCrits
		{
			get
			{
				if (!IsLoaded)
					LoadReport();

				if (IsLoaded == true)
				{
					return theReport.GetSelCrits();
				}
				return null;
			}
		}
		public System.Windows.Forms.Form MdiParent
		{
			get {return mdiParent;}
			set {mdiParent = value;}
		}

		public LORROLIO.Support.Tools.LORROLIOResourceManager ACARM
		{
			get {return rcManager;}
			set {rcManager = value;}
		}
		public string GetString(string sName)
		{
			return rcManager.GetString(sName);
		}
		public string NC(string sName)
		{
			return sName;
		}

		/// <summary>
		/// Basisconstructor
		/// </summary>

		public AutoReportBase()
		{
			theReport = new StoreManApp.BusinessLayer.BlReport();
			mdiParent = null;
			formReport = null;
			// Starts as an empty string, whereas the Crystal subclass leaves its formula null
			// until it is set.
			selectionFormula = string.Empty;
			bIsLoaded = false;
			parameterFields = null;
		}

		public bool IsLoaded
		{
			get {return bIsLoaded;}
		}
		public string SelectionFormula
		{
			get {return selectionFormula;}
			set {selectionFormula = value;}
		}
		public CrystalDecisions.Shared.ParameterFields ParameterFields
		{
			get {return parameterFields;}
			set {parameterFields = value;}
		}		
		public int ReportId
		{
			get {return theReport.ReportId;}
			set {theReport.ReportId = value;}
		}
		public string ReportCode
		{
			get {return theReport.ReportCode;}
			set {theReport.ReportCode = value;}
		}
		#region Funcies om het menu samen te stellen
		private bool LoadReport()
		{
			// Het report laden

			if (theReport.LoadByCode())
			{
				// Het laden is gelukt
				bIsLoaded = true;
				ReportId = theReport.ReportId;

				return true;
			}
			// Het laden is mislukt
			bIsLoaded = false;
			ReportId = -1;

			return false;
		}
		public bool ShowReport()
		{
			return ShowReport(false);
		}
		public bool ShowReport(bool modal)
		{
			if (!IsLoaded)
				LoadReport();

			if (IsLoaded == true)
			{
				// A new Overzichten form is made on every call, doing inline what
				// AutoReportCrystal splits across its overrides, but without setting a window
				// title.
				formReport = new StoreManApp.Overzichten();
				formReport.Status = 1; // Overzichten starten voor automatisch
				theReport.SelectionFormula = SelectionFormula;
				formReport.Report = theReport;

				if (MdiParent != null && !modal)
					formReport.MdiParent = MdiParent;

				formReport.ParameterFields = parameterFields;

				if (modal)
				{
					formReport.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
					formReport.Start();
					formReport.ShowDialog();
				}
				else
				{
					formReport.Show();
					formReport.Start();
				}
				return true;
			}
			return false;
		}
		#endregion
	}
	#endregion
}
