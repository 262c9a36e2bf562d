/*
 * Lets a user create, edit or delete one print group and its description in the session language.
 * A caller sets PrintGroupId before showing the form. On load, -1 blanks the fields for a new
 * group; any other id loads the group through prtGroup and the description through
 * BlPrintGroupDesc. Values reach the screen through the backing fields and PropToScreen, and come
 * back from the text boxes in the save handler, which inserts or updates the group and then writes
 * the description. Save and a successful delete close with DialogResult.OK, and cancel closes with
 * Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Summary description for FormPrintGroupManage.
	/// </summary>
	public class FormPrintGroupManage : StoreManBaseForm
	{
		private System.Windows.Forms.Label lblInterneCode;
		private System.Windows.Forms.Label lblExterneCode;
		private System.Windows.Forms.Label lblMapBestanden;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtSystemCode;
		private System.Windows.Forms.TextBox txtExternalCode;
		private System.Windows.Forms.TextBox txtPrintSpoolDir;
		private System.Windows.Forms.TextBox txtPrintQueue;
		private System.Windows.Forms.TextBox txtPrintGroupDesc;

		
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butOpslaan;
		private System.Windows.Forms.Button butDelete;

		/// <summary>
		/// Business object used only by the Load handler to read an existing group; the save and
		/// delete handlers create their own instances.
		/// </summary>
		private BlPrintGroup prtGroup;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.lblInterneCode = new System.Windows.Forms.Label();
			this.lblExterneCode = new System.Windows.Forms.Label();
			this.lblMapBestanden = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSystemCode = new System.Windows.Forms.TextBox();
			this.txtExternalCode = new System.Windows.Forms.TextBox();
			this.txtPrintSpoolDir = new System.Windows.Forms.TextBox();
			this.txtPrintQueue = new System.Windows.Forms.TextBox();
			this.txtPrintGroupDesc = new System.Windows.Forms.TextBox();
			this.butCancel = new System.Windows.Forms.Button();
			this.butOpslaan = new System.Windows.Forms.Button();
			this.butDelete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInterneCode
			// 
			this.lblInterneCode.AutoSize = true;
			this.lblInterneCode.Location = new System.Drawing.Point(13, 16);
			this.lblInterneCode.Name = "lblInterneCode";
			this.lblInterneCode.Size = new System.Drawing.Size(68, 13);
			this.lblInterneCode.TabIndex = 0;
			this.lblInterneCode.Text = "Interne Code";
			// 
			// lblExterneCode
			// 
			this.lblExterneCode.AutoSize = true;
			this.lblExterneCode.Location = new System.Drawing.Point(13, 43);
			this.lblExterneCode.Name = "lblExterneCode";
			this.lblExterneCode.Size = new System.Drawing.Size(71, 13);
			this.lblExterneCode.TabIndex = 1;
			this.lblExterneCode.Text = "Externe Code";
			// 
			// lblMapBestanden
			// 
			this.lblMapBestanden.AutoSize = true;
			this.lblMapBestanden.Location = new System.Drawing.Point(13, 70);
			this.lblMapBestanden.Name = "lblMapBestanden";
			this.lblMapBestanden.Size = new System.Drawing.Size(105, 13);
			this.lblMapBestanden.TabIndex = 2;
			this.lblMapBestanden.Text = "Map voor bestanden";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 97);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Systeem";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13, 125);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Omschrijving";
			// 
			// txtSystemCode
			// 
			this.txtSystemCode.Location = new System.Drawing.Point(150, 13);
			this.txtSystemCode.Name = "txtSystemCode";
			this.txtSystemCode.Size = new System.Drawing.Size(160, 20);
			this.txtSystemCode.TabIndex = 5;
			// 
			// txtExternalCode
			// 
			this.txtExternalCode.Location = new System.Drawing.Point(150, 40);
			this.txtExternalCode.Name = "txtExternalCode";
			this.txtExternalCode.Size = new System.Drawing.Size(160, 20);
			this.txtExternalCode.TabIndex = 6;
			// 
			// txtPrintSpoolDir
			// 
			this.txtPrintSpoolDir.Location = new System.Drawing.Point(150, 67);
			this.txtPrintSpoolDir.Name = "txtPrintSpoolDir";
			this.txtPrintSpoolDir.Size = new System.Drawing.Size(160, 20);
			this.txtPrintSpoolDir.TabIndex = 7;
			// 
			// txtPrintQueue
			// 
			this.txtPrintQueue.Location = new System.Drawing.Point(150, 94);
			this.txtPrintQueue.Name = "txtPrintQueue";
			this.txtPrintQueue.Size = new System.Drawing.Size(160, 20);
			this.txtPrintQueue.TabIndex = 8;
			// 
			// txtPrintGroupDesc
			// 
			this.txtPrintGroupDesc.Location = new System.Drawing.Point(150, 122);
			this.txtPrintGroupDesc.Name = "txtPrintGroupDesc";
			this.txtPrintGroupDesc.Size = new System.Drawing.Size(160, 20);
			this.txtPrintGroupDesc.TabIndex = 9;
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(240, 169);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 10;
			this.butCancel.Text = "Annuleren";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// butOpslaan
			// 
			this.butOpslaan.Location = new System.Drawing.Point(159, 169);
			this.butOpslaan.Name = "butOpslaan";
			this.butOpslaan.Size = new System.Drawing.Size(75, 23);
			this.butOpslaan.TabIndex = 11;
			this.butOpslaan.Text = "Opslaan";
			this.butOpslaan.UseVisualStyleBackColor = true;
			this.butOpslaan.Click += new System.EventHandler(this.butOpslaan_Click);
			// 
			// butDelete
			// 
			this.butDelete.Location = new System.Drawing.Point(78, 169);
			this.butDelete.Name = "butDelete";
			this.butDelete.Size = new System.Drawing.Size(75, 23);
			this.butDelete.TabIndex = 12;
			this.butDelete.Text = "Verwijderen";
			this.butDelete.UseVisualStyleBackColor = true;
			this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
			// 
			// FormPrintGroupManage
			// 
			this.AcceptButton = this.butOpslaan;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(327, 204);
			this.Controls.Add(this.butDelete);
			this.Controls.Add(this.butOpslaan);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.txtPrintGroupDesc);
			this.Controls.Add(this.txtPrintQueue);
			this.Controls.Add(this.txtPrintSpoolDir);
			this.Controls.Add(this.txtExternalCode);
			this.Controls.Add(this.txtSystemCode);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblMapBestanden);
			this.Controls.Add(this.lblExterneCode);
			this.Controls.Add(this.lblInterneCode);
			this.Name = "FormPrintGroupManage";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "";
			this.Load += new System.EventHandler(this.FormPrintGroupManage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Id of the group being edited; -1 marks a new group, which makes load show blank fields
		/// and save insert instead of update.
		/// </summary>
		private int nPrintGroupId;
		public int PrintGroupId
		{
			get { return this.nPrintGroupId; } 
			set { this.nPrintGroupId = value; }
		}

		private string sSystemCode;
		public string SystemCode
		{
			get {return this.sSystemCode;}
			set {this.sSystemCode = value;}
		}

		private string sExternalCode;
		public string ExternalCode
		{
			get {return this.sExternalCode;}
			set {this.sExternalCode = value;}
		}

		private string sPrintSpoolDir;
		public string PrintSpoolDir
		{
			get {return this.sPrintSpoolDir;}
			set {this.sPrintSpoolDir = value;}
		}

		private string sPrintQueue;
		public string PrintQueue
		{
			get {return this.sPrintQueue;}
			set {this.sPrintQueue = value;}
		}

		private string sPrintGroupDesc;
		public string PrintGroupDesc
		{
			get {return this.sPrintGroupDesc;}
			set {this.sPrintGroupDesc = value;}
		}

		
		public FormPrintGroupManage()
		{
			// Set before InitializeComponent so a form whose id is never assigned opens as a new
			// group.
			this.nPrintGroupId = -1;
			InitializeComponent();
			prtGroup = new BlPrintGroup();	
		}

		private void butCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void butOpslaan_Click(object sender, System.EventArgs e)
		{
			// Text box values are copied to the backing fields first because the business objects
			// below are filled from the properties, not from the controls.
			this.sPrintGroupDesc = this.txtPrintGroupDesc.Text;
			this.sPrintQueue = this.txtPrintQueue.Text;
			this.sPrintSpoolDir = this.txtPrintSpoolDir.Text;
			this.sExternalCode = this.txtExternalCode.Text;
			this.sSystemCode = this.txtSystemCode.Text;
			
			BlPrintGroup bl = new BlPrintGroup();
			bl.PrintGroupId = this.PrintGroupId;
			bl.PrintQueue = this.PrintQueue;
			bl.PrintSpoolDir = this.PrintSpoolDir;
			bl.ExternalCode = this.ExternalCode;
			bl.SystemCode = this.SystemCode;
			if (this.PrintGroupId == -1)
			{
				// The value returned by Insert becomes the form's id, so the description saved
				// next is linked to the new group and the caller can read the id once the dialog
				// closes.
				PrintGroupId = bl.Insert();
			}
			else
			{
				bl.Update();
			};

			// The description is written after the group so that a new group already has its id;
			// it is stored for the session language taken from SecurityCache.
			BlPrintGroupDesc blDesc=new BlPrintGroupDesc();
			blDesc.PrintGroupId = this.PrintGroupId;
			blDesc.PrintGroupDesc = this.PrintGroupDesc;
			LORROLIO.Support.BusinessLayer.SecurityCache sc = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			blDesc.InsertUpdatePrintGroupDesc(sc.LanguageId);
			
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void butDelete_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(GetString("PRINTGROEPVERWIJDEREN"), GetString("BERICHT"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				BlPrintGroup bl = new BlPrintGroup();
				bl.PrintGroupId = this.PrintGroupId;
				// A non-zero result counts as a refusal: a warning is shown and the form stays
				// open with its dialog result unchanged.
				if (bl.Delete() != 0)
				{
					MessageBox.Show(GetString("PRINTGROEPINGEBRUIK"), GetString("BERICHT"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				this.DialogResult = DialogResult.OK;
				this.Close();
			};
		}

		private void FormPrintGroupManage_Load(object sender, System.EventArgs e)
		{
			LORROLIO.Support.BusinessLayer.SecurityCache sc = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			// Fields are reset to empty strings so PropToScreen shows blank boxes for a new group.
			if (this.PrintGroupId == -1)
			{
				this.SystemCode = String.Empty;
				this.ExternalCode = String.Empty;
				this.PrintSpoolDir = String.Empty;
				this.PrintQueue = String.Empty;
				this.PrintGroupDesc = String.Empty;
			}
			else
			{
				this.prtGroup.PrintGroupId = this.PrintGroupId;
				// If the group is not found, the fields keep whatever values they held and the
				// screen is filled from those.
				if (this.prtGroup.LoadById() == true)
				{
					this.SystemCode = this.prtGroup.SystemCode;
					this.ExternalCode = this.prtGroup.ExternalCode;
					this.PrintSpoolDir = this.prtGroup.PrintSpoolDir;
					this.PrintQueue = this.prtGroup.PrintQueue;
					BlPrintGroupDesc bl = new BlPrintGroupDesc();
					bl.PrintGroupId = this.PrintGroupId;
					bl.LanguageId = sc.LanguageId;
					// The description is looked up per language; when none exists for the session
					// language the description field keeps its earlier value.
					if (bl.LoadById() == true)
					{
						this.PrintGroupDesc = bl.PrintGroupDesc;
					};
				};				
			};

			this.PropToScreen();
		}

		/// <summary>
		/// Pushes the backing fields into the text boxes and replaces the designer captions with
		/// localized strings, so it must run after the fields are set.
		/// </summary>
		private void PropToScreen()
		{
			this.txtPrintGroupDesc.Text = this.PrintGroupDesc;
			this.txtPrintQueue.Text = this.PrintQueue;
			this.txtPrintSpoolDir.Text = this.PrintSpoolDir;
			this.txtExternalCode.Text = this.ExternalCode;
			this.txtSystemCode.Text = this.SystemCode;
			this.lblInterneCode.Text = GetString("INTERNECODE1");     //"Interne Code";
			this.lblExterneCode.Text = GetString("EXTERNECODE1");     //"Externe code";
			this.lblMapBestanden.Text = GetString("MAPVOORBESTANDEN"); //"Map voor bestanden";
			this.label1.Text = GetString("SYSTEEM");                      //"Systeem";
			this.label2.Text = GetString("OMSCHRIJVING");                 //"Omschrijving";
			this.butCancel.Text = GetString("ANNULEREN");                 //"Annuleren";
			this.butOpslaan.Text = GetString("OPSLAAN");                  //"Opslaan";
			this.butDelete.Text = GetString("VERWIJDEREN");               //"Verwijderen";
			this.Text = GetString("PRINTERGROEP");                        //"Printer Groep";
		}
	}
}
