using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LORROLIO.Support.Tools;
using CrystalDecisions.Shared;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Summary description for SelCritUI.
	/// </summary>
	public class SelCritUIBase : System.Windows.Forms.UserControl
	{
		#region LORROLIO Resource Manager Code
		private LORROLIOResourceManager rcManager = null; 
		public LORROLIOResourceManager ACARM
		{
			get { return this.rcManager; }
			set { this.rcManager = value; }
		}

		public string GetString(string sName)
		{
			if (this.rcManager == null)
			{
				return "~" + sName + "~";
			}

			return this.rcManager.GetString(sName);
		}
		public string NC(string sName) 
		{
			return sName;
		}
		#endregion

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Represents the method that will handle the ClickHandler event.
		/// </summary>
		public event ClickHandler Clicked
		{
			add { m_EvClicked += value; }
			remove { m_EvClicked -= value; }
		}
		private ClickHandler m_EvClicked;

		/// <summary>
		/// Represents the method that will handle the ReadyEventHandler event.
		/// </summary>
		public event ReadyHandler Ready
		{
			add { m_EvReady += value; }
			remove { m_EvReady -= value; }
		}
		private ReadyHandler m_EvReady;

		protected string m_Caption;
		protected BusinessLayer.BlReport m_report;
		protected string sStatusText;

		public string StatusText
		{
			get { return this.sStatusText; }
			set { this.sStatusText = value; }
		}

		public string Caption
		{
			get {return m_Caption;}
			set {m_Caption = value;}
		}

		public override string ToString()
		{
			return m_Caption;
		}

		public virtual bool IsValid()
		{ // no problem from this UI point of view
			this.sStatusText = string.Empty;
			return true;
		}

		public virtual void PrepareValid()
		{
		}

		public virtual string GetSelectionFormula()
		{
			return null;
		}
		public virtual ParameterFields GetParameterFields()
		{
			return null;
		}

		public StoreManApp.BusinessLayer.BlReport Report
		{
			get {return m_report;}
			set {m_report = value;}
		}

		/// <summary>
		/// Called when the control is clicked
		/// </summary>
		/// <param name="e">
		/// EventArgs structure
		/// </param>
		protected void DoClick(EventArgs e) 
		{
			if (this.m_EvClicked != null)
				m_EvClicked(this, e);	// Raise the event
		}

		protected void DoReady(EventArgs e) 
		{
			if (this.m_EvReady != null)
				m_EvReady(this, e);	// Raise the event
		}

		public SelCritUIBase()
		{
			m_Caption = NC("SelCritUI");

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_report		= null;

			this.rcManager = null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// SelCritUIBase
			// 
			this.Name = "SelCritUIBase";
			this.Size = new System.Drawing.Size(232, 192);
		}
		#endregion
	}
}
