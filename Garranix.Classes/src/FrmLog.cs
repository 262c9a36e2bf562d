/*
 * Shows log lines in a read-only, non-wrapping rich text box inside a fixed tool window that
 * closes with OK. The constructor fills the box right after InitializeComponent builds the
 * controls, and each activation moves the caret to the end of the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garranix.Classes
{
    public class FrmLog : Form
    {
        private Button _btnOk;
        private RichTextBox _richTextBox1;
        private System.ComponentModel.Container components;

        public FrmLog(string[] sLogText)
        {
            InitializeComponent();

            // The colour is set before each append so that it applies to the text being added. The
            // checks ignore case, and the warning check runs last, so a line containing both
            // "error" and "warning" is shown dark orange.
            foreach (var szLogText in sLogText)
            {
                _richTextBox1.SelectionColor = Color.Black;
                if(szLogText.ToLower().Contains("error"))
                {
                    _richTextBox1.SelectionColor = Color.Red;
                }
                if(szLogText.ToLower().Contains("warning"))
                {
                    _richTextBox1.SelectionColor = Color.DarkOrange;
                }
                _richTextBox1.AppendText(szLogText + "\r\n");
            }
        }

        #region Dot NET stuff

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _btnOk           = new Button();
            _richTextBox1    = new RichTextBox();
            SuspendLayout();
            _btnOk.Anchor    = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnOk.DialogResult = DialogResult.OK;
            _btnOk.Location  = new Point(586, 382);
            _btnOk.Name      = "_btnOk";
            _btnOk.Size      = new Size(75, 23);
            _btnOk.TabIndex  = 0;
            _btnOk.Text      = "OK";
            _richTextBox1.Anchor    = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _richTextBox1.BackColor = Color.White;
            _richTextBox1.Font      = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _richTextBox1.Location  = new Point(8, 12);
            _richTextBox1.Name      = "_richTextBox1";
            _richTextBox1.ReadOnly  = true;
            _richTextBox1.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            _richTextBox1.Size      = new Size(658, 354);
            _richTextBox1.TabIndex  = 3;
            _richTextBox1.Text      = "";
            _richTextBox1.WordWrap  = false;
            AcceptButton                = _btnOk;
            AutoScaleBaseSize           = new Size(5, 13);
            BackColor                   = Color.White;
            ClientSize                  = new Size(674, 416);
            ControlBox                  = false;
            Controls.Add(_richTextBox1);
            Controls.Add(_btnOk);
            FormBorderStyle             = FormBorderStyle.FixedToolWindow;
            Name                        = "FrmLog";
            Text                        = "Log File";
            Activated                   += frmLog_Activated;
            Load                        += frmLog_Load;
            ResumeLayout(false);
        }

        private void frmLog_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on every activation, not only the first, so the caret is moved to the end each time
        /// the dialog regains focus.
        /// </summary>
        private void frmLog_Activated(object sender, EventArgs e)
        {
            _richTextBox1.Focus();
            _richTextBox1.SelectionLength = 0;
            _richTextBox1.SelectionStart = _richTextBox1.TextLength + 1;
        }
        #endregion
    }
}
