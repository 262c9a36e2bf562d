/*
 * Lists every role available in the user's language as checkable items and ticks those held by one
 * employee. The user can change the ticks only when BlJob allows role management. On load, roles
 * are fetched into dsRoles and listed, the employee's jobs are fetched into dsJobs and ticked, and
 * only then is the check handler attached. Any change sets DataGewijzigd: OK writes the ticked
 * roles back through BlJob, and closing by other means asks whether to save first. The write-back
 * relies on the list items and the dsRoles rows sharing one order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using LORROLIO.Support.Tools;
using LORROLIO.Support.PresentationLayer;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp
{
	/// <summary>
	/// Toont de rollen en welke rollen een werknemer heeft
	/// </summary>
	public class JobsForm : LORROLIOFormBase
	{
		private bool IsRoleManagementAllowed;		// True wanneer de gebruiker rollen mag veranderen
		private Button btnOk;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.CheckedListBox clbRoles;
		private System.ComponentModel.Container components = null;
		private bool DataGewijzigd;					// True wanneer de data gewijzigd is en dus bijgewerkt moet worden
		private int GEmpId;							// Werknemer waarvan de rollen gewijzigd moeten worden
		/// <summary>
		/// Language for the role texts; -1 until the load handler reads it from SecurityCache.
		/// </summary>
		private int nLanguageId;
		/// <summary>
		/// All roles in table BoRole; row i belongs to list item i.
		/// </summary>
		private DataSet dsRoles;
		/// <summary>
		/// Jobs of GEmpId in table BoJob, edited in place and sent back as a whole.
		/// </summary>
		private System.Data.DataSet dsJobs;
		private System.Windows.Forms.Label lblRollen;
		private System.Windows.Forms.Label lblGebruiker;

		/// <summary>
		/// Constructor
		/// </summary>
		public JobsForm() : base()
		{
			InitializeComponent();
			nLanguageId = -1;
			IsRoleManagementAllowed = false;

		}

		/// <summary>
		/// Constructor met parameters
		/// </summary>
		/// <param name="EmpId">Werknemer waarvan de rollen getoond moeten worden</param>
		/// <param name="EmpName">Naam van de werknemer</param>
		public JobsForm(int EmpId, string EmpName) : base()
		{
			InitializeComponent();
			// For EmpId 42 the label reads "42. " followed by the name.
			lblUser.Text = EmpId.ToString() + ". " + EmpName;
			GEmpId = EmpId;					// Bewaar het empId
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
				// Vraag of de gewijzigde data doorgevoerd moet worden
				if (DataGewijzigd)					
				{	
					// Asked only when closing with unsaved changes; OK clears DataGewijzigd after
					// saving, so this question is not asked twice.
					if (MessageBox.Show(GetString("JFWijzigen"), GetString("JFGewijz"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
					{
						UpdateJobsTabel();
					}
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobsForm));
			this.lblUser = new System.Windows.Forms.Label();
			this.lblRollen = new System.Windows.Forms.Label();
			this.clbRoles = new System.Windows.Forms.CheckedListBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.lblGebruiker = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblUser
			// 
			this.lblUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblUser.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblUser.Location = new System.Drawing.Point(72, 16);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(160, 23);
			this.lblUser.TabIndex = 0;
			this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRollen
			// 
			this.lblRollen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRollen.Location = new System.Drawing.Point(8, 56);
			this.lblRollen.Name = "lblRollen";
			this.lblRollen.Size = new System.Drawing.Size(64, 23);
			this.lblRollen.TabIndex = 1;
			this.lblRollen.Text = "Rollen";
			// 
			// clbRoles
			// 
			this.clbRoles.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.clbRoles.CheckOnClick = true;
			this.clbRoles.Location = new System.Drawing.Point(72, 56);
			this.clbRoles.Name = "clbRoles";
			this.clbRoles.Size = new System.Drawing.Size(160, 124);
			this.clbRoles.TabIndex = 2;
			this.clbRoles.ThreeDCheckBoxes = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(168, 192);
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
			this.lblGebruiker.Size = new System.Drawing.Size(64, 23);
			this.lblGebruiker.TabIndex = 5;
			this.lblGebruiker.Text = "Gebruiker";
			this.lblGebruiker.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// JobsForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 229);
			this.Controls.Add(this.lblGebruiker);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.clbRoles);
			this.Controls.Add(this.lblRollen);
			this.Controls.Add(this.lblUser);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "JobsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rollen";
			this.Load += new System.EventHandler(this.JobsForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Unload form
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (DataGewijzigd)
			{
				UpdateJobsTabel();
				// Cleared after saving so that Dispose does not offer to save the same changes
				// again.
				DataGewijzigd = false;
				this.Close();
			}
			else this.Close();
		}

		/// <summary>
		/// Haal de rollen voor de huidige werknemer op
		/// </summary>
		private void GetJobs()
		{
			dsJobs = BlJob.GetEmplJobs(GEmpId);
			// Needs GetRoles to have filled the list first, because ticking walks the list items.
			JobsAanvinken();
			// Reset after ticking so the loaded state counts as unchanged.
			DataGewijzigd = false;
		}


		/// <summary>
		/// Zet de vinkjes bij de rollen van de werknemer.
		/// 
		/// Er wordt gecontroleerd of het rollid uit tabel boJob overeenkomt met het rollid uit tabel boRole.
		/// Is dit niet het geval dan wordt het programma niet afgebroken
		/// </summary>
		private void JobsAanvinken()
		{
			int nRoleid;
			string str;
			for ( int i = 0; i < clbRoles.Items.Count; i++)
			{
				str = clbRoles.Items[i].ToString();
				// The first five characters hold the role id, right-aligned by the {0,5} format in
				// GetRoles; for id 12 they are "   12", which Int32.Parse reads as 12 because it
				// allows leading spaces.
				str = str.Substring(0,5);
				nRoleid = Int32.Parse(str);

				clbRoles.SetItemChecked(i, false);	// Alle vinkjes uitzetten
				
				// Loop alle jobs van de gebruiker na om te kijken of het rollid uit tabel boRole voorkomt in tabel boJob	
				for ( int j = 0; j < dsJobs.Tables["BoJob"].Rows.Count; j++)
				{
					int nRoleIdBoJob = (int)dsJobs.Tables["BoJob"].Rows[j]["RoleId"];
					if (nRoleid == nRoleIdBoJob)
					{
						// Hier klopt het rollid uit tabel boRole met tabel boJob
						clbRoles.SetItemChecked( i, true);	// Vinkje zetten
						break;								// De overige jobs van de gebruiker hoeven niet meer gecontroleerd te worden
					}
				}
			}
		}
		/// <summary>
		/// Eventhandler bij iedere wijziging in de checklist
		/// </summary>
		private void clbRoles_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Without permission the new value is set back to the current one, so a click leaves
			// the tick unchanged and nothing is marked as changed.
			if (IsRoleManagementAllowed)
			{
				DataGewijzigd = true;
			}
			else
				e.NewValue = e.CurrentValue;
		}


		/// <summary>
		/// Update jobstabel
		/// </summary>
		private void UpdateJobsTabel()
		{
			int nRoleId;
			// Verwijder alle rollen van de gebruiker
			for (int i = dsJobs.Tables["BoJob"].Rows.Count, j = 0 ; j < i; j++) 
			{
				// Deleting every job row and then adding each ticked role makes the dataset carry
				// the complete new set of roles for the update.
				dsJobs.Tables["BoJob"].Rows[j].Delete();
			}	
			// Voeg alle aangevinkte rollen aan de tabel toe										
			for (int i = 0; i < clbRoles.Items.Count; i++)				
			{
				if ( clbRoles.GetItemCheckState(i) == CheckState.Checked)
				{
					// Item i's role id comes from row i of dsRoles; this holds because GetRoles
					// adds the items in row order and nothing else edits the list.
					nRoleId = (int)dsRoles.Tables["BoRole"].Rows[i]["RoleId"];
					
					object[] IArray =  
					{ GEmpId, nRoleId };				
					// Values go in column order, so the first BoJob column receives GEmpId and the
					// second the role id.
					dsJobs.Tables["BoJob"].Rows.Add(IArray);	// Voeg een rij toe aan de tabel
				}
			}

			// Verwerk de dataset in de database
			BlJob.UpdateJobsByDataset(dsJobs, GEmpId);								
		}

		/// <summary>
		/// Haal de rollen voor de ingestelde taal op
		/// </summary>
		private void GetRoles()
		{
			dsRoles = BlRole.GetRoleDataSet(nLanguageId);

			string sRoleId;
			string str;
			// Haal rollen tabel boRole op per taalcode
			for ( int i = 0; i < dsRoles.Tables["BoRole"].Rows.Count; i++)
			{
				sRoleId = (dsRoles.Tables["BoRole"].Rows[i]["RoleId"]).ToString();
				// RoleId 7 with text Admin gives "    7", a tab and "Admin"; JobsAanvinken parses
				// the padded five-character id back.
				str = String.Format(NC("{0,5}\t{1}"), sRoleId, dsRoles.Tables["BoRole"].Rows[i]["StrValue"].ToString());
				clbRoles.Items.Add(str);
			}
		}


		/// <summary>
		/// Haal rollen op wanneer het form geladen wordt.
		/// </summary>
		private void JobsForm_Load(object sender, System.EventArgs e)
		{
			// Single sign-on
			SecurityCache objSecurityCache = SecurityCache.GetInstance();
			// Read before GetRoles, which uses it to choose the role texts.
			nLanguageId = objSecurityCache.LanguageId;

			// Bepaal of de gebruiker rollen mag wijzigen
			IsRoleManagementAllowed = BlJob.IsRoleManagementAllowed();
			GetRoles();								// Haal alle beschikbare rollen op
			GetJobs();								// Haal alle rollen van de werknemer op

			// Haal tekstwaarden op												
			this.Text = GetString("JFRollen");
			lblRollen.Text = GetString("JFRollen");
			lblGebruiker.Text = GetString("JFGebruiker");
			btnOk.Text = GetString("JFOK");

			// Attached last, so the ticks set by GetJobs neither mark the data as changed nor get
			// undone when management is not allowed.
			clbRoles.ItemCheck +=new ItemCheckEventHandler(clbRoles_ItemCheck);

		}
	}
}
