/*
 * Shows a modal dialog where the user picks one client from a read-only grid. The caller assigns
 * ClientView before showing the form and reads SelectedClientNr after it closes with OK. On Load
 * the view is bound to the grid, column titles are set, and a double-click handler is attached to
 * each cell. The first row is then selected and the grid is registered with stateSVC, once per
 * instance. The OK button and a double-click both copy the selected row's ClientNumber into
 * selClientNr.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;
using Xceed.Grid;


namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Summary description for ClientBrowseForm.
	/// </summary>
	public class ClientBrowseForm : StoreManBaseForm
	{
		/// <summary>
		/// required designer component
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region controls
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Xceed.Grid.GridControl grdClientBrowse;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private System.Windows.Forms.Label lblAantalGevonden;
		#endregion

		#region private membervariables
		//de view van het dataset
		private bool ManagedGridAdded;
		/// <summary>
		/// Bound to the grid only in Load, so assigning ClientView after the form has loaded does
		/// not rebind the grid.
		/// </summary>
		private DataView		view;	
		/// <summary>
		/// Stays empty until a row is chosen, and keeps its last value if a later showing is
		/// cancelled.
		/// </summary>
		private string selClientNr;		
		#endregion
		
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
	   
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grdClientBrowse = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.lblAantalGevonden = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grdClientBrowse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(535, 290);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Selecteren";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(625, 290);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Annuleren";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// grdClientBrowse
			// 
			this.grdClientBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grdClientBrowse.DataRowTemplate = this.dataRowTemplate1;
			this.grdClientBrowse.FixedHeaderRows.Add(this.columnManagerRow1);
			this.grdClientBrowse.Location = new System.Drawing.Point(12, 12);
			this.grdClientBrowse.Name = "grdClientBrowse";
			this.grdClientBrowse.ReadOnly = true;
			this.grdClientBrowse.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.grdClientBrowse.Size = new System.Drawing.Size(688, 272);
			this.grdClientBrowse.TabIndex = 29;
			this.grdClientBrowse.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.AccessibleDefaultActionDescription = "Double Click";
			this.dataRowTemplate1.AccessibleDescription = "";
			this.dataRowTemplate1.AccessibleName = "Data row 1 in data row template";
			this.dataRowTemplate1.AllowCellNavigation = false;
			this.dataRowTemplate1.BackColor = System.Drawing.SystemColors.Window;
			this.dataRowTemplate1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
			this.dataRowTemplate1.RowSelector.AccessibleDescription = "";
			this.dataRowTemplate1.RowSelector.AccessibleName = "Row selector";
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.AccessibleDefaultActionDescription = "Double Click";
			this.columnManagerRow1.AccessibleDescription = "";
			this.columnManagerRow1.AccessibleName = "Column manager row 1 in fixed header";
			this.columnManagerRow1.AllowSort = true;
			this.columnManagerRow1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
			this.columnManagerRow1.RowSelector.AccessibleDescription = "";
			this.columnManagerRow1.RowSelector.AccessibleName = "Row selector";
			// 
			// lblAantalGevonden
			// 
			this.lblAantalGevonden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblAantalGevonden.AutoSize = true;
			this.lblAantalGevonden.Location = new System.Drawing.Point(13, 300);
			this.lblAantalGevonden.Name = "lblAantalGevonden";
			this.lblAantalGevonden.Size = new System.Drawing.Size(22, 13);
			this.lblAantalGevonden.TabIndex = 30;
			this.lblAantalGevonden.Text = "     ";
			// 
			// ClientBrowseForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(712, 325);
			this.Controls.Add(this.lblAantalGevonden);
			this.Controls.Add(this.grdClientBrowse);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Name = "ClientBrowseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Selecteer een klant";
			this.Load += new System.EventHandler(this.ClientSelectionForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdClientBrowse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The view starts as an empty DataView, so Load still binds something if the caller never
		/// sets ClientView.
		/// </summary>
		public ClientBrowseForm()
		{
			InitializeComponent();
			selClientNr = "";
			this.view = new DataView();
			if (!DesignMode)
			{
				HasState = true;
			}
			ManagedGridAdded = false;
		}

		/// <summary>
		/// set the view of the grid
		/// </summary>
		public DataView ClientView
		{
			set {view = value;}
		}

		/// <summary>
		/// Selected clientnr
		/// </summary>
		public string SelectedClientNr
		{
			get {return selClientNr;}
		}

		private void ClientSelectionForm_Load(object sender, System.EventArgs e)
		{
            //datasource
			this.grdClientBrowse.DataSource = view;
			SetKolomKoppen();

			//doubleclick events doorgeven aan grid
			foreach (Xceed.Grid.DataRow dr in grdClientBrowse.DataRows)
				foreach (Xceed.Grid.DataCell dc in dr.Cells)
					dc.DoubleClick += new EventHandler(this.grdCel_DoubleClick);
            
			//select de eerste row
			grdClientBrowse.SelectedRows.Clear();
			// With an empty view no row is selected, so the OK handler returns early and leaves
			// the previous client number in place.
			if (grdClientBrowse.DataRows.Count > 0)
				grdClientBrowse.SelectedRows.Add(grdClientBrowse.DataRows[0]);
            
			//enter toets werkt als ok
			this.AcceptButton = btnOk;

			//Set grid focus
			grdClientBrowse.Select();

			// The flag limits grid registration to once per form instance even if Load runs again.
			// ResetKolommen runs first so the grid has its default widths and order before
			// RestoreGridState is called.
			if (!ManagedGridAdded)
			{
				stateSVC.AddManagedGrid(grdClientBrowse);
				ResetKolommen();
				stateSVC.RestoreGridState(grdClientBrowse);
				ManagedGridAdded = true;
			}
			
			// Nothing is put between the count and the localized text, so a count of 3 shows as
			// "3" directly followed by the KLANTENGEVONDEN string.
			lblAantalGevonden.Text = view.Count + GetString("KLANTENGEVONDEN");
			this.btnOk.Text		 = GetString("SELECTEREN");	
			this.btnCancel.Text  = GetString("ANNULEREN");
			this.Text			 = GetString("SELECTEEREENKLANT");
		}

		/// <summary>
		/// Resizes the form to 720 by 359, clears the sort direction on every column, and reapplies
		/// the default column layout. The null check lets this run before the grid exists.
		/// </summary>
		public override void SetInitialState()
		{
			base.SetInitialState();
			//aanpassing van de view...
			this.Size = new Size(720, 359);

			//sorteerbalk leegmaken
			if (grdClientBrowse != null)
			{
				foreach (Xceed.Grid.Column c in grdClientBrowse.Columns)
				{
					c.ResetSortDirection();
				}
				//kolommen reseten
				ResetKolommen();
			}		
		}

		#region event handlers
		/// <summary>
		/// btnOk carries DialogResult OK, so the dialog still closes with OK after this handler,
		/// even when no row is selected.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			//klantnumer uitlezen
			if (grdClientBrowse.SelectedRows.Count == 0)
				return;
			Xceed.Grid.DataRow seldr = (Xceed.Grid.DataRow) grdClientBrowse.SelectedRows[0];
			// The cast requires the ClientNumber column to hold string values.
			selClientNr = (string) seldr.Cells["ClientNumber"].Value;
		}

		/// <summary>
		/// Cell double-clicks carry no dialog result, so this handler sets OK and closes the form
		/// itself.
		/// </summary>
		private void grdCel_DoubleClick(object sender, System.EventArgs e)
		{
			//doubleclick op een cel -> idem als op de OK knop klikken
			//klantnumer uitlezen
			Xceed.Grid.DataRow seldr = (Xceed.Grid.DataRow) grdClientBrowse.SelectedRows[0];
			selClientNr = (string) seldr.Cells["ClientNumber"].Value;
 			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// The view must contain each of these column names, and each title comes from a GetString
		/// key.
		/// </summary>
		private void SetKolomKoppen()
		{
			this.grdClientBrowse.Columns["LastName"].Title			= GetString("NAAM");
			this.grdClientBrowse.Columns["FirstName"].Title		= GetString("VOORNAAM");
			this.grdClientBrowse.Columns["PhoneNumber"].Title		= GetString("TELEFOON");
			this.grdClientBrowse.Columns["ClientNumber"].Title	= GetString("KLANTNR");
			this.grdClientBrowse.Columns["PostalCode"].Title		= GetString("POSTCODE");
			this.grdClientBrowse.Columns["StreetNo"].Title		= GetString("HUISNR");
			this.grdClientBrowse.Columns["StreetName"].Title		= GetString("STRAAT");
			this.grdClientBrowse.Columns["AreaName"].Title		= GetString("WOONPLAATS");
			this.grdClientBrowse.Columns["Salutation"].Title		= GetString("TITEL");
		}

		/// <summary>
		/// The counter gives the visible order ClientNumber 0, LastName 1, FirstName 2, StreetName
		/// 3, StreetNo 4, PostalCode 5, AreaName 6, PhoneNumber 7, Salutation 8.
		/// </summary>
		private void ResetKolommen()
		{
			int teller=0;
			this.grdClientBrowse.Columns["ClientNumber"].Width		= 50;
			this.grdClientBrowse.Columns["ClientNumber"].VisibleIndex = teller++;
			this.grdClientBrowse.Columns["LastName"].VisibleIndex		= teller++;
			this.grdClientBrowse.Columns["LastName"].Width			= 80;
			this.grdClientBrowse.Columns["FirstName"].Width		= 70;
			this.grdClientBrowse.Columns["FirstName"].VisibleIndex = teller++;
			this.grdClientBrowse.Columns["StreetName"].Width		= 100;
			this.grdClientBrowse.Columns["StreetName"].VisibleIndex= teller++;
			this.grdClientBrowse.Columns["StreetNo"].Width		= 50;
			this.grdClientBrowse.Columns["StreetNo"].VisibleIndex	= teller++;
			this.grdClientBrowse.Columns["PostalCode"].Width		= 60;
			this.grdClientBrowse.Columns["PostalCode"].VisibleIndex= teller++;
			this.grdClientBrowse.Columns["AreaName"].Width		= 100;
			this.grdClientBrowse.Columns["AreaName"].VisibleIndex	= teller++;
			this.grdClientBrowse.Columns["PhoneNumber"].Width		= 80;
			this.grdClientBrowse.Columns["PhoneNumber"].VisibleIndex = teller++;
			this.grdClientBrowse.Columns["Salutation"].Width		= 60;
			this.grdClientBrowse.Columns["Salutation"].VisibleIndex= teller++;
		}
		#endregion
	}
}
