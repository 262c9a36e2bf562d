/*
 * Dialog for maintaining roles and their descriptions in each language. On load, the combo box is
 * filled with the roles in the user's language, and the selected role's per-language descriptions
 * are bound to the grid. Each edit to a description cell rewrites all of that role's descriptions.
 * The new and delete buttons change the stored role ids and then refill the combo box. nRoleId
 * holds the current role, and combo item indexes must stay aligned with the rows of dsRoles.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Xceed.Grid;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	public class RoleTalen : StoreManFormDialogBase
	{
		private System.Windows.Forms.ComboBox cbRoleIds;
		private System.Windows.Forms.Label lblRoleId;
		private System.Windows.Forms.Button btnNieuw;
		private System.ComponentModel.IContainer components;
		private System.Data.DataSet dsRoleDescs;
		private System.Data.DataSet dsRoleTalen;
		private System.Data.DataSet dsRoles; 
		private int nLanguageId;
		/// <summary>
		/// Current role id; -1 means no role is selected yet.
		/// </summary>
		private int	nRoleId = -1;
		private System.Windows.Forms.Button btnOK;
		private Xceed.Grid.GridControl grdRoleTalen;
		private Xceed.Grid.GroupByRow groupByRow1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow2;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private System.Windows.Forms.Button btnVerwijderen;
		private System.Data.DataView dvNew;

		public RoleTalen()
		{
			InitializeComponent();
			nRoleId = -1; 
			nLanguageId = -1;
		}


        public RoleTalen(int RoleId)
		{
			InitializeComponent();
			nRoleId = RoleId; 
			nLanguageId = -1;
		}

        public int RoleId{get{return nRoleId;}}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoleTalen));
			this.cbRoleIds = new System.Windows.Forms.ComboBox();
			this.lblRoleId = new System.Windows.Forms.Label();
			this.btnNieuw = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnVerwijderen = new System.Windows.Forms.Button();
			this.grdRoleTalen = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();
			((System.ComponentModel.ISupportInitialize)(this.grdRoleTalen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).BeginInit();
			this.SuspendLayout();
			// 
			// cbRoleIds
			// 
			this.cbRoleIds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbRoleIds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// cbRoleIds.ItemHeight = 13 left out: Mono draws no items in a DropDownList whose ItemHeight is set
			this.cbRoleIds.Location = new System.Drawing.Point(80, 16);
			this.cbRoleIds.Name = "cbRoleIds";
			this.cbRoleIds.Size = new System.Drawing.Size(152, 21);
			this.cbRoleIds.TabIndex = 0;
			this.cbRoleIds.SelectedIndexChanged += new System.EventHandler(this.cbRoleIds_SelectedIndexChanged);
			// 
			// lblRoleId
			// 
			this.lblRoleId.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRoleId.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblRoleId.Location = new System.Drawing.Point(8, 16);
			this.lblRoleId.Name = "lblRoleId";
			this.lblRoleId.Size = new System.Drawing.Size(72, 23);
			this.lblRoleId.TabIndex = 5;
			this.lblRoleId.Text = "Rol-nummer";
			// 
			// btnNieuw
			// 
			this.btnNieuw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNieuw.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNieuw.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnNieuw.Location = new System.Drawing.Point(240, 16);
			this.btnNieuw.Name = "btnNieuw";
			this.btnNieuw.Size = new System.Drawing.Size(75, 23);
			this.btnNieuw.TabIndex = 2;
			this.btnNieuw.Text = "Nieuw";
			this.btnNieuw.Click += new System.EventHandler(this.btnNieuw_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOK.Location = new System.Drawing.Point(240, 128);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// btnVerwijderen
			// 
			this.btnVerwijderen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnVerwijderen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnVerwijderen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnVerwijderen.Location = new System.Drawing.Point(240, 56);
			this.btnVerwijderen.Name = "btnVerwijderen";
			this.btnVerwijderen.Size = new System.Drawing.Size(75, 23);
			this.btnVerwijderen.TabIndex = 3;
			this.btnVerwijderen.Text = "Verwijderen";
			this.btnVerwijderen.Click += new System.EventHandler(this.btnVerwijderen_Click);
			// 
			// grdRoleTalen
			// 
			this.grdRoleTalen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.grdRoleTalen.DataRowTemplate = this.dataRowTemplate1;
			this.grdRoleTalen.FixedHeaderRows.Add(this.groupByRow1);
			this.grdRoleTalen.FixedHeaderRows.Add(this.columnManagerRow2);
			this.grdRoleTalen.Location = new System.Drawing.Point(8, 56);
			this.grdRoleTalen.Name = "grdRoleTalen";
			this.grdRoleTalen.Size = new System.Drawing.Size(224, 96);
			this.grdRoleTalen.TabIndex = 6;
			this.groupByRow1.Visible = false;
			// 
			// RoleTalen
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 165);
			this.Controls.Add(this.grdRoleTalen);
			this.Controls.Add(this.btnVerwijderen);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnNieuw);
			this.Controls.Add(this.lblRoleId);
			this.Controls.Add(this.cbRoleIds);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RoleTalen";
			this.Text = "Rollen definieren";
			this.Load += new System.EventHandler(this.RoleTalen_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdRoleTalen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Selects the first row for which selectId &lt;= RoleId, or the last row if none matches.
		/// With ids 3, 5, 9 and selectId 4, index 1 (id 5) is selected; selectId -1 picks id 3 and
		/// selectId 10 picks id 9.
		/// </summary>
		private void vul_cbRoleIds( int selectId,
			bool		gridUpdate )
		{
			int 	 nIndex = 0;
			String  	sText;
			Boolean		fRoleIdFound	= false;
			int 		nSelIndex		= 0;

			cbRoleIds.Items.Clear();
			// The handler is detached so that filling and selecting do not rebuild the grid.
			cbRoleIds.SelectedIndexChanged -= new System.EventHandler(this.cbRoleIds_SelectedIndexChanged);
			dsRoles = BlRole.GetRoleDataSet( nLanguageId );
     
			if ( dsRoles.Tables[0].Rows.Count > 0 )
			{  
				this.nRoleId = -1;

				foreach ( System.Data.DataRow r in dsRoles.Tables["BoRole"].Rows )      
				{  
					sText = r["RoleId"].ToString() + "  " + r["StrValue"].ToString()
						;
					cbRoleIds.Items.Add( sText );
					
					if ( !fRoleIdFound )
					{
						nSelIndex	= nIndex;
						this.nRoleId     = (int)r["RoleId"];
					}
				  
					if ( selectId <= (int)r["RoleId"] )
					{
						fRoleIdFound = true;
					}

					nIndex++;
				}  

				// SelectedIndex is set before the handler is reattached, so a refill made during a
				// cell edit leaves the grid as it is.
				cbRoleIds.SelectedIndex = nSelIndex;
				cbRoleIds.SelectedIndexChanged += new System.EventHandler( this.cbRoleIds_SelectedIndexChanged );
			} 
		}
 
		private void cbRoleIds_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			gridUpdate();
		}

		private void gridUpdate()
		{
			if ( dsRoles.Tables[0].Rows.Count == 0 )
			{
				return;
			}

			// Indexing by SelectedIndex relies on the combo items having been added in the same
			// order as the dsRoles rows.
			nRoleId = ( int )dsRoles.Tables["BoRole"].Rows[cbRoleIds.SelectedIndex]["RoleId"];

			dsRoleTalen = BlRole.GetRoleDescTalen( nRoleId, nLanguageId );
			dvNew       = new System.Data.DataView() ;
			dvNew.Table = dsRoleTalen.Tables["RoleDescTalen"];
			dvNew.Table.Columns.Remove( NC("RoleId") ); 
			dvNew.Table.Columns.Remove( NC("TranslationLanguageId") );

						grdRoleTalen.Clear();
			grdRoleTalen.DataSource 				= dvNew;
			grdRoleTalen.Columns["LanguageDesc"].ReadOnly = true;
			grdRoleTalen.Columns["LanguageDesc"].Title = base.GetString("TAAL");
			grdRoleTalen.Columns["StrValue"].Title = base.GetString("OMSCHRIJVING");
			grdRoleTalen.Columns["LanguageId"].Visible	= false;
			grdRoleTalen.Columns["LanguageId"].Width	= 0;
			grdRoleTalen.Columns["LanguageId"].ReadOnly	= true;

			// Each StrValue cell gets its own handler, so every edit saves straight away.
			foreach (Xceed.Grid.DataRow cellRow in grdRoleTalen.DataRows)
				((CellRow)cellRow).Cells["StrValue"].ValueChanged += new EventHandler( this.GrdCell_ValueChanged );

		}
 
		/// <summary>
		/// All stored descriptions are marked deleted, then one row per language with a non-null
		/// StrValue is added back. Clearing a cell therefore removes that language's description.
		/// </summary>
		private void UpdateRoleDescs()
		{
			// get role desc dataset
			dsRoleDescs = BlRole.GetRoleDescs( nRoleId );

			// delete records from roledesc dataset
			foreach ( System.Data.DataRow r in dsRoleDescs.Tables["BoRoleDesc"].Rows )      
			{  
				r.Delete() ;    
			}
		 
			foreach ( System.Data.DataRow r in dvNew.Table.Rows )      
			{  
				if ( !Convert.IsDBNull( r["StrValue"] ) )
				{
					// Values follow the column order RoleId, LanguageId, StrValue.
					Object[] row = { nRoleId, ( int )r["LanguageId"], r["StrValue"].ToString() };

					dsRoleDescs.Tables["BoRoleDesc"].Rows.Add( row );
				}
			}  

			// update role desc dataset
			BlRole.UpdateRoleDescs( nRoleId, dsRoleDescs );
		}
		
		private void btnNieuw_Click(object sender, System.EventArgs e)
		{
			int 		nNiewRoleId;
			DataSet dsNewRoleId=null; 
			NieuwRoleId  frmNieuwRoleId = null;
     
			// The role-id set is fetched before the dialog opens, and the new id is appended to
			// it.
			dsNewRoleId = BlRole.GetRoleIds();

			frmNieuwRoleId = new NieuwRoleId();
			frmNieuwRoleId.ShowDialog();
			nNiewRoleId = frmNieuwRoleId.RoleId;
			// -1 means the dialog returned no new id.
			if ( nNiewRoleId != -1 )
				{
					Object[] rowNew = { nNiewRoleId};

					dsNewRoleId.Tables["BoRole"].Rows.Add( rowNew );
					BlRole.UpdateRoleIds( dsNewRoleId );
					
					vul_cbRoleIds( nNiewRoleId, true );

					gridUpdate();

					// go to input for desc in talen of new role id
					((CellRow)this.grdRoleTalen.DataRows[0]).Cells["StrValue"].EnterEdit();
					this.nRoleId = nNiewRoleId;
				}
			frmNieuwRoleId.Dispose();
		}

		private void btnVerwijderen_Click(object sender, System.EventArgs e)
		{
			DataSet dsRoleFuncs;
  
			dsRoleFuncs = BlRoleFunc.GetRoleFunctions( nRoleId );

			// Deletion is refused while any role function still references the role.
			if ( dsRoleFuncs.Tables[0].Rows.Count > 0 )
			{
				MessageBox.Show( base.GetString("ERZIJNNOGFUNCTIESVERBONDENAANDEZEROL") + "\n" +
					base.GetString("DEZEEERSTVERWIJDEREN") );
			}
			else
			{
				// get role desc dataset
				dsRoleDescs = BlRole.GetRoleDescs( nRoleId );

				// delete records from roledesc dataset
				for ( int i = 0; i < dsRoleDescs.Tables["BoRoleDesc"].Rows.Count; ++i )
				{
					dsRoleDescs.Tables["BoRoleDesc"].Rows[i].Delete();
				}

				DataSet dsRoleIds = BlRole.GetRoleIds();

				foreach ( System.Data.DataRow r in dsRoleIds.Tables["BoRole"].Rows )
				{
					if ( ( int )r["RoleId"] == nRoleId )
					{
						r.Delete();
						break;
					}
				}

				// update roledesc dataset
   
				if ( BlRole.UpdateRoleIdEnDescs( nRoleId, dsRoleIds, dsRoleDescs ) == true )
				{
					// The deleted id no longer exists, so the selection moves to the next higher
					// id, or to the last role if there is none.
					vul_cbRoleIds( nRoleId, true );
					gridUpdate();
				}
			}
		}

		private void RoleTalen_Load(object sender, System.EventArgs e)
		{
			SetFormTeksten();

			//bepaal de taal van de gebruiker
			SecurityCache TheSC = SecurityCache.GetInstance();
			// This must be set before vul_cbRoleIds, because the role list is fetched for
			// nLanguageId, which the constructors leave at -1.
			nLanguageId = TheSC.LanguageId;
			//vul de rollen selectiebox
			vul_cbRoleIds( nRoleId, true );

			gridUpdate();
		}
 
		private void SetFormTeksten ()
		{
			lblRoleId.Text		= base.GetString("ROLNUMMER");
			btnNieuw.Text		= base.GetString("NIEUW");
			btnOK.Text		    = base.GetString("OK");
			btnVerwijderen.Text		= base.GetString("VERWIJDEREN");
			this.Text = base.GetString("ROLLENDEFINIEREN");
		}

		private void GrdCell_ValueChanged(object sender, System.EventArgs e)
		{
			// Edits are saved only when a role is selected.
			if ( nRoleId != -1 ) 
				{
					UpdateRoleDescs();
					vul_cbRoleIds( nRoleId, false );
				}
		}
	}
}
