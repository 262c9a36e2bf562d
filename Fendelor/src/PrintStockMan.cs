/*
 * Starts a receipt or shipment report for one record. The caller fills in PrintType, ParmId,
 * WithDetails, FMdiParent and ACARM, then calls Print, which lets the user choose the output. A
 * Windows printer goes through a Crystal report; any other choice goes through a line-printer
 * report. For both channels the Bep methods turn the print type into that channel's report code
 * and the name of the id parameter. The record id, the details flag and the user's language from
 * SecurityCache are then passed as report parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;
using System.Text;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer;
using StoreManApp.PresentationLayer.Forms;
using LORROLIO.Support.Tools;


namespace StoreManApp
{
	/// <summary>
	/// Afdrukken van ontvangst- en verzenddocumenten.
	/// </summary>
	public class PrintStockMan
	{
		private bool withDetails;
		/// <summary>
		/// Id of the record to print, sent as the value of the parameter named by BepParmField; it
		/// is -1 until ParmId is set.
		/// </summary>
		private int parmId;
		/// <summary>
		/// Passed to both report objects as MdiParent; it is null unless FMdiParent is set.
		/// </summary>
		private System.Windows.Forms.Form fMdiParent;
		private PrintTypes printType;
		/// <summary>
		/// Must be set through ACARM before Print, since it is handed to both report types and
		/// GetString dereferences it.
		/// </summary>
		private LORROLIOResourceManager rcManager;

		public PrintStockMan()
		{
			withDetails = false;
			parmId = -1;
			fMdiParent = null;
		}

		/// <summary>
		/// De setter voor het afdrukken met details
		/// </summary>
		public bool WithDetails
		{
			set { withDetails = value; }
		}

		/// <summary>
		/// De setter voor het soort afdruk
		/// </summary>
		public PrintTypes PrintType
		{
			set { printType = value; }
		}

		/// <summary>
		/// De setter voor de parameter id
		/// </summary>
		public int ParmId
		{
			set { parmId = value; }
		}

		/// <summary>
		/// De setter voor het MDI parent formulier
		/// </summary>
		public System.Windows.Forms.Form FMdiParent
		{
			set { fMdiParent = value; }
		}

		/// <summary>
		/// De getter en setter voor de resource manager
		/// </summary>
		public LORROLIOResourceManager ACARM
		{
			get { return rcManager; }
			set { rcManager = value; }
		}

		/// <summary>
		/// De opvraagfunctie voor de resource manager
		/// </summary>
		public string GetString(string sName)
		{
			return rcManager.GetString(sName);
		}

		public string NC(string sName)
		{
			return sName;
		}

		/// <summary>
		/// Maps the print type to a Crystal report code, while BepLPRepCode does the same for the
		/// line printer. One print type can therefore select a different report per channel; for
		/// example, IntShipment gives shipintpb here and LPShipment there.
		/// </summary>
		private string BepCRRepCode(PrintTypes type)
		{
			string reportCode = "";
			switch (type)
			{
				case PrintTypes.IntReceipt:
					reportCode = this.NC("CRIntRecpt");
					break;
				case PrintTypes.IntReceiptNotice:
					reportCode = this.NC("CRIntRecNt");
					break;
				case PrintTypes.ExtReceipt:
					reportCode = this.NC("CRExtRecpt");
					break;
				case PrintTypes.ExtReceiptNotice:
					reportCode = this.NC("CRExtRecNt");
					break;
				case PrintTypes.IntShipment:
					reportCode = this.NC("shipintpb");
					break;
				case PrintTypes.IntShipmentOrder:
					reportCode = this.NC("");
					break;
				default:
					break;
			}
			return reportCode;
		}

		private string BepLPRepCode(PrintTypes type)
		{
			string reportCode = "";
			switch (type)
			{
				case PrintTypes.IntReceipt:
					reportCode = this.NC("LPIntRecpt");
					break;
				case PrintTypes.IntReceiptNotice:
					reportCode = this.NC("LPIntRecNt");
					break;
				case PrintTypes.ExtReceipt:
					reportCode = this.NC("LPExtRecpt");
					break;
				case PrintTypes.ExtReceiptNotice:
					reportCode = this.NC("LPExtRecNt");
					break;
				case PrintTypes.IntShipment:
					reportCode = this.NC("LPShipment");
					break;
				case PrintTypes.IntShipmentOrder:
					reportCode = this.NC("LPShipOrd");
					break;
				default:
					break;
			}
			return reportCode;
		}

		private string BepParmField(PrintTypes type)
		{
			string parameterName = "";
			switch (type)
			{
				case PrintTypes.IntReceipt:
					parameterName = this.NC("@ReceiptId");
					break;
				case PrintTypes.IntReceiptNotice:
					parameterName = this.NC("@ReceiptNoticeId");
					break;
				case PrintTypes.ExtReceipt:
					parameterName = this.NC("@ReceiptId");
					break;
				case PrintTypes.ExtReceiptNotice:
					parameterName = this.NC("@ReceiptNoticeId");
					break;
				case PrintTypes.IntShipment:
					parameterName = this.NC("@ShipmentId");
					break;
				case PrintTypes.IntShipmentOrder:
					parameterName = this.NC("@ShipmentOrderId");
					break;
				default:
					break;
			}
			return parameterName;
		}

		/// <summary>
		/// Generieke methode om een rapport te starten
		/// </summary>
		public void Print()
		{
			// The Dutch id is only a starting value; it is replaced at once by the logged-in
			// user's language from SecurityCache.
			int languageId = (int)LORROLIO.Support.BusinessLayer.BlLanguage.LanguageIds.Dutch;
			StoreManApp.PresentationLayer.Forms.FormSelectOutputFormat formSelOutput = new StoreManApp.PresentationLayer.Forms.FormSelectOutputFormat();
			SecurityCache security = SecurityCache.GetInstance();
			languageId = security.LanguageId;

			// Nothing is printed unless the user confirms the output format dialog with OK.
			if (formSelOutput.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Tonen via Crystal Reports
				if (formSelOutput.PrinterType == StoreManApp.PresentationLayer.Forms.FormSelectOutputFormat.PrinterTypes.WindowsPrinter)
				{
					StoreManApp.PresentationLayer.AutoReportBase crystalReport = new StoreManApp.PresentationLayer.AutoReportBase();
					crystalReport.ReportCode = BepCRRepCode(printType);

					crystalReport.MdiParent = fMdiParent;
					crystalReport.ACARM = ACARM;

					// Selectie criteria ophalen
					StoreManApp.BusinessLayer.BlRepSelCrits selCrits = crystalReport.SelCrits;
					StoreManApp.BusinessLayer.BlRepSelCrit selCrit;
					// If the report has a LanguageId selection criterion, it receives the user's
					// language before the selection formula is built from the criteria further
					// down.
					if (selCrits != null)
					{
						if (selCrits.Contains(this.NC("LanguageId")))
						{
							selCrit = selCrits[this.NC("LanguageId")];

							selCrit.Value = security.LanguageId.ToString();
						}
					}

					// invullen criteria
					CrystalDecisions.Shared.ParameterFields paramFields = new CrystalDecisions.Shared.ParameterFields();
					// Each parameter gets its own value, value list and field objects. The
					// variables are re-created before each new parameter so that the field already
					// added to paramFields is not altered.
					CrystalDecisions.Shared.ParameterDiscreteValue paramValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
					CrystalDecisions.Shared.ParameterField paramField = new CrystalDecisions.Shared.ParameterField();
					CrystalDecisions.Shared.ParameterValues paramValues = new CrystalDecisions.Shared.ParameterValues();

					// De parameterId
					paramValue.Value = parmId;
					paramValues.Add(paramValue);
					// Example: for IntReceiptNotice with ParmId 42, the first parameter is
					// @ReceiptNoticeId = 42.
					paramField.ParameterFieldName = BepParmField(printType);
					paramField.CurrentValues = paramValues;
					paramFields.Add(paramField);

					// De details
					paramValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
					paramField = new CrystalDecisions.Shared.ParameterField();
					paramValues = new CrystalDecisions.Shared.ParameterValues();

					// The Crystal report receives the details flag as a bool, whereas the line
					// printer receives it as an int.
					paramValue.Value = withDetails;
					paramValues.Add(paramValue);
					paramField.ParameterFieldName = this.NC("@Details");
					paramField.CurrentValues = paramValues;
					paramFields.Add(paramField);
					
					// De taalsetting
					paramValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
					paramField = new CrystalDecisions.Shared.ParameterField();
					paramValues = new CrystalDecisions.Shared.ParameterValues();
					paramValue.Value = languageId;
					paramValues.Add(paramValue);
					paramField.ParameterFieldName = this.NC("@LanguageId");
					paramField.CurrentValues = paramValues;
					paramFields.Add(paramField);

					
					// paramFields now holds three entries: the record id, @Details and
					// @LanguageId.
					crystalReport.ParameterFields = paramFields;

					// Eventuele selectie formule invullen
					if (selCrits != null)
						crystalReport.SelectionFormula = selCrits.GetSelectionFormula();

					crystalReport.ShowReport();
				}
				else
				{
					//Printen via Line printer
					languageId = security.LanguageId;

					StoreManApp.PresentationLayer.AutoReportLinePrinter linePrinter = 
										new StoreManApp.PresentationLayer.AutoReportLinePrinter();
					linePrinter.ReportCode = BepLPRepCode(printType);
					linePrinter.MdiParent = fMdiParent;

					// invullen criteria
					ArrayList lstParm = new ArrayList();
					SqlParameter parm;

					parm = new SqlParameter();
					// Uses the same parameter name as the Crystal branch, but sent as an int
					// SqlParameter for the line-printer report.
					parm.ParameterName = BepParmField(printType);
					parm.SqlDbType = SqlDbType.Int;
					parm.Value = this.parmId;
					lstParm.Add(parm);

					parm = new SqlParameter();
					parm.ParameterName = this.NC("@languageId");
					parm.SqlDbType = SqlDbType.Int;
					parm.Value = languageId;
					lstParm.Add(parm);

					// Turns withDetails into 1 for true and 0 for false for the int parameter.
					int parmDetails = 1;
					if (withDetails)
						parmDetails = 1;
					else
						parmDetails = 0;
					parm = new SqlParameter();
					parm.ParameterName = this.NC("@Details");
					parm.SqlDbType = SqlDbType.Int;
					parm.Value = parmDetails;
					lstParm.Add(parm);

					linePrinter.Parameters = lstParm;
					linePrinter.ACARM = ACARM;

					linePrinter.ShowReport();
				}
			}
		}

		/// <summary>
		/// TransferRequest has no case in the three Bep switches, so it gets their default return
		/// value.
		/// </summary>
		public enum PrintTypes
		{
			IntReceipt,
			ExtReceipt,
			IntReceiptNotice,
			ExtReceiptNotice,
			IntShipment,
			IntShipmentOrder,
			TransferRequest
		}
	}
}
