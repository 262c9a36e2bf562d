/*
 * A user control that lets the user pick one or more employees as a report selection criterion. On
 * Load it fills a multi-select list from the first table of a security data set, and a context
 * menu selects all or none. IsValid rejects an empty selection and PrepareValid then puts focus
 * back on the list. GetSelectionFormula builds the filter from the report's criteria: an optional
 * language term, then the selected employees OR-ed inside parentheses, joined by " and ".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Data;

using StoreManBusiness;
using StoreManPresentation;

using LORROLIO.Support;
using LORROLIO.Support.PresentationLayer;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Selection criteria control for choosing employees.
	/// </summary>
    public class SelCritUIEmployee : SelCritUIBase
    {
        private System.Windows.Forms.Label lblWerknr;
        private System.Windows.Forms.ListBox lstEmployee;
        private System.Windows.Forms.ContextMenu cntxMenuEmployee;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;

        private System.ComponentModel.IContainer components = null;

        public SelCritUIEmployee()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on an explicit Dispose; the base class is called
			// in both cases.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblWerknr = new System.Windows.Forms.Label();
			this.lstEmployee = new System.Windows.Forms.ListBox();
			this.cntxMenuEmployee = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lblWerknr
			// 
			this.lblWerknr.Location = new System.Drawing.Point(8, 8);
			this.lblWerknr.Name = "lblWerknr";
			this.lblWerknr.Size = new System.Drawing.Size(100, 16);
			this.lblWerknr.TabIndex = 0;
			this.lblWerknr.Text = "Werknemer:";
			// 
			// lstEmployee
			// 
			this.lstEmployee.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstEmployee.ContextMenu = this.cntxMenuEmployee;
			this.lstEmployee.Cursor = System.Windows.Forms.Cursors.No;
			this.lstEmployee.Location = new System.Drawing.Point(8, 24);
			this.lstEmployee.Name = "lstEmployee";
			this.lstEmployee.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstEmployee.Size = new System.Drawing.Size(216, 199);
			this.lstEmployee.TabIndex = 0;
			// 
			// cntxMenuEmployee
			// 
			this.cntxMenuEmployee.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItem1,
																							  this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Selecteer &Alle";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "Selecteer &Geen";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// SelCritUIEmployee
			// 
			this.Controls.Add(this.lstEmployee);
			this.Controls.Add(this.lblWerknr);
			this.Name = "SelCritUIEmployee";
			this.Size = new System.Drawing.Size(232, 232);
			this.Load += new System.EventHandler(this.SelCritUIEmployee_Load);
			this.ResumeLayout(false);

		}

		#endregion

        #region event definitions

        /// <summary>
        /// The wait cursor is shown only while the data set is fetched and bound; the list then
        /// gets its context-menu cursor.
        /// </summary>
        private void SelCritUIEmployee_Load(object sender, System.EventArgs e)
		{
            SetFormTeksten();
            this.Cursor = Cursors.WaitCursor;            
            LORROLIO.Support.BusinessLayer.Security security = new LORROLIO.Support.BusinessLayer.Security();
            DataSet ds = security.GetUpdatableDataSet();
            // Binding through a DataView makes every list item a DataRowView, which
            // GetSelectionFormula depends on when it casts.
            DataView dv = new DataView(ds.Tables[0]);
            lstEmployee.DataSource = dv;
            lstEmployee.DisplayMember = NC("LogName");
            lstEmployee.ValueMember = NC("EmployeeId");
            this.Cursor = Cursors.Default;
            lstEmployee.Cursor = LORROLIOCursors.ContextMenuCursor;
        }
#endregion

        #region Superclass overrides
        public override bool IsValid()
        {
            bool bRet = true;
            if (lstEmployee.SelectedItems.Count > 0)
            {
                bRet = true;
            }
            else
            {
                // StatusText carries the reason back to the caller when validation fails.
                StatusText = GetString("GEENWERKNEMERGESELECTEERD");
                bRet = false;
            }
            return bRet;            
        }

        public override void PrepareValid()
        {
            // Focusing the list lets the user correct the empty selection straight away.
            lstEmployee.Focus();
        }

        public override string GetSelectionFormula()
        {
            BusinessLayer.BlRepSelCrits selCrits;
            StringBuilder sb;
            LORROLIO.Support.BusinessLayer.SecurityCache security = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();

            sb = new StringBuilder();
            selCrits = Report.GetSelCrits();
			
			string str;

			// language of logged employee
			if (selCrits.Contains(NC("LanguageId")))
			{
				BusinessLayer.BlRepSelCrit selCrit = selCrits["LanguageId"];
				// The language value comes from the SecurityCache instance, not from anything the
				// user picked.
				selCrit.Value = security.LanguageId.ToString();		
				sb.Append(selCrit.GetExpanded());
			}

			if (selCrits.Contains(NC("EmployeeId")))
			{
				BusinessLayer.BlRepSelCrit selCrit = selCrits["EmployeeId"];

				// " and " is added only when the language term was appended first.
				if (sb.Length > 0)
				{
					sb.Append(NC(" and "));
				}
				sb.Append(NC("("));
				bool isFirst = true;

				// With both criteria and employees A and B selected, the result is "<lang> and
				// (<A> or <B> )". With none selected it is just "( )" after any language term.
				foreach (object row in lstEmployee.SelectedItems)
				{
					if (isFirst)
					{
						isFirst = false;
					}
					else
					{
						sb.Append(NC(" or "));
					}

					DataRowView rowv = (DataRowView)row;						
					// The same criterion object is reused, so its Value is overwritten for each
					// row before it is expanded.
					selCrit.Value = rowv["EmployeeId"];
					str = selCrit.GetExpanded();
					sb.Append(str);
				}

				sb.Append(" )");
			}

            return sb.ToString();
		}
#endregion

        #region Methods

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            // Every item is selected one at a time, which works because the list allows
            // MultiExtended selection.
            for (int i = 0; i < lstEmployee.Items.Count; i++)
            {
                lstEmployee.SetSelected(i, true);
            }
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < lstEmployee.Items.Count; i++)
            {
                lstEmployee.SetSelected(i, false);
            }
        }

        private void SetFormTeksten()
        {
            // These texts replace the designer defaults when the control loads.
            this.lblWerknr.Text = GetString("WERKNEMER");
            this.menuItem1.Text = GetString("SELECTEER&ALLE");
            this.menuItem2.Text = GetString("SELECTEER&GEEN");
        }		

		#endregion
	}
}
