using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Dialoog voor selectie van artikelgroep.
	/// </summary>
	public class FormMdseSel : StoreManApp.PresentationLayer.Forms.StoreManFormDialogBase, ISelFormAll
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TreeView tvArtgr;
		private System.ComponentModel.IContainer components;
		private int artgrId;
		private string artgrDescr;
		private int modelId;
		private int itemId;
		private bool geenKeus;
		private bool bIncludeAll;
		private LORROLIO.Support.BusinessLayer.SecurityCache theCache;
		private bool bClearing;
		private TextBox tbMdseNumber;
		/// <summary>
		/// True : We mogen de eventhandlers afhandelen.
		/// False: Different treatment of the eventhandlers.
		/// Elementaire waarde voor met behulp van andere eventhandlers een code aanpassing 
		///  aan te brengen.
		/// This process is RECURSIVE.
		/// </summary>
		private bool mustHandleEvents;
		/// <summary>
		/// Contains number of characters per level.
		/// Items with a character value of 0 represent a levelnumber around which no dots will be drawn.
		/// </summary>
		private int[] nCharsPerLevel;

		public FormMdseSel()
		{
			InitializeComponent();
			this.modelId = -1; // standaard
			this.artgrId = -1;
			this.artgrDescr = "";
			this.itemId = -1;
			this.geenKeus = false;
			this.bIncludeAll = false;
			bClearing = false;
			this.MustHandleEvents = true;
		}

		public FormMdseSel(int nModelId) : this()
		{
			this.modelId = nModelId;
		}

		public int MdseId
		{
			set { this.artgrId = value; }
			get { return this.artgrId; }
		}

		private bool MustHandleEvents
		{
			set { mustHandleEvents = value; }
			get { return mustHandleEvents; }
		}
		/// <summary>
		/// String voor description artikelgroepen.
		/// </summary>
		public string MdseDescr
		{
			set { this.artgrDescr = value; }
			get { return this.artgrDescr; }
		}

		public int ItemId
		{
			set { this.itemId = value; }
			get { return this.itemId; }
		}

		public bool GeenKeus
		{
			get { return this.geenKeus; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMdseSel));
			this.tbMdseNumber = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tvArtgr = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// tbMdseNumber
			// 
			this.tbMdseNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbMdseNumber.Location = new System.Drawing.Point(80, 8);
			this.tbMdseNumber.Name = "tbMdseNumber";
			this.tbMdseNumber.Size = new System.Drawing.Size(224, 20);
			this.tbMdseNumber.TabIndex = 6;
			this.tbMdseNumber.TextChanged += new System.EventHandler(this.tbMdseNumber_TextChanged);
			// 
			// label2
			// 
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 10;
			this.label2.Text = "Artikelgroep";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(8, 288);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 11;
			this.label1.Text = "Maak uw keuze...";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(240, 288);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Annuleren";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOk.Location = new System.Drawing.Point(168, 288);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(64, 23);
			this.btnOk.TabIndex = 8;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tvArtgr
			// 
			this.tvArtgr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tvArtgr.FullRowSelect = true;
			this.tvArtgr.HideSelection = false;
			this.tvArtgr.Indent = 19;
			this.tvArtgr.ItemHeight = 16;
			this.tvArtgr.Location = new System.Drawing.Point(8, 40);
			this.tvArtgr.Name = "tvArtgr";
			this.tvArtgr.PathSeparator = ".";
			this.tvArtgr.Size = new System.Drawing.Size(296, 240);
			this.tvArtgr.TabIndex = 7;
			this.tvArtgr.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvArtgr_BeforeExpand);
			this.tvArtgr.DoubleClick += new System.EventHandler(this.tvArtgr_DoubleClick);
			this.tvArtgr.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvArtgr_AfterSelect);
			this.tvArtgr.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvArtgr_BeforeSelect);
			this.tvArtgr.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvArtgr_AfterExpand);
			// 
			// FormMdseSel
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(312, 318);
			this.Controls.Add(this.tbMdseNumber);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tvArtgr);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormMdseSel";
			this.Text = "Artikelgroep";
			this.Load += new System.EventHandler(this.FormMdseSel_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private void FormMdseSel_Load(object sender, System.EventArgs e)
		{
			BlMdseLevel blMdseLevelJustToUseGetCharsPerLevel = new BlMdseLevel();
			SetFormTeksten();
			/// Get the levels
			this.nCharsPerLevel = blMdseLevelJustToUseGetCharsPerLevel.GetCharsPerLevel();

			this.btnOk.Enabled = false; // nog geen keuze
			this.tvArtgr.Nodes.Clear();
			theCache = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			int nActualMdseId = this.MdseId;
			/// Now fill the tree
			PopulateTreeview(this.tvArtgr);

			if (nActualMdseId != -1)
			{
				tvAutoExpand(this.tvArtgr.Nodes, nActualMdseId);
			}
			
		}

		/// <summary>
		/// Invullen van het artikelgroepen treeview.
		/// </summary>
		/// <param name="treeReports"></param>
		private void PopulateTreeview(TreeView treeReports)
		{
			Cursor = Cursors.WaitCursor;
			DataSet dsMdseGroups;
			DataRow drMdseGroup;
			TreeNode node;
			BlMdseStructure blMdseStructure;

			bool bFirstElement = true;
			blMdseStructure = new BlMdseStructure();
			dsMdseGroups = blMdseStructure.GetMdseOfLevel(0, theCache.LanguageId);
			treeReports.Nodes.Clear();
			foreach(DataRow dr in dsMdseGroups.Tables[0].Rows)
			{
				drMdseGroup = dr;
				node = new TreeNode(drMdseGroup["MdseNumber"].ToString() +
					" = " + drMdseGroup["MdseDesc"].ToString());
				node.Tag = drMdseGroup;
				treeReports.Nodes.Add(node);
				AddChildGroups(treeReports, node, (int)dr["MdseId"]);
				if (bFirstElement)
				{
					bFirstElement = false;
					/// Select the first element;
                    treeReports.SelectedNode = node;
				}
			}
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Add the children of the given groub to the tree view.
		/// </summary>
		/// <param name="nMdseId"></param>
		protected void AddChildGroups(TreeView treeReports, TreeNode node, int nMdseId)
		{
			if (node.IsExpanded) return;
			DataSet dsMdseGroups;
			DataRow drMdseGroup;
			TreeNode childNode;
			BlMdseStructure blMdseStructure = new BlMdseStructure();
			dsMdseGroups = blMdseStructure.LoadChildrenOf(nMdseId, theCache.LanguageId);
			node.Nodes.Clear(); // clear existing childs;
			foreach(DataRow dr in dsMdseGroups.Tables[0].Rows)
			{
				drMdseGroup = dr;
				childNode = new TreeNode(drMdseGroup["MdseNumber"].ToString() +
					" = " + drMdseGroup["MdseDesc"].ToString());
				childNode.ImageIndex = 0;
				childNode.SelectedImageIndex = 1;
				childNode.Tag = drMdseGroup;
				node.Nodes.Add(childNode);
			}
			dsMdseGroups.Dispose();
		}
		/// <summary>
		/// Uitvoeren wanneer er een andere node wordt geselecteerd.
		/// </summary>
		private void tvArtgr_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.MdseId = (int)((System.Data.DataRow)e.Node.Tag)["MdseId"];
			this.btnOk.Enabled = true; // Continueer alleen als de selectie gemaakt is.
			if (MustHandleEvents)
			{
				MustHandleEvents = false;
				tbMdseNumber.Text = ((System.Data.DataRow)tvArtgr.SelectedNode.Tag)["MdseNumber"].ToString();
				MustHandleEvents = true;
			}
		}

		private void tvArtgr_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
		}
		/// <summary>
		/// Resetten van alle zichtbare elementen.
		/// </summary>
		void ISelFormAll.ResetContent()
		{
			MustHandleEvents = false;
			bClearing = true;
			tvArtgr.Nodes.Clear();
			bClearing = false;
			Cursor = Cursors.Default;
			tbMdseNumber.Text = string.Empty;
			this.btnOk.Enabled = true;
			MustHandleEvents = true;
		}

		private void tvArtgr_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if (bClearing) return;
			Cursor = Cursors.WaitCursor;

			int nChildMdseId;
			foreach(TreeNode node in e.Node.Nodes)
			{
				nChildMdseId = (int)((DataRow)node.Tag)["MdseId"];
				AddChildGroups(tvArtgr, node, nChildMdseId);
			}
			Cursor = Cursors.Default;
		}

		private void tvArtgr_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
		}
		/// <summary>
		/// Put focus on MdseId indicated by "nMdseId" and expand the groups,
		/// if neccesary, the expanded groups.
		/// Return the Null if the Node cannot be found.
		/// </summary>
		/// <param name="WhereToLook"></param>
		/// <param name="nMdseId"></param>
		/// <returns></returns>
		private TreeNodeCollection tvAutoExpand(TreeNodeCollection WhereToLook, int nMdseId)
		{
			BlMdseStructure mdseStr;
			DataRow drMdse = null;
			TreeNodeCollection NcColl = null;

			mdseStr = new BlMdseStructure();
			/// Load the exact record
			mdseStr.MdseId = nMdseId;
			if (mdseStr.LoadById())
			{
				/// Controleer of er een parent is.
				if (mdseStr.ParentId != -1)
				{
					NcColl = tvAutoExpand(WhereToLook, mdseStr.ParentId);
					if (NcColl == null)
					{
						return null;
					}
				}
				/// First collection to look at is "WhereToLook"
				if (NcColl == null)
				{
					NcColl = WhereToLook;
				}

				for (int j = 0; j < NcColl.Count;j++)
				{
					drMdse = (DataRow)NcColl[j].Tag;
					if ((int)drMdse["MdseId"] == nMdseId)
					{
						/// Sommige eventhandlers werden indirect aangeroepen.
						tvArtgr.SelectedNode = NcColl[j];
						MustHandleEvents = false;

						tbMdseNumber.Text = ((System.Data.DataRow)NcColl[j].Tag)["MdseNumber"].ToString();
						/// Zorg dat de cursor achteraan staat.
						tbMdseNumber.SelectionStart = tbMdseNumber.Text.Length;
						MustHandleEvents = true;
						/// Enable Ok button.
						btnOk.Enabled = true;
						this.tvArtgr.SelectedNode.Expand();
						NcColl = NcColl[j].Nodes;
						break;
					}
				}
			}
			return NcColl;
		}		
		private string MakeUndotted(string sInput)
		{
			return sInput.Replace(".","");
		}

		private string MakeDotted(string sInput)
		{
			string sUndotted = sInput.Replace(".","");
			StringBuilder strBld; /// StringBuilder is more efficient then "String"
			int nNrLevels = nCharsPerLevel.GetLength(0);
			/// The following two variables are used to "cast" the data String
			int nIndex = 0;
			int nLength = sUndotted.Length;

			strBld = new StringBuilder();
			/// Iteratie through levels
			for (int i = 0; i < nNrLevels; i++)
			{
				int nLevelChars = nCharsPerLevel[i];
				if ( nLevelChars > 0)
				{
					bool bNoMoreChars = false;
					for (int j = 0; j < nLevelChars; j++)
					{
						if ( nIndex < nLength)
						{
							strBld.Append(sUndotted[nIndex]);
							nIndex++;
						}
						else
						{ /// No more characters in data.
							bNoMoreChars = true;
						}
					}
					/// Append dot if Dotted size less then char length.
					if ( (i < nNrLevels-1) && (!bNoMoreChars)) strBld.Append(".");
				}
			}
			return strBld.ToString();
		}
		/// <summary>
		/// Zoek recursief een tree node op (met TreeNodeCollection.Nodes).
		/// </summary>
		/// <param name="PNodes">Collectie van nodes</param>
		/// <returns>Null wanneer gezochte node niet bestaat. Waarde anders.</returns>
		private TreeNode ZoekNode(TreeNodeCollection PNodes)
		{
			TreeNode NdReturn = null;
			string tbMdseNumberValue, NdMdseNumber;
			string sNumber = tbMdseNumber.Text;
			tbMdseNumberValue = MakeDotted(sNumber);
			if (PNodes.Count == 0) return null; /// No data
			foreach(TreeNode tdNode in PNodes) // foreach node in Nodes
			{
				NdMdseNumber = MakeDotted(((System.Data.DataRow)tdNode.Tag)["MdseNumber"].ToString());
				if (tbMdseNumberValue.Length <= NdMdseNumber.Length
					&& tbMdseNumberValue == NdMdseNumber.Substring(0,tbMdseNumberValue.Length))
				{
					NdReturn = tdNode;
					break;
				}
				else if (tbMdseNumberValue.Length > NdMdseNumber.Length)
				{ /// Search deeper if we did not find one yet.
					if ((tdNode.Nodes.Count > 0) 
						&& NdMdseNumber == tbMdseNumberValue.Substring(0,(NdMdseNumber.Length)))
					{
						NdReturn = ZoekNode(tdNode.Nodes);
						if (NdReturn != null) 
							break;
					}
				}
			}
			return NdReturn;
		}

		private void tbMdseNumber_TextChanged(object sender, System.EventArgs e)
		{
			if (!MustHandleEvents) return;
			TreeNode fdNode = null;
			/// If string is empty we don't have to do anything
			if (tbMdseNumber.Text.Length == 0)
				return;

			fdNode = ZoekNode(this.tvArtgr.Nodes);
			if (fdNode != null)
			{
				MustHandleEvents = false;
				tvArtgr.SelectedNode = fdNode;
				MustHandleEvents = true;
			}
			else
			{
				DataSet dsLocal;
				BlMdseStructure mdseStructure;
				mdseStructure = new BlMdseStructure();
				dsLocal = mdseStructure.LoadByCodePart(tbMdseNumber.Text, theCache.LanguageId);
				if (dsLocal != null)
				{
					int nMdseId;
					foreach (DataRow dr in dsLocal.Tables[0].Rows)
					{
						/// Only the first row.
						nMdseId = (int) dr["MdseId"];
						MustHandleEvents = false;
						tvAutoExpand(this.tvArtgr.Nodes, nMdseId);
						MustHandleEvents = true;
						break;
					}
				}
			}

		}

		/// <summary>
		/// Inhoud van dialoog verwerken naar interne represenatie.
		/// </summary>
		private bool SelectMdse()
		{
			bool bSelected = true;
			if (this.tvArtgr.SelectedNode == null)
			{
				this.btnOk.Enabled = false;
				bSelected = false;
			}
			else
			{
				DataRow drView = (DataRow) tvArtgr.SelectedNode.Tag;
				this.artgrId = (int) drView["MdseId"];
				this.artgrDescr = (string) drView["MdseDesc"];
			}
			return bSelected;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (SelectMdse())
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
			else
			{
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				MessageBox.Show(GetString("GEENARTIKELGROEPGESELECTEERD"));
			}
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.itemId = -1;
			this.artgrId = -1;
			this.artgrDescr = "";
		}

		private void tvArtgr_DoubleClick(object sender, System.EventArgs e)
		{
			if (SelectMdse())
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}
		private void SetFormTeksten()
		{
			this.label2.Text = GetString("ARTIKELGROEP");
			this.label1.Text = GetString("MAAKUWKEUZE");
			this.btnCancel.Text = GetString("ANNULEREN");
			this.btnOk.Text = GetString("OK");
			this.Text = GetString("ARTIKELGROEP");
		}
		bool ISelFormAll.IncludeAll
		{
			set {this.bIncludeAll = value; }
			get { return this.bIncludeAll; }
		}
	}
}
