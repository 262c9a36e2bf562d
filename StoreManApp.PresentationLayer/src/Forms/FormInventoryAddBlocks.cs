/*
 * Dialog that shows the current block count and asks how many blocks to add, from 0 up to 999 with
 * 1 preset. The caller sets CurrentBlocks before showing it and reads NewBlocks only after
 * DialogResult.OK. Escape and the cancel button return Cancel through CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Vraagt hoeveel blokken aan een inventarisatie worden toegevoegd.
	/// </summary>
	public class FormInventoryAddBlocks : StoreManFormDialogBase
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblBlokken;
		private System.Windows.Forms.Label lblHuidig;
		private System.Windows.Forms.Label lblAantal;
		private System.Windows.Forms.NumericUpDown udNieuw;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;

		private int currentBlocks;

		public FormInventoryAddBlocks()
		{
			InitializeComponent();
			currentBlocks = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		public int CurrentBlocks
		{
			get { return currentBlocks; }
			// The setter also writes the label, so the value shows whether it is set before or
			// after the form opens.
			set
			{
				currentBlocks = value;
				lblHuidig.Text = currentBlocks.ToString();
			}
		}

		public int NewBlocks
		{
			get { return (int)udNieuw.Value; }
		}

		private void FormInventoryAddBlocks_Load(object sender, EventArgs e)
		{
			// Localized captions replace the designer texts when the form loads.
			Text = GetString("ttAddBlocks");
			lblBlokken.Text = GetString("AantalBlokken");
			lblAantal.Text = GetString("butAddBlock");
			butOK.Text = GetString("OK");
			butCancel.Text = GetString("ANNULEREN");
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			// A count of 0 returns Cancel, so a caller acting only on OK never adds zero blocks.
			DialogResult = (udNieuw.Value > 0) ? DialogResult.OK : DialogResult.Cancel;
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblBlokken = new System.Windows.Forms.Label();
			this.lblHuidig = new System.Windows.Forms.Label();
			this.lblAantal = new System.Windows.Forms.Label();
			this.udNieuw = new System.Windows.Forms.NumericUpDown();
			this.butOK = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.udNieuw)).BeginInit();
			this.SuspendLayout();
			// 
			// lblBlokken
			// 
			this.lblBlokken.Location = new System.Drawing.Point(12, 16);
			this.lblBlokken.Name = "lblBlokken";
			this.lblBlokken.Size = new System.Drawing.Size(140, 16);
			this.lblBlokken.Text = "Aantal blokken";
			// 
			// lblHuidig
			// 
			this.lblHuidig.Location = new System.Drawing.Point(160, 16);
			this.lblHuidig.Name = "lblHuidig";
			this.lblHuidig.Size = new System.Drawing.Size(60, 16);
			this.lblHuidig.Text = "0";
			// 
			// lblAantal
			// 
			this.lblAantal.Location = new System.Drawing.Point(12, 46);
			this.lblAantal.Name = "lblAantal";
			this.lblAantal.Size = new System.Drawing.Size(140, 16);
			this.lblAantal.Text = "Blokken toevoegen";
			// 
			// udNieuw
			// 
			this.udNieuw.Location = new System.Drawing.Point(160, 44);
			this.udNieuw.Maximum = new decimal(new int[] {999, 0, 0, 0});
			this.udNieuw.Name = "udNieuw";
			this.udNieuw.Size = new System.Drawing.Size(60, 20);
			this.udNieuw.TabIndex = 0;
			this.udNieuw.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(64, 80);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 1;
			this.butOK.Text = "OK";
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(145, 80);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "Annuleren";
			// 
			// FormInventoryAddBlocks
			// 
			this.AcceptButton = this.butOK;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(236, 116);
			this.Controls.Add(this.lblBlokken);
			this.Controls.Add(this.lblHuidig);
			this.Controls.Add(this.lblAantal);
			this.Controls.Add(this.udNieuw);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInventoryAddBlocks";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Blokken toevoegen";
			this.Load += new System.EventHandler(this.FormInventoryAddBlocks_Load);
			((System.ComponentModel.ISupportInitialize)(this.udNieuw)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
