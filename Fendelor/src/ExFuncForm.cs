/*
 * Shows an employee's extra job functions as ticked nodes in a tree and writes the ticked set back
 * to storage. The constructor loads the employee's rows into a dataset and hands a one-column
 * table of function ids to FunctieBoom, which works on the tree. Every tick change marks the form
 * dirty. On OK, or on close after a Yes, a dirty form rewrites the employee's rows from that
 * table. The dirty flag keeps the save from running twice.
 */
using System;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Data;

namespace StoreManApp{
	/// <summary>
	/// Summary description for ExFuncForm.
	/// </summary>
	public class ExFuncForm : LORROLIOFormBase{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblUser;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView tvFuncties;
        private System.Windows.Forms.ImageList imageList1;
        private bool DataGewijzigd;
        private int GEmpId;
        /// <summary>
        /// Kept from loading so the save can delete and re-add rows in the same dataset that is
        /// passed back to BlExFunc.
        /// </summary>
        private System.Data.DataSet dsExFuncs;
        private System.Windows.Forms.Label lblFunctie;
        private System.Windows.Forms.Label lblGebruiker;
        private FunctieBoom fb;

		public ExFuncForm(){
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		public ExFuncForm(int EmpId, string EmpName){
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            lblUser.Text = EmpId.ToString() + ". " + EmpName;
            GEmpId = EmpId;
            // AfterCheck is already wired at this point, so ticks set while the tree is filled
            // would mark the form dirty. Clearing the flag here opens the form as unchanged.
            GetExFuncs();
            DataGewijzigd = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null){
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExFuncForm));
            this.lblUser = new System.Windows.Forms.Label();
            this.lblFunctie = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblGebruiker = new System.Windows.Forms.Label();
            this.tvFuncties = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // lblUser
            // 
            this.lblUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUser.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblUser.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUser.Location = new System.Drawing.Point(80, 16);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(240, 23);
            this.lblUser.TabIndex = 0;
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFunctie
            // 
            this.lblFunctie.Location = new System.Drawing.Point(8, 48);
            this.lblFunctie.Name = "lblFunctie";
            this.lblFunctie.Size = new System.Drawing.Size(72, 23);
            this.lblFunctie.TabIndex = 1;
            this.lblFunctie.Text = "Functies";
            this.lblFunctie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(256, 280);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(64, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblGebruiker
            // 
            this.lblGebruiker.Location = new System.Drawing.Point(8, 16);
            this.lblGebruiker.Name = "lblGebruiker";
            this.lblGebruiker.Size = new System.Drawing.Size(72, 23);
            this.lblGebruiker.TabIndex = 5;
            this.lblGebruiker.Text = "Gebruiker";
            this.lblGebruiker.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.tvFuncties.Indent = 25;
            this.tvFuncties.Location = new System.Drawing.Point(80, 48);
            this.tvFuncties.Name = "tvFuncties";
            this.tvFuncties.SelectedImageIndex = 0;
            this.tvFuncties.Size = new System.Drawing.Size(240, 224);
            this.tvFuncties.TabIndex = 6;
            this.tvFuncties.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvFuncties_AfterCheck);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // ExFuncForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(328, 309);
            this.Controls.Add(this.tvFuncties);
            this.Controls.Add(this.lblGebruiker);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblFunctie);
            this.Controls.Add(this.lblUser);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExFuncForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Extra functies";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ExFuncForm_Closing);
            this.Load += new System.EventHandler(this.ExFuncForm_Load);
            this.ResumeLayout(false);

        }
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e){
            // The flag is cleared before Close so the Closing handler does not ask to save what
            // was just saved.
            if (DataGewijzigd){
                UpdateExFuncTabel();
                DataGewijzigd = false;
                this.Close();
            }
            else
                this.Close();
		}

        private void GetExFuncs() {
            dsExFuncs = BlExFunc.GetEmplExFuncs(GEmpId);
            System.Data.DataSet dsLocal = new System.Data.DataSet();
            System.Data.DataTable dtVinken = dsLocal.Tables.Add();
            // One Int32 column, because UpdateExFuncTabel casts each FunctionId with (int).
            dtVinken.Columns.Add(NC("FunctionId"), System.Type.GetType(NC("System.Int32")));
            object[] values;
            foreach (System.Data.DataRow drExFunc in dsExFuncs.Tables["BoEmplFunctionExtra"].Rows) {
                values = new object[] { drExFunc["FunctionId"] };
                dtVinken.Rows.Add(values);
            }
            fb = new FunctieBoom(tvFuncties);
            fb.VinkFunctiesTabel = dtVinken;
            DataGewijzigd = false;
        }

        private void UpdateExFuncTabel() {
            int iFunctionId;
            System.Data.DataTable dtVinken = fb.VinkFunctiesTabel;
            // Delete all rows from table
            int count = dsExFuncs.Tables["BoEmplFunctionExtra"].Rows.Count;
            // Goes backwards because deleting a row added in this session removes it from the
            // collection and shifts later indexes. Rows in any other state are only marked
            // deleted.
            for (int i = count - 1; i >= 0; i--) {
                dsExFuncs.Tables["BoEmplFunctionExtra"].Rows[i].Delete();
            }
            foreach (System.Data.DataRow drVink in dtVinken.Rows) {
                iFunctionId = (int)drVink["FunctionId"];
                //newrow
                object[] values = new object[] { GEmpId, iFunctionId };
                // Values go in column order, so the table's first two columns must take the
                // employee id and the function id. With nothing ticked, the employee is left with
                // no extra functions.
                dsExFuncs.Tables["BoEmplFunctionExtra"].Rows.Add(values);
            }
            BlExFunc.UpdateExFuncsByDataset(dsExFuncs, GEmpId);
        }

        private void tvFuncties_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e) {
            fb.tvFuncties_AfterCheck(sender, e);
            DataGewijzigd = true;
        }

        private void ExFuncForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            if (DataGewijzigd) {
                // Yes saves and No discards the changes. The close goes ahead either way.
                if (MessageBox.Show(GetString("RLFOpslaan"), GetString("RLFChanged"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    UpdateExFuncTabel();
                }
            }
        }

        private void ExFuncForm_Load(object sender, System.EventArgs e) {
            tvFuncties.CollapseAll();
            this.Text = GetString("JFExtraFunc");
            lblFunctie.Text = GetString("RLFFuncties");
            lblGebruiker.Text = GetString("JFGebruiker");
            btnOk.Text = GetString("JFOK");
        }
	}
}
