/*
 * Holds one report selection-criterion fragment that may contain a placeholder between "@@"
 * markers. GetExpanded swaps that placeholder for Value, and Parameter returns the placeholder's
 * name.
 */
using System;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlReportSelCrit.
	/// </summary>
	public class BlRepSelCrit:BusinessObjectBase
	{
		private int nReportId;
		private int nSelCritSequence;
		private string sSelCritStrPart;
		private string sParameter;
		private object objvalue;

		public BlRepSelCrit()
		{
			// Empty strings rather than null let GetExpanded and Parameter call IndexOf on the
			// fragment without a null check.
			sParameter		= string.Empty;
			sSelCritStrPart = string.Empty;
			nSelCritSequence = 0;
			nReportId = 0;	
		}

		public object Value
		{
			get
			{
				return objvalue;
			}
			set
			{
				objvalue = value;
			}
		}
		public string GetExpanded()
		{
			string SelCritPart;
			if (objvalue == null)
			{
				SelCritPart = sSelCritStrPart;
			}
			else
			{
				string Value = objvalue.ToString();
				SelCritPart = string.Empty;
				int begin;
				int end;
				string Param=string.Empty;
				begin = sSelCritStrPart.IndexOf ("@@");
				if (begin > 0)
				{
					end = sSelCritStrPart.IndexOf ("@@",begin+1);
					if (end > begin)
					{
						Param = sSelCritStrPart.Substring (begin,end-begin+2);
					}
					SelCritPart = sSelCritStrPart;
					if (Param.Length > 0)
						SelCritPart = SelCritPart.Replace (Param,Value);
				}
			}
			return SelCritPart;
		}

		public string Parameter
		{
			get
			{
				int begin;
				int end;
				string result=string.Empty;
				begin = sSelCritStrPart.IndexOf ("@@");
				if (begin != -1)
				{
					if (begin > 0)
					{
						begin = begin + 2 ;
						end = sSelCritStrPart.IndexOf ("@@",begin);
					}
					else
					{
						end = -1;
					}
					if (end > begin)
					{
						result = sSelCritStrPart.Substring (begin,end-begin);
					}
					else
					{
						result = sSelCritStrPart.Substring (begin);
					}
				}
				return result;
			}
		}

		public string SelCritPart {
			get {return sSelCritStrPart;}
			set {sSelCritStrPart = value;}
		}

		public int SelCritSequence {
			get {return nSelCritSequence;}
			set {nSelCritSequence = value;}
		}

		public int ReportId {
			get {return nReportId;}
			set {nReportId = value;}
		}
	}
}
