/*
 * Shows open internal shipment orders from BlShipmentOrder in a read-only grid and returns the
 * chosen order's internal number through InternalNr. On load it first reads a business option that
 * decides whether the corrected-amount column appears, then fills the grid, then sets the buttons
 * from the current selection. Rows whose raw ToSelect value is "T" can be chosen, with the Select
 * button or by double-clicking. All other rows are marked and show a tooltip instead. A value
 * placed in InternalNr before the dialog opens preselects that order; otherwise the first row is
 * selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Editors;
using Xceed.Grid.Editors;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
  /// <summary>
  /// Summary description for FormInternalShipmentOrders.
  /// </summary>
  public class FormInternalShipmentOrdersBrowse : StoreManFormDialogBase
  {
    private Xceed.Grid.GridControl grdOrders;
    private Xceed.Grid.ColumnManagerRow columnManagerRow1;
    private Xceed.Grid.DataRow dataRowTemplate1;
    private System.Windows.Forms.Button btnAnnuleren;
    private System.Windows.Forms.Button btnSelecteren;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Starts as true and is overwritten on load from the RecvShipCorrAllowed option. It decides
    /// whether the AmtCorrected column is shown.
    /// </summary>
    private bool CorrectionsAllowed;
    private int thirdPartyId;
    private int targetStoreId;
    private int receivingStoreId;
    private int sourceStoreId;
    private string intExt;
    /// <summary>
    /// Works as both input and output. Before showing, it names the row to preselect, and an empty
    /// string means the first row. After OK, it holds the chosen order's number.
    /// </summary>
    private string internalOrderNr;

    public FormInternalShipmentOrdersBrowse()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      internalOrderNr = "";
      intExt = "";
      CorrectionsAllowed = true;
    }

    public int ThirdPartyId
    {
      set
      {
        thirdPartyId = value;
      }
    }

    public int SourceStoreId
    {
      set { sourceStoreId = value; }
    }

    public int TargetStoreId
    {
      set { targetStoreId = value; }
    }

    public int ReceivingStoreId
    {
      set { receivingStoreId = value; }
    }

    public string InternalNr
    {
      get
      {
         return internalOrderNr;
      }
      set
      {
        internalOrderNr = value;
      }
    }

    public string IntExt
    {
      set
      {
        intExt = value;
        // Each branch resets the other id to -1. Setting IntExt after ThirdPartyId or
        // SourceStoreId therefore clears whichever one does not apply.
        if (intExt == NC("E"))
        {
          sourceStoreId = -1;
        }
        else
        {
          thirdPartyId = -1;
        }
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if (disposing)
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
        this.components = new System.ComponentModel.Container();
        this.grdOrders = new Xceed.Grid.GridControl();
        this.dataRowTemplate1 = new Xceed.Grid.DataRow();
        this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
        this.btnAnnuleren = new System.Windows.Forms.Button();
        this.btnSelecteren = new System.Windows.Forms.Button();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.grdOrders)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
        this.SuspendLayout();
        // 
        // grdOrders
        // 
        this.grdOrders.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
                      | AnchorStyles.Left)
                      | AnchorStyles.Right);
        this.grdOrders.DataRowTemplate = this.dataRowTemplate1;
        this.grdOrders.FixedHeaderRows.Add(this.columnManagerRow1);
        this.grdOrders.Location = new System.Drawing.Point(16, 8);
        this.grdOrders.Name = "grdOrders";
        this.grdOrders.Size = new System.Drawing.Size(648, 280);
        this.grdOrders.TabIndex = 0;
        this.grdOrders.SelectedRowsChanged += new System.EventHandler(this.grdOrders_SelectedRowsChanged);
        // 
        // dataRowTemplate1
        // 
        this.dataRowTemplate1.AccessibleDefaultActionDescription = "Double Click";
        this.dataRowTemplate1.AccessibleDescription = "";
        this.dataRowTemplate1.AccessibleName = "Data row 1 in data row template";
        this.dataRowTemplate1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
        this.dataRowTemplate1.RowSelector.AccessibleDescription = "";
        this.dataRowTemplate1.RowSelector.AccessibleName = "Row selector";
        // 
        // columnManagerRow1
        // 
        this.columnManagerRow1.AccessibleDefaultActionDescription = "Double Click";
        this.columnManagerRow1.AccessibleDescription = "";
        this.columnManagerRow1.AccessibleName = "Column manager row 1 in fixed header";
        this.columnManagerRow1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
        this.columnManagerRow1.RowSelector.AccessibleDescription = "";
        this.columnManagerRow1.RowSelector.AccessibleName = "Row selector";
        // 
        // btnAnnuleren
        // 
        this.btnAnnuleren.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.btnAnnuleren.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnAnnuleren.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btnAnnuleren.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.btnAnnuleren.Location = new System.Drawing.Point(504, 304);
        this.btnAnnuleren.Name = "btnAnnuleren";
        this.btnAnnuleren.TabIndex = 1;
        this.btnAnnuleren.Text = "Annuleren";
        // 
        // btnSelecteren
        // 
        this.btnSelecteren.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.btnSelecteren.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnSelecteren.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btnSelecteren.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.btnSelecteren.Location = new System.Drawing.Point(589, 304);
        this.btnSelecteren.Name = "btnSelecteren";
        this.btnSelecteren.TabIndex = 2;
        this.btnSelecteren.Text = "Selecteren";
        this.btnSelecteren.Click += new System.EventHandler(this.btnSelecteren_Click);
        // 
        // FormInternalShipmentOrdersBrowse
        // 
        this.AcceptButton = this.btnSelecteren;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.CancelButton = this.btnAnnuleren;
        this.ClientSize = new System.Drawing.Size(680, 342);
        this.Controls.Add(this.btnSelecteren);
        this.Controls.Add(this.btnAnnuleren);
        this.Controls.Add(this.grdOrders);
        this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.Name = "FormInternalShipmentOrdersBrowse";
        this.Text = "";
        this.Load += new System.EventHandler(this.FormInternalShipmentOrdersBrowse_Load);
        ((System.ComponentModel.ISupportInitialize)(this.grdOrders)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion

        private void FormInternalShipmentOrdersBrowse_Load(object sender, System.EventArgs e)
    {
      // These steps must stay in order. The grid reads CorrectionsAllowed, and SetKnoppen depends
      // on the selection that VulGrdOrders makes.
      SetFormTeksten();

      // Controleren of correctie binnen doelfiliaal is toegelaten
      BlBusOption busOpt = new BlBusOption();
      busOpt.BusOptionSystemCode = NC("RecvShipCorrAllowed");
      busOpt.LoadBySystemCode();
      // The value is trimmed before comparing, so "T " also allows corrections. Any other value
      // hides the column.
      this.CorrectionsAllowed = (busOpt.BusOptionValue.Trim() == NC("T"));

      this.Text = GetString("OPENSTAANDEINTERNEVERZENDOPDRACHTEN");
      VulGrdOrders();
      SetKnoppen();
    }

    private void VulGrdOrders()
    {
      grdOrders.ReadOnly = true;
      grdOrders.DataRows.Clear();
      DataSet ds = new DataSet();
      // The empty DataSet created above is replaced by this result.
      ds = BlShipmentOrder.GetOpenShipmentOrderList(-1, NC("New"));

      // Rijen sorteren op interne ordernummer
      DataView dv = new DataView(ds.Tables["IntOrderNrs"]);
      // InternalNr is read as a string, so the sort is textual. For example, "10" comes before
      // "9", and row 0 is the textually lowest number.
      dv.Sort = NC("InternalNr");

      // En aan grid koppelen
      grdOrders.DataSource = dv;
      // Setting ValueMember lets SelectedValue further down select a row by its internal number.
      grdOrders.ValueMember = NC("InternalNr");

      // Kolominstellingen
      columnManagerRow1.Height = 30;

      grdOrders.Columns["InternalNr"].Title = (GetString("INTERNOPDRACHTNUMMERa")
        + "\n" + GetString("INTERNOPDRACHTNUMMERb"));
      grdOrders.Columns["InternalNr"].Width = 80;
      grdOrders.Columns["PlannedShipmentDate"].Title = (GetString("GEPLANDEVERZENDDATUMa")
        + "\n" + GetString("GEPLANDEVERZENDDATUMb"));
      grdOrders.Columns["PlannedShipmentDate"].FormatSpecifier = NC("d");
      grdOrders.Columns["PlannedShipmentDate"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
      grdOrders.Columns["TargetStoreId"].Title = (GetString("VOOR")
        + "\n" + GetString("FILIAAL1"));
      grdOrders.Columns["TargetStoreId"].Width = 40;
      grdOrders.Columns["ReceivingStoreId"].Title = (GetString("VIA")
        + "\n" + GetString("FILIAAL1"));
      grdOrders.Columns["ReceivingStoreId"].Width = 40;
      grdOrders.Columns["AmtOrdered"].Title = (GetString("TE")
        + "\n" + GetString("VERZENDEN"));
      grdOrders.Columns["AmtOrdered"].Width = 70;
      grdOrders.Columns["AmtShipped"].Title = (GetString("VERZONDEN"));
      grdOrders.Columns["AmtShipped"].Width = 70;
      if (CorrectionsAllowed == false)
      {
        // Setting the width to zero and hiding the column both keep it out of view when
        // corrections are not allowed.
        grdOrders.Columns["AmtCorrected"].Width = 0;
        grdOrders.Columns["AmtCorrected"].Visible = false;
      }
      else
      {
        grdOrders.Columns["AmtCorrected"].Title = GetString("GECORRIGEERD");
        grdOrders.Columns["AmtCorrected"].Width = 73;
      }
      grdOrders.Columns["AmtDifference"].Title = (GetString("NOGTE")
        + "\n" + GetString("VERZENDEN"));
      grdOrders.Columns["AmtDifference"].Width = 70;
      grdOrders.Columns["ToSelect"].Width= 80;
      grdOrders.Columns["ToSelect"].Title =(GetString("REEDSINOPEN")
        + "\n" + GetString("VERZENDING"));
      grdOrders.Columns["ToSelect"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
      grdOrders.SelectedRows.Clear();

      // Zijn er regels gevonden?
      if (dv.Count > 0) 
      {
        foreach (Xceed.Grid.DataRow row in grdOrders.DataRows)
        {
          if ((string)row.Cells["ToSelect"].Value == NC("T"))
          {
            // The raw "T" is replaced by the NEE text. SetKnoppen enables Select only for rows
            // holding exactly that text, so the two must stay in step.
            row.Cells["ToSelect"].Value = GetString("NEE");
            // Dubbelklikken op regel selecteert de opdracht
            foreach (DataCell dc in row.Cells)
            {
              // The handler is attached to every cell, so a double-click anywhere in a selectable
              // row picks it. Rows marked JA get no handler.
              dc.DoubleClick += new EventHandler(dc_DoubleClick);
            }
         }
          else
          {
            row.Cells["ToSelect"].Value = GetString("JA");
            row.Cells["ToSelect"].MouseMove += new MouseEventHandler(Cell_MouseMove);
            row.Cells["ToSelect"].MouseLeave += new EventHandler(Cell_MouseLeave);
          }
          // Via kan na correctie naar 0 teruggebracht zijn. Bij negatieve aantallen
          // geven onderstaande nullen. Negatieve waarden moeten eruit
          int amtDifference = (int)row.Cells["AmtDifference"].Value;
          if (amtDifference<0)
          {
            row.Cells["AmtDifference"].Value = 0;
          }
        }
        // Zo nodig eerste regel selecteren
        if (internalOrderNr=="")
        {
          // The first row in sorted order is selected when no order was preset.
          grdOrders.SelectedRows.Add (grdOrders.DataRows[0]);
        }
        else 
        {
          grdOrders.SelectedValue = internalOrderNr;
        }
      }
      grdOrders.Focus();
    }

    private void SetKnoppen()
    {
      // Enables Select only when the first selected row carries the NEE text. Cancel is always
      // enabled.
      if (grdOrders.SelectedRows.Count > 0)
      {
        Xceed.Grid.DataRow drMutatieRegel = (Xceed.Grid.DataRow)grdOrders.SelectedRows[0];
        string toSelect = (string)drMutatieRegel.Cells["ToSelect"].Value;
        btnSelecteren.Enabled = (toSelect == GetString("NEE"));
      }
      else
      {
        btnSelecteren.Enabled = false;
      }
      btnAnnuleren.Enabled = true;
    }

    private void btnSelecteren_Click(object sender, System.EventArgs e)
    {
      // This button's DialogResult is OK, so the dialog closes after the handler copies the
      // number. It can only be clicked while enabled, which requires a selected row.
      Xceed.Grid.DataRow drMutatieRegel = (Xceed.Grid.DataRow)grdOrders.SelectedRows[0];
      internalOrderNr = (string)drMutatieRegel.Cells["InternalNr"].Value;
    }

    private void grdOrders_SelectedRowsChanged(object sender, System.EventArgs e)
    {
      SetKnoppen();
    }

    private void Cell_MouseMove(object sender, MouseEventArgs e)
    {
      DataCell dc = (DataCell)sender;
      string s = GetString("ERISNOGEENOPENSTAANDEVERZENDINGMETDITNUMMER");
      // The tooltip is attached to the whole grid while the pointer moves over a JA cell.
      // MouseLeave removes it again.
      toolTip1.SetToolTip(this.grdOrders, s);
    }

    private void Cell_MouseLeave(object sender, EventArgs e)
    {
      toolTip1.RemoveAll();
    }

    private void dc_DoubleClick(object sender, EventArgs e)
    {
      DataCell dc = (DataCell)sender;
      CellRow cr = (CellRow)dc.ParentRow;
      // The number is read from the cell's parent row, and the dialog then closes with OK, just as
      // the Select button would.
      internalOrderNr = (string)cr.Cells["InternalNr"].Value;
      this.DialogResult = DialogResult.OK;
      Close();
    }

    private void SetFormTeksten()
    {
      // The designer captions are replaced by the texts GetString returns for these keys.
      btnAnnuleren.Text = GetString("ANNULEREN");
      btnSelecteren.Text = GetString("SELECTEREN");
    }
  }
}
