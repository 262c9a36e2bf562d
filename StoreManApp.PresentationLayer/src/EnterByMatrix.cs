/*
 * Shows ordered, received and corrected quantities for one item's SKUs in an Xceed grid and writes
 * user edits back through the receipt, shipment or transfer request business classes.
 * ConstructMatrix loads one dataset and fills two parallel structures: celMatrix, the jagged array
 * bound as the grid's data source, and celTag, one MatrixCellTag per cell holding amount, SKU and
 * edit rules. Each distinct characteristic combination gets three consecutive grid rows (ordered,
 * received, corrected), and the code finds a cell's partners by offset from the ordered row.
 * Columns run as follows: characteristic texts, then the total, then the icon, then one column per
 * size value. A changed cell goes through EnterByMatrixCell_ValueChanged, which calls
 * MatrixUpdate, reruns CalculateTotals (which may raise OnTotalsChanged) and restyles through
 * GridApplyFormating. Verversen reloads only the received and corrected amounts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;
using System.Collections.Specialized;

using Xceed.Editors;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Before ConstructMatrix, callers set ItemId and at least one of ReceiptId, ShipmentId or
	/// TransferRequestId. The first of these that is not -1, in that order, picks the data source.
	/// Callers also set the characteristic type ids, LanguageId and ResourceManager, because
	/// GetString and the status texts dereference the resource manager. StateSVC must be set before
	/// the control is disposed.
	/// </summary>
	public class EnterByMatrix : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Shared by every instance of the control. Both fonts are built once from the grid font on
		/// first use in GridApplyFormating or EnterByMatrix_EnteringEdit.
		/// </summary>
		private static Font boldFont = null;
		private static Font normalFont = null;
		/// <summary>
		/// Read from the "RecvShipCorrAllowed" business option in ConstructMatrix and forced to
		/// false for transfer requests. When false, the corrected row of each triplet is hidden,
		/// and Mut0Regels does not reshow it.
		/// </summary>
		private bool CorrectionsAllowed;
		private bool isShipAllOrder;
		/// <summary>
		/// Sentinel amount. Cells whose amount reaches it are left out of row totals and show the
		/// "ALLE" resource text instead of a number.
		/// </summary>
		private int AlleGetal					= 9999999; 

        private ToolTip toolTip1;
        private GridControl gridMatrixData;
		private GroupByRow groupByRow1;
        private ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
        
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private int itemId;

		///<summary>
		/// Gets or sets the Item.Id property
		///</summary>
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

		private int receiptId;

		///<summary>
		/// Gets or sets the Receipt.Id property
		///</summary>
		public int ReceiptId
		{
			get
			{
				return receiptId;
			}
			set
			{
				receiptId = value;
			}
		}

		private int shipmentId;

		///<summary>
		/// Gets or sets the Shipment.Id property
		///</summary>
		public int ShipmentId
		{
			get
			{
				return shipmentId;
			}
			set
			{
				shipmentId = value;
			}
		}

		private int transferRequestId;

		///<summary>
		/// Gets or sets the TransferRequest.Id property
		///</summary>
		public int TransferRequestId
		{
			get
			{
				return transferRequestId;
			}

			set
			{
				transferRequestId = value;
			}
		}

		/// <summary>
		/// When -1, ConstructMatrix skips no leading rows while mapping characteristic type titles
		/// onto the first columns.
		/// </summary>
		private int maatCharTypeId;
		///<summary>
		/// Gets or sets the SkuCharType.Id property for the characteristic type which is to
		/// be the 'maat karakteritiek type'.
		///</summary>
		public int MaatCharTypeId
		{
			get
			{
				return maatCharTypeId;
			}
			set
			{
				maatCharTypeId = value;
			}
		}

		private int kleurCharTypeId;
		///<summary>
		/// Gets or sets the SkuCharType.Id property for the characteristic type which is to
		/// be the 'kleur karakteritiek type'. This value can be -1 which indicates all
		/// combinations 'kleur-maat' are to be used for rendering info.
		///</summary>
		public int KleurCharTypeId
		{
			get
			{
				return kleurCharTypeId;
			}
			set
			{
				kleurCharTypeId = value;
			}
		}

		/// <summary>
		/// Copied into the TabValue of every tag that ConstructMatrix creates.
		/// </summary>
		private string kleurCharValue;
		///<summary>
		/// Gets or sets the CharValue for the selected tab in the presentation. Only needed as
		/// an attribute of the control since the control itself doesn't know which tab is selected.
		///</summary>
		public string KleurCharValue
		{
			get
			{
				return kleurCharValue;
			}
			set
			{
				kleurCharValue = value;
			}
		}

		private int languageId;
		///<summary>
		/// Gets or sets the Language.Id property. Used for fetching data in the correct language.
		///</summary>
		public int LanguageId
		{
			get
			{
				return languageId;
			}
			set
			{
				languageId = value;
			}
		}

		/// <summary>
		/// Indexed [grid row, column], parallel to celMatrix and to the grid's data rows. Rows 3k,
		/// 3k+1 and 3k+2 hold the ordered, received and corrected tags for combination k. Each grid
		/// cell's Tag refers to the same object, so changes made through a cell are seen here.
		/// </summary>
		private MatrixCellTag[,] celTag;
		/// <summary>
		/// One element per grid row; each element is an object[] of length toty holding the values
		/// the grid displays.
		/// </summary>
		private object[][] celMatrix;
		/// <summary>
		/// Number of leading characteristic text columns, at least 1. It also fixes the positions
		/// of the total and icon columns.
		/// </summary>
		private int nFixedCols;
		/// <summary>
		/// The icon column is nTotaalCol + 1 and the total column equals nFixedCols. Both stay -1
		/// until ConstructMatrix runs, and ValueChanged checks nTotaalCol for that reason.
		/// </summary>
		private int nIconCol;
		private int nTotaalCol;
		/// <summary>
		/// Last received and corrected grand totals seen by CalculateTotals. They serve as the
		/// "old" values in OnTotalsChanged.
		/// </summary>
		private int nTotaalCorrected;
		private int nTotaalReceived;
		private int nTabOrdAmt;
		private int nTabRecCorAmt;
		private int storeId;
		private int targetStoreId;

		/// <summary>
		/// Gets or sets the Store.Id property. Note that this is NOT the Receiving store when
		/// a matrix is opened with a Receipt.Id, but the ordering store. For those with transfer
		/// request handling experience: this can be counter intuitive.
		/// </summary>
		public int StoreId
		{
			get
			{
				return storeId;
			}
			set
			{
				storeId = value;
			}
		}

		public int TargetStoreId
		{
			get
			{
				return targetStoreId;
			}
			set
			{
				targetStoreId = value;
			}
		}
		
		/// <summary>
		/// Defaults to true. It decides whether the ordered row sums AmtOrdered or
		/// AmtNotYetReceived, and whether amount cells that are not forced read-only can be edited.
		/// </summary>
		private bool matrixReadOnly;
		/// <summary>
		/// Gets or sets the flag which indicates if the matrix is to be read-only or read-write.
		/// </summary>
		public bool MatrixReadOnly
		{
			get
			{
				return matrixReadOnly;
			}
			set
			{
				matrixReadOnly = value;
			}
		}

		private bool geenTabbladen;
		///<summary>
		/// Geen tabblad 'kleur.'
		///</summary>                                                  
		public bool GeenTabbladen
		{
			set
			{
				geenTabbladen = value;
			}
		}

		private bool geen0Regels;
		///<summary>
		/// Geen 0 ontvangst of te corrigeren regels.
		///</summary>                                                  
		public bool Geen0Regels
		{
			// Applies the setting at once through Mut0Regels, so toggling it after construction
			// hides or reshows zero triplets. ConstructMatrix also applies it when the flag is
			// already set.
			set
			{
				geen0Regels = value;
				Mut0Regels();
			}
		}

		public bool IsShipAllOrder
		{
			set
			{
				isShipAllOrder = value;
			}
		}

		public int TotalReceived
		{
			get
			{
				return nTotaalReceived;
			}
		}

		public int TotalCorrected
		{
			get
			{
				return nTotaalCorrected;
			}
		}

		public int TabOrdAmt
		{
			get
			{
				return nTabOrdAmt;
			}
		}

		public int TabRecCorAmt
		{
			get
			{
				return nTabRecCorAmt;
			}
		}

		private LORROLIOGrdColumnCollection grdColTemplate;
		/// <summary>
		/// Needed by Dispose, which removes the grid from this service.
		/// </summary>
		private LORROLIOWinStateSVC stateSVC;
		private LORROLIOResourceManager rcManager;
		/// <summary>
		/// Maps a CharValueList string to its triplet index, stored as a string. It is filled while
		/// ConstructMatrix walks the dataset.
		/// </summary>
		private StringDictionary celDict;

		public LORROLIOWinStateSVC StateSVC
		{
			set
			{
				stateSVC = value;
			}
		}

		public GridControl InnerGrid
		{
			get
			{
				return gridMatrixData;
			}
		}
		
		public LORROLIOGrdColumnCollection GridColumnTemplate
		{
			get
			{
				return grdColTemplate;
			}
			set
			{
				grdColTemplate = value;
			}
		}
		
		/// <summary>
		/// Requires GridColumnTemplate to be set; it copies the stored column layout onto the grid.
		/// </summary>
		public void ApplyGridTemplate()
		{
			if (gridMatrixData != null)
			{
				this.grdColTemplate.ApplyToGrid(gridMatrixData);
			}
		}

		/// <summary>
		/// Writes the grid's current column layout back into the template held by
		/// GridColumnTemplate.
		/// </summary>
		public void UpdateGridTemplate()
		{
			if (gridMatrixData != null)
			{
				this.grdColTemplate.BuildFromGrid(gridMatrixData);
			}
		}

		/// <summary>
		/// Returns a new layout collection built from the grid, or null when there is no grid.
		/// </summary>
		public LORROLIOGrdColumnCollection GetGridTemplate()
		{
			LORROLIOGrdColumnCollection coll = new LORROLIOGrdColumnCollection();
			if (gridMatrixData != null)
			{
				coll.BuildFromGrid(gridMatrixData);
				return coll;
			}
			return null;
		}

		public void SetFittedWidth()
		{
			if (gridMatrixData != null)
			{
				foreach (Column column in gridMatrixData.Columns)
				{
					column.Width = column.GetFittedWidth();
				}
			}
		}

		/// <summary>
		/// Acts only for this control's own grid; NC returns its argument unchanged, so the name is
		/// compared with "gridMatrixData". It clears sorting, restores columns to bound order and
		/// fits their widths. It then fixes the icon and total widths, which assumes
		/// ConstructMatrix has set those indexes.
		/// </summary>
		public void ResetKolommen(GridControl grd)
		{
			if (grd.Name != NC("gridMatrixData") || gridMatrixData == null)
			{
				return;
			}
			foreach (Column column in gridMatrixData.Columns)
			{
				column.ResetSortDirection();
				column.VisibleIndex = column.Index;
			}
			SetFittedWidth();
			// reset displayed width totaal and icon columns
			gridMatrixData.Columns[nIconCol].Width = 16;
			// Fitted widths are overridden here so the icon column stays narrow and the total
			// column keeps a fixed width.
			gridMatrixData.Columns[nTotaalCol].Width = 40;
		}

		/// <summary>
		/// Raised by CalculateTotals when the received or corrected grand total changes and firing
		/// is requested. The arguments carry the new and old values of both totals.
		/// </summary>
		public delegate void TotalsChanged(object sender, EnterByMatrixEventArgs e);
		public event TotalsChanged OnTotalsChanged;

		/// <summary>
		/// All ids start at -1, meaning "not set". ConstructMatrix refuses to build while ItemId
		/// and all three document ids are unset. The matrix starts read-only.
		/// </summary>
		public EnterByMatrix()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Invalid values
			nTotaalCol = -1;

			// Clear internal params
			itemId = -1;
			receiptId = -1;
			shipmentId = -1;
			transferRequestId = -1;
			matrixReadOnly = true;
			kleurCharTypeId = -1;
			nIconCol = -1;
			nFixedCols = 0;
			nTotaalCorrected = 0;
			nTotaalReceived = 0;
			nTabOrdAmt = 0;
			nTabRecCorAmt = 0;
			rcManager = null;

			// Clear attributes
			kleurCharValue = string.Empty;

			// Clear celTag
			celTag = null;
			celDict = new StringDictionary();

			//get correctionsallowed
			CorrectionsAllowed = true;
			geenTabbladen = false;
			geen0Regels = false;
			isShipAllOrder = false;
		}

		public LORROLIOResourceManager ResourceManager
		{
			get { return rcManager; }
			set { rcManager = value; }
		}

		/// <summary>
		/// Requires ResourceManager to be set; a null manager is dereferenced here.
		/// </summary>
		public string GetString(string sName)
		{
			return rcManager.GetString(sName);
		}

		/// <summary>
		/// Returns the name unchanged. It wraps literal strings used in comparisons and fixed
		/// messages.
		/// </summary>
		public string NC(string sName)
		{
			return sName;
		}

		/// <summary>
		/// Constructs the control matrix. Also sets the 'skuid' values in the celTag matrix.
		/// </summary>
		///<returns><b>true</b> if the matrix construction went well; <b>false</b> otherwise</returns>
		public bool ConstructMatrix()
		{
			// Number of leading characteristic type title rows that do not become text columns.
			int nHulpCol = 1;
			// Grid rows per characteristic combination: ordered, received and corrected.
			int nHeightVoorraad = 3;
			DataSet dsAllChar;
			DataSet dsColTitles;
			DataSet dsMatrix;
			int nSKUY;
			int nNumberOfRows;
			int nTempRows;
			int nTotRows;
			string sOldName;
			int toty;
			this.Cursor = Cursors.WaitCursor;
			GlobalSettings glb = GlobalSettings.GetInstance();
			glb.StatusBarText = ResourceManager.GetString("Laden");

			// Kijk naar de corrections allowed boolean voor ontvangsten
			BlBusOption buscol = new BlBusOption();
			buscol.BusOptionSystemCode = NC("RecvShipCorrAllowed");
			buscol.LoadBySystemCode();
			// Only the option value "T" (after trimming) allows corrections; any other value
			// disables them.
			CorrectionsAllowed = buscol.BusOptionValue.Trim() == NC("T");
            // Transfer requests never allow corrections, whatever the business option says.
            if (transferRequestId != -1)
            {
                CorrectionsAllowed = false;
            }
            // We need a valid Item.Id and either a valid Receipt.Id or a Shipment.Id to proceed.
			if (itemId == -1 || (receiptId == -1 && shipmentId == -1 && transferRequestId == -1))
			{
				this.Cursor = Cursors.Default;
				glb.StatusBarText = string.Empty;
				return false;
			}

			// Split off the color and size character(s)
			dsAllChar = BlSkuCharValue.GetAllChar(ItemId, MaatCharTypeId, LanguageId);
			// Each characteristic value in this table becomes one size column.
			nSKUY = dsAllChar.Tables["CharOfItem"].Rows.Count;

			// Instantiate the title list and row list lists
			dsColTitles = BlItemCharType.GetItemCharTypesByItemLanguage(ItemId, LanguageId);
			// Title rows minus the skipped helper row, at least 1. It gives the number of text
			// columns included in the row width toty.
			nNumberOfRows = dsColTitles.Tables[0].Rows.Count - nHulpCol;
			if (nNumberOfRows < 1) nNumberOfRows = 1;

			// Calculate Y-dimension: size of SKU array.
			// cell [0] -> taborder values
			// cell [1] -> maat
			// cell [2 ... x] -> sku values for one column
			// cell [x+1] -> total
			toty = nNumberOfRows + nSKUY + 2;

			// Set up matrix data array for this group/store.
			glb.StatusBarText = ResourceManager.GetString("OrderregelsLaden");
			// The data source is chosen in the same priority as elsewhere in the control: receipt,
			// then shipment, then transfer request.
			if (ReceiptId != -1)
			{
				dsMatrix = BlReceipt.GetReceiptRowsPerMatrix(
					ItemId, ReceiptId, kleurCharTypeId, kleurCharValue, maatCharTypeId);
			}
			else if (ShipmentId != -1)
			{
				dsMatrix = BlShipment.GetShipmentRowsPerMatrix(
					ItemId, ShipmentId, kleurCharTypeId, kleurCharValue, maatCharTypeId);
			}
			else
			{
				dsMatrix = BlTransferRequest.GetTransferRequestRowsPerMatrix(
					ItemId, TransferRequestId, kleurCharTypeId, kleurCharValue, maatCharTypeId);
			}

			// We only need distinct rows displayed in the grid. horizontalvalue is the column header.
			nTotRows = 0;
			sOldName = string.Empty;
			foreach (System.Data.DataRow row in dsMatrix.Tables[0].Rows)
			{
				if (!row["CharValueList"].ToString().Equals(sOldName))
				{
					nTotRows++;
					sOldName = row["CharValueList"].ToString();
				}
			}
			// At least one combination, so an empty dataset still produces one blank triplet.
			if (nTotRows < 1) nTotRows = 1;
			
			nTempRows = nTotRows;
			// Three grid rows per combination.
			if (nHeightVoorraad > 0) nTempRows *= 3;

			// Create main celMatrix, one element per row, element of type object[].
			celMatrix = new object[nTempRows][];

			// Create the celTag array
			nFixedCols = dsColTitles.Tables[0].Rows.Count - nHulpCol;
            if (nFixedCols < 1)
            {
                nFixedCols = 1;
            }

			// Create the columns needed to display total count in the grid row
			nTotaalCol = nFixedCols;
			nIconCol = nTotaalCol + 1;

			// Every triplet is prefilled: text and icon columns with empty strings, the total and
			// size columns with 0.
			for(int j = 0; j < nTotRows; j++)
			{
				// Create the sub elements. One for every order, one for received quantity and one
				// for corrected quantity.
				celMatrix[j * nHeightVoorraad] = new object[toty];
				if (nHeightVoorraad > 0)
				{
					celMatrix[j * nHeightVoorraad + 1] = new object[toty];
					celMatrix[j * nHeightVoorraad + 2] = new object[toty];
				}
								
				for(int i = 0; i < nFixedCols; i++)
				{
					celMatrix[j * nHeightVoorraad][i] = string.Empty;
					if (nHeightVoorraad > 0)
					{
						celMatrix[j * nHeightVoorraad + 1][i] = string.Empty;
						celMatrix[j * nHeightVoorraad + 2][i] = string.Empty;
					}
				}

				// Set totaalcol to zero
				celMatrix[j * nHeightVoorraad][nTotaalCol] = 0;
				if (nHeightVoorraad > 0)
				{
					celMatrix[j * nHeightVoorraad + 1][nTotaalCol] = 0;
					celMatrix[j * nHeightVoorraad + 2][nTotaalCol] = 0;
				}

				// Set iconCol to empty
				celMatrix[j * nHeightVoorraad][nIconCol] = string.Empty;
				if (nHeightVoorraad > 0)
				{
					celMatrix[j * nHeightVoorraad + 1][nIconCol] = string.Empty;
					celMatrix[j * nHeightVoorraad + 2][nIconCol] = string.Empty;
				}

				// Fill elements with zero
				for(int i = nIconCol + 1; i < celMatrix[j * nHeightVoorraad].GetLength(0); i++)
				{
					celMatrix[j * nHeightVoorraad][i] = 0;
					if (nHeightVoorraad > 0)
					{
						celMatrix[j * nHeightVoorraad + 1][i] = 0;
						celMatrix[j * nHeightVoorraad + 2][i] = 0;
					}
				}
			}

			// Bind celMatrix to DataGrid
			this.gridMatrixData.BindingContext = new BindingContext();
			// The code below addresses grid columns by array position and grid rows by celMatrix
			// index, so both must match the bound layout.
			this.gridMatrixData.DataSource = celMatrix;

			// Fill in column titles.
			int nIX = 0;
			// h is the number of title rows skipped. With h = 1, title row 0 is skipped and title
			// row 1 names column 0. With maatCharTypeId -1, h is 0 and title row 0 names column 0.
			int h = nHulpCol;
			if (maatCharTypeId == -1)
			{
				h = nHulpCol - 1;
			}
			int nT;
			foreach (System.Data.DataRow row in dsColTitles.Tables[0].Rows)
			{
				if (nIX >= h)
				{
					gridMatrixData.Columns[nIX - h].Title = row["CharTypeDesc"].ToString();
					gridMatrixData.Columns[nIX - h].Width = 60;
				}
				nIX++;
			}

			// Column 0 stays visible only when GeenTabbladen is set and a kleur characteristic
			// type is selected.
			if (!geenTabbladen || kleurCharTypeId == -1)
			{
				gridMatrixData.Columns[0].Visible = false;
			}

			// Create the celTag array. One object for each combination.
			celTag = new MatrixCellTag[nTempRows, toty];
			for(int j = 0; j < nTotRows; j++)
			{
				for(int i = 0; i < toty; i++)
				{
					for (int n = 0; n <= nHeightVoorraad-1; n++)
					{
						nT = j * nHeightVoorraad + n;
						celTag[nT, i] = new MatrixCellTag();
						celTag[nT, i].Amount = 0;
						celTag[nT, i].SkuId = -1;
						celTag[nT, i].UnknownSkuId = -1;
						celTag[nT, i].ReceiptRowId = -1;
						celTag[nT, i].SkuSerialId = -1;
						celTag[nT, i].IsDirty = false;
						celTag[nT, i].TabValue = kleurCharValue;
						celTag[nT, i].HorizontalValue = string.Empty;
						celTag[nT, i].ForceReadOnly = true;
						celTag[nT, i].AlleVrd = false;

						switch(n)
						{
							case 0:
								if (i == nIconCol)
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.AmtOrderedIcon;
								}
								else if (i == nTotaalCol)
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.AmtOrderedTotal;
								}
								else if (i < nFixedCols)
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.DisplayOnly;
								}
								else
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.AmtOrdered;
								}
								break;

							case 1:
								if (i == nIconCol)
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.AmtReceivedIcon;
								}
								else if (i == nTotaalCol)
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.AmtReceivedTotal;
								}
								else if (i < nFixedCols)
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.DisplayOnlyVrdOntv;
								}
								else
								{
									celTag[nT,i].AmountType = MatrixCellTag.AmountTypes.AmtReceived;
								}
								break;

							case 2:
								if (i == nIconCol)
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.AmtCorrectedIcon;
								}
								else if (i == nTotaalCol)
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.AmtCorrectedTotal;
								}
								else if (i < nFixedCols)
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.DisplayOnlyCorrectie;
								}
								else
								{
									celTag[nT, i].AmountType = MatrixCellTag.AmountTypes.AmtCorrected;
								}
								break;
						}
					}
				}
			}

			// Set column headers for individual characteristics columns
			nIX = nIconCol + 1;
			string sVar;

			foreach (System.Data.DataRow row in dsAllChar.Tables["CharOfItem"].Rows)
			{
				sVar = row["CharValue"].ToString();
				gridMatrixData.Columns[nIX].Title = sVar;
				gridMatrixData.Columns[nIX].Width = 30;
				nIX++;
			}

			// Set colums headers for image icon column and total column.
			gridMatrixData.Columns[nIconCol].Title = string.Empty;
			gridMatrixData.Columns[nTotaalCol].Title = ResourceManager.GetString("Totaal");

			// Now iterate through the query and set all of the data in the array.
			int j2 = 0;
			string sCharValueList;
			int y;
			bool combatewerken;
			bool ctrltekst;
			int nAntChar, nX, nIX2;

			// Each data row locates its triplet through celDict. A CharValueList seen for the
			// first time gets the next triplet index, and the text tags of its three rows are
			// filled at that point.
			foreach (System.Data.DataRow row in dsMatrix.Tables[0].Rows)
			{
				sCharValueList = row["CharValueList"].ToString();
				if (celDict.ContainsKey(sCharValueList))
				{
					y = int.Parse(celDict[sCharValueList]);
				}
				else
				{
					celDict.Add(sCharValueList, j2.ToString());
					y = j2;

					// DisplayOnly fields
					combatewerken = false;
					for (nAntChar = 0; nAntChar < nFixedCols; nAntChar++)
					{
						// Do not write actual data - ReadOnly property is set in GridApplyFormating

						for (nX = 0; nX <= nHeightVoorraad - 1; nX++)
						{
							// All three rows of the triplet get the same text: the part of
							// CharValueList at this column's position, split on "»".
							celTag[y * nHeightVoorraad + nX, nAntChar].DisplayString = 
								GetDisplayString(sCharValueList, nAntChar, nFixedCols, out ctrltekst);
							if (ctrltekst)
							{
								combatewerken = true;
							}
						}
					}
					// The warning appears once per new combination whose list has more parts than
					// there are text columns.
					if(combatewerken)
					{
						MessageBox.Show(NC("Characteristic descriptions contain seperator characters. Characteristic texts may occur where not expected, but functionality remains intact."));
					}

					j2++;
				}

				sVar = row["HorizontalValue"].ToString();
				nIX2 = -1;
				// The search starts at the first size column (nFixedCols + 2 equals nIconCol + 1).
				// A HorizontalValue with no matching title shows a message, and that row's amounts
				// are not placed.
				for (nX = nFixedCols + 2; nX < this.gridMatrixData.Columns.Count; nX++)
				{
					if (gridMatrixData.Columns[nX].Title.Equals(sVar))
					{
						nIX2 = nX;
						break;
					}
				}

				if (nIX2 == -1)
				{
					MessageBox.Show(string.Format(GetString("DATAVOOR{0}KANNIETGETOONDWORDEN"), sVar));
				}
				else
				{
					// Only change skuid if it was empty or if the value is the same as the value
					// we would like to add.
					if (celTag[y * nHeightVoorraad, nIX2].SkuId != -1 &&
						celTag[y * nHeightVoorraad, nIX2].SkuId != (int) row["SkuId"])
					{
						MessageBox.Show(NC("External System Data Validation Problem. Double SkuId handled") +
							(int)row["SkuId"]);
						continue;
					}

					celTag[y * nHeightVoorraad, nIX2].SkuId = (int) row["SkuId"];

					// In ReadOnly mode the Ordered quantity has to be the 'Ordered' + 'PreviouslyReceived'.
					// The 'ToReceive' + 'PreviouslyReceived' mimics 'Ordered' quantity.
					if (matrixReadOnly)
					{
						celTag[y * nHeightVoorraad, nIX2].Amount += (int) row["AmtOrdered"];
					}
					else
					{
						if ((int) row["AmtOrdered"] == AlleGetal)
						{
							celTag[y * nHeightVoorraad, nIX2].Amount = AlleGetal;
							celTag[y * nHeightVoorraad, nIX2].AlleVrd = true;
						}
						else
						{
							celTag[y * nHeightVoorraad, nIX2].Amount += (int) row["AmtNotYetReceived"];
						}
					}
					// Received and corrected amounts also add up over all data rows that map to
					// the same cell.
					celTag[y * nHeightVoorraad + 1, nIX2].Amount += (int) row["AmtReceived"];
					celTag[y * nHeightVoorraad + 2, nIX2].Amount += (int) row["AmtCorrected"];

					celTag[y * nHeightVoorraad, nIX2].SkuId = (int) row["SkuId"];
					celTag[y * nHeightVoorraad + 1, nIX2].SkuId = (int) row["SkuId"];
					celTag[y * nHeightVoorraad + 2, nIX2].SkuId = (int) row["SkuId"];
					celTag[y * nHeightVoorraad, nIX2].SkuSerialId = (int) row["SkuSerialId"];
					celTag[y * nHeightVoorraad + 1, nIX2].SkuSerialId = (int) row["SkuSerialId"];
					celTag[y * nHeightVoorraad + 2, nIX2].SkuSerialId = (int) row["SkuSerialId"];
					celTag[y * nHeightVoorraad + 2, nIX2].ReceiptRowId = (int) row["ReceiptRowId"];

					// Edit rights
					if ((int) row["SkuId"] != -1)
					{
						celTag[y * nHeightVoorraad + 1, nIX2].ForceReadOnly = false;
						celTag[y * nHeightVoorraad + 2, nIX2].ForceReadOnly = false;

						// Special case geen ontvanging.
						if ((int) row["OrderRowId"] == -1)
						{
							celTag[y * nHeightVoorraad + 2, nIX2].ForceReadOnly = true;
						}
						// Special case alles ontvangen.
						else
						{
							// For the sentinel ordered amount, the ordered cell is marked as
							// "ALLE" and the corrected cell is locked.
							if ((int) row["AmtOrdered"] == AlleGetal)
							{
								celTag[y * nHeightVoorraad, nIX2].AlleVrd = true;
								celTag[y * nHeightVoorraad + 2, nIX2].ForceReadOnly = true;
							}
						}
					}

					// Fill attributes
					celTag[y * nHeightVoorraad, nIX2].CharValueStr = row["HorizontalValue"].ToString() +
						"," + row["TabValue"].ToString() + "," + sCharValueList;
					celTag[y * nHeightVoorraad + 1, nIX2].CharValueStr =
						celTag[y * nHeightVoorraad, nIX2].CharValueStr;
					celTag[y * nHeightVoorraad + 2, nIX2].CharValueStr =
						celTag[y * nHeightVoorraad, nIX2].CharValueStr;

					// These assignments set the same parsed ReceiptRowId on all three rows of the
					// triplet.
					celTag[y * nHeightVoorraad, nIX2].ReceiptRowId =
						int.Parse(row["ReceiptRowId"].ToString());
					celTag[y * nHeightVoorraad + 1, nIX2].ReceiptRowId =
						celTag[y * nHeightVoorraad, nIX2].ReceiptRowId;
					celTag[y * nHeightVoorraad + 2, nIX2].ReceiptRowId =
						celTag[y * nHeightVoorraad, nIX2].ReceiptRowId;
				}
			}

			// Totals are computed without raising OnTotalsChanged. This call silently records the
			// baseline received and corrected totals that later changes are compared against.
			CalculateTotals(ref celTag, nTotaalCol, false);

			// The initial pass copies tag amounts into celMatrix and subscribes cell handlers and
			// editors. It must follow CalculateTotals so the total tags already hold their sums.
			GridApplyFormating(true);

			// Clear any initial selections
			gridMatrixData.SelectedRows.Clear();

			// Turn off sorting and grouping by the user
			foreach (Column column in gridMatrixData.Columns)
			{
				// Sorting or grouping would reorder grid rows and break the row-index link to
				// celTag and the triplet offsets.
				column.CanBeSorted = false;
				column.CanBeGrouped = false;
			}

			// Hide rows if corrections are not allowed in the parameters
			if (!this.CorrectionsAllowed)
			{
				foreach (Xceed.Grid.DataRow row in gridMatrixData.DataRows)
				{
					// A row's kind is recognised by the AmountType of its icon-column tag.
					if (celTag[row.Index, nIconCol].AmountType == MatrixCellTag.AmountTypes.AmtCorrectedIcon)
					{
						row.Visible = false;
					}
				}
			}

			// En bij transferaanvragen ook weer niet te bestellen
			if (transferRequestId != -1)
			{
				foreach (Xceed.Grid.DataRow row in gridMatrixData.DataRows)
				{
					if (celTag[row.Index, nIconCol].AmountType == MatrixCellTag.AmountTypes.AmtOrderedIcon)
					{
                        row.Visible = false;
					}
				}
			}
			if (geen0Regels)
			{
				Mut0Regels();
			}
			this.Cursor = Cursors.Default;
			glb.StatusBarText = string.Empty;
			return true;
		}

        /// <summary>
        /// For each ordered row, adds the three total-column values of its triplet. The received
        /// row is at +1 and the corrected row at +2. When the sum is 0, all three rows are hidden
        /// if geen0Regels is set. Otherwise the received row is shown again, the ordered row only
        /// when this is not a transfer request, and the corrected row only when corrections are
        /// allowed, matching the hides in ConstructMatrix.
        /// </summary>
        private void Mut0Regels()
        {
            int nX;
            Xceed.Grid.DataRow miRow;
            Xceed.Grid.DataRow corRow;

            //no singular rows
            foreach (Xceed.Grid.DataRow ocRow in gridMatrixData.DataRows)
            {
                nX = ocRow.Index;
                if (celTag[nX, nIconCol].AmountType == MatrixCellTag.AmountTypes.AmtOrderedIcon)
                {
                    miRow = gridMatrixData.DataRows[nX + 1];
                    corRow = gridMatrixData.DataRows[nX + 2];

                    // The total cells hold the int values written by CalculateTotals, so the casts
                    // rely on CalculateTotals having run. Example: 0 + 0 + 0 gives 0, and the
                    // triplet is hidden or reshown.
                    int rc =
                        (int)ocRow.Cells[nTotaalCol].Value +
                        (int)miRow.Cells[nTotaalCol].Value +
                        (int)corRow.Cells[nTotaalCol].Value;
                    if (rc == 0)
                    {
                        if (geen0Regels)
                        {
                            ocRow.Visible = false;
                            miRow.Visible = false;
                            corRow.Visible = false;
                        }
                        else
                        {
                            //bij transferaanvragen moet ordered ook wel weg
                            if (transferRequestId == -1)
                            {
                                ocRow.Visible = true;
                            }
                            miRow.Visible = true;
                            if (CorrectionsAllowed)
                            {
                                corRow.Visible = true;
                            }
                        }
                    }
                }
            }
        }
		
		/// <summary>
		/// Verversen van grid nadat er bewegingen binnenkomen/gaan.
		/// </summary>
		public void Verversen()
		{
			// Just update received and corrected amounts in the grid
			DataSet data;

			// Fetches the same dataset as ConstructMatrix but updates only received and corrected
			// cells; ordered amounts keep their loaded values.
			if (ReceiptId != -1)
			{
				data = BlReceipt.GetReceiptRowsPerMatrix(ItemId, ReceiptId, kleurCharTypeId, kleurCharValue, maatCharTypeId);
			}
			else if (ShipmentId != -1)
			{
				data = BlShipment.GetShipmentRowsPerMatrix(ItemId, ShipmentId, kleurCharTypeId, kleurCharValue, maatCharTypeId);
			}
			else
			{
				data = BlTransferRequest.GetTransferRequestRowsPerMatrix(ItemId, TransferRequestId, kleurCharTypeId, kleurCharValue, maatCharTypeId);
			}

			int nFound;
			int nSkuId;
			// For each data row, cells with the row's SkuId are searched. Within a grid row the
			// scan stops at the first received or corrected match. Received adds 1 and corrected
			// adds 2, so reaching 3 means both were set. Example: received at row 1 and corrected
			// at row 2 stop the scan after row 2.
			foreach (System.Data.DataRow row in data.Tables[0].Rows)
			{
				const int nStopwhenflag = 3;
				nFound = 0;
				nSkuId = (int) row["SkuId"];
				for (int i = 0; i < celTag.GetLength(0); i++)
				{
					for (int j = 0; j < celTag.GetLength(1); j++)
					{
						if (celTag[i, j].SkuId == nSkuId)
						{
							if (celTag[i, j].AmountType == MatrixCellTag.AmountTypes.AmtReceived)
							{
								// The amount is set to the dataset value, not added to the
								// existing one.
								celMatrix[i][j] = (int) row["AmtReceived"];
                                celTag[i, j].Amount = (int)row["AmtReceived"];
								nFound += 1;
								break;
							}
							else if (celTag[i, j].AmountType == MatrixCellTag.AmountTypes.AmtCorrected)
							{
								celMatrix[i][j] = (int) row["AmtCorrected"];
                                celTag[i, j].Amount = (int)row["AmtCorrected"];
								nFound += 2;
								break;
							}
						}
					}

					if (nFound == nStopwhenflag)
					{
						break;
					}
				}
			}

			// Totals are recomputed with event firing, so external listeners see changes that
			// arrived from outside. The formatting pass does not fill, so celMatrix is not
			// overwritten from the tags again.
			this.gridMatrixData.Refresh();
			this.CalculateTotals(ref celTag, nTotaalCol);
			GridApplyFormating(false);

			gridMatrixData.SelectedRows.Clear();
			gridMatrixData.Focus();
		}

		/// <summary>
		/// Doet nabewerken op het Grid. Zet allerlei ontbrekende cell-properties.
		/// </summary>
		private void GridApplyFormating(bool InitialFillWithData)
		{
            // These fonts are static, so the first grid to run this decides the base font for
            // every instance.
            if (normalFont == null)
            {
                normalFont = new Font(gridMatrixData.Font, gridMatrixData.Font.Style & ~FontStyle.Bold);
            }

			if (boldFont == null)
			{
				boldFont = new Font(gridMatrixData.Font, gridMatrixData.Font.Style | FontStyle.Bold);
			}

			// Center all columns.
            for (int i = 0; i < celMatrix[0].GetLength(0); i++)
            {
                gridMatrixData.Columns[i].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            }

			GridNumericTextBox numEditor = null;

			// InitialFillWithData is true only from ConstructMatrix. It copies tag values into
			// celMatrix and subscribes handlers and editors once. Later calls only restyle, so
			// handlers are not attached twice.
			for(int j = 0; j < celMatrix.GetLength(0); j++)
			{
				for(int i = 0; i < celMatrix[0].GetLength(0); i++)
				{
					// The cell's Tag is the same object as the celTag entry, which is how the cell
					// event handlers find the data behind a cell.
					gridMatrixData.DataRows[j].Cells[i].Tag = celTag[j, i]; // to ever and ever amen

					switch (celTag[j, i].AmountType)
					{
						case MatrixCellTag.AmountTypes.AmtOrdered:
							if (InitialFillWithData) 
							{
								celMatrix[j][i] = celTag[j, i].Amount;
							}
							gridMatrixData.DataRows[j].Cells[i].BackColor = Color.LightGray;
							gridMatrixData.DataRows[j].Cells[i].ReadOnly = true;
							// Sentinel amounts are flagged and shown as the "ALLE" resource text
							// instead of the number.
							if(celTag[j, i].Amount >= AlleGetal)
							{
								celTag[j, i].AlleVrd = true;
								gridMatrixData.DataRows[j].Cells[i].Value = GetString("ALLE");
							}

							if (InitialFillWithData) 
							{
								gridMatrixData.DataRows[j].Cells[i].ValueChanged +=
									new EventHandler(this.EnterByMatrixCell_ValueChanged);
							}
							if (celTag[j, i].Amount == 0)
							{
								gridMatrixData.DataRows[j].Cells[i].Font = normalFont;
								gridMatrixData.DataRows[j].Cells[i].ForeColor = Color.Gray;
							}
							else
							{
								gridMatrixData.DataRows[j].Cells[i].Font = boldFont;
								gridMatrixData.DataRows[j].Cells[i].ForeColor = Color.Black;
							}

							// IsTotalOK comes from CalculateTotals. In editable mode, an ordered
							// amount below received plus corrected is shown red and bold.
							if (!celTag[j, i].IsTotalOK && 
								(matrixReadOnly == false))
							{
								gridMatrixData.DataRows[j].Cells[i].ForeColor = Color.Red;
								gridMatrixData.DataRows[j].Cells[i].Font = boldFont;
							}

							if (celTag[j, i].AlleVrd)
							{
								gridMatrixData.DataRows[j].Cells[i].Value = GetString("ALLE");
							}

							break;

						case MatrixCellTag.AmountTypes.DisplayOnly:
						case MatrixCellTag.AmountTypes.DisplayOnlyVrdOntv:
						case MatrixCellTag.AmountTypes.DisplayOnlyCorrectie:
							if (InitialFillWithData) 
							{
								celMatrix[j][i] = celTag[j, i].DisplayString;
							}
							gridMatrixData.DataRows[j].Cells[i].ReadOnly = true;
							gridMatrixData.DataRows[j].Cells[i].BackColor = Color.LightGray;
							break;

						case MatrixCellTag.AmountTypes.AmtCorrectedIcon:
							if (InitialFillWithData) 
							{
								celMatrix[j][i] = string.Empty;
							}
							gridMatrixData.DataRows[j].Cells[i].BackColor = Color.White;
							gridMatrixData.DataRows[j].Cells[i].BackgroundImage = 
								BlIcons.GetBitmap("corrected");
							gridMatrixData.DataRows[j].Cells[i].ReadOnly = true;
							break;

						case MatrixCellTag.AmountTypes.AmtOrderedIcon:
							if (InitialFillWithData) 
							{
								celMatrix[j][i] = string.Empty;
							}
							gridMatrixData.DataRows[j].Cells[i].BackColor = Color.White;
							gridMatrixData.DataRows[j].Cells[i].BackgroundImage = 
								BlIcons.GetBitmap("ordered");
							gridMatrixData.DataRows[j].Cells[i].ReadOnly = true;
							break;

						case MatrixCellTag.AmountTypes.AmtReceivedIcon:
							if (InitialFillWithData) 
							{
								celMatrix[j][i] = string.Empty;
							}
							gridMatrixData.DataRows[j].Cells[i].BackColor = Color.White;
							gridMatrixData.DataRows[j].Cells[i].BackgroundImage = 
								BlIcons.GetBitmap("received");
							gridMatrixData.DataRows[j].Cells[i].ReadOnly = true;
							break;
						case MatrixCellTag.AmountTypes.AmtOrderedTotal:
						case MatrixCellTag.AmountTypes.AmtReceivedTotal:
						case MatrixCellTag.AmountTypes.AmtCorrectedTotal:
							if (InitialFillWithData) 
							{
								celMatrix[j][i] = celTag[j, i].Amount;
								if (celTag[j, i].AmountType == MatrixCellTag.AmountTypes.AmtOrderedTotal)
								{
									gridMatrixData.DataRows[j].Cells[i].FormatSpecifier = "#####";
								}
							}
							gridMatrixData.DataRows[j].Cells[i].ReadOnly = true;
							gridMatrixData.DataRows[j].Cells[i].BackColor = Color.LightGray;
							break;

						// Received and corrected amount cells. They are editable only when not
						// ForceReadOnly and the matrix is not read-only.
						default:
							if (InitialFillWithData) 
							{
								celMatrix[j][i] = celTag[j, i].Amount;
							}
							gridMatrixData.DataRows[j].Cells[i].BackColor = Color.White;
							if (celTag[j, i].Amount == 0)
							{
								gridMatrixData.DataRows[j].Cells[i].Font = normalFont;
								gridMatrixData.DataRows[j].Cells[i].ForeColor = Color.Gray;
							}
							else
							{
								gridMatrixData.DataRows[j].Cells[i].Font = boldFont;
								gridMatrixData.DataRows[j].Cells[i].ForeColor = Color.Black;
							}
							if (celTag[j, i].ForceReadOnly) 
							{
								gridMatrixData.DataRows[j].Cells[i].ReadOnly = true;
								gridMatrixData.DataRows[j].Cells[i].BackColor = Color.LightGray;
							} 
							else 
							{
								gridMatrixData.DataRows[j].Cells[i].ReadOnly = matrixReadOnly;
								if (MatrixReadOnly)
								{
									// Editable-type cells in a read-only matrix get a lighter grey
									// than the LightGray used for cells forced read-only.
									gridMatrixData.DataRows[j].Cells[i].BackColor = Color.FromArgb(235, 235, 235);				
								}
							}
							
							if(celTag[j, i].AlleVrd)
							{
								gridMatrixData.DataRows[j].Cells[i].Value = GetString("ALLE");
							}
							if (InitialFillWithData) 
							{
								gridMatrixData.DataRows[j].Cells[i].EnteringEdit +=
									new EnteringEditEventHandler(this.EnterByMatrix_EnteringEdit);
								gridMatrixData.DataRows[j].Cells[i].ValueChanged +=
									new EventHandler(this.EnterByMatrixCell_ValueChanged);
							}

							// Set validation rules for entered cell values
							if (InitialFillWithData) 
							{
								// Each editable cell gets its own numeric editor: up to 5 digits,
								// no decimals and no negative sign, so entries range from 0 to
								// 99999.
								numEditor = new GridNumericTextBox();
								numEditor.AcceptsReturn = false;
								numEditor.AcceptsTab = false;
								numEditor.Length = 5;
								numEditor.Decimals = 0;
								numEditor.AllowedSigns = Xceed.Grid.Editors.Signs.PositiveOrZero;
								gridMatrixData.DataRows[j].Cells[i].CellEditor = numEditor;
							}
							break;
					}

					// Only cells of the ordered rows show the to-receive or to-send tooltip on
					// hover.
					if (InitialFillWithData &&
						(celTag[j,i].AmountType == MatrixCellTag.AmountTypes.AmtOrderedTotal ||
						celTag[j,i].AmountType == MatrixCellTag.AmountTypes.AmtOrderedIcon ||
						celTag[j,i].AmountType == MatrixCellTag.AmountTypes.AmtOrdered))
					{
						gridMatrixData.DataRows[j].Cells[i].MouseEnter += new EventHandler(this.EnterByMatrix_MouseEnter);
						gridMatrixData.DataRows[j].Cells[i].MouseLeave += new EventHandler(this.EnterByMatrix_MouseLeave);
					}
				}
			}
		}

		/// <summary>
		/// Catches validation errors without message. Note: this handler may be able to be
		/// Removed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EnterByMatrix_ValidationError(object sender, CellValidationErrorEventArgs e)
		{
			e.CancelEdit = false;
		}
		
		/// <summary>
		/// Catches leaving edit events. Used for early validation of edited data.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EnterByMatrixCell_LeavingEdit(object sender, LeavingEditEventArgs e)
		{
			Cell pcell = (Cell) sender;

			int nOldValue;
			try
			{
				// A value that cannot be converted counts as 0, and so does the new value below.
				nOldValue = Convert.ToInt32(pcell.Value);
			}
			catch(Exception)
			{
				nOldValue = 0;
			}

			int nNewValue;
			try
			{
				nNewValue = Convert.ToInt32(e.NewValue);
			}
			catch(Exception)
			{
				nNewValue = 0;
			}

			if(pcell.Tag != null)
			{
				MatrixCellTag matCellTag = (MatrixCellTag) pcell.Tag;
				// Get original value for control purposes
				int nOrigValue = matCellTag.Amount;

				// The cell's current value must match its tag amount; a mismatch throws a business
				// logic exception.
				if (nOrigValue != nOldValue)
				{
					throw new LORROLIOBusinessLogicException(NC("Internal Error {EnterReceiptMatrix1}"));
				}

				int nC = pcell.ParentColumn.Index;
				int nR = ((Xceed.Grid.DataRow) pcell.ParentRow).Index;
				MatrixCellTag matCellOrd, matCellMiss, matCellCorr;
				int nOrd, nMiss, nCorr;

				// Moves nR to the triplet's ordered row. Example: editing received at row 4 gives
				// nR 3, with ordered at 3, received at 4 and corrected at 5.
				switch(matCellTag.AmountType)
				{
					case MatrixCellTag.AmountTypes.AmtReceived:
						nR -= 1;
						break;
					case MatrixCellTag.AmountTypes.AmtCorrected:
						nR -= 2;
						break;
				}

				matCellOrd = celTag[nR, nC];
				matCellMiss = celTag[nR + 1, nC];
				matCellCorr = celTag[nR + 2, nC];

				// Check integrity of check on CorrectionsAllowed
				if (matCellOrd.AmountType != MatrixCellTag.AmountTypes.AmtOrdered)
				{
					MessageBox.Show(NC("Data update failure"));
					return;
				}
				if (matCellMiss.AmountType != MatrixCellTag.AmountTypes.AmtReceived)
				{
					MessageBox.Show(NC("Data update failure"));
					return;
				}
				if (matCellCorr.AmountType != MatrixCellTag.AmountTypes.AmtCorrected)
				{
					MessageBox.Show(NC("Data update failure"));
					return;
				}

				nCorr = matCellCorr.Amount;
				nOrd = matCellOrd.Amount;
				nMiss = matCellMiss.Amount;
				// Only the edited part is replaced by the new value; the other two keep their tag
				// amounts for the check.
				switch (matCellTag.AmountType)
				{
					case MatrixCellTag.AmountTypes.AmtReceived:
						nMiss = nNewValue;
						break;
					case MatrixCellTag.AmountTypes.AmtCorrected:
						nCorr = nNewValue;
						break;
					case MatrixCellTag.AmountTypes.AmtOrdered:
						nOrd = nNewValue;
						break;
				}

				// Receipts and shipments validate through their own CheckAmounts. On failure
				// e.Cancel is set, so the edit does not end. Transfer requests are not checked
				// here.
				if (receiptId != -1)
				{
					if (!BlReceipt.CheckAmounts(nOrd, nMiss, nCorr))
					{
						MessageBox.Show(GetString("INGEGEVENAANTALVOLDOETNIETONTVANGENPLUSGECORRIGEERDMOETKLEINEROFGELIJKZIJNAANBESTELD"));
						e.Cancel = true;
						return;
					}
				} 
				else if (shipmentId != -1)
				{
					if (!BlShipment.CheckAmounts(nOrd, nMiss, nCorr))
					{
						MessageBox.Show(GetString("INGEGEVENAANTALVOLDOETNIETVERZONDENPLUSGECORRIGEERDMOETKLEINEROFGELIJKZIJNAANBESTELD"));
						e.Cancel = true;
						return;
					}
				}


			}
			else
			{
				// A cell without a tag cannot leave edit mode.
				e.Cancel = true;
			}
		}
	
		/// <summary>
		/// Handles setting of new values in the matrix. Note that this handler is fired for both
		/// user initiated actions and programmatically generated events.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EnterByMatrixCell_ValueChanged(object sender, EventArgs e)
		{
            GlobalSettings global = GlobalSettings.GetInstance();

            int nTempVal;

            Cell pcell = (Cell)sender;
            pcell.BackColor = Color.White;

			int nNewValue;
			try
			{
				// A non-numeric cell value counts as 0.
				nNewValue = Convert.ToInt32(pcell.Value);
			}
			catch(Exception)
			{
				nNewValue = 0;	
			}

			if(pcell.Tag != null)
			{
				MatrixCellTag matCellTag = (MatrixCellTag) pcell.Tag;
				// Get original value
				nTempVal = matCellTag.Amount;

				{
					// Nothing is written back when the value equals the tag amount. Example: after
					// a rollback sets the tag and then the cell to the old value, the resulting
					// change event skips the update and only totals are recomputed.
					if (matCellTag.Amount != nNewValue)
					{
						int nC = pcell.ParentColumn.Index;
						int nR = ((Xceed.Grid.DataRow) pcell.ParentRow).Index;
						switch (matCellTag.AmountType)
						{
							case MatrixCellTag.AmountTypes.AmtReceived:
								nR -= 1;
								break;
							case MatrixCellTag.AmountTypes.AmtCorrected:
								nR -= 2;
								break;
						}

						MatrixCellTag matCellOrd = celTag[nR, nC];

						// An ordered tag without data has no CharValueStr. It borrows the first
						// one found in the same row and swaps the part before the first comma for
						// this column's title. Example: "40,T,A»B" becomes "42,T,A»B" in the
						// column titled "42".
						if (matCellOrd.CharValueStr == null)
						{
							for(int k = nFixedCols; k < celTag.GetLength(1); k++)
							{
								if(celTag[nR, k].CharValueStr != null)
								{
									string sVar = celTag[nR, k].CharValueStr;
									int r2 = sVar.IndexOf(",");
									if(r2 > 0)
									{
										matCellOrd.CharValueStr = 
											gridMatrixData.Columns[nC].Title + sVar.Substring(r2);
										break;
									}
								}
							}
						}

						MatrixCellTag matCellMiss = celTag[nR + 1, nC];
						MatrixCellTag matCellCorr = celTag[nR + 2, nC];

						// Check integrity of check on CorrectionsAllowed
						if (matCellOrd.AmountType != MatrixCellTag.AmountTypes.AmtOrdered)
						{
							MessageBox.Show(NC("Data update failure"));
							return;
						}
						if (matCellMiss.AmountType != MatrixCellTag.AmountTypes.AmtReceived)
						{
							MessageBox.Show(NC("Data update failure"));
							return;
						}
						if (matCellCorr.AmountType != MatrixCellTag.AmountTypes.AmtCorrected)
						{
							MessageBox.Show(NC("Data update failure"));
							return;
						}

                        // The tag is updated before the business call, which receives the three
                        // tags of the triplet by reference.
                        matCellTag.Amount = nNewValue;
						matCellTag.IsDirty = true;

						try
						{
							this.Cursor = Cursors.WaitCursor;
							global.StatusBarText = GetString("AANPASSENGEGEVENS");
							if (ReceiptId != -1)
							{
								BlReceipt.MatrixUpdate(ItemId, ReceiptId, ref matCellOrd, ref matCellMiss,
									ref matCellCorr, rcManager);
							}
							else if (ShipmentId != -1)
							{
								BlShipment.MatrixUpdate(ItemId, ShipmentId, ref matCellOrd, ref matCellMiss,
									ref matCellCorr, rcManager);
							}
							else
							{
								// Transfer requests pass only the received tag.
								BlTransferRequest.MatrixUpdate(ItemId, TransferRequestId, ref matCellMiss, rcManager);
							}
							global.StatusBarText = string.Empty;
							this.Cursor = Cursors.Default;
						}
						catch (LORROLIOBusinessLogicException)
						{
							MessageBox.Show(GetString("INGEGEVENAANTALVOLDOETNIETONTVANGENPLUSGECORRIGEERDMOETKLEINEROFGELIJKZIJNAANBESTELD"));
							matCellTag.Amount = nTempVal;
							pcell.Value = nTempVal;
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message);
							matCellTag.Amount = nTempVal;
							pcell.Value = nTempVal;
						}
					}
				}
			}

			// Recalculate row and column totals
			if (celTag != null && nTotaalCol != -1)
			{
				CalculateTotals(ref celTag, nTotaalCol);
				GridApplyFormating(false);
			}
		}

		/// <summary>
		/// Convenience overload that raises OnTotalsChanged when totals change.
		/// </summary>
		private void CalculateTotals(ref MatrixCellTag[,] celTag, int totaalcol)
		{
			CalculateTotals(ref celTag, totaalcol, true);
		}

		/// <summary>
		/// Sums every row's cells after the total column and skips amounts at or above the
		/// sentinel. Example: 2, sentinel and 3 give 5. For each ordered cell it sets IsTotalOK to
		/// whether the ordered amount is at least received plus corrected. Received and corrected
		/// row totals feed the grand totals. The event needs bFireChange and a subscriber, but the
		/// stored totals update either way.
		/// </summary>
		private void CalculateTotals(ref MatrixCellTag[,] celTag, int totaalcol, bool bFireChange)
		{
			int nTabOrdSum = 0;
			int nTabRecCorSum = 0;
			int j;
			GlobalSettings glb = GlobalSettings.GetInstance();
			int newTotalCorrected = 0;
			int newTotalReceived = 0;

			glb.StatusBarText = ResourceManager.GetString("BerekeningenMaken");
			this.Cursor = Cursors.WaitCursor;

			// Column sums for rows 0, 1 and 2
			for(int i = 0; i < celTag.GetLength(0); i++)
			{
				celTag[i, totaalcol].Amount = 0;

				for(j = totaalcol + 1; j < celTag.GetLength(1); j++)
				{

					if (celTag[i, j].Amount < AlleGetal)
					{
						celTag[i, totaalcol].Amount += celTag[i, j].Amount;
					}
					// The running total is written into the grid's total cell on each column step;
					// the last write holds the full row sum.
					gridMatrixData.DataRows[i].Cells[totaalcol].Value = celTag[i, totaalcol].Amount;

					if(celTag[i, j].AmountType == MatrixCellTag.AmountTypes.AmtOrdered)
					{
						// Calculate ordered sum value
						if(celTag[i, j].Amount >=
							(celTag[i + 1, j].Amount + celTag[i + 2, j].Amount))
						{
							celTag[i, j].IsTotalOK = true;
						}
						else
						{
							celTag[i, j].IsTotalOK = false;
						}
						nTabOrdSum += celTag[i, j].Amount;
					}
				}

				if (celTag[i, totaalcol].AmountType == MatrixCellTag.AmountTypes.AmtReceivedTotal)
				{
					newTotalReceived += celTag[i, totaalcol].Amount;
					nTabRecCorSum += celTag[i, totaalcol].Amount;
				}
				else if(celTag[i, totaalcol].AmountType == MatrixCellTag.AmountTypes.AmtCorrectedTotal)
				{
					newTotalCorrected += celTag[i, totaalcol].Amount;
					nTabRecCorSum += celTag[i, totaalcol].Amount;
				}
			}

			nTabOrdAmt = nTabOrdSum;
			nTabRecCorAmt = nTabRecCorSum;

			// Example: stored received 5 and new received 7 raise the event with (7, 5, corrected
			// new, corrected old), and then 7 is stored.
			if (newTotalCorrected != nTotaalCorrected || newTotalReceived != nTotaalReceived)
			{
				if (OnTotalsChanged != null)
				{
					if (bFireChange)
					{
						OnTotalsChanged(this,
							new EnterByMatrixEventArgs(newTotalReceived, nTotaalReceived, // ontvangen
							newTotalCorrected, nTotaalCorrected)); // gecorrigeerd
						gridMatrixData.Focus();
					}
				}
				nTotaalCorrected = newTotalCorrected;
				nTotaalReceived = newTotalReceived;
			}

			glb.StatusBarText = string.Empty;
			this.Cursor = Cursors.Default;
		}

		private string GetDisplayString(string sCharValueList, int nPosition,
			int nFixedCols, out bool fout)
		{
			// The default separator between characteristic values in CharValueList is "»".
			return GetDisplayString(sCharValueList, nPosition, nFixedCols, out fout, "»");
		}

		/// <summary>
		/// Splits the list on the separator and returns the part at nPosition, or an empty string
		/// when nPosition is outside the parts. fout is set when there are more parts than text
		/// columns. Example: "A»B»C" with 2 text columns gives fout true; position 1 gives "B" and
		/// position 5 gives "".
		/// </summary>
		private string GetDisplayString(string sCharValueList, int nPosition,
			int nFixedCols, out bool fout, string sSepChar)
		{
			string [] arrChars = null;
			char[] charSeps = sSepChar.ToCharArray();
			fout = false;

			arrChars = sCharValueList.Split(charSeps);
			if (arrChars.GetLength(0) > nFixedCols)
			{
				fout = true;
			}

			if (nPosition >= 0 && nPosition < arrChars.GetLength(0))
			{
				return arrChars[nPosition];
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // Any edit in progress on the current row is ended before the grid is disposed.
            if (this.gridMatrixData.CurrentRow != null)
            {
                ((CellRow)this.gridMatrixData.CurrentRow).EndEdit();
            }

			if (disposing)
			{
				if (gridMatrixData != null)
				{
					// StateSVC must have been set, since it is dereferenced here.
					stateSVC.RemoveManagedGrid(gridMatrixData);
					gridMatrixData.Dispose();
				}
				if (rcManager != null)
				{
					rcManager = null;
				}
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.toolTip1 = new System.Windows.Forms.ToolTip();
			this.gridMatrixData = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			((System.ComponentModel.ISupportInitialize)(this.gridMatrixData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridMatrixData
			// 
			this.gridMatrixData.DataRowTemplate = this.dataRowTemplate1;
			this.gridMatrixData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridMatrixData.FixedHeaderRows.Add(this.groupByRow1);
			this.gridMatrixData.FixedHeaderRows.Add(this.columnManagerRow1);
			this.gridMatrixData.Location = new System.Drawing.Point(0, 0);
			this.gridMatrixData.Name = "gridMatrixData";
			this.gridMatrixData.Size = new System.Drawing.Size(576, 352);
			this.gridMatrixData.TabIndex = 0;
			this.groupByRow1.Visible = false;
			// 
			// EnterByMatrix
			// 
			this.Controls.Add(this.gridMatrixData);
			this.Name = "EnterByMatrix";
			this.Size = new System.Drawing.Size(576, 352);
			this.Load += new System.EventHandler(this.EnterByMatrix_Load);
			this.CursorChanged += new System.EventHandler(this.EnterByMatrix_CursorChanged);
			((System.ComponentModel.ISupportInitialize)(this.gridMatrixData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region event handling for grid
		private void EnterByMatrix_Load(object sender, EventArgs e)
		{
		
		}

		/// <summary>
		/// Mirrors this control's cursor onto its form, so the wait cursor set during loading and
		/// total calculation covers the whole form.
		/// </summary>
		private void EnterByMatrix_CursorChanged(object sender, EventArgs e)
		{
			if (ParentForm != null)
			{
				ParentForm.Cursor = Cursor;
			}
		}

		/// <summary>
		/// Receipts get the to-receive texts and other documents the to-send texts, in the "still
		/// to" or "total" form depending on read-only mode. The tooltip is attached to the whole
		/// grid and cleared on mouse leave.
		/// </summary>
		private void EnterByMatrix_MouseEnter(object sender, EventArgs e)
		{
			if (ReceiptId != -1)
			{
				if (!matrixReadOnly)
				{
					toolTip1.SetToolTip(gridMatrixData, GetString("NOGTEONTVANGEN"));
				}
				else
				{
					toolTip1.SetToolTip(gridMatrixData, GetString("TOTAALTEONTVANGEN"));
				}
			}
			else
			{
				if (!matrixReadOnly)
				{
					toolTip1.SetToolTip(gridMatrixData, GetString("NOGTEVERZENDEN"));
				}
				else
				{
					toolTip1.SetToolTip(gridMatrixData, GetString("TOTAALTEVERZENDEN"));
				}
			}
		}

		private void EnterByMatrix_MouseLeave(object sender, EventArgs e)
		{
			toolTip1.RemoveAll();
		}

		/// <summary>
		/// A cell is shown bold and black while edited. The shared fonts are created here too, in
		/// case no formatting pass has run yet.
		/// </summary>
		private void EnterByMatrix_EnteringEdit(object sender, EnteringEditEventArgs e)
		{
			if (normalFont == null)
			{
				normalFont = new Font(gridMatrixData.Font, gridMatrixData.Font.Style & ~FontStyle.Bold);
			}

			if (boldFont == null)
			{
				boldFont = new Font(gridMatrixData.Font, gridMatrixData.Font.Style | FontStyle.Bold);
			}

			Cell pcell = (Cell) sender;
			// vet in beeld bij edit
			pcell.Font = boldFont;
			pcell.ForeColor = Color.Black;
		}
		#endregion
	}
}
