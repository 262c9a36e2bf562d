using System;
using System.Data;
using System.Windows.Forms;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;

using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Become an instance of a report.
	/// </summary>
	public class BlReport : BusinessObjectBase
	{

		#region "Types for enums"

		public enum ReportTypes : int
		{
			ReportTypeCrystalReport = 0
			,
			ReportTypeLinePrinterReport = 1
			,
			ReportTypeUnknown = 2
		};

		#endregion // Types for enums

		#region "Members"

		/// <summary>
		/// Unique identifier in STN_dtReport
		/// </summary>
		private int nReportId;
		/// <summary>
		/// Vrij code - standard identification of this report definition.
		/// Now we use a standard format, like RES_xxxx, BES_xxxx, GEN_xxxx
		/// and print+0080 for all print definitions.
		/// </summary>
		private string sReportCode;
		/// <summary>
		/// File name on the network of the report definition. A complete filese path should never
		/// be part of this, but a *global* path should be. The program itself should make a fully
		/// qualified path name by using the GlobalRptPath global setting.
		/// </summary>
		private string sReportFileName;
		/// <summary>
		/// Function that uses this report record.
		/// Some functions do not exist anymore. For example 210 was changeover
		/// of telexoncode which was removed in 2002/2003.
		/// </summary>
		private int nFunctionId;
		/// <summary>
		/// Groep - to facilitate selecting reports the value can be used
		/// STN_dtModules contains the combination for GroupId and a text on the screen.
		/// See STN_dtModules for information on the values for GroupId.
		/// </summary>
		private int nGroupId;
		/// <summary>
		/// Module - to facilitate selecting reports the value can be used
		/// STN_dtModules contains the combination for GroupId and a text on the screen.
		/// See STN_dtModules for information on the values for GroupId.
		/// </summary>
		private string sReportSelCritModule;
		/// <summary>
		/// Vrij field: now used for the command line parameters.
		/// </summary>
		private string sReportSelCritOptie;
		/// <summary>
		/// Vrij field: exclude (0), include (1) $ cust article group (2) etc ...
		/// </summary>
		private int nReportSelCritCode;
		/// <summary>
		/// Volgorde weergave op (bijvoorbeeld) het printmenu.  Overigens nog niet gebruikt in deze app.
		/// </summary>
		private int nReportDisplaySeq;
		/// <summary>
		/// Language identifier as in Windows operating system numbering.
		/// </summary>
		private int nLanguageId;
		/// <summary>
		/// Description of what the report does.
		/// </summary>
		private string sDescr;
		/// <summary>
		/// Longer description, for example to be shown at a print report screen.
		/// </summary>
		private string sDescrLong;
		/// <summary>
		/// Crystal Report selection formula
		/// </summary>
		private string sSelectionFormula;

        private string sReportTypeCode;

		public ReportTypes ReportType
		{
			get
			{
				if (sReportTypeCode.Equals("CR"))
				{
					return ReportTypes.ReportTypeCrystalReport;
				}
				else
				{
					if (sReportTypeCode.Equals("LP"))
						return ReportTypes.ReportTypeLinePrinterReport;
					else
						return ReportTypes.ReportTypeUnknown;
				}
			}
		}


		#endregion // Members

		#region "Properties"

		/// <summary>
		/// Crystal Report selection formula
		/// </summary>
		public string SelectionFormula
		{
			get { return sSelectionFormula; }
			set { sSelectionFormula = value; }
		}

		/// <summary>
		/// Longer description, for example to be shown at a print report screen.
		/// </summary>
		public string DescriptionLong
		{
			get { return sDescrLong; }
			set { sDescrLong = value; }
		}

		/// <summary>
		/// Description of what the report does.
		/// </summary>
		public string Description
		{
			get { return sDescr; }
			set { sDescr = value; }
		}

		/// <summary>
		/// Volgorde weergave op (bijvoorbeeld) het printmenu.  Overigens nog niet gebruikt in deze app.
		/// </summary>
		public Int32 ReportDisplaySeq
		{
			get { return nReportDisplaySeq; }
			set { nReportDisplaySeq = value; }
		}

		/// <summary>
		/// Vrij field: exclude (0), include (1) $ cust article group (2) etc ...
		/// </summary>
		public Int32 ReportSelCritCode
		{
			get { return nReportSelCritCode; }
			set { nReportSelCritCode = value; }
		}

		/// <summary>
		/// Vrij field: now used for the command line parameters.
		/// </summary>
		public string ReportSelCritOptie
		{
			get { return sReportSelCritOptie; }
			set { sReportSelCritOptie = value; }
		}

		/// <summary>
		/// Module - to facilitate selecting reports the value can be used
		/// STN_dtModules contains the combination for GroupId and a text on the screen.
		/// See STN_dtModules for information on the values for GroupId.
		/// </summary>
		public string ReportSelCritModule
		{
			get { return sReportSelCritModule; }
			set { sReportSelCritModule = value; }
		}

		/// <summary>
		/// Groep - to facilitate selecting reports the value can be used
		/// STN_dtModules contains the combination for GroupId and a text on the screen.
		/// See STN_dtModules for information on the values for GroupId.
		/// </summary>
		public Int32 GroupId
		{
			get { return nGroupId; }
			set { nGroupId = value; }
		}

		/// <summary>
		/// Function that uses this report record.
		/// Some functions do not exist anymore. For example 210 was changeover
		/// of telexoncode which was removed in 2002/2003.
		/// </summary>
		public Int32 FunctionId
		{
			get { return nFunctionId; }
			set { nFunctionId = value; }
		}

		/// <summary>
		/// File name on the network of the report definition. A complete filese path should never
		/// be part of this, but a *global* path should be. The program itself should make a fully
		/// qualified path name by using the GlobalRptPath global setting.
		/// </summary>
		public string ReportFileName
		{
			get { return sReportFileName; }
			set { sReportFileName = value; }
		}

		/// <summary>
		/// Vrij code - standard identification of this report definition.
		/// Now we use a standard format, like RES_xxxx, BES_xxxx, GEN_xxxx
		/// and print+0080 for all print definitions.
		/// </summary>
		public string ReportCode
		{
			get { return sReportCode; }
			set { sReportCode = value; }
		}

		/// <summary>
		/// Unique identifier in STN_dtReport
		/// </summary>
		public Int32 ReportId
		{
			get { return nReportId; }
			set { nReportId = value; }
		}

		/// <summary>
		/// Language identifier as in Windows operating system numbering.
		/// </summary>
		public int Language
		{
			get { return nLanguageId; }
			set { nLanguageId = value; }
		}

		public string ReportTypeCode
		{
			get { return sReportTypeCode; }
			set { sReportTypeCode = value; }
		}

		#endregion // Properties

		#region "Constructors"
		/// <summary>
		/// Empty constructor. Needed after the constructor with parameter of DlReport class
		/// see there for further comment.
		/// </summary>
		public BlReport()
		{
			nReportId = 0;
			sReportCode = String.Empty;
			sReportFileName = String.Empty;
			nFunctionId = 0;
			nGroupId = 0;
			sReportSelCritModule = String.Empty;
			sReportSelCritOptie = String.Empty;
			nReportSelCritCode = 0;
			nReportDisplaySeq = 0;
			nLanguageId = 0;
			sDescr = String.Empty;
			sDescrLong = String.Empty;
			sSelectionFormula = String.Empty;
			sReportTypeCode = String.Empty;
		}

		/// <summary>
		/// Constructor with parameter for the already read infortion from the database, where
		/// the active language is already taken into account. The variables of the business
		/// layer are filled with the variables of the data layer class.
		/// </summary>
		/// <param name="myReport">Instance of DlReport, from which the business layer is read.</param>
		public BlReport(DlReport myReport)
		{
			nReportId = myReport.ReportId;
			sSelectionFormula = String.Empty;
			sDescr = myReport.Description;
			sDescrLong = myReport.DescriptionLong;
			nFunctionId = myReport.FunctionId;
			nGroupId = myReport.GroupId;
			nLanguageId = myReport.Language;
			nReportDisplaySeq = myReport.ReportDisplaySeq;
			sReportCode = myReport.ReportCode;
			sReportFileName = myReport.ReportFileName;
			nReportSelCritCode = myReport.ReportSelCritCode;
			sReportSelCritModule = myReport.ReportSelCritModule;
			sReportSelCritOptie = myReport.ReportSelCritOptie;
			sReportTypeCode = myReport.ReportTypeCode;
		}
		#endregion // Constructors

		#region "Methods"

		/// <summary>
		/// Return a string that can be used to show the available report on a combobox.
		/// </summary>
		/// <returns>String which is the description</returns>
		public override string ToString()
		{
			return string.Format("{0}", sDescr);
		}




		/// <summary>
		/// Return a list of selection criteria, which a filling out at the printing screen.
		/// Selection criteria are read from the database from the table STN_dtReportSelCrit.
		/// The information in the selection criteria itself actually is not strictly needed by
		/// the print system. It is needed by the component CommonTriggers to give the value for
		/// {?Pm-0000-criterion}.  But also needed for implementing upper and lower limits at the
		/// screens.
		/// </summary>
		/// <returns>Instance of the BlRepSelCrits collection class.</returns>
		public BlRepSelCrits GetSelCrits()
		{
			BlRepSelCrits CritCol;
			DataSet myDataSet;

			DlReport myDlReport = new DlReport();

			myDlReport.ReportId = ReportId;
			myDlReport.ReportCode = ReportCode;
			myDataSet = myDlReport.LoadSelCrit();

			/* Make Rep_SelCrit collection */
			CritCol = new BlRepSelCrits();
			foreach (DataRow dRow in myDataSet.Tables[0].Rows)
			{
				BlRepSelCrit currCritCol = new BlRepSelCrit();
				currCritCol.ReportId = nReportId;
				currCritCol.SelCritPart = (dRow["SelCritStrPart"] == System.DBNull.Value) ?
					String.Empty : (string)dRow["SelCritStrPart"];
				currCritCol.SelCritSequence = (dRow["SelCritSequence"] == System.DBNull.Value) ?
					0 : (int)dRow["SelCritSequence"];

				if (currCritCol.Parameter != string.Empty)
				{
					try
					{
						CritCol.Add(currCritCol.Parameter, currCritCol);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
				else
				{
					if (currCritCol.SelCritPart.Length > 0)
					{
						string nullParm = "NoParm"+currCritCol.SelCritSequence.ToString();
						try
						{
							CritCol.Add(nullParm, currCritCol);
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message);
						}
					} // EndIf
				}
			} /* End For */
			return CritCol;
		} // End Method GetSelCrits


		public bool LoadByCode()
		{
			bool bRes = true; // LOAD_BY_CODE_OK
			SecurityCache secCache = SecurityCache.GetInstance();
			DlReport myDlReport = new DlReport();
			myDlReport.ReportCode = this.ReportCode;
			myDlReport.ReportId = this.ReportId;
			myDlReport.Language = secCache.LanguageId;
			if (myDlReport.LoadByCode())
			{
				this.ReportId = myDlReport.ReportId;
				this.Description = myDlReport.Description;
				this.DescriptionLong = myDlReport.DescriptionLong;
				this.FunctionId = myDlReport.FunctionId;
				this.GroupId = myDlReport.GroupId;
				this.Language = myDlReport.Language;
				this.ReportDisplaySeq = myDlReport.ReportDisplaySeq;
				this.ReportCode = myDlReport.ReportCode;
				this.ReportFileName = myDlReport.ReportFileName;
				this.ReportSelCritCode = myDlReport.ReportSelCritCode;
				this.ReportSelCritModule = myDlReport.ReportSelCritModule;
				this.ReportSelCritOptie = myDlReport.ReportSelCritOptie;
				this.ReportTypeCode = myDlReport.ReportTypeCode;
			}
			else
			{
				bRes = false; // LOAD_BY_CODE_NOT_FOUND
				Clear();
			}
			return bRes;
		}


		public bool LoadById()
		{
			bool bRes = true; // LOAD_BY_ID_OK
			SecurityCache secCache = SecurityCache.GetInstance();
			DlReport myDlReport = new DlReport();
			myDlReport.ReportCode = this.ReportCode;
			myDlReport.ReportId = this.ReportId;
			myDlReport.Language = secCache.LanguageId;
			if (myDlReport.LoadById())
			{
				this.Description = myDlReport.Description;
				this.DescriptionLong = myDlReport.DescriptionLong;
				this.FunctionId = myDlReport.FunctionId;
				this.GroupId = myDlReport.GroupId;
				this.Language = myDlReport.Language;
				this.ReportDisplaySeq = myDlReport.ReportDisplaySeq;
				this.ReportCode = myDlReport.ReportCode;
				this.ReportFileName = myDlReport.ReportFileName;
				this.ReportSelCritCode = myDlReport.ReportSelCritCode;
				this.ReportSelCritModule = myDlReport.ReportSelCritModule;
				this.ReportSelCritOptie = myDlReport.ReportSelCritOptie;
				this.ReportTypeCode = myDlReport.ReportTypeCode;
			}
			else
			{
				bRes = false; // LOAD_BY_ID_NOT_FOUND
				Clear();
			}
			return bRes;
		}


		public void Clear()
		{
			this.Description = string.Empty;
			this.DescriptionLong = string.Empty;
			this.FunctionId = 0;
			this.GroupId = 0;
			this.Language = (int)BlLanguage.LanguageIds.Dutch;
			this.ReportDisplaySeq = 0;
			this.ReportCode = string.Empty;
			this.ReportFileName = string.Empty;
			this.ReportSelCritCode = 0;
			this.ReportSelCritModule = string.Empty;
			this.ReportSelCritOptie = string.Empty;
			this.ReportTypeCode = string.Empty;
		}
		#endregion // Methods
	}
}
