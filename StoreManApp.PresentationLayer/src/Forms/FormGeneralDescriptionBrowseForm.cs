/*
 * Provides a modal selection dialog that shows a table from a business object in a grid, with a
 * quick text filter. Callers set BusinessObject, LoadMethod and at least one DisplayMember key
 * before showing it. On first activation a one-shot timer loads the data: each non-null Properties
 * value is written to the matching business-object property, LoadMethod is called, and its first
 * table is bound to the grid through a DataView. Choosing a row by button, double-click or
 * AutoSelect copies that row's values into Properties and DisplayMember and closes with OK.
 * Closing resets the content so the same form can be shown and loaded again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using System.Text;
using System.Reflection;
using LORROLIO.Support.Tools;
using Xceed.Grid;
using LORROLIO.Support.BusinessLayer;


namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Summary description for FormGeneralDescriptionBrowseForm.
	/// </summary>
	public class FormGeneralDescriptionBrowseForm : StoreManFormDialogBase, ISelFormAll
	{
        /// <summary>
        /// Loader supplied by the caller; its argument is the IncludeDeleteds flag, and LoadData
        /// uses only the first table of the result.
        /// </summary>
        public delegate DataSet DataLoader(bool IncludeDeleteds);
		
		private System.Windows.Forms.Button butFilter;
		private System.Windows.Forms.TextBox txtFilter;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblFilter;
		private Xceed.Grid.GridControl grdSel;
		/// <summary>
		/// When true, a placeholder row is added to the loaded view.
		/// </summary>
		private bool bIncludeAll;
		private bool bIncludeDeleteds;
		private System.Data.DataView DetailVw;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.GroupByRow groupByRow1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private System.Windows.Forms.Label lblMessage;
		private LORROLIO.Support.BusinessLayer.BusinessObjectBase businessObject;
		private PropertyBag m_properties;
		private System.Windows.Forms.Button butSluiten;
		private System.Timers.Timer timer1;
		private PropertyBag mDisplayMember;
		private PropertyBag mUseInSelection;
		private PropertyBag mFieldHeaders;
		private PropertyBag mNumericSorting;
		/// <summary>
		/// Guards the one-time load and is cleared again by ResetContent.
		/// </summary>
		private bool bLoaded;
		private bool bSorted;
		/// <summary>
		/// Column searched when UseInSelection is empty; it is set only when sorting is applied.
		/// </summary>
		private string sFilterField;
        private bool bAutoSelect;

        private System.Windows.Forms.Button butCancel;
        private string sInitialFilter;
        private DataLoader m_LoadMethod;

        
		public FormGeneralDescriptionBrowseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			businessObject = null;
			LoadMethod = null;
			bLoaded = false;
			bIncludeDeleteds = true;
			sFilterField = string.Empty;
			bAutoSelect = false;
            sInitialFilter = string.Empty;
		}

        public string InitialFilter
        {
            get
            {
                return sInitialFilter;
            }
            set
            {
                sInitialFilter = value;
            }
        }
        
		public LORROLIO.Support.BusinessLayer.BusinessObjectBase BusinessObject
		{
			get
			{
				return businessObject;
			}
			set
			{
				businessObject = (BusinessObjectBase) value;
			}
		}

        /// <summary>
        /// Keys name columns that are copied back on selection; non-null values are also pushed
        /// onto same-named business-object properties and used to preselect a row.
        /// </summary>
        public PropertyBag Properties
        {
			get
			{
				if (m_properties == null)
				{
					m_properties = new PropertyBag();
				}

				return m_properties;
			}
		}

        public bool Sorted 
        { 
            set { bSorted = value; }
            get { return bSorted; }
        }
        public PropertyBag DisplayMember
        {
			get
			{
				if (mDisplayMember == null)
				{
					mDisplayMember = new PropertyBag();
				}

				return mDisplayMember;
			}
		}

        public PropertyBag UseInSelection
        {
			get
			{
				if (mUseInSelection == null)
				{
					mUseInSelection = new PropertyBag();
				}

				return mUseInSelection;
			}
		}

        public PropertyBag FieldHeaders
        {
			get
			{
				if (mFieldHeaders == null)
				{
					mFieldHeaders = new PropertyBag();
				}

				return mFieldHeaders;
			}
		}


        public PropertyBag NumericSorting
        {
			get
			{
				if (mNumericSorting == null)
				{
					mNumericSorting = new PropertyBag();
				}

				return mNumericSorting;
			}
		}

		protected object GetPropertyValue(object key)
		{
			if (m_properties == null)
			{
				return null;
			}

			return m_properties[key];
		}
        
		/// <summary>
		/// Dropping the bag when it becomes empty makes IsPropertyDefined and GetPropertyValue
		/// report nothing, and the Properties getter creates a new empty bag on its next use.
		/// </summary>
		protected void RemovePropertyValue(object key)
		{
			if (m_properties == null)
			{
				return;
			}

			m_properties.Remove(key);

			if (m_properties.Count == 0)
			{
				m_properties = null;
			}
		}

		protected bool IsPropertyDefined(object key)
		{
			if (m_properties == null) 
			{
				return false;
			}

			return (m_properties.IndexOf(key) != -1);
		}

        /// <summary>
        /// The setter is the only access, and LoadData throws while the loader is null.
        /// </summary>
        public DataLoader LoadMethod
        {
            set
            {
                m_LoadMethod = value;
            }
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>

        protected override void Dispose( bool disposing )
		{
		    if( disposing )
		    {
                m_LoadMethod = null;
                businessObject = null;

                // The timer is stopped and unhooked before disposal so that a pending tick cannot
                // run a load on a disposed form.
                timer1.Stop();
                timer1.Elapsed -= new ElapsedEventHandler(timer1_Elapsed);
                timer1.SynchronizingObject = null;
                timer1.Dispose();

				if (ReferenceEquals(m_properties, null) == false)
				{
					m_properties.Clear();
				}

				if (ReferenceEquals(mDisplayMember, null) == false)
				{
					mDisplayMember.Clear();
				}

				if (ReferenceEquals(mUseInSelection, null) == false)
				{
					mUseInSelection.Clear();
				}

				if (ReferenceEquals(mFieldHeaders, null) == false)
				{
					mFieldHeaders.Clear();
				}

				if (ReferenceEquals(mNumericSorting, null) == false)
				{
					mNumericSorting.Clear();
				}

				grdSel.Dispose();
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
			this.butFilter = new System.Windows.Forms.Button();
			this.txtFilter = new System.Windows.Forms.TextBox();
			this.lblFilter = new System.Windows.Forms.Label();
			this.grdSel = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.lblMessage = new System.Windows.Forms.Label();
			this.butSluiten = new System.Windows.Forms.Button();
			this.timer1 = new System.Timers.Timer();
			this.butCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdSel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			this.SuspendLayout();
			// 
			// butFilter
			// 
			this.butFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butFilter.Enabled = false;
			this.butFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butFilter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butFilter.Location = new System.Drawing.Point(296, 8);
			this.butFilter.Name = "butFilter";
			this.butFilter.Size = new System.Drawing.Size(75, 20);
			this.butFilter.TabIndex = 2;
			this.butFilter.Text = "&Alle";
			this.butFilter.Click += new System.EventHandler(this.butFilter_Click);
			// 
			// txtFilter
			// 
			this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFilter.Location = new System.Drawing.Point(40, 8);
			this.txtFilter.Name = "txtFilter";
			this.txtFilter.Size = new System.Drawing.Size(256, 20);
			this.txtFilter.TabIndex = 1;
			this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
			// 
			// lblFilter
			// 
			this.lblFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblFilter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblFilter.Location = new System.Drawing.Point(8, 12);
			this.lblFilter.Name = "lblFilter";
			this.lblFilter.Size = new System.Drawing.Size(32, 20);
			this.lblFilter.TabIndex = 0;
			this.lblFilter.Text = "Filter";
			this.lblFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grdSel
			// 
			this.grdSel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdSel.DataRowTemplate = this.dataRowTemplate1;
			this.grdSel.FixedHeaderRows.Add(this.groupByRow1);
			this.grdSel.FixedHeaderRows.Add(this.columnManagerRow1);
			this.grdSel.Location = new System.Drawing.Point(8, 40);
			this.grdSel.Name = "grdSel";
			this.grdSel.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.grdSel.Size = new System.Drawing.Size(360, 248);
			this.grdSel.TabIndex = 3;
			this.grdSel.Trimming = StringTrimming.EllipsisCharacter;
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.AccessibleDefaultActionDescription = "Double Click";
			this.dataRowTemplate1.AccessibleDescription = "";
			this.dataRowTemplate1.AccessibleName = "Data row 1 in data row template";
			this.dataRowTemplate1.AllowCellNavigation = false;
			this.dataRowTemplate1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
			this.dataRowTemplate1.RowSelector.AccessibleDescription = "";
			this.dataRowTemplate1.RowSelector.AccessibleName = "Row selector";
			// 
			// groupByRow1
			// 
			this.groupByRow1.AccessibleDefaultActionDescription = "Double Click";
			this.groupByRow1.AccessibleDescription = "";
			this.groupByRow1.AccessibleName = "Group by row 1 in fixed header";
			this.groupByRow1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
			this.groupByRow1.RowSelector.AccessibleDescription = "";
			this.groupByRow1.RowSelector.AccessibleName = "Row selector";
			this.groupByRow1.Visible = false;
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.AccessibleDefaultActionDescription = "Double Click";
			this.columnManagerRow1.AccessibleDescription = "";
			this.columnManagerRow1.AccessibleName = "Column manager row 2 in fixed header";
			this.columnManagerRow1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
			this.columnManagerRow1.RowSelector.AccessibleDescription = "";
			this.columnManagerRow1.RowSelector.AccessibleName = "Row selector";
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this.lblMessage.ForeColor = Color.DimGray;
			this.lblMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMessage.Location = new System.Drawing.Point(8, 296);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(208, 23);
			this.lblMessage.TabIndex = 4;
			// 
			// butSluiten
			// 
			this.butSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butSluiten.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butSluiten.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butSluiten.Location = new System.Drawing.Point(216, 296);
			this.butSluiten.Name = "butSluiten";
			this.butSluiten.Size = new System.Drawing.Size(72, 24);
			this.butSluiten.TabIndex = 6;
			this.butSluiten.Text = "&Selecteren";
			this.butSluiten.Click += new System.EventHandler(this.butSluiten_Click);
			// 
			// timer1
			// 
			this.timer1.AutoReset = false;
			this.timer1.Interval = 200;
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butCancel.Location = new System.Drawing.Point(296, 296);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(72, 24);
			this.butCancel.TabIndex = 5;
			this.butCancel.Text = "&Annuleren";
			// 
			// FormGeneralDescriptionBrowseForm
			// 
			this.AcceptButton = this.butSluiten;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(376, 326);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.butSluiten);
			this.Controls.Add(this.grdSel);
			this.Controls.Add(this.butFilter);
			this.Controls.Add(this.txtFilter);
			this.Controls.Add(this.lblFilter);
			this.Name = "FormGeneralDescriptionBrowseForm";
			this.Text = "Maak uw keuze...";
			this.Closed += new System.EventHandler(this.FormGeneralDescriptionBrowseForm_Closed);
			this.Activated += new System.EventHandler(this.FormGeneralDescriptionBrowseForm_Activated);
			this.Load += new System.EventHandler(this.FormGeneralDescriptionBrowseForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdSel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
        public bool AutoSelect
        {
            set
            {
                bAutoSelect = value;
            }
            get
            {
                return bAutoSelect;
            }
        }

        public bool IncludeAll
        {
            set
            {   
                bIncludeAll = value;
            }
            get
            {
                return bIncludeAll;
            }
        }

        public bool IncludeDeleteds
        {
            set
            {
                bIncludeDeleteds = value;
            }

            get
            {
                return bIncludeDeleteds;
            }
        }

        /// <summary>
        /// Clearing bLoaded makes the next Activated event start the timer and reload the data.
        /// </summary>
        public void ResetContent()
        {
            grdSel.DataSource = null;
            txtFilter.Text = string.Empty;
            DetailVw = null;
            bLoaded = false;
            lblMessage.Text = string.Empty;
            sFilterField = string.Empty;
        }

		#region Event Handlers

        private void butSluiten_Click(object sender, System.EventArgs e)
        {
            // The grid allows one selected row at most, so anything other than one means nothing
            // was chosen and the dialog closes with Cancel.
            if (grdSel.SelectedRows.Count == 1)
            {
                Xceed.Grid.DataRow r = (Xceed.Grid.DataRow) grdSel.SelectedRows[0];
				foreach (DictionaryEntry de in Properties)
				{
					Properties[de.Key.ToString()] = r.Cells[de.Key.ToString()].Value;
				}

				foreach (DictionaryEntry de in DisplayMember)
				{
					DisplayMember[de.Key.ToString()] = r.Cells[de.Key.ToString()].Value;
				}

				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
                DialogResult = DialogResult.Cancel;
				Close();
			}
        }

        /// <summary>
        /// The timer has AutoReset off and is synchronized to this form, so this handler runs once
        /// per start on the UI thread.
        /// </summary>
        private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!bLoaded)
            {
                // The flag is set before loading so that an activation during the load does not
                // start a second one.
                bLoaded = true;
                timer1.Enabled = false;

                lblMessage.Text = GetString("GEGEVENSOPHALEN");
                lblMessage.Update();

                LoadData(string.Empty);

                lblMessage.Text = string.Empty;

                // Setting the text raises TextChanged, which applies InitialFilter at once;
                // selecting it lets the first keystroke replace it.
                txtFilter.Text = InitialFilter;
                txtFilter.Focus();
                if (InitialFilter != string.Empty)
                {
                    txtFilter.SelectionStart = 0;
                    txtFilter.SelectionLength = InitialFilter.Length;
                }

                butSluiten.Enabled = true;
            }
        }

        private void FormGeneralDescriptionBrowseForm_Load(object sender, System.EventArgs e)
        {
			txtFilter.Focus();

            lblFilter.Text = GetString("GDlblFilter");
            butFilter.Text = GetString("GDbutFilter");
            butSluiten.Text = GetString("GDbutSluiten");
            butCancel.Text = GetString("GDbutCancel");

            Text = GetString("MAAKUWKEUZE");
            // Stays disabled until the timer's load completes.
            butSluiten.Enabled = false;
        }

        /// <summary>
        /// Deferring the load to the timer lets the form appear before the possibly slow load
        /// starts.
        /// </summary>
        private void FormGeneralDescriptionBrowseForm_Activated(object sender, System.EventArgs e)
        {
            if (!bLoaded)
                if (!timer1.Enabled)
                    timer1.Enabled = true;
        }

        private void FormGeneralDescriptionBrowseForm_Closed(object sender, System.EventArgs e)
        {
            ResetContent();
        }
		#endregion
        #region Data Access

        private void LoadData(string sFilter)
        {
            // All four checks run before the cursor changes or any data is touched.
            if (businessObject == null)
                throw new ArgumentException(NC("BusinessObject not set"), NC("BusinessObject"));

            if (m_LoadMethod == null)
                throw new ArgumentException(NC("Set LoadMethodxxx to a dataset returning function of the businessobject"), NC("LoadMethod"));

            if (ReferenceEquals(DisplayMember, null))
                throw new ArgumentException(NC("Set DisplayMember to a field to be displayed."), NC("DisplayMember"));
			
			if (DisplayMember.Count == 0)
				throw new ArgumentException(NC("At least one displaymember must be set."), NC("DisplayMember"));

			this.Cursor = Cursors.WaitCursor;

			foreach ( DictionaryEntry de in Properties )
			{
				if (de.Value != null)
				{
					PropertyInfo piZbo = BusinessObject.GetType().GetProperty(de.Key.ToString());

					if (piZbo == null)
					{
						MessageBox.Show(string.Format(NC("BusinessObject {0} has no property {1} "), BusinessObject.GetType().ToString(), de.Key.ToString()));
						continue;
					}
					object obj = null;

					// Values are converted to the property's type, so for example the string "-1"
					// becomes the integer -1 for an Int32 property.
					if (piZbo.PropertyType != de.Value.GetType())
					{
						obj = Convert.ChangeType(de.Value, piZbo.PropertyType);
					}
					else
					{
						obj = de.Value;
					}
					
					piZbo.SetValue(BusinessObject, obj, null);
				}
			}
                
			DataSet ds = m_LoadMethod(IncludeDeleteds);
			DetailVw = new DataView(ds.Tables[0]);

			// Placeholder row: Int32 columns get -1, DateTime columns are left empty, other types
			// try "*" and ignore failure, and every Properties column is then set to -1.
			if (IncludeAll)
			{
				DataRowView dr = DetailVw.AddNew();
				dr.BeginEdit();

				foreach (DictionaryEntry de in DisplayMember)
				{
					Type ft = dr.DataView.Table.Columns[de.Key.ToString()].DataType;

					if ((ft != typeof(System.DateTime)) && (ft != typeof(System.Int32)))
					{
						try
						{
                            dr[de.Key.ToString()] = "*";
						}
						catch (Exception)
						{
						}
					}

					if (ft == typeof(System.Int32))
						dr[de.Key.ToString()] = -1;
				}

				foreach (DictionaryEntry de in Properties)
				{
					dr[de.Key.ToString()] = -1;
				}

				dr.EndEdit();
			}

			// With no rows the dialog closes with Abort, and with exactly one row it is chosen
			// without showing the grid. A placeholder row counts toward this total.
			if (AutoSelect)
			{
				if (DetailVw.Count == 0)
				{
					DialogResult = DialogResult.Abort;
					Close();
					return;
				}
				else if (DetailVw.Count == 1)
				{
					foreach (DictionaryEntry de in Properties)
					{
						Properties[de.Key.ToString()] = DetailVw[0].Row[de.Key.ToString()];
					}

					foreach (DictionaryEntry de in DisplayMember)
					{
						DisplayMember[de.Key.ToString()] = DetailVw[0].Row[de.Key.ToString()];
					}

					DialogResult = DialogResult.OK;
					Close();
					return;
				}
			}

			grdSel.DataSource = DetailVw;

			ConnectHandlers();

			if (Properties.Count > 0)
			{
				bool bFound = false;

				// A row matches when each key's cell text equals the stored value's text, and a
				// null stored value never matches. The first match is selected and scrolled into
				// view.
				foreach (Xceed.Grid.DataRow r in grdSel.DataRows)
				{
					bFound = true;

					foreach (DictionaryEntry de in Properties)
					{
						if( de.Value == null || r.Cells[de.Key.ToString()].Value.ToString().CompareTo(de.Value.ToString()) != 0)
						{
							bFound = false;
							break;
						}
					}
						
					if (bFound)
					{
						grdSel.SelectedRows.Clear();
						grdSel.SelectedRows.Add(r);
						grdSel.CurrentRow = r;
						grdSel.FirstVisibleRow = r;
					
						break;
					}
				}
			}
			grdSel.ReadOnly = true;

			grdSel.Invalidate();
			this.Cursor = Cursors.Default;
        }

		private void ConnectHandlers()
		{
			// 9999 marks that no displayed column was found, and SetSortAndFilterColumn then
			// disables the filter box.
			int nMinCol = 9999;

			// This runs again after every filter change, because the grid's data rows change with
			// the filter.
			foreach (Xceed.Grid.DataRow dr in grdSel.DataRows)
			{
				foreach (DataCell dc in dr.Cells)
				{
					dc.MouseDown += new MouseEventHandler(this.cell_MouseDown);
				}
			}

			// The width adds the fitted column widths to the non-grid margin plus 45, with a
			// minimum of 384. For example, form 384 and grid 360 give 69, and columns of 100 and
			// 80 bring it to 249, which is raised to 384.
			int nW = this.Width - grdSel.Width + 45;

			foreach (Xceed.Grid.Column col in grdSel.Columns)
			{
				// Columns not named in DisplayMember are hidden but stay in the view, so they can
				// still be copied back on selection.
				if (DisplayMember.Contains(col.FieldName))
				{
					col.Visible = true;
					col.Width = col.GetFittedWidth();
					nW += col.Width;

					if (col.Index < nMinCol)
						nMinCol = col.Index;

					if (FieldHeaders.Contains(col.FieldName) && ReferenceEquals(FieldHeaders[col.FieldName], null) == false)
					{
						col.Title = FieldHeaders[col.FieldName].ToString();
					}

					if (NumericSorting.Contains(col.FieldName) && ReferenceEquals(NumericSorting[col.FieldName], null) == false)
					{
						if ((bool) NumericSorting[col.FieldName] == true)
                        {
                            col.DataComparer = new NumericStringComparer();
                        }
					}
				}
				else
				{
					col.Visible = false;
				}
			}

			if (nW < 384)
                Width = 384;
			else
				Width = nW;

			SetSortAndFilterColumn(nMinCol);
		}

		private void SetSortAndFilterColumn(int nSortCol)
		{
			// The lowest-index displayed column is the one sorted and filtered. When sorting is
			// off, sFilterField stays empty and typing is disabled.
			if (Sorted && nSortCol < 9999)
			{
				grdSel.Columns[nSortCol].SortDirection = SortDirection.Ascending;

				sFilterField = grdSel.Columns[nSortCol].FieldName;
			}
			else
			{
				txtFilter.Enabled = false;
			}
		}
        #endregion

        #region Select Row on Click

        private void cell_MouseDown(object sender, MouseEventArgs e)
        {
			// Only a left double-click selects. It copies the clicked row's values exactly as the
			// select button does.
			if (e.Button == MouseButtons.Left && e.Clicks >= 2)
			{
				Cell curCell = (Cell) sender;

				int nColumn = curCell.ParentColumn.Index;
				int nRow = ((Xceed.Grid.DataRow) curCell.ParentRow).Index;

				string sText = curCell.Value.ToString();

				Xceed.Grid.DataRow r = (Xceed.Grid.DataRow) curCell.ParentRow;
				foreach (DictionaryEntry de in Properties)
				{
					Properties[de.Key.ToString()] = r.Cells[de.Key.ToString()].Value;
				}

				foreach (DictionaryEntry de in DisplayMember)
				{
					DisplayMember[de.Key.ToString()] = r.Cells[de.Key.ToString()].Value;
				}

				DialogResult = DialogResult.OK;
				Close();
			}
        }

        #endregion
        #region Quick Filter

        private void txtFilter_TextChanged(object sender, System.EventArgs e)
        {
            StringBuilder sb = new StringBuilder(string.Empty);

            // Empty text removes the filter and disables the reset button.
            if (txtFilter.Text == string.Empty)
            {
                if (DetailVw != null)
                {
                    DetailVw.RowFilter = null;
                }
                butFilter.Enabled = false;
                return;
            }

            if (DetailVw != null)
            {
				try
				{
					lblMessage.Text = GetString("GDApplyFilter");
					lblMessage.Update();

					string sFilterValue = EscapeFilterValue(txtFilter.Text);

					// Without UseInSelection entries, one LIKE is built on sFilterField; otherwise
					// the true entries are OR'ed. For example, typing ab'c with key AreaName gives
					// AreaName LIKE '*ab''c*'. If no entry is true the expression is empty, and
					// all rows stay visible.
					if (UseInSelection.Count == 0)
					{
						sb.Append(sFilterField);
						sb.Append(NC(" LIKE '*"));
						sb.Append(sFilterValue);
						sb.Append("*'");
					}
					else
					{
						foreach (DictionaryEntry de in UseInSelection)
						{
							if (Convert.ToBoolean(mUseInSelection[de.Key.ToString()]) == true)
							{
								if (sb.Length > 0)
								{
									sb.Append(NC(" OR "));
								}

								sb.Append(de.Key.ToString());
								sb.Append(NC(" LIKE '*"));
								sb.Append(sFilterValue);
								sb.Append("*'");
							}
						}
					}
					DetailVw.RowFilter = sb.ToString();

					lblMessage.Text = string.Format(GetString("GDSelFormat"), DetailVw.Count);
					butFilter.Enabled = true;
				}
				catch (System.Exception)
				{
					// An expression the DataView rejects clears the filter and shows a message.
					lblMessage.Text = GetString("FILTERONGELDIG");
					lblMessage.Update();

					DetailVw.RowFilter = null;
					butFilter.Enabled = false;
				}
				finally
				{
					// Runs after either outcome so that handlers, column widths and the sort match
					// the filtered rows.
					ConnectHandlers();
				}
			}
        }

        private static string EscapeFilterValue(string sValue)
        {
            StringBuilder sbEscaped = new StringBuilder(sValue.Length);

            foreach (char c in sValue)
            {
                // Wildcard and bracket characters are wrapped in brackets to match literally, and
                // a quote is doubled so it does not end the string; "50%" becomes "50[%]".
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sbEscaped.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sbEscaped.Append("''");
                }
                else
                {
                    sbEscaped.Append(c);
                }
            }

            return sbEscaped.ToString();
        }

        private void butFilter_Click(object sender, System.EventArgs e)
        {
            if (DetailVw != null)
            {
                DetailVw.RowFilter = null;
            }

            butFilter.Enabled = false;
            // Clearing the text also raises TextChanged, which takes its empty-text branch.
            txtFilter.Text = string.Empty;

            txtFilter.Focus();
        }

        #endregion
    }
}
