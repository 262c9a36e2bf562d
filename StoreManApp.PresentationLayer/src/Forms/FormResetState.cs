/*
 * Shows a warning dialog with one button that calls BlFormState.ResetAll and then closes the form.
 * The designer texts are replaced on Load by localized strings, and the form registers for state
 * tracking through HasState.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;


namespace StoreManApp.PresentationLayer.Forms
{
	public class FormResetState : StoreManBaseForm
	{
		private System.Windows.Forms.Label lblWarning;
		private System.Windows.Forms.Label lblTxt1;
		private System.Windows.Forms.Label lblTxt2;
		private System.Windows.Forms.Label lblTxt3;
		private System.Windows.Forms.Button butResetAll;
		private System.ComponentModel.IContainer components;
	
		public FormResetState()
		{
			InitializeComponent();
			//add to aggregated forms for state tracking
			HasState = true;
		}

		/// <param name="disposing"></param>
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
		private void InitializeComponent()
		{
			this.lblWarning = new System.Windows.Forms.Label();
			this.lblTxt1 = new System.Windows.Forms.Label();
			this.lblTxt2 = new System.Windows.Forms.Label();
			this.lblTxt3 = new System.Windows.Forms.Label();
			this.butResetAll = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblWarning
			// 
			this.lblWarning.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWarning.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblWarning.Location = new System.Drawing.Point(8, 8);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size(100, 16);
			this.lblWarning.TabIndex = 0;
			this.lblWarning.Text = "Opgelet";
			// 
			// lblTxt1
			// 
			this.lblTxt1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblTxt1.Location = new System.Drawing.Point(16, 32);
			this.lblTxt1.Name = "lblTxt1";
			this.lblTxt1.Size = new System.Drawing.Size(376, 24);
			this.lblTxt1.TabIndex = 1;
			this.lblTxt1.Text = "Met deze functie verwijdert u de scherminstellingen van alle gebruikers.";
			// 
			// lblTxt2
			// 
			this.lblTxt2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblTxt2.Location = new System.Drawing.Point(16, 56);
			this.lblTxt2.Name = "lblTxt2";
			this.lblTxt2.Size = new System.Drawing.Size(368, 32);
			this.lblTxt2.TabIndex = 2;
			this.lblTxt2.Text = "De scherminstellingen van een specifieke gerbruiker kan u herstellen via de func" +
				"tie gebruikersbeheer.";
			// 
			// lblTxt3
			// 
			this.lblTxt3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblTxt3.Location = new System.Drawing.Point(16, 88);
			this.lblTxt3.Name = "lblTxt3";
			this.lblTxt3.Size = new System.Drawing.Size(360, 32);
			this.lblTxt3.TabIndex = 3;
			this.lblTxt3.Text = "U kan de optie aanroepen door in het scherm rechts te klikken op een gebruiker.";
			// 
			// butResetAll
			// 
			this.butResetAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butResetAll.Location = new System.Drawing.Point(48, 128);
			this.butResetAll.Name = "butResetAll";
			this.butResetAll.Size = new System.Drawing.Size(272, 32);
			this.butResetAll.TabIndex = 4;
			this.butResetAll.Text = "Herstel alle scherminstellingen voor alle gebruikers";
			this.butResetAll.Click += new System.EventHandler(this.button1_Click);
			// 
			// FormResetState
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 174);
			this.Controls.Add(this.butResetAll);
			this.Controls.Add(this.lblTxt3);
			this.Controls.Add(this.lblTxt2);
			this.Controls.Add(this.lblTxt1);
			this.Controls.Add(this.lblWarning);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "FormResetState";
			this.Text = "Scherminstellingen herstellen";
			this.Load += new System.EventHandler(this.FormResetState_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The wait cursor covers the blocking ResetAll call and is restored before the form
		/// closes.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			BlFormState.ResetAll();
			this.Cursor = Cursors.Default;
			this.Close();//close because we won't check gui updates anyway
		}

		/// <summary>
		/// The designer texts are only fallbacks; each Load overwrites the title, the four labels
		/// and the button text with GetString values.
		/// </summary>
		private void FormResetState_Load(object sender, System.EventArgs e)
		{
			this.Text			= GetString("SCHERMINSTELLINGENHERSTELLEN");
			this.lblWarning.Text= GetString("ResetWarning");
			this.lblTxt1.Text	= GetString("ResetStateR1");
			this.lblTxt2.Text	= GetString("ResetStateR2");
			this.lblTxt3.Text	= GetString("ResetStateR3");
			this.butResetAll.Text=GetString("ResetStateBut");
		}

	}
}
