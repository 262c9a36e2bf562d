/*
 * Shows the roles in a read-only, single-selection grid and opens dialogs that define a role or
 * edit its functions. On load it reads the language id from the security cache, fills the grid
 * from a role data set for that language, and applies localized texts. The "Definieren" menu items
 * start hidden and appear only when role management is allowed. The "Functies" items are enabled
 * only while exactly one row is selected. Grid layout is saved and restored through the form's
 * state service.
 */
namespace StoreManApp.PresentationLayer.Forms {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using System.Resources;
	using System.Data;

	using LORROLIO.Support.BusinessLayer;
	using LORROLIO.Support.PresentationLayer;
	using LORROLIO;
	using LORROLIO.Support;

    using Xceed.Grid;
    using Xceed.Editors;

	using StoreManApp;
	using StoreManApp.PresentationLayer;

	public class RoleForm : StoreManBaseForm {
		/// <summary>
		/// Set once in Load; decides whether both "Definieren" menu items are shown.
		/// </summary>
		private bool                          IsRoleManagementAllowed;

		private System.Windows.Forms.Button butSchermSluiten;
        private LORROLIO.Support.PresentationLayer.GridContextMenu contextRoleMenu;
        private System.Windows.Forms.MenuItem cmenuFuncties;
        private Xceed.Grid.GridControl grdRollen;
        private Xceed.Grid.GroupByRow groupByRow1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        private Xceed.Grid.DataRow dataRowTemplate1;
        private System.Windows.Forms.MenuItem cmenuRolDef;
        private System.Data.DataSet dsRoles;
        private System.Windows.Forms.MenuStrip mainRoleMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuRollen;
        private System.Windows.Forms.ToolStripMenuItem mmenuRolDef;
        private System.Windows.Forms.ToolStripMenuItem mmenuFuncties;

		private System.ComponentModel.IContainer components;
		private int nLanguageId;

		public RoleForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Stays -1 until Load reads the language from the security cache; the reload in
			// menuRolDef_Click uses the value Load stored.
			nLanguageId = -1;


            IsRoleManagementAllowed = false;
			
			// State handling is only switched on at run time, not while the form is open in the
			// designer.
			if(!DesignMode){
				HasState=true;
			}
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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoleForm));
            this.contextRoleMenu = new LORROLIO.Support.PresentationLayer.GridContextMenu();
            this.cmenuRolDef = new System.Windows.Forms.MenuItem();
            this.cmenuFuncties = new System.Windows.Forms.MenuItem();
            this.grdRollen = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.butSchermSluiten = new System.Windows.Forms.Button();
            this.mainRoleMenu = new System.Windows.Forms.MenuStrip();
            this.mnuRollen = new System.Windows.Forms.ToolStripMenuItem();
            this.mmenuRolDef = new System.Windows.Forms.ToolStripMenuItem();
            this.mmenuFuncties = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.grdRollen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.mainRoleMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextRoleMenu
            // 
            this.contextRoleMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cmenuRolDef,
            this.cmenuFuncties});
            // 
            // cmenuRolDef
            // 
            this.cmenuRolDef.Index = 0;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.cmenuRolDef, 0);
            this.cmenuRolDef.Text = "Definieren";
            this.cmenuRolDef.Visible = false;
            this.cmenuRolDef.Click += new System.EventHandler(this.menuRolDef_Click);
            // 
            // cmenuFuncties
            // 
            this.cmenuFuncties.Index = 1;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.cmenuFuncties, 0);
            this.cmenuFuncties.Text = "Functies";
            this.cmenuFuncties.Click += new System.EventHandler(this.menuFuncties_Click);
            // 
            // grdRollen
            // 
            this.grdRollen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdRollen.ContextMenu = this.contextRoleMenu;
            this.grdRollen.DataRowTemplate = this.dataRowTemplate1;
            this.grdRollen.FixedHeaderRows.Add(this.groupByRow1);
            this.grdRollen.FixedHeaderRows.Add(this.columnManagerRow1);
            this.grdRollen.Location = new System.Drawing.Point(8, 12);
            this.grdRollen.Name = "grdRollen";
            this.grdRollen.ReadOnly = true;
            this.grdRollen.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.grdRollen.Size = new System.Drawing.Size(267, 285);
            this.grdRollen.TabIndex = 0;
            this.grdRollen.SelectedRowsChanged += new System.EventHandler(this.grdRollen_SelectedRowsChanged);
            // 
            // groupByRow1
            // 
            this.groupByRow1.Visible = false;
            // 
            // butSchermSluiten
            // 
            this.butSchermSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butSchermSluiten.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butSchermSluiten.Location = new System.Drawing.Point(171, 305);
            this.butSchermSluiten.Name = "butSchermSluiten";
            this.butSchermSluiten.Size = new System.Drawing.Size(104, 23);
            this.butSchermSluiten.TabIndex = 1;
            this.butSchermSluiten.Text = "Scherm sluiten";
            this.butSchermSluiten.Click += new System.EventHandler(this.butSchermSluiten_Click);
            // 
            // mainRoleMenu
            // 
            this.mainRoleMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRollen});
            this.mainRoleMenu.Location = new System.Drawing.Point(0, 0);
            this.mainRoleMenu.Name = "mainRoleMenu";
            this.mainRoleMenu.Size = new System.Drawing.Size(327, 24);
            this.mainRoleMenu.TabIndex = 2;
            this.mainRoleMenu.Text = "menuStrip1";
            this.mainRoleMenu.Visible = false;
            // 
            // mnuRollen
            // 
            this.mnuRollen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmenuRolDef,
            this.mmenuFuncties});
            this.mnuRollen.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.mnuRollen.MergeIndex = 4;
            this.mnuRollen.Name = "mnuRollen";
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.mnuRollen, 0);
            this.mnuRollen.Size = new System.Drawing.Size(48, 20);
            this.mnuRollen.Text = "Rollen";
            // 
            // mmenuRolDef
            // 
            this.mmenuRolDef.Name = "mmenuRolDef";
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.mmenuRolDef, 0);
            this.mmenuRolDef.Size = new System.Drawing.Size(123, 22);
            this.mmenuRolDef.Text = "Definieren";
            this.mmenuRolDef.Visible = false;
            this.mmenuRolDef.Click += new System.EventHandler(this.menuRolDef_Click);
            // 
            // mmenuFuncties
            // 
            this.mmenuFuncties.Name = "mmenuFuncties";
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.mmenuFuncties, 0);
            this.mmenuFuncties.Size = new System.Drawing.Size(123, 22);
            this.mmenuFuncties.Text = "Functies";
            this.mmenuFuncties.Click += new System.EventHandler(this.menuFuncties_Click);
            // 
            // RoleForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(283, 338);
            this.Controls.Add(this.butSchermSluiten);
            this.Controls.Add(this.grdRollen);
            this.Controls.Add(this.mainRoleMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainRoleMenu;
            this.Name = "RoleForm";
            this.ShowInTaskbar = false;
            this.Text = "Rollen";
            this.Load += new System.EventHandler(this.RoleForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdRollen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.mainRoleMenu.ResumeLayout(false);
            this.mainRoleMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		private void menuFuncties_Click(object sender, System.EventArgs e) {
            int nRoleId;
            string strValue;
            Xceed.Grid.CellRow cellRow;
            StoreManApp.RoleFuncForm roleFuncForm = null;

            if(grdRollen.SelectedRows.Count > 0) {
                cellRow =(Xceed.Grid.CellRow)grdRollen.SelectedRows[0];
                // The cast throws if the RoleId cell does not hold a boxed int.
                nRoleId = (int) cellRow.Cells["RoleId"].Value;
                // Appends a space to the description, so "Beheer" becomes "Beheer "; a null value
                // gives just " ".
                strValue = cellRow.Cells["StrValue"].Value + " ";
                roleFuncForm = new StoreManApp.RoleFuncForm(nRoleId, strValue);
                roleFuncForm.ShowDialog();
                roleFuncForm.Focus();
                roleFuncForm.Dispose();
            }
        }

		private void RoleForm_Load(object sender, System.EventArgs e) {
            grdRollen.Cursor = LORROLIOCursors.ContextMenuCursor;

            SecurityCache sC;
            sC = SecurityCache.GetInstance();
            nLanguageId = sC.LanguageId;

			// The menu items stay hidden, as set in InitializeComponent, unless this check returns
			// true.
			IsRoleManagementAllowed = BlJob.IsRoleManagementAllowed();
			if(IsRoleManagementAllowed) {
				mmenuRolDef.Visible = true;
                cmenuRolDef.Visible = true;
			}

            dsRoles = BlRole.GetRoleDataSet(nLanguageId);
            grdRollen.DataSource = dsRoles;
            // DataMember is set after DataSource, and both come before the column titles below,
            // because those columns are looked up by name.
            grdRollen.DataMember = NC("BoRole");

            grdRollen.Columns["RoleId"].Title = GetString("RLRolNummer");
            grdRollen.Columns["StrValue"].Title = GetString("RLOmschrijving");

			
            // Set the language strings on the UI.
            Text = GetString("RLRollen");
            mnuRollen.Text = GetString("RLRollen");
            mmenuRolDef.Text = GetString("RLDefinieren");
            mmenuFuncties.Text = GetString("RLFuncties");
            cmenuRolDef.Text = GetString("RLDefinieren");
            cmenuFuncties.Text = GetString("RLFuncties");
            butSchermSluiten.Text = GetString("SCHERMSLUITEN");

            // If the freshly bound grid has no selection, "Functies" stays disabled until
            // grdRollen_SelectedRowsChanged enables it.
            if(grdRollen.SelectedRows.Count < 1) {
                cmenuFuncties.Enabled = false;
                mmenuFuncties.Enabled = false;
            }

			// Adding the context menu to components means Dispose releases it together with the
			// form.
			if(components == null)
				components = new Container();
            components.Add(contextRoleMenu);
            
			
			this.stateSVC.AddManagedGrid(grdRollen);
            // The grid must be registered with the state service before its saved layout can be
            // restored.
            this.stateSVC.RestoreGridState(grdRollen);
        }

		private void menuRolDef_Click(object sender, System.EventArgs e) {
            int nId;
            Xceed.Grid.CellRow cellRow;
            RoleTalen roleTalenForm = null;

            // An existing role is opened only for exactly one selected row; otherwise the dialog
            // starts without an id.
            if(grdRollen.SelectedRows.Count == 1) {
                cellRow =(Xceed.Grid.CellRow)grdRollen.SelectedRows[0];
                nId = (int)cellRow.Cells["RoleId"].Value;
                roleTalenForm = new RoleTalen(nId);
            } 
            else {
                roleTalenForm = new RoleTalen();
            }
            roleTalenForm.ShowDialog();
            roleTalenForm.Focus();

            // Reloads the roles after the dialog closes so the grid shows any changes.
            dsRoles = BlRole.GetRoleDataSet(nLanguageId);
            grdRollen.DataSource = dsRoles;
            grdRollen.DataMember = NC("BoRole");
            grdRollen.ValueMember = NC("RoleId");
            // Selects the row whose RoleId the dialog reports; this is read before the dialog is
            // disposed.
            grdRollen.SelectedValue = roleTalenForm.RoleId;
            roleTalenForm.Dispose();
		}

        private void grdRollen_SelectedRowsChanged(object sender, System.EventArgs e) {
            // Enables "Functies" only for exactly one selected row, matching the check in
            // menuRolDef_Click.
            if(grdRollen.SelectedRows.Count == 1) {
                cmenuFuncties.Enabled = true;
                mmenuFuncties.Enabled = true;
            } else {
                cmenuFuncties.Enabled = false;
                mmenuFuncties.Enabled = false;
            }
        }


        #region State Handlers
		public override void SetInitialState() {
			base.SetInitialState();
            // Replaces the default size from the base state with 264 by 296.
            Size = new Size(264, 296);
        }
		#endregion

        private void butSchermSluiten_Click(object sender, System.EventArgs e) {
            Close();        
        }
	}
}
