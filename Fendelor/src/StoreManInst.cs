/*
 * Builds a settings dialog at load time from the option rows that BlBusOption.LoadAllWithDescr
 * returns for the cached language: a check box for each TRUE_FALSE_DT row and a number box with a
 * label for each INT row, all placed in the panel. Each control keeps its DataRow in Tag, and the
 * change handlers read that row to write the new value back through BlBusOption.UpdateValueById
 * right away. Before an AutoTransmit option is switched on, the code checks open receipts or
 * shipments and trackable items and asks for confirmation. SetDisabled then enables or clears the
 * control at the next sequence number and locks an option once it is on.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using StoreManApp.PresentationLayer.Forms;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp
{
	public class StoreManInst : StoreManBaseForm
	{
		#region Wizard Generated Designer Code

		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Panel pnl;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		public StoreManInst()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StoreManInst));
			this.butOK = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.pnl = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// butOK
			// 
			this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butOK.Location = new System.Drawing.Point(372, 254);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 1;
			this.butOK.Text = "&Sluiten";
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// pnl
			// 
			this.pnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnl.BackColor = System.Drawing.SystemColors.Window;
			this.pnl.Location = new System.Drawing.Point(4, 9);
			this.pnl.Name = "pnl";
			this.pnl.Size = new System.Drawing.Size(443, 231);
			this.pnl.TabIndex = 11;
			// 
			// StoreManInst
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(451, 284);
			this.Controls.Add(this.pnl);
			this.Controls.Add(this.butOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FendeLorInst";
			this.Text = "Instellingen";
			this.Load += new System.EventHandler(this.StoreManInst_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rows are laid out top to bottom in the order the data set returns them, and top holds
		/// the y position for the next control.
		/// </summary>
		private void StoreManInst_Load(object sender, System.EventArgs e)
		{
			BlBusOption blBO = new BlBusOption();
			SecurityCache sc = SecurityCache.GetInstance();
			DataSet ds = blBO.LoadAllWithDescr(sc.LanguageId);

			// Maak de controls aan
			int top = 10, seq = 0;
			CheckBox cb;
			NumericUpDown nud;
			Label lbl;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				seq ++;
				string busValueType = (string) dr["BusValueType"];
				switch (busValueType)
				{
					case "TRUE_FALSE_DT":
						cb = new CheckBox();
						cb.AutoSize = true;

						// Rows whose Indent differs from NC("F") are drawn as sub options, shifted
						// 20 pixels right and 3 pixels up.
						if ((string) dr["Indent"] == NC("F"))
							cb.Location = new Point(8, top);
						else
							cb.Location = new Point(28, top - 3);
						cb.UseVisualStyleBackColor = true;
						cb.Size = new Size(80, 17);
						cb.TabIndex = seq;
						cb.Text = dr["BusOptionDescr"].ToString();
						// Checked is set before the CheckedChanged handler is attached, so loading
						// the stored value does not write it back to the database.
						cb.Checked = dr["BusOptionValue"].ToString().Equals(NC("T"));
						// The row in Tag is what the handlers and SetDisabled use to find the
						// option id, system code, indent and sequence.
						cb.Tag = dr;
						cb.CheckedChanged += new System.EventHandler(cb_CheckedChanged);
						pnl.Controls.Add(cb);
						top += 20;
						break;
					case "INT":
						nud = new NumericUpDown();
						if ((string) dr["Indent"] == NC("F"))
							nud.Location = new Point(8, top + 2);
						else
							nud.Location = new Point(28, top + 2);

						// A number row takes 30 pixels instead of 20: with top at 10, the box sits
						// at y 12, the label at y 17, and the next row starts at 40.
						top += 5;
						nud.Size = new Size(42, 20);
						nud.TabIndex = seq;
						// The range is set before Value because Value has to lie between Minimum
						// and Maximum.
						nud.Minimum = 0;
						nud.Maximum = 999;
						nud.Tag = dr;
						int numVal = 0;
						// A stored value that does not parse leaves numVal at 0.
						Int32.TryParse(dr["BusOptionValue"].ToString(), out numVal);
						nud.Value = numVal;
						nud.ValueChanged += new EventHandler(nud_ValueChanged);
						pnl.Controls.Add(nud);
						lbl = new Label();
						lbl.AutoSize = true;
						lbl.Location = new Point(nud.Right + 1, top + 2);
						lbl.TextAlign = ContentAlignment.MiddleLeft;
						// A tab index of 99 sorts the labels after the option controls (while
						// there are fewer than 99 rows), so GetNextControl in SetDisabled steps
						// from one option to the next option.
						lbl.TabIndex = 99;
						lbl.Text = dr["BusOptionDescr"].ToString();
						pnl.Controls.Add(lbl);
						top += 25;
						break;
					default:
						// Other value types get no control, but seq has already been incremented,
						// so tab indices can have gaps.
						continue;
				}
			}

			// Handlers are attached by now, so if SetDisabled clears a checked dependent box here,
			// that change is written to the database through cb_CheckedChanged.
			foreach (Control c in pnl.Controls)
			{
				this.SetDisabled(c);
			}

			this.SetFormTeksten();

			// Size the form to fit the content
			int extraHeight = this.Height - pnl.Height;
			// The panel is anchored on all sides, so it grows or shrinks with the form. With three
			// check boxes, top ends at 70 and the panel becomes 70 pixels high.
			this.Height = top + extraHeight;
		}


		private void butOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void CallProc(int employeeId, string strType, bool withCleanup)
		{
			const int queryId = 5000;
			char charWithCleanup = withCleanup	? 'T' : 'F';

			SecurityCache securCache = SecurityCache.GetInstance();

			XQueryManagerFormsDirect queryMgr = new XQueryManagerFormsDirect();
			XQueryManager.XQueryStatement xqueryStatement = queryMgr.GetStatement(queryId);

			// Add the parameters
			SqlParameter par;
			par = xqueryStatement.m_XQueryCommand.CreateParameter();
			par.ParameterName = NC("@EmployeeId");
			par.SqlDbType     = SqlDbType.Int;
			par.Value         = employeeId;
			xqueryStatement.m_XQueryCommand.Parameters.Add(par);

			par = xqueryStatement.m_XQueryCommand.CreateParameter();
			par.ParameterName = NC("@Type");
			par.SqlDbType     = SqlDbType.VarChar;
			par.Value         = strType;
			xqueryStatement.m_XQueryCommand.Parameters.Add(par);

			par = xqueryStatement.m_XQueryCommand.CreateParameter();
			par.ParameterName = NC("@WithCleanup");
			par.SqlDbType     = SqlDbType.Char;
			par.Value         = charWithCleanup;
			xqueryStatement.m_XQueryCommand.Parameters.Add(par);

			bool error = false;
			try
			{
				xqueryStatement.m_XQueryCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				MessageBox.Show(ex.Message);
				error = true;
			}
			if (! error)
				MessageBox.Show(NC("Aanmaken data gelukt."), NC("Informatie"), 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void nud_ValueChanged(object sender, EventArgs e)
		{
			// Every step of the number box is written at once. A SqlException is only shown, and
			// the control keeps the new value.
			Cursor = Cursors.WaitCursor;
			NumericUpDown nud = (NumericUpDown) sender;
			DataRow dr = (DataRow) nud.Tag;
			BlBusOption blOption = new BlBusOption();
			blOption.BusOptionId = (int) dr["BusOptionId"];
			blOption.BusOptionValue = nud.Value.ToString();
			try { blOption.UpdateValueById(); } 
			catch (SqlException ex) { MessageBox.Show(ex.Message); }
			// The value is checked again, so a SelectionDays value of 0 disables and clears the
			// check box that follows it.
			SetDisabled(sender as Control);
			Cursor = Cursors.Default;
		}

		private void cb_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox cb = (CheckBox) sender;
			// Labels and other controls without a row in Tag are ignored.
			if (cb.Tag == null) return;
			DataRow dr = (DataRow) cb.Tag;
			string sysCode = (string) dr["BusOptionSystemCode"];
			string warning;

			// Check if the setting I try to switch on is one of the AutoTransmit...-settings

			if (sysCode.StartsWith(NC("AutoTransmit")) && cb.Checked)
			{
				// a "main" setting'

				//	Validate if the setting can be switched on
				if ((string) dr["Indent"] != NC("T"))
					if (CountOpenReceipts(sysCode) > 0) 
					{
						// Setting Checked to false raises CheckedChanged again. That nested call
						// skips this validation block because the box is unchecked, and it stores
						// the off value.
						cb.Checked = false;
						return;
					}
				// The Serialnumber registration setting isn't allowed when ExistTrackables
				if (sysCode == NC("AutoTransmitERWithOrder") && ExistTrackables())
				{
					cb.Checked = false;
					return;
				}

				// Before doing something, check if the user is aware of the consequences
				warning  = String.Format(GetString("DEINSTELLING") + " \"{0}\"" + GetString("WORDTDEFINITIEFAANGEZET"), cb.Text);
				// The three text parts are joined with line breaks into one warning that names the
				// option by its check box text.
				warning += "\n";
				warning += GetString("DEZEINSTELLINGBEPAALTOPWELKEWIJZELOGISTIEKETVW");
				warning += "\n";
				warning += GetString("DEINSTELLINGKANNIETMEERWORDENUITGEZET");

				// Cancel unchecks the box, which, through the nested event, stores the off value.
				if (MessageBox.Show(warning, GetString("WAARSCHUWING"), 
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
				{
					cb.Checked = false;
					return;
				}
			}

			// Do the update

			Cursor = Cursors.WaitCursor;
			// The row's option id decides which stored option is updated. The value is NC("T")
			// when checked and NC("F") when not.
			BlBusOption blOption = new BlBusOption();
			blOption.BusOptionId = (int) dr["BusOptionId"];
			if (cb.Checked)
				blOption.BusOptionValue = NC("T");
			else
				blOption.BusOptionValue = NC("F");
			try { blOption.UpdateValueById(); }
			catch (SqlException ex) { MessageBox.Show(ex.Message);}
			// This runs after the update, so an AutoTransmit box that is now checked is disabled
			// and can no longer be switched off from this dialog.
			SetDisabled(sender as Control);
			Cursor = Cursors.Default;
		}

		private bool ExistTrackables()
		{
			// When BlItem reports trackable items, the user is told why the option cannot be
			// enabled, and true blocks it.
			if (BlItem.ExistTrackables())
			{
				string msg = GetString("ERZIJNARTIKELENMETEXEMPLAARREGISTRATIE");
				msg += "\n";
				msg += GetString("DEINSTELLINGKANNIETWORDENAANGEZET");
				MessageBox.Show(msg);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only AutoTransmitIR, AutoTransmitER and AutoTransmitIS are counted. Any other code, such
		/// as AutoTransmitERWithOrder, leaves count at 0 and shows no message.
		/// </summary>
		private int CountOpenReceipts(string SystemCode)
		{
			// Check if there are still open receipts or shipments
			int count = 0;
			string msg = "";
			switch (SystemCode)
			{
				case "AutoTransmitIR":
					count = BlReceipt.CountOpenReceipts(NC("I"));
					break;
				case "AutoTransmitER":
					count = BlReceipt.CountOpenReceipts(NC("E"));
					break;
				case "AutoTransmitIS":
					count = BlShipment.CountOpenShipments(NC("I"));
					break;
			}
			if (count > 0)
			{
				// A count of 1 picks the singular text and a higher count picks the plural text.
				// For example, two open internal receipts give the plural internal receipts
				// message.
				if (count == 1)
				{
					switch (SystemCode)
					{
						case "AutoTransmitIR":
							msg = GetString("ERISNOGEENOPENSTAANDEINTERNEONTVANGST");
							break;
						case "AutoTransmitER":
							msg = GetString("ERISNOGEENOPENSTAANDEEXTERNEONTVANGST");
							break;
						case "AutoTransmitIS":
							msg = GetString("ERISNOGEENOPENSTAANDEINTERNEVERZENDING");
							break;
					}
				}
				else
				{
					switch (SystemCode)
					{
						case "AutoTransmitIR":
							msg = GetString("ERZIJNNOGOPENSTAANDEINTERNEONTVANGSTEN");
							break;
						case "AutoTransmitER":
							msg = GetString("ERZIJNNOGOPENSTAANDEEXTERNEONTVANGSTEN");
							break;
						case "AutoTransmitIS":
							msg = GetString("ERZIJNNOGOPENSTAANDEINTERNEVERZENDINGEN");
							break;
					}
				}
				msg += "\n";
				msg += GetString("DEINSTELLINGKANNIETWORDENAANGEZET");
				MessageBox.Show(msg);
			}
			return count;
		}

		/// <summary>
		/// Only AutoTransmit check boxes and the SelectionDays number box are handled. Any other
		/// control with a row in Tag passes through without change.
		/// </summary>
		private void SetDisabled (Control contr)
		{
			// When a user switches of an AutoTransmit... find the next control with    
			// the same indent and switch it off too

			if (contr.Tag == null) return;
			DataRow dr = (DataRow) contr.Tag;
			string sysCode = (string) dr["BusOptionSystemCode"];

			// Setting auto transmit
			if (sysCode.StartsWith(NC("AutoTransmit")) && contr is CheckBox)
			{
				CheckBox cb = (CheckBox) contr;

				// Only when it's the "main" setting
				if ((string) dr["Indent"] != NC("T"))
				{
					// Get the next checkbox (= setting), they are In Sequence, and do the disabling

					int seq = (int) dr["Sequence"];
					// The next control in tab order is the next option row, because TabIndex
					// follows the load order.
					Control NextControl = pnl.GetNextControl(contr, true);
					if (NextControl is CheckBox)
					{
						DataRow NextDr = (DataRow) NextControl.Tag;
						int NextSeq = (int) NextDr["Sequence"];
						// The dependent box is changed only when its Sequence is exactly one
						// higher than this row's, so the next main option is left alone.
						if (NextSeq == seq + 1)
						{
							CheckBox nextCheckBox = (CheckBox) NextControl;
							if (cb.Checked) 
								nextCheckBox.Enabled = true;
							else
							{
								// Clearing a checked dependent box raises its CheckedChanged,
								// which stores the off value.
								nextCheckBox.Enabled = false;
								nextCheckBox.Checked = false;
							}
						}
					}
				}
				// A checked AutoTransmit box, main or dependent, is disabled so it cannot be
				// unchecked from this dialog.
				if (cb.Checked) 
					cb.Enabled = false;
			}

			// Setting selection days
			if (sysCode == NC("SelectionDays") && contr is NumericUpDown)
			{
				// Only when it's the "main" setting, disable the next checkbox

				int seq = (int) dr["Sequence"];
				Control NextControl = pnl.GetNextControl(contr, true);
				if (NextControl is CheckBox)
				{
					DataRow NextDr = (DataRow) NextControl.Tag;
					int NextSeq = (int) NextDr["Sequence"];
					if (NextSeq == seq + 1)
					{
						CheckBox cb = (CheckBox) NextControl;
						// A SelectionDays value of 0 turns the following option off and disables
						// it. Any other value enables it again but leaves it unchecked.
						if (((NumericUpDown) contr).Value == 0)
						{
							cb.Enabled = false;
							cb.Checked = false;
						}
						else
						{
							cb.Enabled = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces the texts set in the designer with texts looked up by key through GetString.
		/// </summary>
		private void SetFormTeksten ()
		{
			// This method sets the texts on the form based on the selected language

			this.butOK.Text    = GetString("&SLUITEN");

			this.Text          = GetString("INSTELLINGEN");
		}
	}
}
