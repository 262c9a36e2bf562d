/*
 * Lists report groups and reports in a tree, lets the user enter selection criteria for the chosen
 * report, and opens that report in a viewer window. On load the form sets its texts and builds the
 * root level. Each root gets its subgroups and reports right away, and expanding a node loads the
 * children of its child groups one level ahead. Selecting a report node creates a criteria control
 * by reflection from the report's module name and hosts it in panelSelCrit. The field
 * selCritPanelContent carries that control to the Tonen click, which validates it and opens an
 * Overzichten window (possibly reused) or a FormLinePrintPreview.
 */
using StoreManApp.BusinessLayer;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace StoreManApp.PresentationLayer.Forms
{
    public class ReportCenterForm : StoreManBaseForm
    {
        /// <summary>
        /// Indices 0 and 1 are used for group nodes (normal and selected), and 2/3 or 4/5 for
        /// report nodes depending on the report type code; index 0 is also the tree default, so
        /// root nodes, which set no index, show it.
        /// </summary>
        private ImageList RepImages;
        /// <summary>
        /// Shows the description of the selected report and is cleared when a group is selected.
        /// </summary>
        private Label lblOvz;

        private TreeView treeReports;
        private Label label1;
        private Splitter splitter1;
        private Panel panel1;

        private Panel panelSelCrit;
        private Button butTonen;
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblStatusMessage;
        /// <summary>
        /// Criteria control currently hosted in panelSelCrit; it is null before any report is
        /// selected and after a group is selected, and butTonen_Click does nothing while it is
        /// null.
        /// </summary>
        private StoreManApp.PresentationLayer.SelCritUIBase selCritPanelContent;
        /// <summary>
        /// Starts checked; when checked, the Tonen click reuses the last viewer window if it is
        /// still open.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxHerbruiken;
        /// <summary>
        /// Last Overzichten window opened; only the Crystal path sets it, and it may already be
        /// disposed if the user closed it.
        /// </summary>
        private StoreManApp.Overzichten laatsteOvzScherm;
        private Button butSchermSluiten;

        public ReportCenterForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Both fields start empty; the selection and Tonen handlers treat null as nothing
            // created yet.
            this.selCritPanelContent = null;    
            this.laatsteOvzScherm = null;
            if (!DesignMode)
            {
                HasState = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportCenterForm));
            this.RepImages = new System.Windows.Forms.ImageList(this.components);
            this.lblOvz = new System.Windows.Forms.Label();
            this.treeReports = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.butSchermSluiten = new System.Windows.Forms.Button();
            this.checkBoxHerbruiken = new System.Windows.Forms.CheckBox();
            this.lblStatusMessage = new System.Windows.Forms.Label();
            this.butTonen = new System.Windows.Forms.Button();
            this.panelSelCrit = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RepImages
            // 
            this.RepImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RepImages.ImageStream")));
            this.RepImages.TransparentColor = System.Drawing.Color.Transparent;
            this.RepImages.Images.SetKeyName(0, "");
            this.RepImages.Images.SetKeyName(1, "");
            this.RepImages.Images.SetKeyName(2, "");
            this.RepImages.Images.SetKeyName(3, "");
            this.RepImages.Images.SetKeyName(4, "");
            this.RepImages.Images.SetKeyName(5, "");
            // 
            // lblOvz
            // 
            this.lblOvz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOvz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblOvz.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblOvz.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOvz.Location = new System.Drawing.Point(8, 16);
            this.lblOvz.Name = "lblOvz";
            this.lblOvz.Size = new System.Drawing.Size(368, 23);
            this.lblOvz.TabIndex = 4;
            this.lblOvz.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOvz.Click += new System.EventHandler(this.lblOvz_Click);
            // 
            // treeReports
            // 
            this.treeReports.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeReports.ImageIndex = 0;
            this.treeReports.ImageList = this.RepImages;
            this.treeReports.Indent = 19;
            this.treeReports.ItemHeight = 16;
            this.treeReports.Location = new System.Drawing.Point(0, 0);
            this.treeReports.Name = "treeReports";
            this.treeReports.SelectedImageIndex = 0;
            this.treeReports.Size = new System.Drawing.Size(160, 342);
            this.treeReports.TabIndex = 1;
            this.treeReports.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeReports_BeforeExpand);
            this.treeReports.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeReports_AfterSelect);
            this.treeReports.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeReports_AfterExpand);
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Selectie Criteria";
            // 
            // splitter1
            // 
            this.splitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.splitter1.Location = new System.Drawing.Point(160, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 342);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.butSchermSluiten);
            this.panel1.Controls.Add(this.checkBoxHerbruiken);
            this.panel1.Controls.Add(this.lblStatusMessage);
            this.panel1.Controls.Add(this.butTonen);
            this.panel1.Controls.Add(this.panelSelCrit);
            this.panel1.Controls.Add(this.lblOvz);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(163, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(389, 342);
            this.panel1.TabIndex = 6;
            // 
            // butSchermSluiten
            // 
            this.butSchermSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butSchermSluiten.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butSchermSluiten.Location = new System.Drawing.Point(288, 312);
            this.butSchermSluiten.Name = "butSchermSluiten";
            this.butSchermSluiten.Size = new System.Drawing.Size(88, 23);
            this.butSchermSluiten.TabIndex = 9;
            this.butSchermSluiten.Text = "Scherm sluiten";
            this.butSchermSluiten.Click += new System.EventHandler(this.butSchermSluiten_Click_1);
            // 
            // checkBoxHerbruiken
            // 
            this.checkBoxHerbruiken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxHerbruiken.Checked = true;
            this.checkBoxHerbruiken.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxHerbruiken.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxHerbruiken.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxHerbruiken.Location = new System.Drawing.Point(8, 296);
            this.checkBoxHerbruiken.Name = "checkBoxHerbruiken";
            this.checkBoxHerbruiken.Size = new System.Drawing.Size(168, 24);
            this.checkBoxHerbruiken.TabIndex = 8;
            this.checkBoxHerbruiken.Text = "Overzicht herbruiken";
            // 
            // lblStatusMessage
            // 
            this.lblStatusMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStatusMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblStatusMessage.Location = new System.Drawing.Point(8, 320);
            this.lblStatusMessage.Name = "lblStatusMessage";
            this.lblStatusMessage.Size = new System.Drawing.Size(168, 16);
            this.lblStatusMessage.TabIndex = 7;
            // 
            // butTonen
            // 
            this.butTonen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butTonen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butTonen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butTonen.Location = new System.Drawing.Point(200, 312);
            this.butTonen.Name = "butTonen";
            this.butTonen.Size = new System.Drawing.Size(80, 23);
            this.butTonen.TabIndex = 6;
            this.butTonen.Text = "&Tonen";
            this.butTonen.Click += new System.EventHandler(this.butTonen_Click);
            // 
            // panelSelCrit
            // 
            this.panelSelCrit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSelCrit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSelCrit.Location = new System.Drawing.Point(8, 64);
            this.panelSelCrit.Name = "panelSelCrit";
            this.panelSelCrit.Size = new System.Drawing.Size(376, 224);
            this.panelSelCrit.TabIndex = 5;
            // 
            // ReportCenterForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(552, 342);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.treeReports);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportCenterForm";
            this.Text = "Report Center";
            this.Load += new System.EventHandler(this.ReportCenterForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Form over zetten
        /// </summary>
        private void SetFormTeksten()
        {
            // Replaces the designer literals with strings from GetString, while the title goes
            // through NC instead.
            this.label1.Text = GetString("SELECTIECRITERIA1");
            this.checkBoxHerbruiken.Text = GetString("OVERZICHTHERBRUIKEN");
            this.butTonen.Text = GetString("&TONEN");
            this.Text = NC("Report Center");
            this.butSchermSluiten.Text = GetString("SLUITEN");
        }


        private void ReportCenterForm_Load(object sender, EventArgs e)
        {
            // Texts are set before the tree is filled because filling it selects the first root,
            // which raises AfterSelect.
            SetFormTeksten(); 
            PopulateTreeview();
        }

        // Vul de tree
        private void PopulateTreeview()
        {
            // Marks the first root group so only that node is selected.
            bool first = true;
            StoreManApp.BusinessLayer.BlRepGroups lRepGroups = new StoreManApp.BusinessLayer.BlRepGroups();
            // The groups loaded as children of id 0 become the root nodes.
            lRepGroups.LoadChildrenOf(0);

            treeReports.BeginUpdate();
            treeReports.Nodes.Clear();
            foreach (object o in lRepGroups)
            {
                StoreManApp.BusinessLayer.BlRepGroup lRepGroup = (StoreManApp.BusinessLayer.BlRepGroup)o;
                TreeNode lNode = new TreeNode(lRepGroup.Description);
                // Group nodes carry the group id as a boxed int; BeforeExpand casts every
                // non-report Tag back to int, so a group Tag must stay an int.
                lNode.Tag = lRepGroup.GroupId;
                treeReports.Nodes.Add(lNode);

                // Voeg indien nodig 1e niveau toe en dan ook hoogste niveau reports
                AddChildGroups(lNode, lRepGroup.GroupId);

                // Selecteer de eerste node
                if (first)
                {
                    // Setting SelectedNode raises AfterSelect; since a root node holds a group id,
                    // this clears the criteria panel and disables Tonen.
                    first = false;
                    treeReports.SelectedNode = lNode;
                }
            }

            // Einde voorzichtigheidsupdate
            treeReports.EndUpdate();
        }

        // Voeg reportgroepen toe voor een bepaald niveau
        // Voeg report groepen en reports toe aan deze node voor een gegeven niveau .. 
        private void AddChildGroups(TreeNode node, int nGroupId)
        {
            // An expanded node keeps its current children, so its visible subtree, including any
            // grandchildren loaded earlier, is not rebuilt.
            if (node.IsExpanded)
            {
                // niets veranderd
                return;
            }

            // Laad groepen
            StoreManApp.BusinessLayer.BlRepGroups lRepGroups = new StoreManApp.BusinessLayer.BlRepGroups();
            // Subgroups come from the same loader as the roots, keyed by this node's group id.
            lRepGroups.LoadChildrenOf(nGroupId);

            // Voorzichtigheidsupdate
            treeReports.BeginUpdate();

            // Clearing first means a node refilled on a later expand gets fresh children instead
            // of duplicates.
            node.Nodes.Clear();

            // Voeg de sub-groups toe
            foreach (object o in lRepGroups)
            {
                StoreManApp.BusinessLayer.BlRepGroup lRepGroup = (StoreManApp.BusinessLayer.BlRepGroup)o;
                TreeNode lNode = new TreeNode(lRepGroup.Description);
                lNode.ImageIndex = 0;
                // Subgroups show image 0 and switch to image 1 when selected.
                lNode.SelectedImageIndex = 1;
                lNode.Tag = lRepGroup.GroupId;
                node.Nodes.Add(lNode);
            }

            // Voeg de reports van dit niveau toe
            AddChildReports(node, nGroupId);

            // Einde voorzichtigheidsupdate
            treeReports.EndUpdate();
        }

        // Voeg reports toe van een gegeven niveau
        private void AddChildReports(TreeNode node, int nGroupId)
        {
            // Same guard as in AddChildGroups, so reports are not appended to an expanded node.
            if (node.IsExpanded)
            {
                // niets veranderd
                return;
            }

            StoreManApp.BusinessLayer.BlReports lRep = new StoreManApp.BusinessLayer.BlReports();
            lRep.LoadReportsOfGroup(nGroupId);

            foreach (object o in lRep)
            {
                StoreManApp.BusinessLayer.BlReport lReport = (StoreManApp.BusinessLayer.BlReport)o;
                TreeNode lNode = new TreeNode(lReport.ToString());

                // Standaard .ood / .rpt
                lNode.ImageIndex = 2;
                // A report whose type code equals NC("CR") gets images 2/3, and any other code
                // gets 4/5.
                if (lReport.ReportTypeCode.Equals(NC("CR")))
                {
                    lNode.ImageIndex = 2;
                    lNode.SelectedImageIndex = 3;
                }
                else
                {
                    lNode.ImageIndex = 4;
                    lNode.SelectedImageIndex = 5;
                }
                // Report nodes carry the BlReport itself; the type test on Tag is how the handlers
                // tell reports from groups.
                lNode.Tag = lReport;

                node.Nodes.Add(lNode);
            }
        }

        // De node wordt geopend
        private void treeReports_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // For each child group of the node being opened, its own subgroups and reports are
            // loaded now so it shows an expand marker. For example, expanding root A with subgroup
            // B fills B with B's children, and B's children get filled only when B is expanded.
            this.Cursor = Cursors.WaitCursor;
            treeReports.BeginUpdate();

            // Het bijbehorende reportgroup-nummer is in de tag-property gezet
            foreach (TreeNode lNode in e.Node.Nodes)
            {
                // Report nodes have no children to load and are skipped.
                if (!(lNode.Tag is StoreManApp.BusinessLayer.BlReport))
                {
                    int lGroupNr = (int)(lNode.Tag);
                    AddChildGroups(lNode, lGroupNr);
                }
            }

            treeReports.EndUpdate();
            this.Cursor = Cursors.Default;
        }

        private void treeReports_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Gewijzigd: AddChildGroups tijdens BeforeExpand
        }

        // Selectie veranderd, ofwel een report, ofwel een groep
        private void treeReports_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // A report node sets up its criteria screen and enables Tonen; any other node clears
            // it.
            if (e.Node.Tag is StoreManApp.BusinessLayer.BlReport)
            {
                StoreManApp.BusinessLayer.BlReport lRep = (StoreManApp.BusinessLayer.BlReport)e.Node.Tag;
                this.lblOvz.Text = lRep.Description;
                string lSelCritModule = lRep.ReportSelCritModule;
                SelCritUIBase lSelCritUI = null;
                // An empty module name means the report has no criteria screen. Otherwise the name
                // is used as a case-sensitive type name in the executing assembly; CreateInstance
                // returns null if no such type exists, and the cast throws if the type does not
                // derive from SelCritUIBase.
                if (lSelCritModule != string.Empty)
                {
                    System.Reflection.Assembly lAssem = System.Reflection.Assembly.GetExecutingAssembly();
                    lSelCritUI = (SelCritUIBase)lAssem.CreateInstance(lSelCritModule, false);
                    if (lSelCritUI == null)
                    {
                        // After the message, selection goes on with a plain SelCritUIBase, so the
                        // report can still be shown without criteria.
                        MessageBox.Show(GetString("OPGELETBIJHETGEVRAAGDERAPPORTHOORTEENSELECTIESCHERM")
                                                    + "\n" + GetString("METDENAAM") + lSelCritModule + GetString("DITISNIETBESCHIKBAAR")
                                                    + "\n" + GetString("UKANNUGEENSELECTIECRITERIAINGEVEN"));    
                    }
                    else
                    {
                        lSelCritUI.ACARM = ACARM;
                    }
                }
                // zonder (beschikbaar) selectiescherm wordt het overzicht zonder selectiecriteria getoond
                if (lSelCritUI == null)
                    lSelCritUI = new SelCritUIBase { ACARM = ACARM };

                // Verwijder eventueel vorig selectiescherm
                if (selCritPanelContent != null)
                {
                    // The old control is removed from the panel before it is disposed, and the
                    // field is nulled so the later checks see no control.
                    this.panelSelCrit.Controls.Remove(this.selCritPanelContent);
                    this.selCritPanelContent.Dispose();
                    this.selCritPanelContent = null;
                }

                if (lSelCritUI != null)
                {
                    this.selCritPanelContent = lSelCritUI;
                    // Selectiescherm instellen
                    this.selCritPanelContent.Report = lRep;
                    // The control takes the panel's full size and is anchored to all sides, so it
                    // resizes along with panelSelCrit.
                    this.selCritPanelContent.Size = this.panelSelCrit.Size;
                    // Gebruik het control om deze tavel te tonen
                    this.panelSelCrit.Controls.Add(this.selCritPanelContent);
                    this.selCritPanelContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                                            | System.Windows.Forms.AnchorStyles.Left)
                                                                                            | System.Windows.Forms.AnchorStyles.Right));

                }

                // Tonen is enabled only while a report node is selected.
                this.butTonen.Enabled = true;
            }
            else
            {
                // Selecting a group clears the title and the criteria screen, so Tonen has nothing
                // to act on.
                this.lblOvz.Text = "";
                // Verwijder eventueel vorig selectiescherm
                if (selCritPanelContent != null)
                {
                    this.panelSelCrit.Controls.Remove(this.selCritPanelContent);
                    this.selCritPanelContent.Dispose();
                    this.selCritPanelContent = null;
                }
                this.butTonen.Enabled = false;
            }
        }

        private void lblOvz_Click(object sender, System.EventArgs e)
        {
        }


        // Het report wordt op het overzichtscherm getoond
        private void butTonen_Click(object sender, System.EventArgs e)
        {
            if (selCritPanelContent != null)
            {
                // An invalid input shows the control's StatusText and calls PrepareValid instead
                // of opening a window.
                if (selCritPanelContent.IsValid())
                {
                    // For Crystal reports the selection formula is stored on the report object
                    // itself, which the viewer then receives.
                    if (selCritPanelContent.Report.ReportType == StoreManApp.BusinessLayer.BlReport.ReportTypes.ReportTypeCrystalReport)
                    {
                        string lSelFormula = selCritPanelContent.GetSelectionFormula();
                        selCritPanelContent.Report.SelectionFormula = lSelFormula;

                        this.lblStatusMessage.Text = GetString("LADEN1");
                        // Update repaints the label at once, because loading the report runs on
                        // the UI thread before pending paint messages are handled.
                        this.lblStatusMessage.Update();
                        StoreManApp.Overzichten lOvz;
                        // An existing window is reused only when the box is checked and the last
                        // window exists and is not disposed; every other case creates a new
                        // Overzichten.
                        if (this.checkBoxHerbruiken.Checked)
                        {
                            if (this.laatsteOvzScherm == null)
                            {
                                lOvz = new StoreManApp.Overzichten();
                            }
                            else
                            {
                                if (this.laatsteOvzScherm.IsDisposed)
                                {
                                    lOvz = new StoreManApp.Overzichten();
                                }
                                else
                                {
                                    lOvz = this.laatsteOvzScherm;
                                }
                            }
                        }
                        else
                        {
                            lOvz = new StoreManApp.Overzichten();
                        }
                        
                        lOvz.Status = 1;
                        CrystalDecisions.Shared.ParameterFields lPar;
                        lPar = selCritPanelContent.GetParameterFields();
                        // The viewer's ParameterFields is assigned only when the control returns
                        // some; otherwise the property is not set.
                        if (lPar != null)
                        {
                            lOvz.ParameterFields = lPar;
                        }
                        lOvz.Report = selCritPanelContent.Report;
                        lOvz.MdiParent = this.ParentForm;
                        lOvz.Text = GetString("OVERZICHT1") + selCritPanelContent.Report.Description;
                        // Remembered even when reuse is unchecked, so a later click with reuse
                        // checked takes the newest window.
                        this.laatsteOvzScherm = lOvz;
                        lOvz.Show();
                        // The window is shown before Start is called on it.
                        lOvz.Start();
                        lblStatusMessage.Text = string.Empty; 
                        this.lblStatusMessage.Update();

                    }
                    else
                    {
                        this.lblStatusMessage.Text = GetString("LADEN1");
                        this.lblStatusMessage.Update();

                        // Non-Crystal reports always open in a new preview window, which is not
                        // remembered and ignores the reuse box.
                        FormLinePrintPreview lOvz = new FormLinePrintPreview();
                        lOvz.Report = selCritPanelContent.Report;
                        lOvz.MdiParent = this.ParentForm;
                        lOvz.Text = GetString("OVERZICHT1") + selCritPanelContent.Report.Description;
                        lOvz.Show();
                        lOvz.Start();
                        lblStatusMessage.Text = string.Empty;
                        this.lblStatusMessage.Update();
                    }

                }
                else
                {
                    this.lblStatusMessage.Text = selCritPanelContent.StatusText;
                    selCritPanelContent.PrepareValid();
                }
            }
        }

        private void butSchermSluiten_Click_1(object sender, EventArgs e)
        {
            // Closing the form disposes it, including the hosted criteria control.
            this.Close();
        }


    }
}
