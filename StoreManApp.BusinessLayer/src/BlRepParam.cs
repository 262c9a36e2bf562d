/*
 * Plain holder for one report parameter: report id, parameter name, string value and sequence. It
 * has no loading or saving logic.
 */
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer { 
	/// <summary>
	/// Summary description for BlParam.
	/// </summary>
	public class BlRepParam : BusinessObjectBase {

		#region Constructor

		/// <summary>
		/// Starts with zero numbers and empty strings, not -1 and null, so a new parameter's name
		/// and value are never null until a caller sets them.
		/// </summary>
		public BlRepParam() {
			nReportId = 0;
			sParamName = string.Empty;
			sParamStr = string.Empty;
			nParamSequence = 0;
		}

		#endregion // Constructor

		#region Attributes

		private int nReportId;				// Table: Report
		private string sParamName;		// Table: Param
		private string sParamStr;			// Table: Param
		private int nParamSequence;			// Table: Param

		#endregion // Attributes

		#region Properties

		public int ParamSequence {
			get {
				return nParamSequence;
			}
			set {
				nParamSequence = value;
			}
		}

		public string ParamStr {
			get {
				return sParamStr;
			}
			set {
				sParamStr = value;
			}
		}

		public string ParamName {
			get {
				return sParamName;
			}
			set {
				sParamName = value;
			}
		}

		public int ReportId {
			get {
				return nReportId;
			}
			set {
				nReportId = value;
			}
		}

		#endregion // Properties

	}
}
