/*
 * Item lookup dialog with two ways to find an item. The code or description search hands a
 * wildcard pattern to a separate grid dialog, and that dialog's choice is copied in through
 * SetValues. The advanced search sends four patterns for brand, model, group number and group
 * description to BlSku.ZoekItemsExt and shows the rows in the embedded grid, where
 * btnSelecteer_Click reads the chosen row. Either path fills the private fields behind the
 * read-only properties and closes with DialogResult.OK. The form opens collapsed to the area above
 * groupBox1, and the advanced button switches between that height and the designer height saved in
 * nOrigHeight. Whichever field was edited last decides the AcceptButton, so Enter runs the
 * matching search.
 */
namespace StoreManApp
{
	using System.Windows.Forms;
	using System.Data.SqlClient;
	using System.Data;
	using System.Diagnostics.CodeAnalysis;
  ///<summary>
  ///Zoekscherm voor zoeken op artikelcode of omschrijving
  ///Optioneel: geavanceerd zoeken op merk, model, artikelgroep, artikelomschrijving
  /// </summary>
  public class FormZoekViaArtikel : StoreManApp.PresentationLayer.Forms.StoreManFormDialogBase
  {
    private System.Windows.Forms.TextBox tbArtikelcode;
    private System.Windows.Forms.TextBox tbOmschrijving;
    private System.Windows.Forms.Button btnCancel;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.NumericUpDown nudToonMaximaal;
    /// <summary>
    /// -1 means no item chosen: it is set in the constructor and again by Cancel, and a successful
    /// selection overwrites it.
    /// </summary>
    private int            itemId;
    /// <summary>
    /// Only SetValues assigns this, so a selection from the advanced grid leaves it at its earlier
    /// value, which is -1 unless the grid dialog set it before.
    /// </summary>
    private int            selSkuId;
    private string     brandName;
    private string brandCode;
    private string     modelName;
    private string     mdseNumber;
    private string     mdseDesc;
    private int        nBrandId;
    private int        nModelId;
    /// <summary>
    /// Read from the security cache in Load and passed to the advanced search query.
    /// </summary>
    private int        nLanguageId;
    private System.Windows.Forms.Button btnZoeken2;
    private System.Windows.Forms.Button btnZoekExtra;
    private Xceed.Grid.GroupByRow groupByRow1;
    private Xceed.Grid.ColumnManagerRow columnManagerRow1;
    private Xceed.Grid.DataRow dataRowTemplate1;
    private Xceed.Grid.GridControl grdZoekenExtra;
    private System.Windows.Forms.Button btnSelecteer;
    private System.Windows.Forms.TextBox tbBrand;
    private System.Windows.Forms.TextBox tbModel;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox tbMdseDesc;
    private System.Windows.Forms.Button btnZoeken1;
    /// <summary>
    /// Full designer height, captured in Load before the collapse; butGeavanceed_Click restores it
    /// to expand.
    /// </summary>
    private int nOrigHeight;
    private System.Windows.Forms.Label lblArtCode;
    private System.Windows.Forms.Label lblOmschrijving;
    private System.Windows.Forms.Button butGeavanceed;
    private System.Windows.Forms.Label lblMerk;
    private System.Windows.Forms.Label lblModel;
    private System.Windows.Forms.Label lblArtikelgroep;
    private System.Windows.Forms.Label lblArtgDescr;
    private System.Windows.Forms.TextBox tbMdseNumber;
    private System.Windows.Forms.RadioButton rbToonMaximaal;
    private System.Windows.Forms.RadioButton rbToonAlle;
    /// <summary>
    /// Backing field for AdvancedMode; change it through the property so the toggle caption
    /// follows.
    /// </summary>
    private bool bInAdvancedMode;

    /// <summary>
    /// Constructor
    /// </summary>
    public FormZoekViaArtikel() : base()
    {
      // Must run first, since the lines below set properties on the controls it creates.
      InitializeComponent();

      itemId = -1;
      selSkuId = -1;
      // Default limit of 25 rows, with the limit option selected so zoeken reads the spinner.
      nudToonMaximaal.Value = 25;
      rbToonMaximaal.Checked = true;
      // The two search buttons stay disabled until their text box holds text (see the TextChanged
      // handlers).
      btnZoeken1.Enabled = false;
      btnZoeken2.Enabled = false;
      bInAdvancedMode = false;
    }

    /// <summary>
    /// The setter also swaps the toggle button caption, so the button always names the mode a click
    /// switches to.
    /// </summary>
    private bool AdvancedMode
    {
      get {return bInAdvancedMode;}
      set
      {
        bInAdvancedMode = value;
        if (bInAdvancedMode)
          butGeavanceed.Text = GetString("AG2Normaal");
        else
          butGeavanceed.Text = GetString("AG2butGeavanceed");
      }
    }

    /// <summary>
    /// Brand Id of geselecteerde artikel
    /// </summary>
    public int BrandId {get {return nBrandId;}}

    /// <summary>
    /// ModelId of geselecteerde artikel
    /// </summary>
    public int ModelId {get {return nModelId;}}

    /// <summary>
    /// Itemgegevens
    /// </summary>
    public int ItemId {get {return itemId;}}

    /// <summary>
    /// Sku Id van geselecteerde item
    /// </summary>
    public int SkuId {get {return selSkuId;}}

    /// <summary>
    /// Gegevens van geselecteerde item
    /// </summary>
    public string BrandName {get {return brandName;}}

    /// <summary>
    /// Gegevens van geselecteerde item
    /// </summary>
    public string BrandCode {get {return brandCode;}}

    /// <summary>
    /// Gegevens van geselecteerde item
    /// </summary>
    public string ModelName {get {return modelName;}}

    /// <summary>
    /// Gegevens van geselecteerde item
    /// </summary>
    public string MdseNumber {get {return mdseNumber;}}

    /// <summary>
    /// Gegevens van geselecteerde item
    /// </summary>
    public string MdseDesc {get {return mdseDesc;}}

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

    /// <summary>
    /// Layout puts the advanced controls below groupBox1 (Y 136), which Load and the toggle use as
    /// the cut-off line; most texts here are replaced by localized strings in Load.
    /// </summary>
    private void InitializeComponent()
    {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormZoekViaArtikel));
			this.lblArtCode = new System.Windows.Forms.Label();
			this.lblOmschrijving = new System.Windows.Forms.Label();
			this.tbArtikelcode = new System.Windows.Forms.TextBox();
			this.tbOmschrijving = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.nudToonMaximaal = new System.Windows.Forms.NumericUpDown();
			this.btnZoeken2 = new System.Windows.Forms.Button();
			this.btnZoeken1 = new System.Windows.Forms.Button();
			this.btnZoekExtra = new System.Windows.Forms.Button();
			this.grdZoekenExtra = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.btnSelecteer = new System.Windows.Forms.Button();
			this.lblMerk = new System.Windows.Forms.Label();
			this.lblModel = new System.Windows.Forms.Label();
			this.lblArtikelgroep = new System.Windows.Forms.Label();
			this.tbBrand = new System.Windows.Forms.TextBox();
			this.tbModel = new System.Windows.Forms.TextBox();
			this.tbMdseDesc = new System.Windows.Forms.TextBox();
			this.butGeavanceed = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblArtgDescr = new System.Windows.Forms.Label();
			this.tbMdseNumber = new System.Windows.Forms.TextBox();
			this.rbToonMaximaal = new System.Windows.Forms.RadioButton();
			this.rbToonAlle = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.nudToonMaximaal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdZoekenExtra)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblArtCode
			// 
			this.lblArtCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblArtCode.Location = new System.Drawing.Point(8, 12);
			this.lblArtCode.Name = "lblArtCode";
			this.lblArtCode.Size = new System.Drawing.Size(79, 23);
			this.lblArtCode.TabIndex = 13;
			this.lblArtCode.Text = "Artikelcode";
			this.lblArtCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblOmschrijving
			// 
			this.lblOmschrijving.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblOmschrijving.Location = new System.Drawing.Point(8, 44);
			this.lblOmschrijving.Name = "lblOmschrijving";
			this.lblOmschrijving.Size = new System.Drawing.Size(79, 23);
			this.lblOmschrijving.TabIndex = 14;
			this.lblOmschrijving.Text = "Omschrijving";
			this.lblOmschrijving.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbArtikelcode
			// 
			this.tbArtikelcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbArtikelcode.Location = new System.Drawing.Point(108, 8);
			this.tbArtikelcode.Name = "tbArtikelcode";
			this.tbArtikelcode.Size = new System.Drawing.Size(269, 20);
			this.tbArtikelcode.TabIndex = 0;
			this.tbArtikelcode.TextChanged += new System.EventHandler(this.tbArtikelcode_TextChanged);
			// 
			// tbOmschrijving
			// 
			this.tbOmschrijving.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbOmschrijving.Location = new System.Drawing.Point(108, 40);
			this.tbOmschrijving.Name = "tbOmschrijving";
			this.tbOmschrijving.Size = new System.Drawing.Size(269, 20);
			this.tbOmschrijving.TabIndex = 1;
			this.tbOmschrijving.TextChanged += new System.EventHandler(this.tbOmschrijving_TextChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(324, 108);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Annuleren";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// nudToonMaximaal
			// 
			this.nudToonMaximaal.Location = new System.Drawing.Point(108, 72);
			this.nudToonMaximaal.Name = "nudToonMaximaal";
			this.nudToonMaximaal.Size = new System.Drawing.Size(54, 20);
			this.nudToonMaximaal.TabIndex = 2;
			// 
			// btnZoeken2
			// 
			this.btnZoeken2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZoeken2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnZoeken2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnZoeken2.Location = new System.Drawing.Point(376, 40);
			this.btnZoeken2.Name = "btnZoeken2";
			this.btnZoeken2.Size = new System.Drawing.Size(28, 20);
			this.btnZoeken2.TabIndex = 5;
			this.btnZoeken2.Text = "...";
			this.btnZoeken2.Click += new System.EventHandler(this.btnZoeken2_Click);
			// 
			// btnZoeken1
			// 
			this.btnZoeken1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZoeken1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnZoeken1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnZoeken1.Location = new System.Drawing.Point(376, 8);
			this.btnZoeken1.Name = "btnZoeken1";
			this.btnZoeken1.Size = new System.Drawing.Size(28, 20);
			this.btnZoeken1.TabIndex = 4;
			this.btnZoeken1.Text = "...";
			this.btnZoeken1.Click += new System.EventHandler(this.btnZoeken1_Click);
			// 
			// btnZoekExtra
			// 
			this.btnZoekExtra.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZoekExtra.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnZoekExtra.Location = new System.Drawing.Point(324, 153);
			this.btnZoekExtra.Name = "btnZoekExtra";
			this.btnZoekExtra.Size = new System.Drawing.Size(80, 25);
			this.btnZoekExtra.TabIndex = 11;
			this.btnZoekExtra.Text = "Zoeken";
			this.btnZoekExtra.Click += new System.EventHandler(this.btnZoekExtra_Click);
			// 
			// grdZoekenExtra
			// 
			this.grdZoekenExtra.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdZoekenExtra.DataRowTemplate = this.dataRowTemplate1;
			this.grdZoekenExtra.FixedHeaderRows.Add(this.groupByRow1);
			this.grdZoekenExtra.FixedHeaderRows.Add(this.columnManagerRow1);
			this.grdZoekenExtra.Location = new System.Drawing.Point(0, 256);
			this.grdZoekenExtra.Name = "grdZoekenExtra";
			this.grdZoekenExtra.ReadOnly = true;
			this.grdZoekenExtra.Size = new System.Drawing.Size(416, 184);
			this.grdZoekenExtra.TabIndex = 21;
			// 
			// groupByRow1
			// 
			this.groupByRow1.BackColor = System.Drawing.Color.NavajoWhite;
			this.groupByRow1.NoGroupText = "Sleep een kolomkop hierheen om te groeperen";
			this.groupByRow1.ReadOnly = true;
			this.groupByRow1.Visible = false;
			// 
			// btnSelecteer
			// 
			this.btnSelecteer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelecteer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSelecteer.Location = new System.Drawing.Point(324, 185);
			this.btnSelecteer.Name = "btnSelecteer";
			this.btnSelecteer.Size = new System.Drawing.Size(80, 25);
			this.btnSelecteer.TabIndex = 12;
			this.btnSelecteer.Text = "Selecteer";
			this.btnSelecteer.Click += new System.EventHandler(this.btnSelecteer_Click);
			// 
			// lblMerk
			// 
			this.lblMerk.Location = new System.Drawing.Point(8, 153);
			this.lblMerk.Name = "lblMerk";
			this.lblMerk.Size = new System.Drawing.Size(83, 23);
			this.lblMerk.TabIndex = 17;
			this.lblMerk.Text = "Merk";
			this.lblMerk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblModel
			// 
			this.lblModel.Location = new System.Drawing.Point(8, 177);
			this.lblModel.Name = "lblModel";
			this.lblModel.Size = new System.Drawing.Size(83, 23);
			this.lblModel.TabIndex = 18;
			this.lblModel.Text = "Model";
			this.lblModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblArtikelgroep
			// 
			this.lblArtikelgroep.Location = new System.Drawing.Point(8, 201);
			this.lblArtikelgroep.Name = "lblArtikelgroep";
			this.lblArtikelgroep.Size = new System.Drawing.Size(83, 23);
			this.lblArtikelgroep.TabIndex = 19;
			this.lblArtikelgroep.Text = "Artikelgroep";
			this.lblArtikelgroep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBrand
			// 
			this.tbBrand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBrand.Location = new System.Drawing.Point(108, 153);
			this.tbBrand.Name = "tbBrand";
			this.tbBrand.Size = new System.Drawing.Size(212, 20);
			this.tbBrand.TabIndex = 7;
			this.tbBrand.TextChanged += new System.EventHandler(this.tbBrand_TextChanged);
			// 
			// tbModel
			// 
			this.tbModel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbModel.Location = new System.Drawing.Point(108, 177);
			this.tbModel.Name = "tbModel";
			this.tbModel.Size = new System.Drawing.Size(212, 20);
			this.tbModel.TabIndex = 8;
			this.tbModel.TextChanged += new System.EventHandler(this.tbModel_TextChanged);
			// 
			// tbMdseDesc
			// 
			this.tbMdseDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbMdseDesc.Location = new System.Drawing.Point(108, 225);
			this.tbMdseDesc.Name = "tbMdseDesc";
			this.tbMdseDesc.Size = new System.Drawing.Size(212, 20);
			this.tbMdseDesc.TabIndex = 10;
			this.tbMdseDesc.TextChanged += new System.EventHandler(this.tbMdseDesc_TextChanged);
			// 
			// butGeavanceed
			// 
			this.butGeavanceed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butGeavanceed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butGeavanceed.Location = new System.Drawing.Point(240, 108);
			this.butGeavanceed.Name = "butGeavanceed";
			this.butGeavanceed.Size = new System.Drawing.Size(80, 25);
			this.butGeavanceed.TabIndex = 6;
			this.butGeavanceed.Text = "Geavanceerd";
			this.butGeavanceed.Click += new System.EventHandler(this.butGeavanceed_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Location = new System.Drawing.Point(0, 136);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(419, 7);
			this.groupBox1.TabIndex = 16;
			this.groupBox1.TabStop = false;
			// 
			// lblArtgDescr
			// 
			this.lblArtgDescr.Location = new System.Drawing.Point(8, 225);
			this.lblArtgDescr.Name = "lblArtgDescr";
			this.lblArtgDescr.Size = new System.Drawing.Size(83, 23);
			this.lblArtgDescr.TabIndex = 20;
			this.lblArtgDescr.Text = "Artgr. Omschr.";
			this.lblArtgDescr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMdseNumber
			// 
			this.tbMdseNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbMdseNumber.Location = new System.Drawing.Point(108, 201);
			this.tbMdseNumber.Name = "tbMdseNumber";
			this.tbMdseNumber.Size = new System.Drawing.Size(212, 20);
			this.tbMdseNumber.TabIndex = 9;
			this.tbMdseNumber.TextChanged += new System.EventHandler(this.tbMdseNumber_TextChanged);
			// 
			// rbToonMaximaal
			// 
			this.rbToonMaximaal.AutoSize = true;
			this.rbToonMaximaal.Location = new System.Drawing.Point(8, 70);
			this.rbToonMaximaal.Name = "rbToonMaximaal";
			this.rbToonMaximaal.Size = new System.Drawing.Size(96, 17);
			this.rbToonMaximaal.TabIndex = 22;
			this.rbToonMaximaal.TabStop = true;
			this.rbToonMaximaal.Text = "Toon maximaal";
			this.rbToonMaximaal.UseVisualStyleBackColor = true;
			this.rbToonMaximaal.CheckedChanged += new System.EventHandler(this.rbToonMaximaal_CheckedChanged);
			// 
			// rbToonAlle
			// 
			this.rbToonAlle.AutoSize = true;
			this.rbToonAlle.Location = new System.Drawing.Point(8, 93);
			this.rbToonAlle.Name = "rbToonAlle";
			this.rbToonAlle.Size = new System.Drawing.Size(69, 17);
			this.rbToonAlle.TabIndex = 23;
			this.rbToonAlle.TabStop = true;
			this.rbToonAlle.Text = "Toon alle";
			this.rbToonAlle.UseVisualStyleBackColor = true;
			// 
			// FormZoekViaArtikel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(415, 441);
			this.Controls.Add(this.rbToonAlle);
			this.Controls.Add(this.rbToonMaximaal);
			this.Controls.Add(this.tbMdseNumber);
			this.Controls.Add(this.tbMdseDesc);
			this.Controls.Add(this.tbModel);
			this.Controls.Add(this.tbBrand);
			this.Controls.Add(this.tbOmschrijving);
			this.Controls.Add(this.tbArtikelcode);
			this.Controls.Add(this.lblArtgDescr);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.butGeavanceed);
			this.Controls.Add(this.lblArtikelgroep);
			this.Controls.Add(this.lblModel);
			this.Controls.Add(this.lblMerk);
			this.Controls.Add(this.btnSelecteer);
			this.Controls.Add(this.btnZoekExtra);
			this.Controls.Add(this.btnZoeken1);
			this.Controls.Add(this.btnZoeken2);
			this.Controls.Add(this.nudToonMaximaal);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblOmschrijving);
			this.Controls.Add(this.lblArtCode);
			this.Controls.Add(this.grdZoekenExtra);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormZoekViaArtikel";
			this.Text = "Via Artikel";
			this.Load += new System.EventHandler(this.FormZoekViaArtikel_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudToonMaximaal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdZoekenExtra)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

    }

    /// <summary>
    /// The dialog closes through the button's DialogResult.Cancel; this only clears the chosen item
    /// id.
    /// </summary>
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      this.itemId = -1;
    }

    /// <summary>
    /// Turns the user's '*' wildcard into '%' and leaves the rest as typed, e.g. "AB*" gives "AB%";
    /// no wrapping is added.
    /// </summary>
    private string HandleWildcards(string str)
    {
      // vervang '*' voor '%'
      str = str.Replace("*", "%");
      return str;
    }

    /// <summary>
    /// Empty input becomes "%", matching anything; text without a wildcard is wrapped on both
    /// sides, e.g. "sam" gives "%sam%", while "sam*" stays the prefix "sam%". The box then shows
    /// the effective pattern with '*' ("*sam*"), and that write also fires its TextChanged handler.
    /// </summary>
    private string HandleWildcards2(System.Windows.Forms.TextBox tb)
    {
      string str = tb.Text;
      str = str.Replace("*", "%");
      if (str.Length == 0)
        str = "%";
      if (str.IndexOf("%", 0, str.Length) < 0)
      {
        str = "%" + str + "%";
      }
      tb.Text = str.Replace("%", "*");
      return str;
    }

    /// <summary>
    /// Copies every result field from the closed grid dialog, including SkuId, which the advanced
    /// path does not set.
    /// </summary>
    private void SetValues(StoreManApp.PresentationLayer.Forms.FormZoekViaArtikelGrid grdForm)
    {
      // get zoeken via artikelcode or descr
      this.itemId = grdForm.ItemId;
      this.selSkuId = grdForm.SkuId;
      this.brandName = grdForm.BrandName;
      this.brandCode = grdForm.BrandCode;
      this.modelName = grdForm.ModelName;
      this.mdseNumber = grdForm.MdseNumber;
      this.mdseDesc = grdForm.MdseDesc;
      this.nBrandId = grdForm.BrandId;
      this.nModelId = grdForm.ModelId;
    }

    /// <summary>
    /// Making this the AcceptButton lets Enter run the code search right after typing.
    /// </summary>
    private void tbArtikelcode_TextChanged(object sender, System.EventArgs e)
    {
      if (tbArtikelcode.Text.Length > 0)
      {
        btnZoeken1.Enabled = true;
        this.AcceptButton = btnZoeken1;
      }
      else
        btnZoeken1.Enabled = false;
    }

    private void tbOmschrijving_TextChanged(object sender, System.EventArgs e)
    {
      if (tbOmschrijving.Text.Length > 0)
      {
        btnZoeken2.Enabled = true;
        this.AcceptButton = btnZoeken2;
      }
      else
        btnZoeken2.Enabled = false;
    }

    /// <summary>
    /// An empty box yields "", which zoeken ignores; false selects search by code.
    /// </summary>
    private void btnZoeken1_Click(object sender, System.EventArgs e)
    {
      // artikelcode
      string str = "";
      if (tbArtikelcode.Text.Length > 0)
        str = HandleWildcards(tbArtikelcode.Text);
      zoeken(str, false);
    }

    private void btnZoeken2_Click(object sender, System.EventArgs e)
    {
      // Artikelomschrijving
      string str = "";
      if (tbOmschrijving.Text.Length > 0)
        str = HandleWildcards(tbOmschrijving.Text);
      zoeken(str, true);
    }

    /// <summary>
    /// maxcount stays 0 when "show all" is selected, otherwise it is the spinner value, e.g. 25.
    /// Any result other than Cancel from the grid dialog copies its values and closes this form
    /// with OK. The grid dialog is disposed either way.
    /// </summary>
    private void zoeken(string Zoekstr, bool ZoekOpOmschr)
    {
      int maxcount = 0;
      if (rbToonMaximaal.Checked)
        maxcount = (int)nudToonMaximaal.Value;
      if (Zoekstr.Length > 0)
      {
        PresentationLayer.Forms.FormZoekViaArtikelGrid frm =
          new StoreManApp.PresentationLayer.Forms.FormZoekViaArtikelGrid(ZoekOpOmschr, Zoekstr, maxcount);
        if (frm.ShowDialog() != DialogResult.Cancel)
        {
          SetValues(frm);
          DialogResult = DialogResult.OK;
          Close();
        }
        frm.Dispose();
      }
    }

    /// <summary>
    /// Collapses to the basic part: chrome is window height minus client height, so with 30 chrome
    /// the height becomes 30 + 136 - 1 = 165, and the client area ends just above groupBox1.
    /// </summary>
    private void FormZoekViaArtikel_Load(object sender, System.EventArgs e)
    {
      nOrigHeight = this.Height;
      int nChromeHeight = Height - this.ClientSize.Height;
      this.Height = nChromeHeight + groupBox1.Location.Y - 1;
      AdvancedMode = false;
      
      // The language id comes from the shared security cache instance and is kept for the advanced
      // query.
      LORROLIO.Support.BusinessLayer.SecurityCache oSecCache = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
      nLanguageId = oSecCache.LanguageId;
      lblArtCode.Text = this.GetString("ARTIKELNUMMER");
      lblOmschrijving.Text = this.GetString("AG2lblOmschrijving");
      rbToonMaximaal.Text = this.GetString("AG2lblToonMax");
      // het vak rechts naast zijn keuzerondje, dat met de lettertypes breder werd (in het ontwerp 4 punten ertussen)
      nudToonMaximaal.Left = rbToonMaximaal.Right + 4;
      rbToonAlle.Text = this.GetString("TOONALLE");
      butGeavanceed.Text = this.GetString("AG2butGeavanceed");
      btnCancel.Text = this.GetString("AG2btnCancel");
      lblMerk.Text = this.GetString("AG2lblMerk");
      lblModel.Text = this.GetString("AG2lblModel");
      lblArtikelgroep.Text = this.GetString("AG2lblArtikelgroep");
      lblArtgDescr.Text = this.GetString("ARTGRPOMSCHR");
      btnZoekExtra.Text = this.GetString("AG2btnZoekExtra");
      btnSelecteer.Text = this.GetString("AG2btnSelecteer");
      this.Text = this.GetString("AG2ViaArtikel");
    }

    /// <summary>
    /// Each HandleWildcards2 call also rewrites its text box. The query result's "Items" table is
    /// bound through a new DataView.
    /// </summary>
    private void btnZoekExtra_Click(object sender, System.EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      string brandZoek = HandleWildcards2(tbBrand);
      string modelZoek = HandleWildcards2(tbModel);
      string mdseNumZoek = HandleWildcards2(tbMdseNumber);
      string mdseDescZoek = HandleWildcards2(tbMdseDesc);

      DataSet ds = null;
      DataView view = null;

      ds = BusinessLayer.BlSku.ZoekItemsExt(brandZoek, modelZoek, mdseNumZoek, mdseDescZoek, nLanguageId); 
      view = new System.Data.DataView (ds.Tables["Items"]);

      grdZoekenExtra.DataSource = view;
      // Hooks only the data rows present after binding, so it must follow the DataSource
      // assignment on every search.
      ConnectHandlers();
      // Makes SelectedValue return the ItemId column, which btnSelecteer_Click casts to int.
      grdZoekenExtra.ValueMember = NC("ItemId");
      // The id and code columns stay in the data for btnSelecteer_Click but are hidden from the
      // user.
      grdZoekenExtra.Columns["ItemId"].Visible = false;
      grdZoekenExtra.Columns["BrandId"].Visible = false;
      grdZoekenExtra.Columns["BrandCode"].Visible = false;
      grdZoekenExtra.Columns["ModelId"].Visible = false;
      grdZoekenExtra.Columns["MdseNumber"].Title = GetString("AG2lblArtikelgroep");
      grdZoekenExtra.Columns["MdseDesc"].Title = GetString("ARTGRPOMS");
      grdZoekenExtra.Columns["ModelName"].Title = GetString("AG2lblModel");
      grdZoekenExtra.Columns["BrandName"].Title = GetString("AG2lblMerk");
      groupByRow1.NoGroupText = GetString("AG2SleepHierheen");
      // After a search, Enter selects the focused grid row.
      this.AcceptButton = btnSelecteer;
      grdZoekenExtra.Focus();
      
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Does nothing without a selection; otherwise it reads the first selected row's cells by
    /// column name, and the id cells are cast straight to int.
    /// </summary>
    private void btnSelecteer_Click(object sender, System.EventArgs e)
    {
      if (grdZoekenExtra.SelectedRows.Count > 0)
      {
        this.itemId = (int)grdZoekenExtra.SelectedValue;
        Xceed.Grid.DataRow sr = (Xceed.Grid.DataRow)grdZoekenExtra.SelectedRows[0];
        this.brandName = ((Xceed.Grid.CellRow)sr).Cells["BrandName"].Value.ToString();
        this.brandCode = ((Xceed.Grid.CellRow)sr).Cells["BrandCode"].Value.ToString();
        this.modelName = ((Xceed.Grid.CellRow)sr).Cells["ModelName"].Value.ToString();
        this.mdseNumber = ((Xceed.Grid.CellRow)sr).Cells["MdseNumber"].Value.ToString();
        this.mdseDesc = ((Xceed.Grid.CellRow)sr).Cells["MdseDesc"].Value.ToString();
        this.nBrandId = (int)((Xceed.Grid.CellRow)sr).Cells["BrandId"].Value;
        this.nModelId = (int)((Xceed.Grid.CellRow)sr).Cells["ModelId"].Value;
        DialogResult = DialogResult.OK;
        Close();
      }
    }

    /// <summary>
    /// Collapsing recomputes the chrome height just as Load does; expanding reuses the height saved
    /// in Load.
    /// </summary>
    private void butGeavanceed_Click(object sender, System.EventArgs e)
    {
      if (AdvancedMode)
      {
        int nChromeHeight = Height - ClientSize.Height;
        this.Height = nChromeHeight + groupBox1.Location.Y - 1;
        AdvancedMode = false;
      }
      else
      {
        this.Height = nOrigHeight;
        AdvancedMode = true;
      }
    }

    /// <summary>
    /// Any advanced field edit, including the rewrite by HandleWildcards2, makes Enter run the
    /// advanced search.
    /// </summary>
    private void tbBrand_TextChanged(object sender, System.EventArgs e)
    {
      this.AcceptButton = btnZoekExtra;
    }

    private void tbModel_TextChanged(object sender, System.EventArgs e)
    {
      this.AcceptButton = btnZoekExtra;
    }

    private void tbMdseDesc_TextChanged(object sender, System.EventArgs e)
    {
      this.AcceptButton = btnZoekExtra;
    }

    private void tbMdseNumber_TextChanged(object sender, System.EventArgs e)
    {
      this.AcceptButton = btnZoekExtra;
    }

    /// <summary>
    /// Attaches cell_MouseDown to each cell of each current data row, so a double click anywhere in
    /// a row selects it.
    /// </summary>
    private void ConnectHandlers()
    {
      foreach (Xceed.Grid.DataRow dr in grdZoekenExtra.DataRows)
      {
        foreach (Xceed.Grid.DataCell cell in dr.Cells)
          cell.MouseDown += cell_MouseDown;
      }
    }

    void cell_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Left button with two or more clicks counts as a double click and reuses the Selecteer
      // logic.
      if ((e.Button == System.Windows.Forms.MouseButtons.Left) && (e.Clicks >= 2))
      {
        btnSelecteer_Click(sender, e);
      }
    }

    private void rbToonMaximaal_CheckedChanged(object sender, System.EventArgs e)
    {
      // rbToonAlle has no handler of its own, but checking it unchecks this button, which fires
      // this handler and disables the spinner.
      nudToonMaximaal.Enabled = rbToonMaximaal.Checked;
    }

  } // class
}// namespace
