/*
 * Lets the user pick the receipt printer or a Windows printer, or skips the choice when
 * configuration enables only one. The constructor reads PosReceiptPrinter and WindowsPrinter. When
 * exactly one is "TRUE", it preselects that printer and the Load handler closes the form with OK
 * before any input. Otherwise the buttons and pictures set PrinterType and DialogResult, and
 * Cancel gives None.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	public class FormSelectOutputFormat : StoreManFormDialogBase
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Button butOnReceipt;
		private System.Windows.Forms.Button butOnStandardPrinter;
		private System.Windows.Forms.Button butCancel;
		private System.ComponentModel.IContainer components;

		public bool bCancelled;
		private bool bAutoSelect = false;
		private PrinterTypes selectedPrinter;

		/// <summary>
		/// None stays the value until a choice is made, and is set again by Cancel.
		/// </summary>
		public enum PrinterTypes
		{
			ReceiptPrinter = 0,
			WindowsPrinter = 1,
			None = 2
		}

		public PrinterTypes PrinterType
		{
			get
			{
				return selectedPrinter;
			}
		}

		public FormSelectOutputFormat()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.bCancelled = false;
			selectedPrinter = PrinterTypes.None;
			if (!DesignMode)
			{
				// Appending string.Empty turns a missing setting into an empty string before
				// ToUpper, so an absent key counts as not TRUE. Case is ignored, e.g. "true"
				// matches.
				String bonprinter = (LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("PosReceiptPrinter") + string.Empty).ToUpper();
				String windowsPrinter = (LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("WindowsPrinter") + string.Empty).ToUpper();

				// Example: both TRUE, or neither, shows the form. Only PosReceiptPrinter TRUE
				// preselects ReceiptPrinter, and only WindowsPrinter TRUE preselects
				// WindowsPrinter.
				if ((bonprinter.Equals(NC("TRUE"))) && (windowsPrinter.Equals(NC("TRUE"))))
				{
					// beide zijn true dus run het standaard formulier
					bAutoSelect = false;
				}
				else if (bonprinter.Equals(NC("TRUE")))
				{
					bAutoSelect = true;
					selectedPrinter = PrinterTypes.ReceiptPrinter;
				}
				else if (windowsPrinter.Equals(NC("TRUE")))
				{
					bAutoSelect = true;
					selectedPrinter = PrinterTypes.WindowsPrinter;
				}
				else
				{
					// beide false dus formulier
					bAutoSelect = false;
				}
			}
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormSelectOutputFormat));
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.butOnReceipt = new System.Windows.Forms.Button();
			this.butOnStandardPrinter = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(216, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Selecteer uw uitvoerformaat:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 48);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(56, 50);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(16, 104);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(56, 50);
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
			// 
			// butOnReceipt
			// 
			this.butOnReceipt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOnReceipt.Location = new System.Drawing.Point(80, 64);
			this.butOnReceipt.Name = "butOnReceipt";
			this.butOnReceipt.Size = new System.Drawing.Size(144, 23);
			this.butOnReceipt.TabIndex = 3;
			this.butOnReceipt.Text = "Bonprinter (strook)";
			this.butOnReceipt.Click += new System.EventHandler(this.butOnReceipt_Click);
			// 
			// butOnStandardPrinter
			// 
			this.butOnStandardPrinter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOnStandardPrinter.Location = new System.Drawing.Point(80, 120);
			this.butOnStandardPrinter.Name = "butOnStandardPrinter";
			this.butOnStandardPrinter.Size = new System.Drawing.Size(144, 23);
			this.butOnStandardPrinter.TabIndex = 4;
			this.butOnStandardPrinter.Text = "Windows Printer (A4)";
			this.butOnStandardPrinter.Click += new System.EventHandler(this.butOnStandardPrinter_Click);
			// 
			// butCancel
			// 
			this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butCancel.Location = new System.Drawing.Point(149, 160);
			this.butCancel.Name = "butCancel";
			this.butCancel.TabIndex = 5;
			this.butCancel.Text = "Annuleren";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// FormSelectOutputFormat
			// 
			this.AcceptButton = this.butOnStandardPrinter;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(230, 188);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOnStandardPrinter);
			this.Controls.Add(this.butOnReceipt);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "FormSelectOutputFormat";
			this.Text = "Uitvoerformaat";
			this.Load += new System.EventHandler(this.FormSelectOutputFormat_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each picture acts as the button beside it.
		/// </summary>
		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			butOnReceipt_Click(sender, e);
		}

		private void pictureBox2_Click(object sender, System.EventArgs e)
		{
			butOnStandardPrinter_Click(sender, e);
		}

		private void butOnReceipt_Click(object sender, System.EventArgs e)
		{
			this.selectedPrinter = PrinterTypes.ReceiptPrinter;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void butOnStandardPrinter_Click(object sender, System.EventArgs e)
		{
			this.selectedPrinter = PrinterTypes.WindowsPrinter;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void butCancel_Click(object sender, System.EventArgs e)
		{
			this.selectedPrinter = PrinterTypes.None;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void FormSelectOutputFormat_Load(object sender, System.EventArgs e)
		{
			// Texts are loaded before the auto-select check. With auto-select, the dialog returns
			// OK with the PrinterType chosen in the constructor.
			this.SetFormText();
			if (this.bAutoSelect)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Replaces the designer's fixed texts with strings looked up by key through GetString.
		/// </summary>
		private void SetFormText()
		{
			this.Text = this.GetString("OutputFormat");
			this.label1.Text = this.GetString("SelectOutputFormat");
			this.butOnReceipt.Text = this.GetString("ReceiptPrint");
			this.butOnStandardPrinter.Text = this.GetString("WinPrint");
			this.butCancel.Text = this.GetString("Cancel");
		}
	}
}
