/*
 * Dialog for entering a client's block reason. The caller sets ClientNumber, ClientName and
 * BlockReason before showing it, and the Load handler copies them into the controls and replaces
 * the labels with texts from the base class. Opslaan writes the edited text back to BlockReason
 * and closes with OK. Cancel closes with Cancel and leaves BlockReason as it was.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;



namespace StoreManApp.PresentationLayer.Forms
{
    public partial class FormClientBlockReason : StoreManFormDialogBase
    {
        #region Properties

        /// <summary>
        /// Read only in the Load handler, so a value set after the form is first shown is not
        /// displayed.
        /// </summary>
        private string sClientNumber;
        public string ClientNumber
        {
            get
            {
                return sClientNumber;
            }
            set
            {
                sClientNumber = value;
            }
        }

        private string sClientName;
        public string ClientName
        {
            get
            {
                return sClientName;
            }
            set
            {
                sClientName = value;
            }
        }

        /// <summary>
        /// Holds the caller's starting reason until Opslaan overwrites it; after Cancel it still
        /// holds the value passed in.
        /// </summary>
        private string sBlockReason;
        public string BlockReason
        {
            get
            {
                return sBlockReason;
            }
            set
            {
                sBlockReason = value;
            }
        }

        #endregion Properties

        #region Constructors

        public FormClientBlockReason()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Event handling

        private void FormClientBlockReason_Load(object sender, EventArgs e)
        {
            lblClientNumber.Text = sClientNumber;
            lblClientName.Text = sClientName;
            tbBlockedReason.Text = sBlockReason;
            // Runs after the values are copied and overrides designer texts such as "Klant" with
            // strings looked up by key.
            SetFormTeksten();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void butOpslaan_Click(object sender, EventArgs e)
        {
            // Copied before Close so the caller can read BlockReason once ShowDialog returns OK.
            sBlockReason = tbBlockedReason.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion Event handling

        #region Private/protected methods

        public override void SetInitialState()
        {
            base.SetInitialState();

            // Form
            this.ClientSize = new System.Drawing.Size(382, 151);
            // Resets the size to the designer's 382 by 151 and moves the form to position (10,
            // 10).
            this.Location = new System.Drawing.Point(10, 10);
        }

        private void SetFormTeksten()
        {
            lblClient.Text = base.GetString("KLANT");
            lblReden.Text = base.GetString("REDEN");
            butOpslaan.Text = base.GetString("OPSLAAN");
            butCancel.Text = base.GetString("ANNULEREN");
            this.Text = base.GetString("KLANTBLOKKEREN");
        }
        #endregion Private methods

    }
}
