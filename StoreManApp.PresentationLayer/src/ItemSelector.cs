/*
 * Lets the user pin down one stock item by filling in a brand code, a merchandise group number, a
 * model name and a characteristic value. Each field can also be picked from a browse dialog
 * through its "..." button. The four text boxes feed cached criteria fields, and the select button
 * resolves them through BlItem.LoadByCriteria. On a single match, or on a choice from a list of
 * several, the item's brand, model and group are written back into the boxes and SelectionCallback
 * is called with the item id. The bUseHandlers flag keeps code-driven text updates apart from user
 * edits, because a user edit clears the current selection.
 */
using System;
using LORROLIO.Support.Tools;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer.Forms;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Summary description for ItemSelector.
	/// </summary>
	public class ItemSelector : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblMerk;
		private System.Windows.Forms.Label lblArtGrp;
		private System.Windows.Forms.Label lblModel;
		private System.Windows.Forms.Label lblSerie;
		private System.Windows.Forms.Button butBrand;
		private System.Windows.Forms.Button butArtgr;
		private System.Windows.Forms.Button butModel;
		private System.Windows.Forms.Button butSerie;
		private System.Windows.Forms.TextBox txtBrand;
		/// <summary>
		/// Holds the merchandise group number; its description is shown separately in lblMdseDesc.
		/// </summary>
		private System.Windows.Forms.TextBox txtMDSEStructure;
		private System.Windows.Forms.TextBox txtModel;
		/// <summary>
		/// Holds the value for the characteristic type loaded in UserControl1_Load; lblSerie shows
		/// that type's description.
		/// </summary>
		private System.Windows.Forms.TextBox txtSerie;
		private System.Windows.Forms.Button butWeergeven;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Id of the selected item, or -1 once an edit or a failed load has cleared the selection.
        /// </summary>
        private int itemId;
        /// <summary>
        /// Cached search criteria mirroring the text boxes and labels, trimmed; HandleSearch and
        /// butWeergeven_Click refresh them from the controls before use.
        /// </summary>
        private string sBrand;
        private string sBrandCode;
        private int nBrandId;
        private string sModel;
        private int nModelId;
        private string sMDSENumber;
        private string sMDSEDesc;
        private int nMDSEId;

        private string sCharValue;
        private string sIsTrackable;

        /// <summary>
        /// While false, the TextChanged and Enter handlers return at once, so code that fills the
        /// boxes does not clear the selection or move the AcceptButton.
        /// </summary>
        private bool bUseHandlers;
		public delegate void Reset(object sender, System.EventArgs e);
		private Reset resetHandlers;
		/// <summary>
		/// Raised by butReset_Click after the boxes are cleared; the Synchronized accessors lock on
		/// this instance while handlers are added or removed.
		/// </summary>
		public event Reset OnReset 
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { resetHandlers += value; }
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove { resetHandlers -= value; }
		}
		private System.Windows.Forms.Button butReset;

		public delegate void SelectByItem(int nIntemId);
		private SelectByItem theSelectionCallbackRoutine;
		/// <summary>
		/// Called with the chosen item id once an item has been resolved, either directly in
		/// butWeergeven_Click or through SelectTheItem.
		/// </summary>
		public SelectByItem SelectionCallback
		{
			set{theSelectionCallbackRoutine = value;}
			get{ return theSelectionCallbackRoutine;}
		}

		private LORROLIOResourceManager rcManager;

        /// <summary>
        /// Write-only switch: false drops the selection, and true reloads item, model, brand and
        /// merchandise group from ItemId and fills the controls.
        /// </summary>
        private bool StatusIsItemSelected
        {
            set
            {
				if (!value)
				{
					// Any edit makes the select button available again and forgets the previously
					// resolved item.
					butWeergeven.Enabled = true;
                    itemId = -1;
				}
                else
                {
                    // Handlers are off while the boxes are filled below, otherwise each
                    // TextChanged would run this setter with false and reset itemId to -1.
                    bUseHandlers = false;
                    // get itemid uit zcIndex van controle, fill all remaining controls
                    BlItem itObj = new BlItem();
                    itObj.ItemId = ItemId;
                    if (itObj.LoadById())
                    {
                        // nice: you an only select on serial if it is allowed!
                        IsTrackable = itObj.IsTrackable;

                        nModelId = itObj.ModelId;
                        nMDSEId = itObj.MdseId;

                        BlModel modelObj = new BlModel();
                        modelObj.ModelId = itObj.ModelId;

                        // Brand data hangs off the model, so a model that fails to load leaves the
                        // brand fields as they were.
                        if (modelObj.LoadById())
                        {
                            nBrandId = modelObj.BrandId;

                            BlBrand brandObj = new BlBrand();
                            brandObj.BrandId = modelObj.BrandId;
                            if (brandObj.LoadById())
                            {
                                txtBrand.Text = brandObj.BrandCode.Trim();
                                lblBrandName.Text = brandObj.BrandName.Trim();
                                sBrand = brandObj.BrandName.Trim();
                                sBrandCode = brandObj.BrandCode.Trim();
                            }

                            sModel = modelObj.ModelName.Trim();
                            txtModel.Text = modelObj.ModelName.Trim();
                        }

                        BlMdseStructure mdsestObj = new BlMdseStructure();
                        mdsestObj.MdseId = itObj.MdseId;
                        SecurityCache sceData = SecurityCache.GetInstance();
                        // The group description is loaded in the user's language, taken from the
                        // shared SecurityCache.
                        mdsestObj.LanguageId = sceData.LanguageId;

                        if (mdsestObj.LoadById())
                        {
                            sMDSENumber = mdsestObj.MdseNumber.Trim();
                            txtMDSEStructure.Text = mdsestObj.MdseNumber.Trim();
                            lblMdseDesc.Text = mdsestObj.MdseDesc;
                        }
                    }
                    else
                    {
                        // An id that does not load counts as no selection.
                        itemId = -1;
                    }
                    // Set back to true unconditionally, not to its earlier value.
                    bUseHandlers = true;
                }
            }
        }

        public int ItemId
        {
            get{ return itemId;}
            set{itemId = value;}
        }

        public int BrandId
        {
			get{ return nBrandId; } 
			set{ nBrandId = value;} 
		}

        public string BrandName
        {
            get { return sBrand; }
            // This setter and the similar ones below write the control with handlers off, so
            // setting a value from outside does not clear the selection.
            set
            {
                sBrand = value;
                bUseHandlers = false;
                lblBrandName.Text = sBrand;
                bUseHandlers = true;
            }
        }

        public string BrandCode
        {
            get { return sBrandCode; }
            set
            {
                sBrandCode = value;
                bUseHandlers = false;
                txtBrand.Text = sBrandCode;
                bUseHandlers = true;
            }
        }

        public int ModelId
        {
			get{ return nModelId; } 
			set{ nModelId = value;}
		}

        public string ModelName
        {
            get { return sModel; }
            set
            {
                sModel = value;
                bUseHandlers = false;
                txtModel.Text = sModel;
                bUseHandlers = true;
            }
        }

        public int MdseId
        {
			get{ return nMDSEId; } 
			set{ nMDSEId = value;}
		}

        public string MdseNumber
        {
            get { return sMDSENumber; }
            set
            {
                sMDSENumber = value;
                bUseHandlers = false;
                txtMDSEStructure.Text = sMDSENumber;
                bUseHandlers = true;
            }
        }

        public string MdseDesc
        {
			get{ return sMDSEDesc; } 
			set
			{
				sMDSEDesc = value;
				bUseHandlers = false;
                lblMdseDesc.Text = sMDSEDesc;
                bUseHandlers = true;
			} 
		}

        public string IsTrackable
        {
			get{ return sIsTrackable; } 
			set{ sIsTrackable = value;} 
		}

        public string CharValue
        {
            get { return sCharValue; }
            set
            {
                sCharValue = value;
                bUseHandlers = false;
                txtSerie.Text = sCharValue;
                bUseHandlers = true;
            }
        }

        private int nCharTypeId;
        /// <summary>
        /// Read-only; set in UserControl1_Load, and -1 when no characteristic type exists for item
        /// lookup.
        /// </summary>
        public int CharTypeId
        {
            get { return nCharTypeId; }
        }

        private System.Windows.Forms.ToolTip toolTipItemSel;
		private System.Windows.Forms.Label lblBrandName;
		private System.Windows.Forms.Label lblMdseDesc;

		/// <summary>
		/// Ids start at -1 and strings empty, so unselected criteria are never null.
		/// </summary>
		public ItemSelector()
		{
            nBrandId = -1;
            sBrand = String.Empty;
            sBrandCode = String.Empty;
            nModelId = -1;
            sModel = String.Empty;
            nMDSEId = -1;
            sMDSENumber = String.Empty;
            sMDSEDesc = String.Empty;
            bUseHandlers = true;
            sCharValue = String.Empty;

            // NC returns its argument unchanged, so this stores "F".
            sIsTrackable = NC("F");

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Must be set before the control loads at run time: Load and every lookup call GetString
		/// on it, and a null manager throws NullReferenceException.
		/// </summary>
		public LORROLIOResourceManager ACARM
		{
			set{rcManager=value;}
			get
			{
				return(rcManager);
			}
		}

		public string GetString(string sName)
		{
			return(rcManager.GetString(sName));
		}

		public string NC(string sName)
		{
			return(sName);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
             // The selection callback is dropped so this control no longer holds the caller's
             // delegate.
             if (disposing)
             {
				 theSelectionCallbackRoutine = null;
                 toolTipItemSel.RemoveAll();
                 toolTipItemSel.Dispose();

                 if (components != null)
                 {
                     components.Dispose();
                 }
             }
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblMerk = new System.Windows.Forms.Label();
			this.lblArtGrp = new System.Windows.Forms.Label();
			this.lblModel = new System.Windows.Forms.Label();
			this.lblSerie = new System.Windows.Forms.Label();
			this.butBrand = new System.Windows.Forms.Button();
			this.txtBrand = new System.Windows.Forms.TextBox();
			this.txtMDSEStructure = new System.Windows.Forms.TextBox();
			this.txtModel = new System.Windows.Forms.TextBox();
			this.txtSerie = new System.Windows.Forms.TextBox();
			this.butArtgr = new System.Windows.Forms.Button();
			this.butModel = new System.Windows.Forms.Button();
			this.butSerie = new System.Windows.Forms.Button();
			this.butWeergeven = new System.Windows.Forms.Button();
			this.butReset = new System.Windows.Forms.Button();
			this.toolTipItemSel = new System.Windows.Forms.ToolTip(this.components);
			this.lblBrandName = new System.Windows.Forms.Label();
			this.lblMdseDesc = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblMerk
			// 
			this.lblMerk.Location = new System.Drawing.Point(7, 12);
			this.lblMerk.Name = "lblMerk";
			this.lblMerk.Size = new System.Drawing.Size(78, 16);
			this.lblMerk.TabIndex = 10;
			this.lblMerk.Text = "Merk";
			// 
			// lblArtGrp
			// 
			this.lblArtGrp.Location = new System.Drawing.Point(7, 36);
			this.lblArtGrp.Name = "lblArtGrp";
			this.lblArtGrp.Size = new System.Drawing.Size(79, 16);
			this.lblArtGrp.TabIndex = 16;
			this.lblArtGrp.Text = "Artikelgroep";
			// 
			// lblModel
			// 
			this.lblModel.Location = new System.Drawing.Point(7, 60);
			this.lblModel.Name = "lblModel";
			this.lblModel.Size = new System.Drawing.Size(78, 16);
			this.lblModel.TabIndex = 22;
			this.lblModel.Text = "Model";
			// 
			// lblSerie
			// 
			this.lblSerie.Location = new System.Drawing.Point(7, 84);
			this.lblSerie.Name = "lblSerie";
			this.lblSerie.Size = new System.Drawing.Size(78, 16);
			this.lblSerie.TabIndex = 28;
			this.lblSerie.Text = "CharDesc";
			// 
			// butBrand
			// 
			this.butBrand.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butBrand.Location = new System.Drawing.Point(181, 8);
			this.butBrand.Name = "butBrand";
			this.butBrand.Size = new System.Drawing.Size(24, 23);
			this.butBrand.TabIndex = 14;
			this.butBrand.TabStop = false;
			this.butBrand.Text = "...";
			this.butBrand.Click += new System.EventHandler(this.butBrand_Click);
			// 
			// txtBrand
			// 
			this.txtBrand.Location = new System.Drawing.Point(88, 8);
			this.txtBrand.Name = "txtBrand";
			this.txtBrand.Size = new System.Drawing.Size(93, 20);
			this.txtBrand.TabIndex = 12;
			this.txtBrand.Text = "";
			this.txtBrand.TextChanged += new System.EventHandler(this.txtBrand_TextChanged);
			this.txtBrand.MouseEnter += new System.EventHandler(this.ctrl_MouseEnter);
			this.txtBrand.MouseLeave += new System.EventHandler(this.ctrl_MouseLeave);
			this.txtBrand.Enter += new System.EventHandler(this.txtBrand_Enter);
			// 
			// txtMDSEStructure
			// 
			this.txtMDSEStructure.Location = new System.Drawing.Point(88, 32);
			this.txtMDSEStructure.Name = "txtMDSEStructure";
			this.txtMDSEStructure.Size = new System.Drawing.Size(93, 20);
			this.txtMDSEStructure.TabIndex = 18;
			this.txtMDSEStructure.Text = "";
			this.txtMDSEStructure.TextChanged += new System.EventHandler(this.txtMDSEStructure_TextChanged);
			this.txtMDSEStructure.MouseEnter += new System.EventHandler(this.ctrl_MouseEnter);
			this.txtMDSEStructure.MouseLeave += new System.EventHandler(this.ctrl_MouseLeave);
			this.txtMDSEStructure.Enter += new System.EventHandler(this.txtMDSEStructure_Enter);
			// 
			// txtModel
			// 
			this.txtModel.Location = new System.Drawing.Point(88, 56);
			this.txtModel.Name = "txtModel";
			this.txtModel.Size = new System.Drawing.Size(93, 20);
			this.txtModel.TabIndex = 24;
			this.txtModel.Text = "";
			this.txtModel.TextChanged += new System.EventHandler(this.txtModel_TextChanged);
			this.txtModel.MouseEnter += new System.EventHandler(this.ctrl_MouseEnter);
			this.txtModel.MouseLeave += new System.EventHandler(this.ctrl_MouseLeave);
			this.txtModel.Enter += new System.EventHandler(this.txtModel_Enter);
			// 
			// txtSerie
			// 
			this.txtSerie.Location = new System.Drawing.Point(88, 80);
			this.txtSerie.Name = "txtSerie";
			this.txtSerie.Size = new System.Drawing.Size(93, 20);
			this.txtSerie.TabIndex = 30;
			this.txtSerie.Text = "";
			this.txtSerie.TextChanged += new System.EventHandler(this.txtSerie_TextChanged);
			this.txtSerie.MouseEnter += new System.EventHandler(this.ctrl_MouseEnter);
			this.txtSerie.MouseLeave += new System.EventHandler(this.ctrl_MouseLeave);
			this.txtSerie.Enter += new System.EventHandler(this.txtSerie_Enter);
			// 
			// butArtgr
			// 
			this.butArtgr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butArtgr.Location = new System.Drawing.Point(181, 32);
			this.butArtgr.Name = "butArtgr";
			this.butArtgr.Size = new System.Drawing.Size(24, 23);
			this.butArtgr.TabIndex = 20;
			this.butArtgr.TabStop = false;
			this.butArtgr.Text = "...";
			this.butArtgr.Click += new System.EventHandler(this.butArtgr_Click);
			// 
			// butModel
			// 
			this.butModel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butModel.Location = new System.Drawing.Point(181, 56);
			this.butModel.Name = "butModel";
			this.butModel.Size = new System.Drawing.Size(24, 23);
			this.butModel.TabIndex = 26;
			this.butModel.TabStop = false;
			this.butModel.Text = "...";
			this.butModel.Click += new System.EventHandler(this.butModel_Click);
			// 
			// butSerie
			// 
			this.butSerie.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butSerie.Location = new System.Drawing.Point(181, 80);
			this.butSerie.Name = "butSerie";
			this.butSerie.Size = new System.Drawing.Size(24, 23);
			this.butSerie.TabIndex = 32;
			this.butSerie.TabStop = false;
			this.butSerie.Text = "...";
			this.butSerie.Click += new System.EventHandler(this.butSerie_Click);
			// 
			// butWeergeven
			// 
			this.butWeergeven.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.butWeergeven.Enabled = false;
			this.butWeergeven.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butWeergeven.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.butWeergeven.Location = new System.Drawing.Point(8, 104);
			this.butWeergeven.Name = "butWeergeven";
			this.butWeergeven.Size = new System.Drawing.Size(88, 24);
			this.butWeergeven.TabIndex = 34;
			this.butWeergeven.Text = "&Selecteer";
			this.butWeergeven.Click += new System.EventHandler(this.butWeergeven_Click);
			// 
			// butReset
			// 
			this.butReset.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.butReset.Enabled = false;
			this.butReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butReset.Location = new System.Drawing.Point(259, 104);
			this.butReset.Name = "butReset";
			this.butReset.Size = new System.Drawing.Size(96, 23);
			this.butReset.TabIndex = 36;
			this.butReset.Text = "&Nieuwe selectie";
			this.butReset.Click += new System.EventHandler(this.butReset_Click);
			// 
			// lblBrandName
			// 
			this.lblBrandName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblBrandName.Location = new System.Drawing.Point(207, 11);
			this.lblBrandName.Name = "lblBrandName";
			this.lblBrandName.Size = new System.Drawing.Size(148, 26);
			this.lblBrandName.TabIndex = 37;
			this.lblBrandName.MouseEnter += new System.EventHandler(this.ctrl_MouseEnter);
			this.lblBrandName.MouseLeave += new System.EventHandler(this.ctrl_MouseLeave);
			// 
			// lblMdseDesc
			// 
			this.lblMdseDesc.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblMdseDesc.Location = new System.Drawing.Point(207, 36);
			this.lblMdseDesc.Name = "lblMdseDesc";
			this.lblMdseDesc.Size = new System.Drawing.Size(148, 26);
			this.lblMdseDesc.TabIndex = 38;
			this.lblMdseDesc.MouseEnter += new System.EventHandler(this.ctrl_MouseEnter);
			this.lblMdseDesc.MouseLeave += new System.EventHandler(this.ctrl_MouseLeave);
			// 
			// ItemSelector
			// 
			this.Controls.Add(this.lblMdseDesc);
			this.Controls.Add(this.lblBrandName);
			this.Controls.Add(this.butReset);
			this.Controls.Add(this.butWeergeven);
			this.Controls.Add(this.butSerie);
			this.Controls.Add(this.butModel);
			this.Controls.Add(this.butArtgr);
			this.Controls.Add(this.txtSerie);
			this.Controls.Add(this.txtModel);
			this.Controls.Add(this.txtMDSEStructure);
			this.Controls.Add(this.txtBrand);
			this.Controls.Add(this.butBrand);
			this.Controls.Add(this.lblSerie);
			this.Controls.Add(this.lblModel);
			this.Controls.Add(this.lblArtGrp);
			this.Controls.Add(this.lblMerk);
			this.Name = "ItemSelector";
			this.Size = new System.Drawing.Size(358, 128);
			this.Enter += new System.EventHandler(this.ItemSelector_Enter);
			this.Load += new System.EventHandler(this.UserControl1_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// At design time, fills sample texts so the layout can be judged. At run time, loads the
		/// lookup characteristic type and the localized captions.
		/// </summary>
		private void UserControl1_Load(object sender, System.EventArgs e)
		{
			if(this.DesignMode)
			{
                lblSerie.Text = NC("Serie");
                txtSerie.Text = "1212.23.21";
				lblBrandName.Text = NC("Nike");
                txtModel.Text = NC("Airmax");
			}
			else
			{
				SecurityCache securityCache = SecurityCache.GetInstance();
				BlCharTypeDesc	ckObj;
				ckObj = new BlCharTypeDesc();
				ckObj.LanguageId = securityCache.LanguageId;

				// On success the label shows the type's description and its id goes into every
				// search and selection; otherwise searches run with -1 and a warning is shown.
				if(ckObj.GetCharTypeForItemLookup())
				{
					lblSerie.Text = ckObj.CharTypeDesc;
                    nCharTypeId = ckObj.CharTypeId;
                }
				else
				{
                    lblSerie.Text = String.Empty;
                    nCharTypeId = -1;
                    MessageBox.Show(ACARM.GetString("SPGeenKenm"), ACARM.GetString("Warning"));
                }

				lblMerk.Text = ACARM.GetString("SPlblMerk");
				lblArtGrp.Text = ACARM.GetString("SPlblArtGrp");
				lblModel.Text = ACARM.GetString("SPlblModel");
				butWeergeven.Text = ACARM.GetString("SPbutWeergeven");
				butReset.Text = ACARM.GetString("SPbutReset");
			}
		}

		/// <summary>
		/// Focusing the brand box also fires txtBrand_Enter, which makes the brand lookup button
		/// the Enter-key target.
		/// </summary>
		public void SetFocusToBrand()
		{
			this.txtBrand.Focus();
			this.txtBrand.Select();
		}

		/// <summary>
		/// After a brand lookup, focus and the Enter key move on to the merchandise group, the next
		/// field in the chain.
		/// </summary>
		private void butBrand_Click(object sender, System.EventArgs e)
		{
			HandleSearch(BlItemSelBy.WhatToGetType.Brands);
			this.txtMDSEStructure.Focus();
			// Set after HandleSearch because writing txtBrand.Text there fires
			// txtBrand_TextChanged, which points AcceptButton back at butBrand.
			this.ParentForm.AcceptButton = butArtgr;
		}

        /// <summary>
        /// Opens a browse dialog listing the values of one field, filtered by what is typed in the
        /// other fields. On OK, writes the chosen value into its box and cache.
        /// </summary>
        private void HandleSearch(BlItemSelBy.WhatToGetType whattoget)
		{
			SecurityCache securityCache = SecurityCache.GetInstance();

            // Refreshes the cached criteria from the controls, since the user may have typed since
            // the last lookup.
            sBrand = lblBrandName.Text.Trim();
            sBrandCode = txtBrand.Text.Trim();
            sModel = txtModel.Text.Trim();
            sMDSENumber = txtMDSEStructure.Text.Trim();
			sCharValue = txtSerie.Text.Trim();

            // A wait cursor is shown until the dialog is closed and disposed at the end.
            this.Cursor = Cursors.WaitCursor;
            FormGeneralDescriptionBrowseForm	genObj;

            genObj = new FormGeneralDescriptionBrowseForm();

            BlItemSelBy selObj;

            selObj = new BlItemSelBy();
			selObj.WhatToGet  = whattoget;
			selObj.BrandCode	= sBrandCode;
            selObj.BrandName = sBrand;
			selObj.ModelName = sModel;
			selObj.CharTypeId = nCharTypeId;
			selObj.CharValue = sCharValue;
			selObj.MdseNumber = sMDSENumber;
			selObj.LanguageId = securityCache.LanguageId;

			//
			// clear values to avoid double filters
			//
			switch(whattoget)
			{
				// The field being searched is removed from the criteria, so it does not filter its
				// own list; for example, typing "A" in the model box and pressing "..." lists all
				// models matching the other fields, starting with filter "A".
				case BlItemSelBy.WhatToGetType.Brands:
					selObj.BrandName = String.Empty;
					break;
				case BlItemSelBy.WhatToGetType.Models:
					selObj.ModelName = String.Empty;
					break;
				case BlItemSelBy.WhatToGetType.Mdses:
					selObj.MdseNumber = String.Empty;
					break;
				case BlItemSelBy.WhatToGetType.CharValues:
					selObj.CharValue = String.Empty;
					break;
			}

			// The browse form's Properties start empty for the keys read back after OK, and the
			// current box value becomes the dialog's starting filter.
			genObj.BusinessObject = selObj;
			//
			// Clear unnecessary Filters
			//
			switch(whattoget)
			{
				case BlItemSelBy.WhatToGetType.Brands:
					genObj.Properties["BrandCode"] = String.Empty;
					genObj.Properties["BrandName"] = String.Empty;
					genObj.InitialFilter = sBrandCode;
					break;
				case BlItemSelBy.WhatToGetType.Models:
					genObj.Properties["ModelName"] = String.Empty;
					genObj.InitialFilter = sModel;
					break;
				case BlItemSelBy.WhatToGetType.Mdses:
					genObj.Properties["MdseNumber"] = String.Empty;
					genObj.Properties["MdseDesc"] = String.Empty;
					genObj.InitialFilter = sMDSENumber;
					break;
				case BlItemSelBy.WhatToGetType.CharValues:
					genObj.Properties["CharValue"] = String.Empty;
					genObj.InitialFilter = sCharValue;
					break;
			}
			// The dialog fetches its rows by calling LoadByCriteria on the criteria object built
			// above.
			genObj.LoadMethod = new FormGeneralDescriptionBrowseForm.DataLoader(selObj.LoadByCriteria);

			switch(whattoget)
			{
				// Sets the title, headers and the columns used in selection for each kind of list;
				// the characteristic list also shows item description and model name.
				case BlItemSelBy.WhatToGetType.Brands:
					genObj.Text = ACARM.GetString("SPSelBrand");
					genObj.Tag = ACARM.GetString("SPBrands");
					genObj.DisplayMember["BrandCode"] = null;
					genObj.FieldHeaders["BrandCode"] = GetString("MERKCODE");
					genObj.DisplayMember["BrandName"] = null;
					genObj.FieldHeaders["BrandName"] = ACARM.GetString("SPBrand");
					genObj.UseInSelection["BrandCode"] = true;
					genObj.UseInSelection["BrandName"] = true;
					break;
				case BlItemSelBy.WhatToGetType.Models:
					genObj.Text = ACARM.GetString("SPSelModel");
					genObj.Tag = ACARM.GetString("SPModels");
					genObj.DisplayMember["ModelName"] = null;
					genObj.FieldHeaders["ModelName"] = ACARM.GetString("SPlblModel");
					break;
				case BlItemSelBy.WhatToGetType.Mdses:
					genObj.Text = ACARM.GetString("SPSelArtGrp");
					genObj.Tag = ACARM.GetString("SPArtGrps");
					genObj.DisplayMember["MdseNumber"] = null;
					genObj.FieldHeaders["MdseNumber"] = ACARM.GetString("SPMdse");
					genObj.DisplayMember["MdseDesc"] = null;
					genObj.FieldHeaders["MdseDesc"] = ACARM.GetString("SPDescr");
					genObj.UseInSelection["MdseNumber"] = true;
					genObj.UseInSelection["MdseDesc"] = true;
					break;
				case BlItemSelBy.WhatToGetType.CharValues:
					genObj.Text = ACARM.GetString("SPSelValue");
					genObj.Tag = ACARM.GetString("SPCharac");
					genObj.DisplayMember["CharValue"] = null;
					genObj.FieldHeaders["CharValue"] = ACARM.GetString("SPValue");
					genObj.DisplayMember["ItemDesc"] = null;
					genObj.FieldHeaders["ItemDesc"] = GetString("OMSCHRIJVING");
					genObj.UseInSelection["CharValue"] = true;
					genObj.UseInSelection["ItemDesc"] = true;
					genObj.DisplayMember["ModelName"] = null;
					genObj.FieldHeaders["ModelName"] = GetString("SPlblModel");
					genObj.UseInSelection["ModelName"] = true;
					break;
			}

			// Rows are sorted, and deleted records are left out.
			genObj.Sorted = true;
			genObj.IncludeDeleteds = false;

			// A cancelled dialog leaves every box and cache unchanged.
			if (genObj.ShowDialog(this) == DialogResult.OK) 
			{
				switch(whattoget)
				{
					case BlItemSelBy.WhatToGetType.Brands:
						sBrand = genObj.Properties["BrandName"].ToString();
						sBrandCode = genObj.Properties["BrandCode"].ToString();
						// Writing the boxes here runs their TextChanged handlers, which clears any
						// earlier item selection.
						txtBrand.Text = sBrandCode;
						lblBrandName.Text = sBrand;
						break;
					case BlItemSelBy.WhatToGetType.Models:
						sModel = genObj.Properties["ModelName"].ToString();
						txtModel.Text = sModel;
						break;
					case BlItemSelBy.WhatToGetType.Mdses:
						sMDSENumber = genObj.Properties["MdseNumber"].ToString();
						txtMDSEStructure.Text = sMDSENumber;
						// Only the number comes back from the dialog, so the description is
						// fetched again in the user's language.
						BlMdseStructure	msObj = new BlMdseStructure();
						lblMdseDesc.Text = msObj.GetMdseDesc(sMDSENumber, securityCache.LanguageId);
						break;
					case BlItemSelBy.WhatToGetType.CharValues:
						sCharValue = genObj.Properties["CharValue"].ToString();
						txtSerie.Text = sCharValue;
						break;
				}
			}

			// The dialog is disposed and the cursor restored on both OK and cancel.
			genObj.Dispose();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Continues the chain: group, then model, then characteristic value, then select.
		/// </summary>
		private void butArtgr_Click(object sender, System.EventArgs e)
		{
			HandleSearch(BlItemSelBy.WhatToGetType.Mdses);
			this.txtModel.Focus();
			this.ParentForm.AcceptButton = butModel;
		}

		
		private void butModel_Click(object sender, System.EventArgs e)
		{
			HandleSearch(BlItemSelBy.WhatToGetType.Models);
			this.txtSerie.Focus();
			this.ParentForm.AcceptButton = butSerie;
		}

		/// <summary>
		/// After the last field, Enter triggers the select button.
		/// </summary>
		private void butSerie_Click(object sender, System.EventArgs e)
		{
			HandleSearch(BlItemSelBy.WhatToGetType.CharValues);
			this.ParentForm.AcceptButton = butWeergeven;
		}

		/// <summary>
		/// Resolves the criteria in the boxes to items: one match is selected at once, none gives a
		/// warning, and several open a choice form.
		/// </summary>
		private void butWeergeven_Click(object sender, System.EventArgs e)
		{
			SecurityCache securityCache = SecurityCache.GetInstance();

            // LoadByCriteria takes a brand name, not a code, so the typed code is matched against
            // every brand; an empty code gives an empty name.
            sBrandCode = txtBrand.Text.Trim();
            // the name of the typed brand code: lblBrandName is filled by the brand lookup only
            sBrand     = sBrandCode.Length > 0 ? null : String.Empty;
            // Codes are compared trimmed and case-sensitive, and a later match overwrites an
            // earlier one; for example, code "X1" on a row named "Example" yields sBrand
            // "Example".
            foreach (DataRow row in new BlBrand().GetBrandsDs(false).Tables[0].Rows)
                if (row["BrandCode"].ToString().Trim() == sBrandCode)
                    sBrand = row["BrandName"].ToString().Trim();
            // A non-empty code with no matching brand leaves sBrand null, and no search is run.
            if (sBrand == null)
            {
                MessageBox.Show(ACARM.GetString("SPNoItemSel"), ACARM.GetString("Warning"));
                return;
            }
            sModel = txtModel.Text.Trim();
            sMDSENumber    = txtMDSEStructure.Text.Trim();
            sCharValue     = txtSerie.Text.Trim();

            BlItem itObj = new BlItem();
			DataSet ds = BlItem.LoadByCriteria(sBrand, 
				sModel, sMDSENumber, 
				sCharValue, nCharTypeId, 
				securityCache.LanguageId);
			// The id is stored before StatusIsItemSelected is set, because that setter loads the
			// item by ItemId.
			if(ds.Tables[0].Rows.Count == 1) 
            { 
                // transport to caller
                ItemId = (int)ds.Tables[0].Rows[0]["ItemId"];

                // set presentation layer applicable details
                StatusIsItemSelected = true;

                // The callback is optional; the control still shows the selected item without one.
                if (SelectionCallback != null)
				{
					SelectionCallback(ItemId);
				}
			}
			else if(ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show(ACARM.GetString("SPNoItemSel"), ACARM.GetString("Warning"));
			}
			else if(ds.Tables[0].Rows.Count > 1)
			{
				// The choice form lists every matching row; SelectTheItem is subscribed before
				// ShowDialog because the form raises its event while still modal.
				FormItemSelByDS theChoiceForm;
				theChoiceForm = new FormItemSelByDS();
				theChoiceForm.ItemDataSet = ds;
                this.Cursor = Cursors.Default;
                // attach the delegate routine to the ItemId-delegate 
                // in the choice form so that we get called when the selection is ready
                // after theChoiceForm.ShowDialog() is called
                theChoiceForm.OnSelectByItemId += new FormItemSelByDS.SelectByItemId(SelectTheItem);
                theChoiceForm.ShowDialog();
                theChoiceForm.Dispose();
			}
        }// end of select button

        /// <summary>
        /// Handles the pick from the multi-match form in the same way as a single match: store the
        /// id, reload the details, notify the caller.
        /// </summary>
        private void SelectTheItem(System.Object sender, LORROLIOSelectItemEventArgs e)
        {
            if (SelectionCallback != null)
            {
                ItemId = e.ItemId;

                // set presentation layer applicable details
                StatusIsItemSelected = true;

                SelectionCallback(ItemId);
            }
        }

        /// <summary>
        /// A user edit in any of the four boxes drops the current selection, updates its cached
        /// criterion and points Enter at that field's lookup.
        /// </summary>
        private void txtBrand_TextChanged(object sender, System.EventArgs e)
        {
            if (!bUseHandlers)
                return;

            StatusIsItemSelected = false;
            sBrandCode = txtBrand.Text.Trim();
			this.ParentForm.AcceptButton = butBrand;
			CheckResetStatus();
		}

        private void txtMDSEStructure_TextChanged(object sender, System.EventArgs e)
        {
            if (!bUseHandlers)
                return;

            StatusIsItemSelected = false;
            sMDSENumber = txtMDSEStructure.Text.Trim();
			this.ParentForm.AcceptButton = butArtgr;
			CheckResetStatus();
        }

        private void txtModel_TextChanged(object sender, System.EventArgs e)
        {
            if (!bUseHandlers)
                return;

            StatusIsItemSelected = false;
            sModel = txtModel.Text.Trim();
			this.ParentForm.AcceptButton = butModel;
			CheckResetStatus();
        }

        private void txtSerie_TextChanged(object sender, System.EventArgs e)
        {
            if (!bUseHandlers)
                return;

            StatusIsItemSelected = false;
            sCharValue = txtSerie.Text.Trim();
			this.ParentForm.AcceptButton = butSerie;
			CheckResetStatus();
		}

        /// <summary>
        /// Clearing the boxes runs their TextChanged handlers, which re-enable the select button
        /// and finally disable the reset button through CheckResetStatus.
        /// </summary>
        private void butReset_Click(object sender, System.EventArgs e)
        {
            txtSerie.Text = String.Empty;
            txtModel.Text = String.Empty;
            txtBrand.Text = String.Empty;
            lblBrandName.Text = String.Empty;
            txtMDSEStructure.Text = String.Empty;
            lblMdseDesc.Text = String.Empty;

			// Must follow the clears, because the TextChanged handlers above have just enabled the
			// select button.
			butWeergeven.Enabled = false;
			// Subscribers run before focus returns to the brand box.
			if (resetHandlers != null)
				resetHandlers(sender, e);
            txtBrand.Focus();
            txtBrand.Select();
		}

		/// <summary>
		/// Reset is enabled while any of the four boxes holds text; only an empty string counts as
		/// empty, so a lone space keeps it enabled.
		/// </summary>
		private void CheckResetStatus()
		{
			
            if (txtSerie.Text == String.Empty && txtModel.Text == String.Empty && txtBrand.Text == String.Empty && txtMDSEStructure.Text == String.Empty) 
            {
 				this.butReset.Enabled = false;
			}
			else
			{
				this.butReset.Enabled = true;
            }
		}

		/// <summary>
		/// Each Enter handler makes the focused field's "..." button the default button, so
		/// pressing Enter opens that field's lookup.
		/// </summary>
		private void txtBrand_Enter(object sender, System.EventArgs e)
		{
            if (!bUseHandlers)
                return;

			this.ParentForm.AcceptButton = butBrand;
		}

		private void txtMDSEStructure_Enter(object sender, System.EventArgs e)
		{
            if (!bUseHandlers)
                return;

			this.ParentForm.AcceptButton = butArtgr;
		}

		private void txtModel_Enter(object sender, System.EventArgs e)
		{
            if (!bUseHandlers)
                return;

			this.ParentForm.AcceptButton = butModel;
		}

		private void txtSerie_Enter(object sender, System.EventArgs e)
		{
            if (!bUseHandlers)
                return;

			this.ParentForm.AcceptButton = butSerie;
		}

		private void ItemSelector_Enter(object sender, System.EventArgs e)
		{
            if (!bUseHandlers)
                return;
		}

		/// <summary>
		/// Clears the fields as the reset button does, but does not raise OnReset or move focus.
		/// </summary>
		public void ResetContent()
		{
            txtSerie.Text = String.Empty;
            txtModel.Text = String.Empty;
            txtBrand.Text = String.Empty;
            lblBrandName.Text = String.Empty;
            txtMDSEStructure.Text = String.Empty;
            lblMdseDesc.Text = String.Empty;
            butWeergeven.Enabled = false;
		}

		/// <summary>
		/// Brings both buttons in line with the boxes: when any of the four holds text, select and
		/// reset are enabled, and when none does, both are disabled.
		/// </summary>
		public void ReEvaluate()
		{
			if (	(txtSerie.Text != String.Empty) ||
				(txtModel.Text != String.Empty) ||
				(txtMDSEStructure.Text != String.Empty) ||
				(txtBrand.Text != String.Empty) )
			{
				this.butWeergeven.Enabled = true;
				this.butReset.Enabled = true;
			}
			else
			{
				this.butWeergeven.Enabled = false;
				this.butReset.Enabled = false;
			}
		}	
		/// <summary>
		/// Shows the hovered control's current text as its tooltip, for boxes and labels too narrow
		/// to show it in full.
		/// </summary>
		private void ctrl_MouseEnter(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Control theControl = (System.Windows.Forms.Control)sender;
			toolTipItemSel.SetToolTip(theControl, theControl.Text);
		}

		private void ctrl_MouseLeave(object sender, System.EventArgs e)
		{
			// Clears the tooltips of every control sharing this ToolTip, not just the one the
			// mouse left.
			toolTipItemSel.RemoveAll();
		}
	}
}
