/*
 * Dialog for adding or editing a user record: employee number, surname, first name, login code,
 * encoded password and language. The caller passes an object array with those six values in that
 * order; Load fills the fields from it when the number is positive, and a valid OK writes the
 * entered values back into the same array before closing. The password is held encoded in
 * gWachtwoord and only shown through PWScreen.PwToScreen. Assigning a password locks the login
 * code, and Wijzig unlocks it again while resetting the password to the inactive marker. OK checks
 * the number and login code against the dataset from Security.GetUpdatableDataSet.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
namespace StoreManApp
{
	namespace PresentationLayer
	{
		namespace Forms
		{
			public class UserAddForm : StoreManFormDialogBase
			{
				// nummer van de op te nemen employee,
				// wordt ingesteld bij OK
				private  int nEmpId;
				// gemaakte wachtwoord
				// deze kan worden overgenomen uit het bestaande record
				// of nieuw aangemaakt worden
				private string gWachtwoord;
				private System.Windows.Forms.Label label1;
				private System.Windows.Forms.Label label2;
				private System.Windows.Forms.Label label3;
				private System.Windows.Forms.Label label4;
				private System.Windows.Forms.Label label5;
				private System.Windows.Forms.Label label6;
				private System.Windows.Forms.TextBox tbEmployeeId;
				private System.Windows.Forms.TextBox tbAchternaam;
				private System.Windows.Forms.TextBox tbVoornaam;
				private System.Windows.Forms.TextBox tbGebrCode;
				private System.ComponentModel.IContainer components;
				private System.Windows.Forms.Button btnWwToekennen;
				private System.Windows.Forms.TextBox tbWachtwoord;
				private System.Windows.Forms.ComboBox cbTaal;
				private System.Windows.Forms.Button btnCancel;
				private System.Windows.Forms.Button btnOK;
				private System.Windows.Forms.Button btnEerstVrije;
				private System.Windows.Forms.ToolTip toolTip1;
				private System.Windows.Forms.Button btWijzig;
				private System.Windows.Forms.ErrorProvider errorProvider1;
				//parameter array
				private object[]nwewaarden;
				public UserAddForm()
				{
					//
					// Required for Windows Form Designer support
					//
					InitializeComponent();
					// -1 marks a new user; Load and both duplicate tests treat only a positive
					// number as editing an existing record.
					nEmpId = -1;
				}
				/// <summary>
				/// The array is kept by reference, so the values btnOK_Click writes into it are
				/// visible to the caller; index 0 must hold a boxed int for the cast below.
				/// </summary>
				public UserAddForm(object[] waarden)
				{
					PWScreen pws = new PWScreen();
					InitializeComponent();
					nwewaarden = waarden;
					//bijzondere aandacht aan wachtwoord,
					//want die is direct gekodeerd
					gWachtwoord = waarden[4].ToString();
					// empid momenteel nog enigszins overbodig
					// want reeds ingesteld in data grid
					// wanneer null, nieuw aan te maken
					nEmpId = (int)waarden[0];
				}
				/// <summary>
				/// Starts as the value from the constructor, becomes the entered number after a
				/// valid OK and 0 after btnCancel_Click.
				/// </summary>
				public int EmpId
				{
					get
					{
						return this.nEmpId;
					}
				}

				public object[] NweWaarden
				{
					get { return nwewaarden; }
					set { nwewaarden = value; }
				}

				/// <summary>
				/// Clean up any resources being used.
				/// </summary>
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

				/// <summary>
				/// Required method for Designer support - do not modify
				/// the contents of this method with the code editor.
				/// </summary>
				private void InitializeComponent()
				{
					this.components = new System.ComponentModel.Container();
					System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAddForm));
					this.label1 = new System.Windows.Forms.Label();
					this.label2 = new System.Windows.Forms.Label();
					this.label3 = new System.Windows.Forms.Label();
					this.label4 = new System.Windows.Forms.Label();
					this.label5 = new System.Windows.Forms.Label();
					this.label6 = new System.Windows.Forms.Label();
					this.tbEmployeeId = new System.Windows.Forms.TextBox();
					this.tbAchternaam = new System.Windows.Forms.TextBox();
					this.tbVoornaam = new System.Windows.Forms.TextBox();
					this.tbGebrCode = new System.Windows.Forms.TextBox();
					this.btnWwToekennen = new System.Windows.Forms.Button();
					this.tbWachtwoord = new System.Windows.Forms.TextBox();
					this.cbTaal = new System.Windows.Forms.ComboBox();
					this.btnCancel = new System.Windows.Forms.Button();
					this.btnEerstVrije = new System.Windows.Forms.Button();
					this.btnOK = new System.Windows.Forms.Button();
					this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
					this.btWijzig = new System.Windows.Forms.Button();
					this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
					((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
					this.SuspendLayout();
					// 
					// label1
					// 
					this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					this.label1.Location = new System.Drawing.Point(0, 13);
					this.label1.Name = "label1";
					this.label1.Size = new System.Drawing.Size(80, 23);
					this.label1.TabIndex = 9;
					this.label1.Text = "Werknr. Code";
					this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
					// 
					// label2
					// 
					this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					this.label2.Location = new System.Drawing.Point(0, 83);
					this.label2.Name = "label2";
					this.label2.Size = new System.Drawing.Size(80, 23);
					this.label2.TabIndex = 10;
					this.label2.Text = "Achternaam";
					this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
					// 
					// label3
					// 
					this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					this.label3.Location = new System.Drawing.Point(0, 118);
					this.label3.Name = "label3";
					this.label3.Size = new System.Drawing.Size(80, 23);
					this.label3.TabIndex = 11;
					this.label3.Text = "Voornaam";
					this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
					// 
					// label4
					// 
					this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					this.label4.Location = new System.Drawing.Point(0, 48);
					this.label4.Name = "label4";
					this.label4.Size = new System.Drawing.Size(88, 23);
					this.label4.TabIndex = 14;
					this.label4.Text = "Gebruikerscode";
					this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
					// 
					// label5
					// 
					this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					this.label5.Location = new System.Drawing.Point(0, 153);
					this.label5.Name = "label5";
					this.label5.Size = new System.Drawing.Size(80, 23);
					this.label5.TabIndex = 12;
					this.label5.Text = "Wachtwoord";
					this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
					// 
					// label6
					// 
					this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					this.label6.Location = new System.Drawing.Point(0, 190);
					this.label6.Name = "label6";
					this.label6.Size = new System.Drawing.Size(80, 22);
					this.label6.TabIndex = 13;
					this.label6.Text = "Taal";
					this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
					// 
					// tbEmployeeId
					// 
					this.tbEmployeeId.AcceptsReturn = true;
					this.tbEmployeeId.Location = new System.Drawing.Point(96, 16);
					this.tbEmployeeId.Name = "tbEmployeeId";
					this.tbEmployeeId.Size = new System.Drawing.Size(56, 20);
					this.tbEmployeeId.TabIndex = 0;
					// 
					// tbAchternaam
					// 
					this.tbAchternaam.Location = new System.Drawing.Point(96, 86);
					this.tbAchternaam.Name = "tbAchternaam";
					this.tbAchternaam.Size = new System.Drawing.Size(193, 20);
					this.tbAchternaam.TabIndex = 3;
					// 
					// tbVoornaam
					// 
					this.tbVoornaam.Location = new System.Drawing.Point(96, 121);
					this.tbVoornaam.Name = "tbVoornaam";
					this.tbVoornaam.Size = new System.Drawing.Size(194, 20);
					this.tbVoornaam.TabIndex = 4;
					// 
					// tbGebrCode
					// 
					this.tbGebrCode.Location = new System.Drawing.Point(96, 51);
					this.tbGebrCode.Name = "tbGebrCode";
					this.tbGebrCode.Size = new System.Drawing.Size(56, 20);
					this.tbGebrCode.TabIndex = 2;
					// 
					// btnWwToekennen
					// 
					this.btnWwToekennen.FlatStyle = System.Windows.Forms.FlatStyle.System;
					this.btnWwToekennen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					this.btnWwToekennen.Location = new System.Drawing.Point(217, 154);
					this.btnWwToekennen.Name = "btnWwToekennen";
					this.btnWwToekennen.Size = new System.Drawing.Size(56, 23);
					this.btnWwToekennen.TabIndex = 5;
					this.btnWwToekennen.Text = "Nieuw";
					this.toolTip1.SetToolTip(this.btnWwToekennen, "Wachtwoord toekennen");
					this.btnWwToekennen.Click += new System.EventHandler(this.btnWwToekennen_Click);
					// 
					// tbWachtwoord
					// 
					this.tbWachtwoord.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
					this.tbWachtwoord.Enabled = false;
					this.tbWachtwoord.Location = new System.Drawing.Point(96, 156);
					this.tbWachtwoord.Name = "tbWachtwoord";
					this.tbWachtwoord.ReadOnly = true;
					this.tbWachtwoord.Size = new System.Drawing.Size(120, 20);
					this.tbWachtwoord.TabIndex = 15;
					this.tbWachtwoord.TabStop = false;
					// 
					// cbTaal
					// 
					this.cbTaal.AllowDrop = true;
					this.cbTaal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					// cbTaal.ItemHeight = 13 left out: Mono draws no items in a DropDownList whose ItemHeight is set
					this.cbTaal.Location = new System.Drawing.Point(96, 191);
					this.cbTaal.Name = "cbTaal";
					this.cbTaal.Size = new System.Drawing.Size(122, 21);
					this.cbTaal.TabIndex = 6;
					// 
					// btnCancel
					// 
					this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
					this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
					this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					this.btnCancel.Location = new System.Drawing.Point(134, 224);
					this.btnCancel.Name = "btnCancel";
					this.btnCancel.Size = new System.Drawing.Size(72, 23);
					this.btnCancel.TabIndex = 8;
					this.btnCancel.Text = "Annuleren";
					this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
					// 
					// btnEerstVrije
					// 
					this.btnEerstVrije.FlatStyle = System.Windows.Forms.FlatStyle.System;
					this.btnEerstVrije.Location = new System.Drawing.Point(155, 14);
					this.btnEerstVrije.Name = "btnEerstVrije";
					this.btnEerstVrije.Size = new System.Drawing.Size(64, 23);
					this.btnEerstVrije.TabIndex = 1;
					this.btnEerstVrije.Text = "Eerstvrije";
					this.toolTip1.SetToolTip(this.btnEerstVrije, "Eerstvrije nummer");
					this.btnEerstVrije.Click += new System.EventHandler(this.btnEerstVrije_Click);
					// 
					// btnOK
					// 
					this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
					this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
					this.btnOK.Location = new System.Drawing.Point(214, 224);
					this.btnOK.Name = "btnOK";
					this.btnOK.Size = new System.Drawing.Size(72, 23);
					this.btnOK.TabIndex = 7;
					this.btnOK.Text = "OK";
					this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
					// 
					// btWijzig
					// 
					this.btWijzig.FlatStyle = System.Windows.Forms.FlatStyle.System;
					this.btWijzig.Location = new System.Drawing.Point(155, 48);
					this.btWijzig.Name = "btWijzig";
					this.btWijzig.Size = new System.Drawing.Size(64, 23);
					this.btWijzig.TabIndex = 16;
					this.btWijzig.Text = "Wijzig";
					this.toolTip1.SetToolTip(this.btWijzig, "Wijzig. Vereist ingave van nieuw wachtwoord.");
					this.btWijzig.Visible = false;
					this.btWijzig.Click += new System.EventHandler(this.btWijzig_Click);
					// 
					// errorProvider1
					// 
					this.errorProvider1.ContainerControl = this;
					// 
					// UserAddForm
					// 
					this.AcceptButton = this.btnOK;
					this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
					this.CancelButton = this.btnCancel;
					this.ClientSize = new System.Drawing.Size(296, 255);
					this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.btWijzig,
					this.btnOK,
					this.btnEerstVrije,
					this.btnCancel,
					this.cbTaal,
					this.tbWachtwoord,
					this.btnWwToekennen,
					this.tbGebrCode,
					this.tbVoornaam,
					this.tbAchternaam,
					this.tbEmployeeId,
					this.label6,
					this.label5,
					this.label4,
					this.label3,
					this.label2,
					this.label1});
					this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
					this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
					this.Name = "UserAddForm";
					this.Text = "Gebruiker toevoegen";
					this.Load += new System.EventHandler(this.UserAddForm_Load);
					((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
					this.ResumeLayout(false);
					this.PerformLayout();

				}
				/// <summary>
				/// Fails on an empty field or a non-digit; otherwise passes when the number is the
				/// record's own number while editing, or when it is not in the table. Example:
				/// editing user 7 with "7" passes although 7 exists.
				/// </summary>
				bool TestEmpIdIngave(DataSet dsGebrIds)
				{
					int empId;
					// empty field
					bool isTestOk = false;
					if(tbEmployeeId.Text.ToString().Length == 0)
					{
						errorProvider1.SetError(tbEmployeeId, GetString("WERKNEMERSNUMMERISVERPLICHT"));
						return false;
					}
					if(IsNum(tbEmployeeId.Text))
					{
						empId = int.Parse(tbEmployeeId.Text.ToString());
						if((nEmpId > 0 && empId == nEmpId) || IsNieuw(empId, dsGebrIds))
						{
							isTestOk = true;
						}
					}
					return isTestOk;
				}
				/// <summary>
				/// Only ASCII 0 to 9 count, and an empty string passes, which is why the caller
				/// checks length first; it also sets or clears the error on tbEmployeeId.
				/// </summary>
				bool IsNum(string txt)
				{
					// leeg is ok
					foreach(char c in txt)
					{
						if(c < '0' || c > '9')
						{
							errorProvider1.SetError(tbEmployeeId, GetString("ALLEENCIJFERS"));
							return false;
						}
					}
					errorProvider1.SetError(tbEmployeeId, "");
					return true;
				}
				bool IsNieuw(int Id, DataSet dsGebrIds)
				{
					bool nieuw = true;
					// Sorting the shared DefaultView on EmployeeId is needed before Find, which
					// searches the sort key and returns the row position or -1.
					DataView dv = dsGebrIds.Tables["BoEmployee"].DefaultView;
					dv.Sort = NC("EmployeeId");
					// zoek Id tussen bestaande Id's
					int pos = dv.Find(Id);
					if(pos >= 0)
					{
						nieuw = false;
						errorProvider1.SetError(tbEmployeeId, GetString("WERKNEMERBESTAATREEDS") + NC("\n(") + Id.ToString() + ")");
					}
					else
					{
						errorProvider1.SetError(tbEmployeeId, "");
					}
					return nieuw;
				}
				void UserAddForm_Load(object sender, System.EventArgs e)
				{
					SetFormTeksten();
					// voor veldvertaling naar wachtwoord
					PWScreen scw = new PWScreen();
					// The loop runs over a copy, so the collection can change while icons are
					// aligned.
					foreach(Control ctl in new System.Collections.ArrayList(Controls)) // Mono's ErrorProvider adds its icons to Controls
					{
						errorProvider1. SetIconAlignment(ctl, ErrorIconAlignment.MiddleLeft);
					}
					// gecodeerd, dus weer decoderen en tonen:
					tbWachtwoord.Text = scw.PwToScreen(gWachtwoord);
					BlLanguages bl = new BlLanguages();
					// The language names come in the language of the logged-in user.
					DataSet ds = bl.GetDSLanguages(SecurityCache.GetInstance().LanguageId);
					DataView dv = new DataView(ds.Tables[0]);
					cbTaal.DataSource = dv;
					cbTaal.ValueMember = NC("LanguageId");
					cbTaal.DisplayMember = NC("LanguageDesc");
					// With no selection cbTaal.Text stays empty, so btnOK_Click makes the user
					// choose a language.
					cbTaal.SelectedIndex = -1;
					btnEerstVrije.Focus();
					// wijzigen van een bestaande gebruiker uit het data grid
					if(nEmpId > 0)
					{
						tbEmployeeId.Text = nwewaarden[0].ToString();
						tbEmployeeId.Enabled = false;
						btnEerstVrije.Enabled = false;
						tbAchternaam.Text = nwewaarden[1].ToString();
						tbVoornaam.Text = nwewaarden[2].ToString();
						tbGebrCode.Text = nwewaarden[3].ToString();
						// de gebruikerscode is de sleutel van het wachtwoord: alleen via Wijzig
						tbGebrCode.Enabled = gWachtwoord == scw.PwNietActief;
						btWijzig.Visible = !tbGebrCode.Enabled;
						cbTaal.SelectedValue = nwewaarden[5];
					}
				}
				// toon passworddialog
				void btnWwToekennen_Click(object sender, System.EventArgs e)	
				{
					string empIdAchternaam, logName,npassword;
					PWScreen scw = new PWScreen();
					logName = tbGebrCode.Text.ToString();
					// Caption for the password dialog, for example "12. Jansen. jjansen".
					empIdAchternaam = tbEmployeeId.Text.ToString() + ". " + tbAchternaam.Text + ". " + logName;
					// check voor wachtwoord-verplichting
					// doe dit vóór instantiatie van wachtwoord dialoog
					SecurityCache sc = SecurityCache.GetInstance();
					bool HasAccess = sc.HasAccess2((int)SecurityCache.SecurityFunctions.ADMIN_CHANGE_PASSWORD);
					ChangePassword chgpw = new ChangePassword();
					//parameters instellen,laten zien
					chgpw.lblGebruiker.Text = empIdAchternaam; 
					// The current password is asked for unless the user has the admin
					// change-password right, and always when users edit their own account.
					chgpw.AskCurrentPassword = !HasAccess || nEmpId == sc.EmployeeId;
					// werk aan het wachtwoord
					if(chgpw.ShowDialog() != DialogResult.Cancel)
					{
						// nieuwe gebrcode voor het geval dat:
						// wachtwoord wordt toegekend
						Security security = new Security();
						security.Account = logName;
						try
						{
							// On a LORROLIOBusinessLogicException the message is shown and the
							// previous password and field states stay unchanged.
							npassword = security.GetNewPassword(logName,logName,chgpw.txtPasswordOld.Text,chgpw.txtPasswordNew.Text,chgpw.txtPasswordNew2.Text);
							// vertaling in wachtwoord
							// PwToScreen neemt ook het geval notactief mee
							gWachtwoord = npassword;
							tbWachtwoord.Text = scw.PwToScreen(npassword);
							// wijzigen wachtwoord is mogelijk
							tbGebrCode.Enabled = false;
							btWijzig.Visible = true;
						}
						catch(LORROLIOBusinessLogicException bEx)
						{
							MessageBox.Show(bEx.Message);
						}
					}
					chgpw.Dispose();
				}
				void btnOK_Click(object sender, System.EventArgs e)
				{
					// All four checks run without stopping at the first failure, so every wrong
					// field gets its error icon; focus ends on the last failing field.
					bool foutIngave = false;
					Security sec = new Security();
					DataSet dsGebrIds;
					// get all empids / logins from system
					dsGebrIds = new DataSet();
					dsGebrIds = sec.GetUpdatableDataSet();
					if(!TestEmpIdIngave(dsGebrIds))
					{
						tbEmployeeId.Focus();
						tbEmployeeId.SelectAll();
						foutIngave = true;
					}
					else
					{
						errorProvider1.SetError(tbEmployeeId, "");
					}
					// test gebr code
					// isempty? isbestaat? isnieuw;
					if(!TestGebrCodeIngave(dsGebrIds))
					{
						tbGebrCode.Focus();
						tbGebrCode.SelectAll();
						foutIngave = true;
					}
					else
					{
						errorProvider1.SetError(tbGebrCode, "");
					}
					// test achternaam
					if (tbAchternaam.Text == "")
					{
						errorProvider1.SetError(tbAchternaam, GetString("ACHTERNAAMISVERPLICHT"));
						tbAchternaam.Focus();
						foutIngave = true;
					}
					else
					{
						errorProvider1.SetError(tbAchternaam, "");
					}
					// test taal
					if(cbTaal.Text == "")
					{
						errorProvider1.SetError(cbTaal, GetString("TAALKIEZEN"));
						cbTaal.Focus();
						foutIngave = true;
					}
					else
					{
						errorProvider1.SetError(cbTaal, "");
					}
					// alles goed? dan verder
					if(foutIngave)
					{
						// Returning without closing keeps the dialog open with the error icons
						// shown.
						return;
					}
					// The parse cannot meet non-digits here, since TestEmpIdIngave passed.
					nEmpId = int.Parse(tbEmployeeId.Text);
					nwewaarden[0] = nEmpId;
					nwewaarden[1] = tbAchternaam.Text;
					nwewaarden[2] = tbVoornaam.Text;
					nwewaarden[3] = tbGebrCode.Text;
					nwewaarden[4] = gWachtwoord;
					nwewaarden[5] = cbTaal.SelectedValue;
					Close();
				}
				void btnCancel_Click(object sender, System.EventArgs e)
				{
					// 0 tells the caller the dialog was cancelled, unlike -1 for a new user.
					nEmpId = 0;
					Close();
				}
				/// <summary>
				/// Fails on an empty code, or when the code is already in the table, except while
				/// editing with the code unchanged from nwewaarden[3]. Example: editing "jjansen"
				/// and keeping it passes; changing it to another existing code fails.
				/// </summary>
				bool TestGebrCodeIngave(DataSet dsGebrIds)
				{
					string gebrCode = tbGebrCode.Text;
					bool isTestOk = true;
					// leeg?
					if(tbGebrCode.Text.Length == 0)
					{
						errorProvider1.SetError(tbGebrCode, GetString("GEBRUIKERSCODEISVERPLICHT"));
						return false;
					}
					// bestaat al?
					DataView dv = dsGebrIds.Tables["BoEmployee"].DefaultView;
					dv.Sort = NC("LogName");
					int pos = dv.Find(gebrCode);
					// The second half of the condition lets an edited record keep its own code.
					if(pos >= 0 && !(nEmpId > 0 && gebrCode == nwewaarden[3].ToString()))
					{
						isTestOk = false;
						errorProvider1.SetError(tbGebrCode, GetString("GEBRUIKERSCODEBESTAATREEDS") + NC("\n (") + gebrCode + ")");
					}
					return isTestOk;
				}
				/// <summary>
				/// Walks the rows in stored order with a counter starting at 1 and stops at the
				/// first id larger than the counter. Ids 1, 2, 4 give 3; ids 1, 2, 3 give 4. This
				/// finds the first gap only when the rows are in ascending id order, because Rows
				/// ignores the DefaultView sort.
				/// </summary>
				void btnEerstVrije_Click(object sender, System.EventArgs e)
				{
					DataSet ds;
					int eersteVrije = 0;
					Security sec = new Security();
					ds = new DataSet();
					ds = sec.GetUpdatableDataSet();
					int id = 1;
					foreach(DataRow dr in ds.Tables["BoEmployee"].Rows)
					{
						if((int)dr["EmployeeId"] > id)
						{
							break;
						}
						id++;
					}
					eersteVrije = id;
					tbEmployeeId.Text = eersteVrije.ToString();
					tbEmployeeId.Focus();
				}
				/// <summary>
				/// Resets the password to the inactive marker, so OK now stores an inactive
				/// password unless Nieuw assigns a new one.
				/// </summary>
				void btWijzig_Click(object sender, System.EventArgs e)
				{
					PWScreen scw = new PWScreen();
					// voor het geval dat
					tbWachtwoord.Text = scw.PwToScreen(scw.PwNietActief);
					gWachtwoord = scw.PwNietActief;
					btWijzig.Visible = false;
					// Repaints at once so the hidden button disappears before focus moves.
					btWijzig.Update();
					tbGebrCode.Enabled = true;
					tbGebrCode.SelectAll();
					tbGebrCode.Focus();
				}
				/// <summary>
				/// Replaces the designer captions with strings looked up by key; Load calls it
				/// first.
				/// </summary>
				void SetFormTeksten()
				{
					label1.Text = GetString("WERKNRCODE");
					label2.Text = GetString("ACHTERNAAM");
					label3.Text = GetString("VOORNAAM");
					label4.Text = GetString("GEBRUIKERSCODE");
					label5.Text = GetString("WACHTWOORD");
					label6.Text = GetString("TAAL");
					btnWwToekennen.Text = GetString("NIEUW");
					btnCancel.Text = GetString("ANNULEREN");
					btnEerstVrije.Text = GetString("EERSTVRIJE");
					btnOK.Text = GetString("OK");
					btWijzig.Text = GetString("WIJZIG");
					Text = GetString("GEBRUIKERTOEVOEGEN");
				}
			}
		}
	}
}
