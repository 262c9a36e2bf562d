/*
 * A WinForms selection panel for a report, built on SelCritUIBase, where the user picks a start
 * date and one message kind. On load it replaces the designer captions with strings looked up
 * through GetString and moves the date picker back seven days. GetParameterFields then reads the
 * panel's current state and returns three Crystal Reports parameters: the start date, a message
 * code chosen from the checked radio button, and the language id from SecurityCache.
 */
using System;
using System.Drawing;
using System.Resources;

using System.Windows.Forms;
using System.Data.SqlClient;



using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;



namespace StoreManApp.PresentationLayer
{
	public class SelCritScanRep : StoreManApp.PresentationLayer.SelCritUIBase
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdInventory;
        private System.Windows.Forms.RadioButton rdIntRecv;
        private System.Windows.Forms.RadioButton rdIntShip;
        private System.Windows.Forms.RadioButton rdExtRecv;
        private System.Windows.Forms.RadioButton rdAll;
        private System.Windows.Forms.DateTimePicker dtVanaf;
        private System.ComponentModel.IContainer components;

        public SelCritScanRep()
		{
            InitializeComponent();
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dtVanaf = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdInventory = new System.Windows.Forms.RadioButton();
            this.rdIntRecv = new System.Windows.Forms.RadioButton();
            this.rdIntShip = new System.Windows.Forms.RadioButton();
            this.rdExtRecv = new System.Windows.Forms.RadioButton();
            this.rdAll = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Datum vanaf";
            // 
            // dtVanaf
            // 
            this.dtVanaf.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtVanaf.Location = new System.Drawing.Point(80, 16);
            this.dtVanaf.Name = "dtVanaf";
            this.dtVanaf.Size = new System.Drawing.Size(136, 20);
            this.dtVanaf.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdInventory);
            this.groupBox1.Controls.Add(this.rdIntRecv);
            this.groupBox1.Controls.Add(this.rdIntShip);
            this.groupBox1.Controls.Add(this.rdExtRecv);
            this.groupBox1.Controls.Add(this.rdAll);
            this.groupBox1.Location = new System.Drawing.Point(8, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 152);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Berichtensoort";
            // 
            // rdInventory
            // 
            this.rdInventory.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdInventory.Location = new System.Drawing.Point(8, 120);
            this.rdInventory.Name = "rdInventory";
            this.rdInventory.TabIndex = 4;
            this.rdInventory.Text = "Inventarisatie";
            // 
            // rdIntRecv
            // 
            this.rdIntRecv.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdIntRecv.Location = new System.Drawing.Point(8, 96);
            this.rdIntRecv.Name = "rdIntRecv";
            this.rdIntRecv.Size = new System.Drawing.Size(136, 16);
            this.rdIntRecv.TabIndex = 3;
            this.rdIntRecv.Text = "Interne  ontvangsten";
            // 
            // rdIntShip
            // 
            this.rdIntShip.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdIntShip.Location = new System.Drawing.Point(8, 64);
            this.rdIntShip.Name = "rdIntShip";
            this.rdIntShip.Size = new System.Drawing.Size(160, 16);
            this.rdIntShip.TabIndex = 2;
            this.rdIntShip.Text = "Interne verzendingen";
            // 
            // rdExtRecv
            // 
            this.rdExtRecv.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdExtRecv.Location = new System.Drawing.Point(8, 40);
            this.rdExtRecv.Name = "rdExtRecv";
            this.rdExtRecv.Size = new System.Drawing.Size(160, 16);
            this.rdExtRecv.TabIndex = 1;
            this.rdExtRecv.Text = "Externe ontvangsten";
            // 
            // rdAll
            // 
            this.rdAll.Checked = true;
            this.rdAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdAll.Location = new System.Drawing.Point(8, 16);
            this.rdAll.Name = "rdAll";
            this.rdAll.Size = new System.Drawing.Size(104, 16);
            this.rdAll.TabIndex = 0;
            this.rdAll.TabStop = true;
            this.rdAll.Text = "Allemaal";
            // 
            // SelCritScanRep
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dtVanaf);
            this.Controls.Add(this.label1);
            this.Name = "SelCritScanRep";
            this.Size = new System.Drawing.Size(232, 208);
            this.Load += new System.EventHandler(this.SelCritScanRep_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region startup
        /// <summary>
        /// Captions are set first, then the date default; run at 14:30 on some day D, the picker
        /// shows D minus seven days at 00:00.
        /// </summary>
        private void SelCritScanRep_Load(object sender, System.EventArgs e)
        {
            SetFormTeksten();
            DateTime now =  DateTime.Now;
            // Building a new DateTime from year, month and day alone drops the time of day, so the
            // default start is midnight.
            DateTime day = new DateTime(now.Year, now.Month, now.Day);
            day = day.AddDays(-7);
            dtVanaf.Value = day;
        }
        #endregion

        #region printen
        public override ParameterFields GetParameterFields()
        {
            string msgCode;

            // The five radio buttons share groupBox1, so at most one is checked; rdAll starts
            // checked and is handled by the final else.
            if (rdExtRecv.Checked)
                msgCode = NC("O");
            else if (rdIntShip.Checked)
                msgCode = NC("F");
            else if (rdIntRecv.Checked)
                msgCode = NC("J");
            else if (rdInventory.Checked)
                msgCode = NC("I");
            else
                msgCode = NC("ALL");

            DateTime dFrom = dtVanaf.Value;

            int languageId;
            SecurityCache sec = SecurityCache.GetInstance();
            // The language id comes from the shared SecurityCache instance, not from this panel.
            languageId = sec.LanguageId;

            ParameterFields fields = new ParameterFields();
            // The value, value list and field are replaced before each later parameter, so a field
            // already added is not changed afterwards.
            ParameterDiscreteValue fieldValue = new ParameterDiscreteValue();

            ParameterField field = new ParameterField();
            ParameterValues parameters = new ParameterValues();
            fieldValue.Value = dFrom;
            parameters.Add(fieldValue);
            field.ParameterFieldName = NC("@DateFrom");
            field.CurrentValues = parameters;
            fields.Add(field);

            fieldValue = new ParameterDiscreteValue();
            field = new ParameterField();
            parameters = new ParameterValues();
            fieldValue.Value = msgCode;
            parameters.Add(fieldValue);
            field.ParameterFieldName = NC("@msgCod");
            field.CurrentValues = parameters;
            fields.Add(field);

            fieldValue = new ParameterDiscreteValue();
            field = new ParameterField();
            parameters = new ParameterValues();
            fieldValue.Value = languageId;
            parameters.Add(fieldValue);
            field.ParameterFieldName = NC("@LanguageId");
            field.CurrentValues = parameters;
            fields.Add(field);

            return fields;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Each caption is looked up by key, so a key with no entry leaves that control showing
        /// whatever GetString returns for it.
        /// </summary>
        private void SetFormTeksten()
        {
            label1.Text = GetString("DATUMVANAF");
            groupBox1.Text = GetString("BERICHTENSOORT");
            rdInventory.Text = GetString("INVENTARISATIE");
            rdIntRecv.Text = GetString("INTERNEONTVANGSTEN1");
            rdIntShip.Text = GetString("INTERNEVERZENDINGEN");
            rdExtRecv.Text = GetString("EXTERNEONTVANGSTEN");
            rdAll.Text = GetString("ALLEMAAL");
        }
        #endregion
    }
}
