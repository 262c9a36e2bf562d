/*
 * Shows one role's functions as a checkable tree and saves the checked set. Load reads the
 * language and the permission, fills the tree through GetRoleFunc and FunctieBoom, then attaches
 * the check handlers. A user's check change is undone without permission; otherwise it is handed
 * to FunctieBoom and flagged in DataGewijzigd. OK, or closing while the flag is set, saves through
 * UpdateRoleFuncTabel.
 */
namespace StoreManApp
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;
	using LORROLIO.Support.PresentationLayer;
	using LORROLIO.Support.BusinessLayer;


	/// <summary>
	/// Summary description for RoleFuncForm.
	/// </summary>
	public class RoleFuncForm : LORROLIOFormBase
	{
		/// <summary>
		/// Stays false until Load asks BlJob. While it is false, AfterCheck undoes every user check
		/// change.
		/// </summary>
		private bool IsRoleManagementAllowed; // roble/func module actief of niet

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblRole;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TreeView tvFuncties;
		private System.Windows.Forms.TextBox tbFId;
		private System.Windows.Forms.Button btnLeesFunctie;
		/// <summary>
		/// Set by a user check change and cleared after loading and after saving from OK. When it
		/// is true, closing asks whether to save.
		/// </summary>
		private bool DataGewijzigd;
		private int GRoleId;
		private string GRoleName;
		private DataSet dsRoleFunc;
		private FunctieBoom fb;
		private System.Windows.Forms.Label lblRol;
		private System.Windows.Forms.Label lblFunctie;
		private int nLanguageId;
		/// <summary>
		/// Holds the node's checked state from just before the user's click, so that AfterCheck can
		/// put it back.
		/// </summary>
		private bool vink; // om vinkje te kunnen vasthouden na cancel doorgeven.

		public RoleFuncForm()
		{
			InitializeComponent();
			GRoleId = -1;
			GRoleName = "";
			nLanguageId = -1;
			IsRoleManagementAllowed = false;
		}

		public RoleFuncForm(int RoleId, string RoleName) 
		{
			InitializeComponent();
			GRoleId = RoleId;
			GRoleName = RoleName;
			nLanguageId = -1;
			IsRoleManagementAllowed = false;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoleFuncForm));
			this.lblRole = new System.Windows.Forms.Label();
			this.lblRol = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.tvFuncties = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tbFId = new System.Windows.Forms.TextBox();
			this.btnLeesFunctie = new System.Windows.Forms.Button();
			this.lblFunctie = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblRole
			// 
			this.lblRole.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblRole.BackColor = System.Drawing.SystemColors.Control;
			this.lblRole.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblRole.Enabled = true;
			this.lblRole.Location = new System.Drawing.Point(74, 16);
			this.lblRole.Name = "lblRole";
			this.lblRole.Size = new System.Drawing.Size(248, 23);
			this.lblRole.TabIndex = 0;
			this.lblRole.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRol
			// 
			this.lblRol.Location = new System.Drawing.Point(8, 16);
			this.lblRol.Name = "lblRol";
			this.lblRol.Size = new System.Drawing.Size(64, 23);
			this.lblRol.TabIndex = 1;
			this.lblRol.Text = "Rol";
			this.lblRol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(258, 312);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(64, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tvFuncties
			// 
			this.tvFuncties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tvFuncties.CheckBoxes = true;
			this.tvFuncties.HideSelection = false;
			this.tvFuncties.ImageIndex = 0;
			this.tvFuncties.ImageList = this.imageList1;
			this.tvFuncties.Indent = 20;
			this.tvFuncties.Location = new System.Drawing.Point(74, 48);
			this.tvFuncties.Name = "tvFuncties";
			this.tvFuncties.SelectedImageIndex = 0;
			this.tvFuncties.Size = new System.Drawing.Size(248, 256);
			this.tvFuncties.TabIndex = 5;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// tbFId
			// 
			this.tbFId.Enabled = false;
			this.tbFId.Location = new System.Drawing.Point(8, 312);
			this.tbFId.Name = "tbFId";
			this.tbFId.Size = new System.Drawing.Size(56, 20);
			this.tbFId.TabIndex = 6;
			this.tbFId.Visible = false;
			// 
			// btnLeesFunctie
			// 
			this.btnLeesFunctie.Enabled = false;
			this.btnLeesFunctie.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnLeesFunctie.Location = new System.Drawing.Point(72, 312);
			this.btnLeesFunctie.Name = "btnLeesFunctie";
			this.btnLeesFunctie.Size = new System.Drawing.Size(72, 23);
			this.btnLeesFunctie.TabIndex = 7;
			this.btnLeesFunctie.Text = "Lees functie";
			this.btnLeesFunctie.Visible = false;
			this.btnLeesFunctie.Click += new System.EventHandler(this.btnLeesFunctie_Click);
			// 
			// lblFunctie
			// 
			this.lblFunctie.Location = new System.Drawing.Point(8, 48);
			this.lblFunctie.Name = "lblFunctie";
			this.lblFunctie.Size = new System.Drawing.Size(64, 24);
			this.lblFunctie.TabIndex = 9;
			this.lblFunctie.Text = "Functies";
			this.lblFunctie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RoleFuncForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(330, 341);
			this.Controls.Add(this.lblFunctie);
			this.Controls.Add(this.btnLeesFunctie);
			this.Controls.Add(this.tbFId);
			this.Controls.Add(this.tvFuncties);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblRol);
			this.Controls.Add(this.lblRole);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RoleFuncForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Functies";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RoleFuncForm_Closing);
			this.Load += new System.EventHandler(this.RoleFuncForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Event handling methods
		/// <summary>
		/// Clearing the flag before Close keeps the Closing handler from asking to save a second
		/// time.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (DataGewijzigd)
			{
                UpdateRoleFuncTabel();
				DataGewijzigd = false;
				this.Close();
			}
			else
			{
				this.Close();
			}
		}

		#endregion

		#region Initialisation methods
		/// <summary>
		/// Get all role functions.
		/// </summary>
		private void GetRoleFunc() 
		{
			dsRoleFunc = BlRoleFunc.GetRoleFunctions(GRoleId);

			// alleen functie nummers van role in dataset zetten.
			DataSet dsFun = new DataSet();
			// Only the FunctionId column is copied into a new single-column table, which
			// FunctieBoom receives as the checked set. dsRoleFunc is kept for UpdateRoleFuncTabel.
			DataTable VinkFunctiesTabel = dsFun.Tables.Add();
			VinkFunctiesTabel.Columns.Add(NC("FunctionId"),Type.GetType(NC("System.Int32")));
			foreach (DataRow rol in dsRoleFunc.Tables["BoRoleFunction"].Rows)
			{
                object[] objs = new object[] { rol["FunctionId"] };
                VinkFunctiesTabel.Rows.Add(objs);
			}

			// behandel treeview
			fb = new FunctieBoom(tvFuncties);
			fb.VinkFunctiesTabel = VinkFunctiesTabel;
		    DataGewijzigd = false; // was afgezet door checked eventhandling bij laden.
		}

		/// <summary>
		/// Update (delete & insert) RoleFunc with current dataset.
		/// </summary>
		private void UpdateRoleFuncTabel() 
		{
			int nFunctionId;
			DataTable NieuweFunctieTabel = fb.VinkFunctiesTabel;

            // The count is read once. Delete on a row loaded unchanged only marks it Deleted and
            // leaves it in Rows, so index x still reaches each original row.
            for (int i = dsRoleFunc.Tables["BoRoleFunction"].Rows.Count, x = 0; x < i; x++)
            {
                dsRoleFunc.Tables["BoRoleFunction"].Rows[x].Delete();
            }

			foreach (DataRow nieuw in NieuweFunctieTabel.Rows)
			{
                nFunctionId = (int)nieuw["FunctionId"];
                // The values go into the columns by position: function id, role id, then 'F' in
                // the third column.
                object[] objs = new object[] { nFunctionId, GRoleId, 'F' };
                dsRoleFunc.Tables["BoRoleFunction"].Rows.Add(objs);
			}

			// The dataset now holds the old rows as deletions and the checked ids as additions.
			// For example, stored {2,5} with checked {5,7} gives two deletions and two additions.
			BlRoleFunc.UpdateRoleFuncsByDataset(dsRoleFunc, GRoleId);
		}

		#endregion

		#region Close methods
		private void tvFuncties_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Unknown marks a change made by code, such as the revert below. Such changes never
			// set the flag and never re-enter this handler.
			if (e.Action != TreeViewAction.Unknown)
			{
				// alleen role_func beheerder mag eventhandling uitvoeren.
				if(!IsRoleManagementAllowed)
				{
					e.Node.Checked = vink;
					return;
				}

				// Behandel treeview.
				fb.tvFuncties_AfterCheck(sender, e);
				// Dataset update bij afsluiten opslaan.
				DataGewijzigd = true;
			}
		}

		private void tvFuncties_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			if (e.Action != TreeViewAction.Unknown)
			{
				// vinkje vasthouden na cancel doorgeven.
				vink = e.Node.Checked;
			}
		}

		/// <summary>
		/// Answering No closes without saving. e.Cancel is never set, so the form always closes.
		/// </summary>
		private void RoleFuncForm_Closing(object sender, CancelEventArgs e)
		{
			if (DataGewijzigd)
			{
				// vraag opslaan need als dataset gewijzigd is.
				DialogResult res = MessageBox.Show( GetString("RLFOpslaan"),
													GetString("RLFChanged"),
													MessageBoxButtons.YesNo,
													MessageBoxIcon.Question);
				if (res == DialogResult.Yes)
				{
					UpdateRoleFuncTabel();
				}
			}
		}
		#endregion

		/// <summary>
		/// Fails at the first character outside '0' to '9', so signs and spaces are rejected. The
		/// message is shown once.
		/// </summary>
		private bool IsNum(string txt)
		{
			foreach (char c in txt)
			{
				if ((c < '0') || (c > '9'))
				{
					MessageBox.Show(GetString("RLFAlleenCijfers"));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The button and the text box are hidden and disabled by the designer. For a numeric id,
		/// the function is loaded in the form's language and shown as "id: group-description".
		/// </summary>
		private void btnLeesFunctie_Click(object sender, System.EventArgs e)
		{
			BlFunc func;
			if (IsNum(tbFId.Text))
			{
				int nId = int.Parse(tbFId.Text);
				func = new BlFunc();
				func.FunctionId = nId;
				func.LanguageId = nLanguageId;
				func.LoadFuncById();
				MessageBox.Show(nId + ": " + func.FunctionGroupId + "-" + func.FunctionDescr);
			}
			else
			{
				tbFId.Clear();
			}
		}

		/// <summary>
		/// The language and the permission are read before GetRoleFunc. The check handlers are
		/// attached last, so filling the tree does not reach them. Role 3 named "Stock" is shown as
		/// "3. Stock".
		/// </summary>
		private void RoleFuncForm_Load(object sender, System.EventArgs e)
		{
			lblRole.Text = this.GRoleId.ToString() + ". " + this.GRoleName;
			SecurityCache cache = SecurityCache.GetInstance();
			nLanguageId = cache.LanguageId;
			IsRoleManagementAllowed = BlJob.IsRoleManagementAllowed(); // role/func modiueu actief ?
			GetRoleFunc();
			DataGewijzigd =false;
			tvFuncties.CollapseAll();

			// Voor het laden van de rtlManager 
			lblRol.Text = this.GetString("RLFRol");
			lblFunctie.Text = GetString("RLFFuncties");
			btnLeesFunctie.Text = GetString("RLFLeesFunctie");
			btnOk.Text = GetString("RLFOK");
			this.Text = GetString("RLFFuncties");

			tvFuncties.AfterCheck += new TreeViewEventHandler(tvFuncties_AfterCheck);
			tvFuncties.BeforeCheck +=new TreeViewCancelEventHandler(tvFuncties_BeforeCheck);
		}
	}
}
