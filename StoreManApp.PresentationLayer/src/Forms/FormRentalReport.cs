/*
 * Collects a client filter and a return-date range, then opens a line-printer report with them.
 * The client number box accepts digits or "*" for all clients. Leaving the box validates and loads
 * the client through LeesClient, while the "..." button opens a search dialog through ZoekClient;
 * both paths show the result in lblKlantDetails through the vulOsClientInfo overloads.
 * currentClient and clientNumber hold the last lookup, and AcceptButton switches between the
 * search and show buttons as the user types or picks a client. The show handler builds SQL
 * parameters from the date pickers, the session language and the trimmed box text and passes them
 * to an AutoReportLinePrinter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Xceed.Grid;
using System.Data.SqlClient;
using System.Collections;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Summary description for FormRentalReport.
	/// </summary>
	public class FormRentalReport : StoreManBaseForm
	{
		private System.Windows.Forms.Label lblPASGeblokkeerd;
		private System.Windows.Forms.Label lblKlantDetails;
		private System.Windows.Forms.Button btnZoekKlant;
		private System.Windows.Forms.TextBox tbKlantNr;
		private System.Windows.Forms.Label lblKlantnummer;
		/// <summary>
		/// Number and last name of the last client shown; clientNumber is what Escape restores in
		/// the text box, and it stays empty until a client is loaded.
		/// </summary>
		private string clientNumber;
		private string clientName;
		private int nLanguageId;
		private int nEmplId;
		private BlClient currentClient;
		private System.Windows.Forms.Label lblDatumVanaf;
		private System.Windows.Forms.Label lblDatumTm;
		private System.Windows.Forms.DateTimePicker dateTimeV;
		private System.Windows.Forms.DateTimePicker dateTimeTM;
		private System.Windows.Forms.Button butClose;
		private System.Windows.Forms.Button butInitialize;
		private System.Windows.Forms.Button butWeergeven;
		private System.Windows.Forms.Label label4;
		private System.ComponentModel.IContainer components;

		public FormRentalReport()
		{
			InitializeComponent();
			clientNumber = String.Empty;
			clientName = String.Empty;
			currentClient = null;
		}

		private void btnZoekKlant_Click(object sender, System.EventArgs e)
		{
			this.ZoekClient();
			// A cancelled search leaves currentClient null, so the box falls back to "*" and the
			// all-clients text.
			if (currentClient != null)
			{
				this.vulOsClientInfo(currentClient);
				this.dateTimeV.Focus();
			}
			else
			{
				this.vulOsClientInfo("*");
		 		this.dateTimeV.Focus();
			}
		}

		/// <summary>
		/// Accepts a trimmed string made only of number characters or exactly "*"; for example "
		/// 123 " and "*" pass, "12a" fails.
		/// </summary>
		private bool IsValid(String str)
		{
			str = str.Trim();

			if (IsNumeric(str) || str == "*")
			{
				return true;
			};

			return false;
		}

		private bool IsNumeric(String str)
		{
			// Char.IsNumber also accepts Unicode number characters beyond 0-9, and an empty string
			// returns true because the loop never runs.
			for (int i = 0; i < str.Length; i++)
			{
				if (!Char.IsNumber(str[i]))
				{
					return false;
				};
			};

			return true;
		}

		/// <summary>
		/// Returns false only when the text is invalid (after a message) or belongs to a client
		/// flagged as new; otherwise it returns true, with currentClient set to the loaded client
		/// or null. An empty box returns true with currentClient null.
		/// </summary>
		private bool LeesClient()
		{
			currentClient = null;

			tbKlantNr.Text = tbKlantNr.Text.Trim();

			if (tbKlantNr.Text.Length > 0)
			{
				if (!IsValid(tbKlantNr.Text))
				{
					MessageBox.Show(GetString("ONGELDIGKLANTNUMMER"));
					tbKlantNr.SelectAll();
					tbKlantNr.Focus();
					return false;
				};

				if (IsNumeric(tbKlantNr.Text) == true)
				{
					BlClient bl = new BlClient();

					if (bl.ClientLoadByClientNo(tbKlantNr.Text, nLanguageId) == true && bl.IsNewClient == true) 
					{
						return false;
					};

					// A ClientId of -1 after loading means no client matched the number.
					if (bl.ClientId != -1)
					{
						currentClient = bl;
					}
					else
					{
						currentClient = null;
					};
				}
				else
				{
					currentClient = null;
				};
			};

			return true;
		}

		private void ZoekClient()
		{
			FormZoekOsClient form = new FormZoekOsClient();

			// "*" is sent to the search dialog as an empty number, so the search starts
			// unfiltered.
			if (tbKlantNr.Text.Trim() == "*")
			{
				form.ClientNr = String.Empty;
			}
			else
			{
				form.ClientNr = tbKlantNr.Text.Trim();
			};
			form.LanguageId = nLanguageId;

			DialogResult dlgr  = form.ShowDialog();

			if (dlgr == DialogResult.OK)
			{
				String sClientNr = form.ClientNr;

				BlClient bl = new BlClient();
				
				// BL object aanmaken
				bl.ClientLoadByClientNo(sClientNr, nLanguageId);

				
				currentClient = bl;

				// After a pick, Enter runs the report; after a cancel, Enter reopens the search.
				this.AcceptButton = butWeergeven;
			}
			else
			{
				currentClient =  null;

				this.AcceptButton = btnZoekKlant;
			};
		}

		/// <summary>
		/// Only "*" is handled; any other string leaves the box and details unchanged.
		/// </summary>
		private void vulOsClientInfo(String str)
		{
			if (str.Trim() == "*")
			{
				if (tbKlantNr.Text != "*")
				{
					tbKlantNr.Text = "*";
				};
				lblKlantDetails.Text = GetString("ALLEKLANTEN"); //"Alle Klanten";
			};
		}

		/// <summary>
		/// Builds a multi-line summary: name parts joined by spaces, skipping an empty salutation
		/// or first name, then phone, e-mail and postal code lines; for postal code P and street
		/// number N the last line ends "P / N".
		/// </summary>
		private void vulOsClientInfo(BlClient blc)
		{
			Int64 nCl = blc.ClientId;
			clientName = blc.LastName;
			clientNumber = blc.ClientNr;

			tbKlantNr.Text = blc.ClientNr;

			if (nCl != -1)
			{
				lblKlantDetails.Text = "";

				if (blc.Salutation != "") lblKlantDetails.Text += blc.Salutation + " ";
				if (blc.FirstName != "") lblKlantDetails.Text += blc.FirstName + " ";

				lblKlantDetails.Text += blc.LastName;
				lblKlantDetails.Text += "\n" + GetString("TEL"); // Tel:
				if (blc.PhoneNumber != "") lblKlantDetails.Text += blc.PhoneNumber;
				lblKlantDetails.Text += "\n" + GetString("EMAIL");  //email: 
				if (blc.Email != "") lblKlantDetails.Text += blc.Email;
				lblKlantDetails.Text += "\n" + GetString("POSTCODEHUISNR");//Postcode / huisnr: 
				lblKlantDetails.Text += blc.PostalCode;
				// The " / " separator is added only for a non-empty street number; a null number
				// appends nothing.
				if (blc.StreetNo != null)
				{
					if (blc.StreetNo.Length > 0) lblKlantDetails.Text += " / ";
				}
				lblKlantDetails.Text += blc.StreetNo;
			}
			else
			{
				lblKlantDetails.Text = GetString("KLANTBESTAATNIETMEER");//"Klant bestaat niet meer";
			}
		}

		private void butClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void FormRentalReport_Load(object sender, System.EventArgs e)
		{
			SecurityCache sc = SecurityCache.GetInstance();
			nLanguageId = sc.LanguageId;
			nEmplId = sc.EmployeeId;
			
			// The designer creates the box read-only and the search button disabled; both are
			// enabled here before the defaults are set.
			this.tbKlantNr.ReadOnly = false;
			this.tbKlantNr.Enabled = true;
			this.btnZoekKlant.Enabled = true;
			this.Initialiseer();
			
			SetFormTeksten();
		}

		private void Initialiseer()
		{
			tbKlantNr.Text ="*";
			// The default range runs from 15 days ago to yesterday, both at the current time of
			// day.
			this.dateTimeTM.Value = DateTime.Now.AddDays(-1);
			this.dateTimeV.Value = DateTime.Now.AddDays(-15);
			lblKlantDetails.Text = GetString("ALLEKLANTEN");
		}

		private void SetFormTeksten()
		{
			this.Text = GetString("LIJSTOPENSTAANDEVERHUUR"); //"Lijst openstaande verhuur";
			lblKlantnummer.Text = GetString("KLANTNUMMER"); // "Klantnummer";
			label4.Text = GetString("DATUMTERUGBRENGENTUSSEN"); // "Datum terugbrengen tussen:";
			lblDatumVanaf.Text = GetString("DATUMVANAF"); //"Datum vanaf
			lblDatumTm.Text = GetString("DATUMTM"); //"Datum t/m";
			butWeergeven.Text = GetString("WEERGEVEN"); //"Weergeven";
			butInitialize.Text = GetString("INITIALISEREN"); //"Initialiseren";
			this.lblPASGeblokkeerd.Text = GetString("LETOPKLANTPASGEBLOKKEERD"); //"LET OP: Klantpas geblokkeerd";
			butClose.Text = GetString("SLUITEN"); //"Sluiten";
		}

		private void tbKlantNr_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Keys kd = e.KeyCode;

			if (kd == Keys.Escape)
			{
				tbKlantNr.Text = clientNumber;
			};
		}

		private void tbKlantNr_Leave(object sender, System.EventArgs e)
		{
			// Under Mono the main window's activation (when a message box closes) raises Leave
			// again while the focus stays here.
			if (ActiveControl == tbKlantNr)
			{
				return;
			};

			if (tbKlantNr.Text.Trim() == "*")
			{
				this.vulOsClientInfo("*");
				return;
			};

			// On an invalid number or a new-client number, focus returns to the box so the user
			// must correct it before moving on.
			if (this.LeesClient() == false)
			{
				tbKlantNr.Focus();
				return;
			};

			if (currentClient != null)
			{
				this.vulOsClientInfo(currentClient);
			}
			else
			{
				// currentClient is null here when a numeric number matched no client, and also
				// when the box was left empty.
				MessageBox.Show(GetString("KLANTBESTAATNIETMEER1"));

				lblKlantDetails.Text = String.Empty;

				tbKlantNr.Focus();
			};
		}

		private void tbKlantNr_TextChanged(object sender, System.EventArgs e)
		{
			 // Any edit makes Enter trigger the search button again until a client is picked.
			 this.AcceptButton = btnZoekKlant;
		}

		private void butWeergeven_Click(object sender, System.EventArgs e)
		{
			SecurityCache sc = SecurityCache.GetInstance();
			string sClientNr = String.Empty;
			if (currentClient != null)
			{
				sClientNr = currentClient.ClientNr;
			}
			AutoReportLinePrinter rep;
			DateTime dtFrom = dateTimeV.Value;
			DateTime dtTill = dateTimeTM.Value;
			this.nLanguageId = sc.LanguageId;
			rep = new AutoReportLinePrinter();
			rep.MdiParent = MdiParent;
			// The report window opens as a child of this form's MDI parent and receives the base
			// form's ACARM value.
			rep.ACARM = base.ACARM;

			// initialisereren parameters
			SqlParameter sqlpar;
			ArrayList alParameters = new ArrayList();

			sqlpar = new SqlParameter();
			sqlpar.ParameterName = NC("@DatumVanaf");
			sqlpar.SqlDbType = SqlDbType.DateTime;
			sqlpar.Value = dtFrom;
			alParameters.Add(sqlpar);

			sqlpar = new SqlParameter();
			sqlpar.ParameterName = NC("@DatumTotMet");
			sqlpar.SqlDbType = SqlDbType.DateTime;
			sqlpar.Value = dtTill;
			alParameters.Add(sqlpar);

			sqlpar = new SqlParameter();
			sqlpar.ParameterName = NC("@LanguageId");
			sqlpar.SqlDbType = SqlDbType.Int;
			sqlpar.Value = sc.LanguageId;
			alParameters.Add(sqlpar);

			sqlpar = new SqlParameter();
			sqlpar.ParameterName = NC("@ClientRequested");
			sqlpar.SqlDbType = SqlDbType.VarChar;
			// The client filter comes from the box text, so "*" is passed as-is and a number typed
			// but not yet validated is used as typed.
			sqlpar.Value = tbKlantNr.Text.Trim();
			alParameters.Add(sqlpar);

			// repnaam
			rep.ReportCode=NC("LPRtDue"); //"LPRtDue";
			
			rep.Parameters = alParameters;

			rep.ShowReport();
		}

		private void butInitialize_Click(object sender, System.EventArgs e)
		{
			Initialiseer();
		}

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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblPASGeblokkeerd = new System.Windows.Forms.Label();
			this.lblKlantDetails = new System.Windows.Forms.Label();
			this.btnZoekKlant = new System.Windows.Forms.Button();
			this.tbKlantNr = new System.Windows.Forms.TextBox();
			this.lblKlantnummer = new System.Windows.Forms.Label();
			this.lblDatumVanaf = new System.Windows.Forms.Label();
			this.lblDatumTm = new System.Windows.Forms.Label();
			this.dateTimeV = new System.Windows.Forms.DateTimePicker();
			this.dateTimeTM = new System.Windows.Forms.DateTimePicker();
			this.butClose = new System.Windows.Forms.Button();
			this.butInitialize = new System.Windows.Forms.Button();
			this.butWeergeven = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblPASGeblokkeerd
			// 
			this.lblPASGeblokkeerd.AutoSize = true;
			this.lblPASGeblokkeerd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPASGeblokkeerd.ForeColor = System.Drawing.Color.Red;
			this.lblPASGeblokkeerd.Location = new System.Drawing.Point(188, 76);
			this.lblPASGeblokkeerd.Name = "lblPASGeblokkeerd";
			this.lblPASGeblokkeerd.Size = new System.Drawing.Size(233, 16);
			this.lblPASGeblokkeerd.TabIndex = 28;
			this.lblPASGeblokkeerd.Text = "LET OP: KLANTPAS GEBLOKKEERD";
			this.lblPASGeblokkeerd.Visible = false;
			// 
			// lblKlantDetails
			// 
			this.lblKlantDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblKlantDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblKlantDetails.Location = new System.Drawing.Point(192, 6);
			this.lblKlantDetails.Name = "lblKlantDetails";
			this.lblKlantDetails.Size = new System.Drawing.Size(228, 70);
			this.lblKlantDetails.TabIndex = 27;
			// 
			// btnZoekKlant
			// 
			this.btnZoekKlant.Enabled = false;
			this.btnZoekKlant.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnZoekKlant.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnZoekKlant.Location = new System.Drawing.Point(161, 4);
			this.btnZoekKlant.Name = "btnZoekKlant";
			this.btnZoekKlant.Size = new System.Drawing.Size(24, 23);
			this.btnZoekKlant.TabIndex = 25;
			this.btnZoekKlant.Text = "...";
			this.btnZoekKlant.Click += new System.EventHandler(this.btnZoekKlant_Click);
			// 
			// tbKlantNr
			// 
			this.tbKlantNr.Location = new System.Drawing.Point(89, 6);
			this.tbKlantNr.Name = "tbKlantNr";
			this.tbKlantNr.ReadOnly = true;
			this.tbKlantNr.Size = new System.Drawing.Size(71, 20);
			this.tbKlantNr.TabIndex = 24;
			this.tbKlantNr.Leave += new System.EventHandler(this.tbKlantNr_Leave);
			this.tbKlantNr.TextChanged += new System.EventHandler(this.tbKlantNr_TextChanged);
			this.tbKlantNr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbKlantNr_KeyDown);
			// 
			// lblKlantnummer
			// 
			this.lblKlantnummer.AutoSize = true;
			this.lblKlantnummer.Location = new System.Drawing.Point(18, 9);
			this.lblKlantnummer.Name = "lblKlantnummer";
			this.lblKlantnummer.Size = new System.Drawing.Size(68, 13);
			this.lblKlantnummer.TabIndex = 26;
			this.lblKlantnummer.Text = "Klantnummer";
			// 
			// lblDatumVanaf
			// 
			this.lblDatumVanaf.AutoSize = true;
			this.lblDatumVanaf.Location = new System.Drawing.Point(18, 145);
			this.lblDatumVanaf.Name = "lblDatumVanaf";
			this.lblDatumVanaf.Size = new System.Drawing.Size(68, 13);
			this.lblDatumVanaf.TabIndex = 29;
			this.lblDatumVanaf.Text = "Datum vanaf";
			// 
			// lblDatumTm
			// 
			this.lblDatumTm.AutoSize = true;
			this.lblDatumTm.Location = new System.Drawing.Point(18, 182);
			this.lblDatumTm.Name = "lblDatumTm";
			this.lblDatumTm.Size = new System.Drawing.Size(57, 13);
			this.lblDatumTm.TabIndex = 30;
			this.lblDatumTm.Text = "Datum t/m";
			// 
			// dateTimeV
			// 
			this.dateTimeV.Location = new System.Drawing.Point(89, 141);
			this.dateTimeV.Name = "dateTimeV";
			this.dateTimeV.Size = new System.Drawing.Size(200, 20);
			this.dateTimeV.TabIndex = 31;
			// 
			// dateTimeTM
			// 
			this.dateTimeTM.Location = new System.Drawing.Point(89, 178);
			this.dateTimeTM.Name = "dateTimeTM";
			this.dateTimeTM.Size = new System.Drawing.Size(200, 20);
			this.dateTimeTM.TabIndex = 32;
			// 
			// butClose
			// 
			this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butClose.Location = new System.Drawing.Point(361, 220);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(75, 23);
			this.butClose.TabIndex = 33;
			this.butClose.Text = "Sluiten";
			this.butClose.UseVisualStyleBackColor = true;
			this.butClose.Click += new System.EventHandler(this.butClose_Click);
			// 
			// butInitialize
			// 
			this.butInitialize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butInitialize.Location = new System.Drawing.Point(280, 220);
			this.butInitialize.Name = "butInitialize";
			this.butInitialize.Size = new System.Drawing.Size(75, 23);
			this.butInitialize.TabIndex = 34;
			this.butInitialize.Text = "Initialiseren";
			this.butInitialize.UseVisualStyleBackColor = true;
			this.butInitialize.Click += new System.EventHandler(this.butInitialize_Click);
			// 
			// butWeergeven
			// 
			this.butWeergeven.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butWeergeven.Location = new System.Drawing.Point(199, 220);
			this.butWeergeven.Name = "butWeergeven";
			this.butWeergeven.Size = new System.Drawing.Size(75, 23);
			this.butWeergeven.TabIndex = 35;
			this.butWeergeven.Text = "Weergeven";
			this.butWeergeven.UseVisualStyleBackColor = true;
			this.butWeergeven.Click += new System.EventHandler(this.butWeergeven_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(18, 107);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(141, 13);
			this.label4.TabIndex = 36;
			this.label4.Text = "Datum terugbrengen tussen:";
			// 
			// FormRentalReport
			// 
			this.ClientSize = new System.Drawing.Size(448, 254);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.butWeergeven);
			this.Controls.Add(this.butInitialize);
			this.Controls.Add(this.butClose);
			this.Controls.Add(this.dateTimeTM);
			this.Controls.Add(this.dateTimeV);
			this.Controls.Add(this.lblDatumTm);
			this.Controls.Add(this.lblDatumVanaf);
			this.Controls.Add(this.lblPASGeblokkeerd);
			this.Controls.Add(this.lblKlantDetails);
			this.Controls.Add(this.btnZoekKlant);
			this.Controls.Add(this.tbKlantNr);
			this.Controls.Add(this.lblKlantnummer);
			this.Name = "FormRentalReport";
			this.Text = "Lijst openstaande verhuur";
			this.Load += new System.EventHandler(this.FormRentalReport_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		
	}
}
