/*
 * Dialog with three groups (IS, IR, ER) that asks, for each kind of data read from the hand
 * terminal and not processed, whether to keep it for a later run or delete it. Each group pairs a
 * save option, checked by default, with a delete option. IS_Status, IR_Status and ER_Status turn
 * the choice into "Retry Never" when delete is checked and "Retry Later" otherwise. Callers turn
 * off a question by setting VraagIS, VraagIR or VraagER to false before the form loads. On load,
 * the texts are replaced from resources and only enabled groups get their explanation label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LORROLIO.Support.PresentationLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;

namespace Scan2Bo
{
	public class FormQuestions : LORROLIOFormBase
	{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.RadioButton rbISWeg;
		private System.Windows.Forms.GroupBox grpIS;
		private System.Windows.Forms.Label lblIS;
		private System.Windows.Forms.RadioButton rbISLater;
		private System.Windows.Forms.GroupBox grpIR;
		private System.Windows.Forms.Label lblIR;
		private System.Windows.Forms.RadioButton rbIRLater;
		private System.Windows.Forms.RadioButton rbIRWeg;
		private System.Windows.Forms.GroupBox grpER;
		private System.Windows.Forms.Label lblER;
		private System.Windows.Forms.RadioButton rbERLater;
		private System.Windows.Forms.RadioButton rbERWeg;
		private System.Windows.Forms.Label lblUitleg1;
		private System.Windows.Forms.Label lblUitleg4;
		private System.Windows.Forms.Label lblUitleg3;
		private System.Windows.Forms.Label lblUitleg2;
		private System.ComponentModel.IContainer components;
		///<summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer components only when called from Dispose(), not from a
			// finalizer.
			if (disposing)
				if (components!= null)
					components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		///This method is required for Windows Forms designer support.
		///Do not change the method contents inside the source code editor. The Forms designer might
		///need to load this method.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormQuestions));
			this.btnOk = new System.Windows.Forms.Button();
			this.rbISWeg = new System.Windows.Forms.RadioButton();
			this.grpIS = new System.Windows.Forms.GroupBox();
			this.lblIS = new System.Windows.Forms.Label();
			this.rbISLater = new System.Windows.Forms.RadioButton();
			this.grpIR = new System.Windows.Forms.GroupBox();
			this.lblIR = new System.Windows.Forms.Label();
			this.rbIRLater = new System.Windows.Forms.RadioButton();
			this.rbIRWeg = new System.Windows.Forms.RadioButton();
			this.grpER = new System.Windows.Forms.GroupBox();
			this.lblER = new System.Windows.Forms.Label();
			this.rbERLater = new System.Windows.Forms.RadioButton();
			this.rbERWeg = new System.Windows.Forms.RadioButton();
			this.lblUitleg1 = new System.Windows.Forms.Label();
			this.lblUitleg4 = new System.Windows.Forms.Label();
			this.lblUitleg3 = new System.Windows.Forms.Label();
			this.lblUitleg2 = new System.Windows.Forms.Label();
			this.grpIS.SuspendLayout();
			this.grpIR.SuspendLayout();
			this.grpER.SuspendLayout();
			this.SuspendLayout();
			//
			// btnOk
			//
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(366, 392);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			//
			// rbISWeg
			//
			this.rbISWeg.AutoSize = true;
			this.rbISWeg.Location = new System.Drawing.Point(12, 69);
			this.rbISWeg.Name = "rbISWeg";
			this.rbISWeg.Size = new System.Drawing.Size(80, 17);
			this.rbISWeg.TabIndex = 1;
			this.rbISWeg.Text = "Verwijderen";
			this.rbISWeg.UseVisualStyleBackColor = true;
			//
			// grpIS
			//
			this.grpIS.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.grpIS.Controls.Add(this.lblIS);
			this.grpIS.Controls.Add(this.rbISLater);
			this.grpIS.Controls.Add(this.rbISWeg);
			this.grpIS.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpIS.Location = new System.Drawing.Point(12, 18);
			this.grpIS.Name = "grpIS";
			this.grpIS.Size = new System.Drawing.Size(429, 93);
			this.grpIS.TabIndex = 2;
			this.grpIS.TabStop = false;
			this.grpIS.Text = "Filiaaltransacties verzenden";
			//
			// lblIS
			//
			this.lblIS.AutoSize = true;
			this.lblIS.Location = new System.Drawing.Point(8, 18);
			this.lblIS.Name = "lblIS";
			this.lblIS.Size = new System.Drawing.Size(348, 26);
			this.lblIS.TabIndex = 3;
			this.lblIS.Text = "De verzendgegevens worden niet verwerkt, het automatisch verwerken \n" +
			"van verzendingen via de handterminal staat niet aan in Fendelor.";
			//
			// rbISLater
			//
			this.rbISLater.AutoSize = true;
			this.rbISLater.Checked = true;
			this.rbISLater.Location = new System.Drawing.Point(12, 51);
			this.rbISLater.Name = "rbISLater";
			this.rbISLater.Size = new System.Drawing.Size(64, 17);
			this.rbISLater.TabIndex = 2;
			this.rbISLater.TabStop = true;
			this.rbISLater.Text = "Opslaan";
			this.rbISLater.UseVisualStyleBackColor = true;
			//
			// grpIR
			//
			this.grpIR.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.grpIR.Controls.Add(this.lblIR);
			this.grpIR.Controls.Add(this.rbIRLater);
			this.grpIR.Controls.Add(this.rbIRWeg);
			this.grpIR.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpIR.Location = new System.Drawing.Point(12, 123);
			this.grpIR.Name = "grpIR";
			this.grpIR.Size = new System.Drawing.Size(429, 93);
			this.grpIR.TabIndex = 4;
			this.grpIR.TabStop = false;
			this.grpIR.Text = "Filiaaltransacties ontvangen";
			//
			// lblIR
			//
			this.lblIR.AutoSize = true;
			this.lblIR.Location = new System.Drawing.Point(8, 18);
			this.lblIR.Name = "lblIR";
			this.lblIR.Size = new System.Drawing.Size(322, 26);
			this.lblIR.TabIndex = 3;
			this.lblIR.Text = "De ontvangsten worden niet verwerkt, het automatisch verwerken \n" +
			"van ontvangsten via de handterminal staat niet aan in Fendelor.";
			//
			// rbIRLater
			//
			this.rbIRLater.AutoSize = true;
			this.rbIRLater.Checked = true;
			this.rbIRLater.Location = new System.Drawing.Point(12, 51);
			this.rbIRLater.Name = "rbIRLater";
			this.rbIRLater.Size = new System.Drawing.Size(64, 17);
			this.rbIRLater.TabIndex = 2;
			this.rbIRLater.TabStop = true;
			this.rbIRLater.Text = "Opslaan";
			this.rbIRLater.UseVisualStyleBackColor = true;
			//
			// rbIRWeg
			//
			this.rbIRWeg.AutoSize = true;
			this.rbIRWeg.Location = new System.Drawing.Point(12, 69);
			this.rbIRWeg.Name = "rbIRWeg";
			this.rbIRWeg.Size = new System.Drawing.Size(80, 17);
			this.rbIRWeg.TabIndex = 1;
			this.rbIRWeg.Text = "Verwijderen";
			this.rbIRWeg.UseVisualStyleBackColor = true;
			//
			// grpER
			//
			this.grpER.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.grpER.Controls.Add(this.lblER);
			this.grpER.Controls.Add(this.rbERLater);
			this.grpER.Controls.Add(this.rbERWeg);
			this.grpER.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpER.Location = new System.Drawing.Point(12, 228);
			this.grpER.Name = "grpER";
			this.grpER.Size = new System.Drawing.Size(429, 93);
			this.grpER.TabIndex = 4;
			this.grpER.TabStop = false;
			this.grpER.Text = "Externe ontvangsten";
			//
			// lblER
			//
			this.lblER.AutoSize = true;
			this.lblER.Location = new System.Drawing.Point(8, 18);
			this.lblER.Name = "lblER";
			this.lblER.Size = new System.Drawing.Size(360, 26);
			this.lblER.TabIndex = 3;
			this.lblER.Text = "De externe ontvangsten worden niet verwerkt, het automatisch verwerken \n" +
			"van externe ontvangsten via de handterminal staat niet aan in Fendelor.";
			//
			// rbERLater
			//
			this.rbERLater.AutoSize = true;
			this.rbERLater.Checked = true;
			this.rbERLater.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbERLater.Location = new System.Drawing.Point(12, 51);
			this.rbERLater.Name = "rbERLater";
			this.rbERLater.Size = new System.Drawing.Size(70, 18);
			this.rbERLater.TabIndex = 2;
			this.rbERLater.TabStop = true;
			this.rbERLater.Text = "Opslaan";
			this.rbERLater.UseVisualStyleBackColor = true;
			//
			// rbERWeg
			//
			this.rbERWeg.AutoSize = true;
			this.rbERWeg.Location = new System.Drawing.Point(12, 69);
			this.rbERWeg.Name = "rbERWeg";
			this.rbERWeg.Size = new System.Drawing.Size(80, 17);
			this.rbERWeg.TabIndex = 1;
			this.rbERWeg.Text = "Verwijderen";
			this.rbERWeg.UseVisualStyleBackColor = true;
			//
			// lblUitleg1
			//
			this.lblUitleg1.AutoSize = true;
			this.lblUitleg1.Location = new System.Drawing.Point(12, 338);
			this.lblUitleg1.Name = "lblUitleg1";
			this.lblUitleg1.Size = new System.Drawing.Size(49, 13);
			this.lblUitleg1.TabIndex = 5;
			this.lblUitleg1.Text = "Opslaan:";
			//
			// lblUitleg4
			//
			this.lblUitleg4.AutoSize = true;
			this.lblUitleg4.Location = new System.Drawing.Point(81, 381);
			this.lblUitleg4.Name = "lblUitleg4";
			this.lblUitleg4.Size = new System.Drawing.Size(205, 13);
			this.lblUitleg4.TabIndex = 6;
			this.lblUitleg4.Text = "De gegevens worden definitief verwijderd.";
			//
			// lblUitleg3
			//
			this.lblUitleg3.AutoSize = true;
			this.lblUitleg3.Location = new System.Drawing.Point(81, 338);
			this.lblUitleg3.Name = "lblUitleg3";
			this.lblUitleg3.Size = new System.Drawing.Size(351, 39);
			this.lblUitleg3.TabIndex = 7;
			this.lblUitleg3.Text = "De gegevens worden verwerkt bij de volgende keer leeglezen van de \n" +
			"handterminal, uitsluitend indien Fendelor is ingesteld op het automatisch \n" +
			"verwerken van de gegevens via de handterminal.";
			//
			// lblUitleg2
			//
			this.lblUitleg2.AutoSize = true;
			this.lblUitleg2.Location = new System.Drawing.Point(12, 381);
			this.lblUitleg2.Name = "lblUitleg2";
			this.lblUitleg2.Size = new System.Drawing.Size(65, 13);
			this.lblUitleg2.TabIndex = 8;
			this.lblUitleg2.Text = "Verwijderen:";
			//
			// FormQuestions
			//
			this.AcceptButton = this.btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(453, 426);
			this.ControlBox = false;
			this.Controls.Add(this.lblUitleg2);
			this.Controls.Add(this.lblUitleg3);
			this.Controls.Add(this.lblUitleg4);
			this.Controls.Add(this.lblUitleg1);
			this.Controls.Add(this.grpER);
			this.Controls.Add(this.grpIR);
			this.Controls.Add(this.grpIS);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormQuestions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ingelezen handterminal gegevens";
			this.Load += new System.EventHandler(this.FormQuestions_Load);
			this.grpIS.ResumeLayout(false);
			this.grpIS.PerformLayout();
			this.grpIR.ResumeLayout(false);
			this.grpIR.PerformLayout();
			this.grpER.ResumeLayout(false);
			this.grpER.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public FormQuestions()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		public string IS_Status
		{
			get
			{
				// Any state other than the delete button being checked, including a disabled group
				// that keeps its default, reports Retry Later.
				if (rbISWeg.Checked)
					return NC("Retry Never");
				else
					return NC("Retry Later");
			}
		}
		public string IR_Status
		{
			get
			{
				if (rbIRWeg.Checked)
					return NC("Retry Never");
				else
					return NC("Retry Later");
			}
		}
		public string ER_Status
		{
			get
			{
				if (rbERWeg.Checked)
					return NC("Retry Never");
				else
					return NC("Retry Later");
			}
		}
		/// <summary>
		/// Setting true does nothing, so a disabled group stays disabled; false also clears the
		/// label, and FormQuestions_Load leaves it empty because it skips disabled groups.
		/// </summary>
		public bool VraagIS		{
			get	{return grpIS.Enabled;}
			set
			{
				if (value == false)
				{
					grpIS.Enabled = false;
					lblIS.Text    = "";
				}
			}
		}
		public bool VraagIR		{
			get	{return grpIR.Enabled;}
			set
			{
				if (value == false)
				{
					grpIR.Enabled = false;
					lblIR.Text    = "";
				}
			}
		}
		public bool VraagER		{
			get	{return grpER.Enabled;}
			set
			{
				if (value == false)
				{
					grpER.Enabled = false;
					lblER.Text    = "";
				}
			}
		}
		private void FormQuestions_Load(object sender, EventArgs e)
		{
			SecurityCache   secCache = SecurityCache.GetInstance();
			SetFormTeksten();

			StoreManApp.BusinessLayer.BlBusOption blbo = new BlBusOption();

			if (grpIS.Enabled)
				lblIS.Text = GetString("DEVERZENDGEGEVENSWORDENNIETVERWERKT")
						   + GetString("HETAUTOMATISCHVERWERKEN") + "\n"
						   + GetString("VANVERZENDINGENVIADEHANDTERMINALSTAATNIETAIS");
			if (grpIR.Enabled)
				lblIR.Text = GetString("DEONTVANGSTENWORDENNIETVERWERKT")
						   + GetString("HETAUTOMATISCHVERWERKEN") + "\n"
						   + GetString("VANONTVANGSTENVIADEHANDTERMINALSTAATNIETAIS");
			if (grpER.Enabled)
				lblER.Text = GetString("DEEXTERNEONTVANGSTENWORDENNIETVERWERKT")
						   + GetString("HETAUTOMATISCHVERWERKEN") + "\n"
						   + GetString("VANEXTERNEONTVANGSTENVIADEHANDTERMINALSTAATNAIS");
			// The width is set after the localized texts, because lblUitleg3 auto-sizes to its
			// text; the form ends 13 pixels past that label's right edge.
			Width = lblUitleg3.Right + 13;
		}
		/// <summary>
		/// The form has no control box and uses this button as its accept button, so clicking it or
		/// pressing Enter is how it closes.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void SetFormTeksten()
		{
			// Replaces the designer texts with resource strings; lblUitleg3 is built from three
			// keys with line breaks between them.
			rbISWeg.Text   = GetString("VERWIJDEREN1");
			grpIS.Text     = GetString("FILIAALTRANSACTIESVERZENDEN");
			rbISLater.Text = GetString("OPSLAAN2");
			grpIR.Text     = GetString("FILIAALTRANSACTIESONTVANGEN");
			rbIRLater.Text = GetString("OPSLAAN2");
			rbIRWeg.Text   = GetString("VERWIJDEREN1");
			grpER.Text     = GetString("EXTERNEONTVANGSTEN1");
			rbERLater.Text = GetString("OPSLAAN2");
			rbERWeg.Text   = GetString("VERWIJDEREN1");
			Text           = GetString("INGELEZENHANDTERMINALGEGEVENS");
			lblUitleg1.Text= GetString("OPSLAAN1");
			lblUitleg3.Text= GetString("DEGEGEVENSWORDENVERWERKTBIJDEVOLGENDEKEERLVD") + "\n" +
							 GetString("HANDTERMINAL") + GetString("UITSLUITENDINDIENFENDELORISINGESTELDOPHA") + "\n" +
							 GetString("VERWERKENVANDEGEGEVENSVIADEHANDTERMINAL");
			lblUitleg2.Text= GetString("VERWIJDEREN2");
			lblUitleg4.Text= GetString("DEGEGEVENSWORDENDEFINITIEFVERWIJDERD");

		}
	}
}
