/*
 * Strips a configured, case-insensitive prefix from scanned document and file numbers. Each prefix
 * is read once from the parameter table into a static field and reused by later calls. While the
 * field is still empty, every call tries the lookup again.
 */
using System;

using StoreManApp.BusinessLayer;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlBarcode.
	/// </summary>
	public class BlBarcode : BusinessObjectBase
	{
		public static	string DocPrefix	= string.Empty;
		public static	string FilPrefix	= string.Empty;

		public static string HandleDoc(string docnr)
		{
			string docNr_Processed = docnr;

			if (DocPrefix == string.Empty)
			{
				// load from database
				BlSI_Param blSIParams = new BlSI_Param();
				blSIParams.ParamName = "DocPrefix";
				
				if (blSIParams.LoadById())
				{
					DocPrefix = blSIParams.ParamValue;
				}
			}

			// docnr must not be null, since its Length is read. Example: with DocPrefix "DOC",
			// "doc4711" becomes "4711", while "DO" is shorter than the prefix and is returned
			// unchanged.
			if (DocPrefix.Length > 0 && docnr.Length >= DocPrefix.Length)
			{
				string pref = docnr.Substring(0, DocPrefix.Length);
				if (pref.Equals(DocPrefix, StringComparison.OrdinalIgnoreCase))
				{
					docNr_Processed = docnr.Remove(0, DocPrefix.Length);
				}
			}

			return docNr_Processed;

		}

		public static string HandleFil(string Filnr)
		{
			string fil_Processed = Filnr;

			if (FilPrefix == string.Empty)
			{
				// load from database
				BlSI_Param blSIParams = new BlSI_Param();
				blSIParams.ParamName = "FilPrefix";
				
				if (blSIParams.LoadById())
				{
					FilPrefix = blSIParams.ParamValue;
				}
			}

            // Follows the same rule as HandleDoc, using FilPrefix and the "FilPrefix" parameter.
            if (FilPrefix.Length > 0 && Filnr.Length >= FilPrefix.Length)
			{
				string pref = Filnr.Substring(0, FilPrefix.Length);
				if (pref.Equals(FilPrefix, StringComparison.OrdinalIgnoreCase))
				{
					fil_Processed = Filnr.Remove(0, FilPrefix.Length);
				}
			}

			return fil_Processed;
		}

		


	
	}
}
