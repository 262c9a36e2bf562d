/*
 * Lets the user pick an article group for a model from a tree. On load it fetches a BlMdseStrArray
 * for the model id and the cached language id. It then builds a tree in which each entry hangs
 * under its ancestors, which are loaded record by record on demand. Typing a number in the text
 * box jumps to the first node whose number matches by prefix. Picking a node whose ItemId is not
 * -1 records its ids and description and enables OK. With at most one entry GeenKeus is set and
 * that entry, if any, becomes the result.
 */
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Summary description for FormArtgrSel.
	/// </summary>
	public class FormArtgrSel : StoreManApp.PresentationLayer.Forms.StoreManFormDialogBase, ISelFormAll
	{
		private System.Windows.Forms.TreeView					tvArtgr;
		private System.Windows.Forms.Button						btnOk;
		private System.ComponentModel.IContainer				components;
		/// <summary>
		/// artgrId, itemId and artgrDescr hold the chosen result, which the public properties
		/// expose; -1 and an empty string mean nothing was chosen.
		/// </summary>
		private int												artgrId;
		private string											artgrDescr;
		private int												modelId;
		private int												itemId;
		/// <summary>
		/// Set in FormArtgrSel_Load when the array holds zero or one entries, so the caller can
		/// tell that no real choice was offered.
		/// </summary>
		private bool											geenKeus;
		private bool											bIncludeAll;
		private System.Windows.Forms.Button						btnCancel;
		private System.Windows.Forms.Label						label1;
		private System.Windows.Forms.Label						label2;
		private LORROLIO.Support.BusinessLayer.SecurityCache			theCache;
		private System.Windows.Forms.TextBox					tbMdseNumber;
		/// <summary>
		/// Filled in FormArtgrSel_Load; VulArtgrTree and Sluitaf read it, so it must be loaded
		/// before either runs.
		/// </summary>
		private BlMdseStrArray									MdseArr;

		public FormArtgrSel()
		{
			//
			// Required designer variable.
			//
			InitializeComponent();

			modelId			= -1;
			artgrId			= -1;
			artgrDescr		= "";
			itemId			= -1;
			geenKeus		= false;
			bIncludeAll		= false;
		}
		public FormArtgrSel(int ModelId) : this()
		{
			modelId = ModelId;
		}
		#region ISelFormAll implementation
		bool ISelFormAll.IncludeAll
		{
			get
			{
				return bIncludeAll;
			}
			set
			{
				bIncludeAll = value;
			}
		}
		void ISelFormAll.ResetContent()
		{
		}
		#endregion
		public int ArtgrId
		{
			get
			{
				return artgrId;
			}
			set
			{
				artgrId = value;
			}
		}
		public string ArtgrDescr
		{
			get
			{
				return artgrDescr;
			}
			set
			{
				artgrDescr = value;
			}
		}
		public int ItemId
		{
			get
			{
				return itemId;
			}
			set
			{
				itemId = value;
			}
		}
		public bool GeenKeus
		{
			get
			{
				return geenKeus;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormArtgrSel));
			this.tvArtgr = new System.Windows.Forms.TreeView();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbMdseNumber = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// tvArtgr
			// 
			this.tvArtgr.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tvArtgr.FullRowSelect = true;
			this.tvArtgr.HideSelection = false;
			this.tvArtgr.ImageIndex = -1;
			this.tvArtgr.Location = new System.Drawing.Point(8, 40);
			this.tvArtgr.Name = "tvArtgr";
			this.tvArtgr.PathSeparator = ".";
			this.tvArtgr.SelectedImageIndex = -1;
			this.tvArtgr.Size = new System.Drawing.Size(320, 184);
			this.tvArtgr.TabIndex = 1;
			this.tvArtgr.DoubleClick += new System.EventHandler(this.tvArtgr_DoubleClick);
			this.tvArtgr.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvArtgr_AfterSelect);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(264, 232);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(64, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(192, 232);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Annuleren";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.label1.Location = new System.Drawing.Point(8, 232);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 23);
			this.label1.TabIndex = 5;
			this.label1.Text = "Maak uw keuze...";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = "Artikelgroep";
			// 
			// tbMdseNumber
			// 
			this.tbMdseNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbMdseNumber.Location = new System.Drawing.Point(80, 8);
			this.tbMdseNumber.Name = "tbMdseNumber";
			this.tbMdseNumber.Size = new System.Drawing.Size(248, 20);
			this.tbMdseNumber.TabIndex = 0;
			this.tbMdseNumber.Text = "";
			this.tbMdseNumber.TextChanged += new System.EventHandler(this.tbMdseNumber_TextChanged);
			// 
			// FormArtgrSel
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(336, 262);
			this.Controls.Add(this.tbMdseNumber);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tvArtgr);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormArtgrSel";
			this.Text = "Artikelgroep";
			this.Load += new System.EventHandler(this.FormArtgrSel_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region VulArtgrTree
		/// <summary>
		/// Each entry first gets its ancestor chain built by AddParent, then is added under that
		/// parent or at the root. AddNode reuses a node with the same MdseId, so an entry that was
		/// already created as someone's ancestor is not duplicated. Node keeps the first placed
		/// node so that it can be selected afterwards.
		/// </summary>
		private void VulArtgrTree(int ModelId)
		{
			TreeNode				Node = null;

			// de aangemaakte nodes worden in de volgorde van de alfabetische
			// volgorde toegevoegd, dan hoeft de Sorted property van de treeview
			// niet te worden gebruikt, die gaat namelijk ook sorteren op de
			// string property van de treenode en dat wordt dan een dubbele sortering.

			tvArtgr.BeginUpdate();
			tvArtgr.Nodes.Clear();
			int	i = 0;
			for (int w=0;w<MdseArr.Count;w++)
			{
				TreeNode				ParentNode;
				string					s;
				BlMdseStructure			bl = MdseArr[w];

				// A ParentId of -1 marks a root entry.
				if (bl.ParentId != -1)
				{
					ParentNode = AddParent(bl.ParentId);
				}
				else
				{
					ParentNode = null;
				}
				s		= bl.MdseNumber + " = " + bl.MdseDesc;
				TreeNode				NewNode = new TreeNode(s);
				NewNode.Tag				= bl;
				if (ParentNode != null)
				{
					i= AddNode(NewNode, ParentNode.Nodes);
					// Example: if the first entry has parent 10, AddParent creates node 10, the
					// entry becomes its child, and that child is the node selected at the end.
					if (Node == null)
					{
						Node = ParentNode.Nodes[i];
					}
				}
				else
				{
					i = AddNode(NewNode, tvArtgr.Nodes);
					if (Node == null)
					{
						Node = tvArtgr.Nodes[i];
					}
				}
			}
			tvArtgr.EndUpdate();
			tvArtgr.ExpandAll();
			// Assigning SelectedNode in code raises AfterSelect with Action Unknown, which does
			// not update the text box, so the number is copied here explicitly.
			tvArtgr.SelectedNode = Node;
			if (tvArtgr.SelectedNode != null)
			{
				tbMdseNumber.Text = ((BlMdseStructure)tvArtgr.SelectedNode.Tag).MdseNumber;
			}
		}
		#endregion

		#region AddParent
		/// <summary>
		/// Loads the record for ParentId and recursively adds its own ancestors first, so the chain
		/// is built from the root down. Returns the node as it sits in the tree, which is the
		/// existing node when AddNode finds a duplicate, or null when LoadById fails.
		/// </summary>
		private TreeNode AddParent(int ParentId)
		{
			BlMdseStructure		bl;
			int					i;
			TreeNode			ParentNode = null;

			bl = new BlMdseStructure();
			// haal het record op.
			if (bl.LoadById(ParentId))
			{
				// maak een treenode aan op basis van de BL-object
				string s = bl.MdseNumber.ToString()+" "+bl.MdseDesc;
				TreeNode	NewNode = new TreeNode(s);
				NewNode.Tag = bl;

				// en stop het geheel in de tree
				// zijn er ook ouders?
				if (bl.ParentId >= 0)
				{
					ParentNode = AddParent(bl.ParentId);
					i = AddNode(NewNode, ParentNode.Nodes);
					return ParentNode.Nodes[i];
				}
				else
				{
					i = AddNode(NewNode, tvArtgr.Nodes);
					return tvArtgr.Nodes[i];
				}
			}
			return ParentNode;
		}
		#endregion

		#region AddNode
		/// <summary>
		/// Scans the collection for a node whose Tag has the same MdseId and returns its index;
		/// otherwise it appends the node and returns the new index. Every Tag must be a
		/// BlMdseStructure.
		/// </summary>
		private int AddNode(TreeNode node, TreeNodeCollection TNodes)
		{
			BlMdseStructure		bl = (BlMdseStructure)node.Tag;
			for (int w = 0; w < TNodes.Count; w++)
			{
				BlMdseStructure	bl2 = (BlMdseStructure)TNodes[w].Tag;
				if (bl2.MdseId == bl.MdseId) return w;
			}
			return TNodes.Add(node);

		}
		#endregion

		#region btnOk_Click
		private void btnOk_Click(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region Sluitaf
		/// <summary>
		/// With exactly one entry, that entry is taken as the result whatever its ItemId; with none
		/// the defaults stay.
		/// </summary>
		private void Sluitaf()
		{
			if (MdseArr.Count == 1)
			{
				artgrId			= MdseArr[0].MdseId;
				itemId			= MdseArr[0].ItemId;
				artgrDescr		= MdseArr[0].MdseDesc;
			}
			this.Close();
		
		}
		#endregion

		#region tvArtgr_AfterSelect
		private void tvArtgr_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Unknown marks a selection made in code, for example by tbMdseNumber_TextChanged, so
			// the text the user is typing is not overwritten.
			if (e.Action!=TreeViewAction.Unknown)
			{
				tbMdseNumber.Text = ((BlMdseStructure)tvArtgr.SelectedNode.Tag).MdseNumber; 
			}
			SelecteerArtgr();
		}
		#endregion

		#region SelecteerArtgr
		private void SelecteerArtgr()
		{
			BlMdseStructure		bl = (BlMdseStructure)tvArtgr.SelectedNode.Tag;
			// An ItemId of -1 marks a group that cannot be picked; OK stays disabled for it.
			if (bl.ItemId != -1)
			{
				artgrId			= bl.MdseId;
				itemId			= bl.ItemId;
				artgrDescr		= bl.MdseDesc;
				btnOk.Enabled	= true;
				return;
			}
			btnOk.Enabled = false;
		}
		#endregion

		#region btnCancel_Click
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			itemId		= -1;
			artgrId		= -1;
			artgrDescr	= "";
		}
		#endregion

		#region FormArtgrSel_Load
		private void FormArtgrSel_Load(object sender, System.EventArgs e)
		{
			this.Cursor		= Cursors.WaitCursor;
			theCache		= SecurityCache.GetInstance();
			int				LanguageId;
			LanguageId		= theCache.LanguageId;
			MdseArr			= new BlMdseStrArray(modelId, LanguageId);
			// Zero entries also shows a message before Sluitaf runs.
			if (MdseArr.Count <= 1)
			{
				geenKeus	= true;
				if (MdseArr.Count == 0)
				{
					MessageBox.Show(GetString("ASGeenArtg"));
				}
				Sluitaf();
			}
			VulArtgrTree(modelId);
			this.Cursor		= Cursors.Default;
			tbMdseNumber.Focus();
			this.Text		= GetString("ASArtikelgroep");
			label2.Text		= GetString("ASArtikelgroep");
			label1.Text		= GetString("ASUwKeuze");
			btnCancel.Text	= GetString("ASCancel");
			btnOk.Text		= GetString("ASOK");
		}

		#endregion

		#region tbMdseNumber_TextChanged
		private void tbMdseNumber_TextChanged(object sender, System.EventArgs e)
		{
			TreeNode			tn = null;
			
			// An empty box leaves the current selection unchanged.
			if (tbMdseNumber.Text.Length == 0) return;
			tn = ZoekNode(tvArtgr.Nodes);
			if (tn != null)
			{
				tvArtgr.SelectedNode = tn;
			}	
		}
		#endregion

		#region ZoekNode
		/// <summary>
		/// Depth-first prefix search over the tree's MdseNumber values, returning the first match
		/// in tree order or null. Example: typing "12" matches a node "123". Typing "1234" does not
		/// match node "12" itself, but because "12" is a prefix of it the search descends into that
		/// node's children.
		/// </summary>
		private TreeNode ZoekNode(TreeNodeCollection PNodes)
		{
			TreeNode tn = null; 
			string sMdseNr; 
			string sMdseTxt = tbMdseNumber.Text; 
			if (PNodes.Count == 0) return null; 
			foreach (TreeNode ChNode in PNodes) 
			{ 
				sMdseNr=((BlMdseStructure)ChNode.Tag).MdseNumber;
				if (sMdseTxt.Length <= sMdseNr.Length)
				{ 
					if (sMdseTxt == sMdseNr.Substring(0, sMdseTxt.Length))
					{ tn = ChNode; break; } 
				} 
				else if ((sMdseTxt.Length > sMdseNr.Length) && ChNode.Nodes.Count > 0 && sMdseNr == sMdseTxt.Substring(0, sMdseNr.Length)) 
				{ 
					tn = ZoekNode(ChNode.Nodes); 
					if (tn != null) break; 
				} 
			} 
			return tn; 
		}
		#endregion

		#region tvArtgr_DoubleClick
		private void tvArtgr_DoubleClick(object sender, System.EventArgs e)
		{
			SelecteerArtgr();
			// A double click closes the dialog only on a node that can be picked.
			if (!btnOk.Enabled) return;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		#endregion
	}
}
