/*
 * Dialog that collects label printing options: which label types to print, the number of copies
 * per item, a print group, an auto-release flag and a description. On load it fills the checked
 * list with every label type checked, fills the print group combo, attaches a context menu for
 * editing or adding groups, and applies localized texts. After the dialog closes with OK or
 * Cancel, the caller reads the choices through the public properties and GetSelectedLabelTypeIds.
 * PrintDescription has to be set before the form loads, because its setter only stores a value
 * that Load copies into the text box.
 */
using System;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;
using StoreManApp.DataLayer;
using System.Data;
using Xceed.SmartUI.Controls.CheckedListBox;
using LORROLIO.Support;
using LORROLIO.Support.BusinessLayer;
using Xceed.SmartUI;

namespace StoreManApp.PresentationLayer.Forms
{
    public partial class FormLabelPrintOptions : StoreManFormDialogBase
    {
        /// <summary>
        /// Holds the description passed to PrintDescription until Load copies it into
        /// txtPrintDescr; setting it after Load changes nothing on screen.
        /// </summary>
        string sPrintDescr;

        public FormLabelPrintOptions()
        {
            InitializeComponent();
            sPrintDescr = string.Empty;
        }

        private void FormLabelPrintOptions_Load(object sender, EventArgs e)
        {
            SecurityCache sc = SecurityCache.GetInstance();
            
            DataSet dt = BlLabelType.GetLabelTypes(sc.LanguageId);
            CheckedListBoxItem clbItem;
            if (dt != null)
            {
                foreach (DataRow dr in dt.Tables[0].Rows)
                {
                    clbItem = new CheckedListBoxItem();
                    clbItem.Text = dr["LabelTypeDesc"].ToString();
                    clbItem.Checked = true;
                    // The label type id goes into Tag so GetSelectedLabelTypeIds can return it;
                    // the cast requires the column to hold an int.
                    clbItem.Tag = (int)dr["LabelTypeId"];
                    lbLabelTypesToPrint.Items.Add(clbItem);
                }
            }

            dt.Dispose(); dt = null;

            LoadPrintGroups();

            // the print groups themselves: the chosen one or a new one in FormPrintGroupManage
            ContextMenuStrip menuPrinter = new ContextMenuStrip();
            // The first entry edits the selected group, or passes -1 when none is selected, which
            // is the same value the second entry passes for a new group.
            menuPrinter.Items.Add(GetString("PRINTERGROEP") + "...", null, delegate { ManagePrintGroup(PrintGroupId); });
            menuPrinter.Items.Add(GetString("NIEUWEPRINTERGROEP"), null, delegate { ManagePrintGroup(-1); });
            cmbPrinter.ContextMenuStrip = menuPrinter;

            txtPrintDescr.Text = sPrintDescr;

            SetFormTeksten();
        }

        /// <summary>
        /// Runs the group form modally and reloads the groups only on OK; the reload clears the
        /// combo and reselects its first group.
        /// </summary>
        private void ManagePrintGroup(int printGroupId)
        {
            using (FormPrintGroupManage form = new FormPrintGroupManage())
            {
                form.PrintGroupId = printGroupId;
                if (form.ShowDialog(this) == DialogResult.OK)
                    LoadPrintGroups();
            }
        }

        private void LoadPrintGroups()
        {
            SecurityCache sc = SecurityCache.GetInstance();
            cmbPrinter.Items.Clear();
            DataSet dt = BlPrintGroup.GetPrintGroups(sc.LanguageId);
            if (dt != null)
            {
                BlPrintGroupDesc blPrGroup;
                foreach (DataRow dr in dt.Tables[0].Rows)
                {
                    // Only a row whose id equals the last added item is skipped, so duplicates are
                    // removed only when the data set returns a group's rows next to each other.
                    if (cmbPrinter.Items.Count > 0 && ((BlPrintGroupDesc)cmbPrinter.Items[cmbPrinter.Items.Count - 1]).PrintGroupId == (int)dr["PrintGroupId"])
                        continue; // one row per label type of the group
                    blPrGroup = new BlPrintGroupDesc();
                    blPrGroup.PrintGroupDesc = dr["PrintGroupDesc"].ToString();
                    blPrGroup.PrintGroupId = (int)dr["PrintGroupId"];

                    cmbPrinter.Items.Add(blPrGroup);
                }

                cmbPrinter.ValueMember = NC("PrintGroupId");
                cmbPrinter.DisplayMember = NC ("PrintGroupDesc");
                if (cmbPrinter.Items.Count > 0)
                {
                    // Preselecting the first group makes PrintGroupId return a real id unless the
                    // list is empty.
                    cmbPrinter.SelectedIndex = 0;
                }
            }

            dt.Dispose(); dt = null;
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void butAfdrukken_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        public bool PrintAutoRelease
        {
            get { return chkMeteenPrinten.Checked; }
        }

        /// <summary>
        /// The array is as long as the whole list; checked ids are packed at the front in list
        /// order and the rest stay -1. Example: ids 4, 7 and 9 with only 4 and 9 checked give {4,
        /// 9, -1}, so callers have to skip the -1 entries.
        /// </summary>
        public int[] GetSelectedLabelTypeIds()
        {
            int [] AY_iTypes;
            int iItemCount = lbLabelTypesToPrint.Items.Count;

            AY_iTypes = new int[iItemCount];
            for (int i = 0; i < iItemCount; i++)
                AY_iTypes[i] = -1;

            int j = 0;
            foreach (CheckedListBoxItem clbItem in lbLabelTypesToPrint.Items)
            {
                if (clbItem.Checked == true)
                    AY_iTypes[j++] = (int)clbItem.Tag;
            }

            return AY_iTypes;
        }

        public int PrintsPerLabel
        {
            // The control keeps the value between 1 and 99999, so the cast fits an int; setting a
            // value outside that range throws from NumericUpDown.
            get { return (int)numPrintsPerLabel.Value; }
            set { numPrintsPerLabel.Value = (decimal)value; }
        }

        public string PrintDescription
        {
            get { return txtPrintDescr.Text; }
            set { sPrintDescr = value; }
        }
       
        public int PrintGroupId
        {
            get 
            {
                // -1 means no group is selected, which happens when the group list came back
                // empty.
                if (cmbPrinter.SelectedItem != null)
                {
                    BlPrintGroupDesc blPrGroup = (BlPrintGroupDesc)cmbPrinter.SelectedItem;
                    return blPrGroup.PrintGroupId;
                }

                return -1;
            }
        }

        
        private void SetFormTeksten()
        {
            lbLabelTypesToPrint.Text = NC("lbLabelTypesToPrint");
            label1.Text = GetString("KIESDEETIKETSOORTEN");
            label2.Text = GetString("AANTALAFDRUKKENPERETIKET");
            lblPerEtiket.Text = GetString("PERETIKET");
            // het vak en "per etiket" rechts naast het label, dat met de lettertypes breder werd (in het ontwerp 6 punten ertussen)
            int shift = label2.Right + 6 - numPrintsPerLabel.Left;
            // In the designer the gap is already 6, since label2 ends at 97 and the box starts at
            // 103, so the shift is 0. If the translation makes label2 20 pixels wider, its right
            // edge is 117 and the shift is 117 + 6 - 103 = 20, which moves the box and its suffix
            // label 20 pixels right.
            numPrintsPerLabel.Left += shift;
            lblPerEtiket.Left += shift;
            label3.Text = GetString("PRINTER");
            label4.Text = GetString("OMSCHRIJVING");
            butCancel.Text = GetString("ANNULEREN");
            butAfdrukken.Text = GetString("AFDRUKKEN");            
            chkMeteenPrinten.Text = GetString("METEENPRINTEN");

            // The tooltip joins two localized strings with a real newline character.
            toolTip1.SetToolTip(chkMeteenPrinten, GetString("INDIENUDITAANVINKTWORDENDELABELSMETEENGEPRINTALSDEJUISTEPAPIERSOORTINDEPRINTERZIT")
                + "\n" + GetString("ANDERSWACHTDEOPDRACHTTOTUZEHANDMATIGVRIJGEEFTINHETPRINTBEHEERPROGRAMMA"));
            this.Text = GetString("OPTIESLABELPRINTING");            
        }
    }
}
