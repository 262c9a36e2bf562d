/*
 * Copies the number and date formats of the first thread culture seen onto the given culture,
 * which keeps its other settings, and returns that same object.
 */
using System.Globalization;
using System.Threading;

namespace LORROLIO.Support.Tools
{
	// Meta logic to handle culture information, to be used at app starttime
	public class LORROLIOCultureAdaptor 
	{
		private static CultureInfo syscult;
		public LORROLIOCultureAdaptor() 
		{
		}

		public static CultureInfo Adapt(CultureInfo cultureInfo) 
		{
			// syscult is captured once on the first call, so later changes to the thread culture
			// are not picked up.
			if (syscult==null) syscult=Thread.CurrentThread.CurrentCulture;

			cultureInfo.NumberFormat = syscult.NumberFormat;
			cultureInfo.DateTimeFormat = syscult.DateTimeFormat;

			return cultureInfo;
		}
	}
}
