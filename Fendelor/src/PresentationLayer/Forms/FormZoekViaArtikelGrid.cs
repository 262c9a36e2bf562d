/*
 * Shows a dialog for picking an article from a grid. On Load it reads the language id from
 * SecurityCache and runs a search through BlSku, either by description or by article number,
 * capped at a top-n count. It binds the "Sku" table to the grid, hides the id columns and sets
 * localized column titles. When the search finds zero or one row, Load calls SetValues and Close
 * at once; zero rows also shows a message. Otherwise the user picks a row with OK or a double
 * click. SetValues copies that row's ids and texts into fields, which the caller reads through the
 * read-only properties.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;


namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Form voor het tonen van artikelgegevens. Deze worden getoond in een lijst op basis van een
	/// startpatroon. Het aantal records te tonen is instelbaar. Een keuze kan gemaakt worden door op de OK
	/// knop te klikken waarbij de gegevens wordt doorgezet naar het aanroepende proces of door door te 
	/// dubbel klikken op een regel.
	/// Als count = 1 gaat het form in eerste instantie niet open. 
	/// </summary>
	public class FormZoekViaArtikelGrid : StoreManFormDialogBase
	{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components;
		private Xceed.Grid.GridControl grdKiezen;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		// id waaruit de modelgegevens te halen vallen
		private int itemId;
		/// <summary>
		/// Stays -1 unless the chosen row has a non-null SkuId cell.
		/// </summary>
		private int selSkuId;
		private string skuDesc;
		private string brandName;
		private string brandCode;
		private string modelName;
		private string mdseNumber;
		private string mdseDesc;
		private int nModelId;
		private int nBrandId;
		/// <summary>
		/// Number of rows VulGrid found during Load, exposed as Count.
		/// </summary>
		private int count;
		
		//Parameters
		private bool bzoekOpOmschr;
		private string sZoekStr;
		private int nTopn;
		/// <summary>
		/// Filled in Load from SecurityCache before VulGrid runs, then passed to both BlSku
		/// searches.
		/// </summary>
		private int nLanguageId;

		/// <summary>
		/// Constructor
		/// </summary>
		public FormZoekViaArtikelGrid()
		{
			InitializeComponent();
			bzoekOpOmschr=false;
			sZoekStr=string.Empty;
			nTopn=10;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public FormZoekViaArtikelGrid(bool ZoekOpOmschr, string ZoekStr, int Topn)
		{
			InitializeComponent();
			nTopn = Topn;
			sZoekStr=ZoekStr;
			bzoekOpOmschr=ZoekOpOmschr;

			// Ids start at -1 and texts start empty, meaning "nothing chosen", until SetValues
			// fills them.
			itemId= -1;
			selSkuId= -1;
			nModelId= -1;
			nBrandId= -1;
			brandName="";
			brandCode="";
			modelName="";
			mdseNumber="";
			mdseDesc="";
			count=0;
		}

		public int ModelId
		{
			get{return nModelId;}
		}

		public int BrandId
		{
			get{return nBrandId;}
		}

		public int ItemId
		{
			get{return itemId;}
		}

		public int SkuId
		{
			get{return selSkuId;}
		}

		public string SkuDesc
		{
			get{return skuDesc;}
		}

		public string BrandName
		{
			get{return brandName;}
		}

		public string BrandCode
		{
			get{return brandCode;}
		}

		public string ModelName
		{
			get{return modelName;}
		}

		public string MdseNumber
		{
			get{return mdseNumber;}
		}

		public string MdseDesc
		{
			get{return mdseDesc;}
		}

		public int Count
		{
			get{return count;}
		}

		/// <summary>
		/// Disposes
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormZoekViaArtikelGrid));
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grdKiezen = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			((System.ComponentModel.ISupportInitialize)(this.grdKiezen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(592, 176);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(504, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Annuleren";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// grdKiezen
			// 
			this.grdKiezen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdKiezen.DataRowTemplate = this.dataRowTemplate1;
			this.grdKiezen.FixedHeaderRows.Add(this.columnManagerRow1);
			this.grdKiezen.Location = new System.Drawing.Point(0, 0);
			this.grdKiezen.Name = "grdKiezen";
			this.grdKiezen.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.grdKiezen.Size = new System.Drawing.Size(672, 168);
			this.grdKiezen.TabIndex = 0;
			this.grdKiezen.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.dataRowTemplate1.DoubleClick += new System.EventHandler(this.grdKiezen_DoubleClick);

			// 
			// FormZoekViaArtikelGrid
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(672, 205);
			this.Controls.Add(this.grdKiezen);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormZoekViaArtikelGrid";
			this.Text = "Artikel kiezen";
			this.Load += new System.EventHandler(this.FormZoekViaArtikelGrid_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdKiezen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// zoekt en vult grid met de opgehaalde 
		/// </summary>
		/// <param name="ZoekOpOmschr">true: zoekt op Omschrijving, false : zoekt op artikelnummer</param>
		/// <param name="ZoekStr">string waarop gezocht wordt</param>
		/// <param name="Topn">aantal te bekijken artikelen</param>
		private int VulGrid(bool ZoekOpOmschr, string ZoekStr, int Topn)
		{
			DataSet ds=null;
			DataView dataview=null;

			// The wait cursor is reset below in both branches, but only if neither BlSku call
			// throws.
			this.Cursor = Cursors.WaitCursor;

			if (ZoekOpOmschr)
			{
				//Zoek op basis van omschrijving
				ds = BlSku.ZoekSkusByDesc(ZoekStr, Topn, nLanguageId);

				//Toevoegen SkuId aan Dataset.
				const string DEFAULT_NULL_VALUE = "-1";
				// The third DataColumn argument is an expression, so this computed column yields
				// -1 on every row. It gives description results the SkuId cell that SetValues
				// reads.
				DataColumn column = new DataColumn(NC("SkuId"), Type.GetType(NC("System.Int32")),DEFAULT_NULL_VALUE);
				ds.Tables[0].Columns.Add(column);

				dataview = new DataView(ds.Tables["Sku"]);
				if (dataview.Count > 0)
				{
					grdKiezen.DataSource=dataview;
					// Runs after DataSource is set, because it hooks the data rows the binding has
					// just created.
					ConnectHandlers();
					// Makes SelectedValue return the ItemId of the chosen row, which SetValues
					// casts to int.
					grdKiezen.ValueMember=NC("ItemId");
					//columns settings
					grdKiezen.Columns["ItemId"].Width=0;
					grdKiezen.Columns["ItemId"].Visible=false;
					grdKiezen.Columns["BrandId"].Visible=false;
					grdKiezen.Columns["ModelId"].Visible=false;
					grdKiezen.Columns["BrandCode"].Visible=false;
			
					//kolommen hernoemen
					grdKiezen.Columns["SkuDesc"].Title=GetString("OMSCHRIJVING");
					grdKiezen.Columns["MdseNumber"].Title=GetString("AGArtikelgroep");
					grdKiezen.Columns["MdseDesc"].Title=GetString("ARTGRPOMS");
					grdKiezen.Columns["ModelName"].Title=GetString("AGModel");
					grdKiezen.Columns["BrandName"].Title=GetString("AGMerk");
				}	
			}
			else
			{
				//Zoek op basis van artikelnummer
				ds = BlSku.ZoekSkusBySkuNumber(ZoekStr, Topn, nLanguageId);

				dataview = new DataView(ds.Tables["Sku"]);
				if (dataview.Count > 0)
				{
					grdKiezen.DataSource=dataview;
					ConnectHandlers();
					grdKiezen.ValueMember=NC("ItemId");
					//columns settings
					grdKiezen.Columns["SkuSerialId"].Visible=false;
					grdKiezen.Columns["ItemId"].Visible=false;
					grdKiezen.Columns["SkuId"].Visible=false;
					grdKiezen.Columns["ModelId"].Visible=false;
					grdKiezen.Columns["BrandId"].Visible=false;
					grdKiezen.Columns["BrandCode"].Visible=false;
			
					//kolommen hernoemen
					grdKiezen.Columns["SkuNumber"].Title=GetString("ARTIKELNUMMER");
					grdKiezen.Columns["SkuDesc"].Title=GetString("AGOmschrijving");
					grdKiezen.Columns["MdseNumber"].Title=GetString("AGArtikelgroep");
					grdKiezen.Columns["MdseDesc"].Title=GetString("ARTGRPOMS");
					grdKiezen.Columns["ModelName"].Title=GetString("AGModel");
					grdKiezen.Columns["BrandName"].Title=GetString("AGMerk");
				}
			}
			this.Cursor = Cursors.Default;

			// Zero when nothing matched; in that case the grid keeps no binding and no column
			// settings are applied.
			return dataview.Count;
		}
		/// <summary>
		/// Hooks MouseDown on every cell of every bound row, so a left double click on any cell
		/// selects the row, in addition to the template's DoubleClick event.
		/// </summary>
		private void ConnectHandlers()
		{
			foreach(Xceed.Grid.DataRow dr in grdKiezen.DataRows)
			{
				foreach(Xceed.Grid.DataCell dc in dr.Cells)
				{
					dc.MouseDown+=new MouseEventHandler(cell_MouseDown);
				}
			}
		}

		private void cell_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Reacts only when e.Clicks is 2 or more with the left button, so a single click just
			// selects the row.
			if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks>=2)
			{
				this.grdKiezen_DoubleClick(sender,e);
			}
		}
		private void grdKiezen_DoubleClick(object sender, System.EventArgs e)
		{
			SetValues();
			this.Close();
		}

		/// <summary>
		/// btnOk's DialogResult is OK, so the dialog closes after this handler; SetValues fills the
		/// fields first.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			SetValues();
		}

		/// <summary>
		/// zet waarden in variabelen geregeld
		/// </summary>
		private void SetValues()
		{
			// Reset on every call, so a row whose SkuId is DBNull leaves SkuId at -1.
			selSkuId=-1;
			if (grdKiezen.DataRows.Count>=1)
			{
				//itemid
				itemId = (int)grdKiezen.SelectedValue;

				// Takes the first selected row; SelectionMode One allows only one.
				Xceed.Grid.DataRow dr = (Xceed.Grid.DataRow)grdKiezen.SelectedRows[0];

				skuDesc     = ((Xceed.Grid.CellRow)dr).Cells["SkuDesc"].Value.ToString();
				brandName   = ((Xceed.Grid.CellRow)dr).Cells["BrandName"].Value.ToString();
				brandCode   = ((Xceed.Grid.CellRow)dr).Cells["BrandCode"].Value.ToString();
				modelName   = ((Xceed.Grid.CellRow)dr).Cells["ModelName"].Value.ToString();
				mdseNumber  = ((Xceed.Grid.CellRow)dr).Cells["MdseNumber"].Value.ToString();
				mdseDesc    = ((Xceed.Grid.CellRow)dr).Cells["MdseDesc"].Value.ToString();
				// Direct int casts: the ModelId and BrandId cells must hold ints, not DBNull.
				nModelId    = (int)((Xceed.Grid.CellRow)dr).Cells["ModelId"].Value;
				nBrandId    = (int)((Xceed.Grid.CellRow)dr).Cells["BrandId"].Value;
				if (((Xceed.Grid.CellRow)dr).Cells["SkuId"].Value != DBNull.Value )
				{
					selSkuId    = (int)((Xceed.Grid.CellRow)dr).Cells["SkuId"].Value;
				}
				// Setting OK here is what lets the one-row auto-selection in Load return OK to the
				// caller without user input.
				DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				// No rows: clears the fields. DialogResult is not set here, and selSkuId was
				// already reset above.
				itemId=-1;
				nBrandId=-1;
				nModelId=-1;
				skuDesc="";
				brandName="";
				brandCode="";
				modelName="";
				mdseNumber="";
				mdseDesc="";
			}
		}
		/// <summary>
		/// btnCancel's DialogResult is Cancel, so the dialog closes after these fields are cleared.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			itemId=-1;
			nModelId=-1;
			nBrandId=-1;
			skuDesc="";
			brandName="";
			brandCode="";
			modelName="";
			mdseNumber="";
			mdseDesc="";
		}

		private void FormZoekViaArtikelGrid_Load(object sender, System.EventArgs e)
		{
			itemId=-1;
			// Load starts brand and model ids at 0 rather than -1; they keep that value until
			// SetValues runs.
			nBrandId=0;
			nModelId=0;
			brandName="";
			brandCode="";
			modelName="";
			mdseNumber="";
			mdseDesc="";
			count=0;
			SecurityCache sec = SecurityCache.GetInstance();
			nLanguageId=sec.LanguageId;
			count = VulGrid(bzoekOpOmschr,sZoekStr,nTopn);
			// Example: one row found, so SetValues takes that row and sets OK with no user choice.
			// Zero rows, so SetValues clears the fields and the NIETSGEVONDEN text is shown. Two
			// or more rows, so the dialog stays open for a choice.
			if (count <= 1)
			{
				SetValues();
				if (count == 0)
				{
					System.Windows.Forms.MessageBox.Show(GetString("NIETSGEVONDEN"));
				}
				this.Close();
			}
			// Reached even after the Close call above; makes the grid read-only and localizes the
			// button and window texts.
			this.grdKiezen.ReadOnly=true;
			this.btnCancel.Text=this.GetString("AGCancel");
			this.btnOk.Text=this.GetString("AGOk");
			this.Text=this.GetString("ARTIKELKIEZEN");
		}

	}
}
