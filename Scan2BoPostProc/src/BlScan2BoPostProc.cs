/*
 * A business-layer pass-through that hands each call to a new DlScan2BoPostProc and returns its
 * result unchanged. Naverwerking yields the session dataset, and xNaverwerking yields the
 * procedure's integer return value.
 */
using System.Data;

//---- own libraries
using LORROLIO.Support.BusinessLayer;




namespace Scan2BoPostProc
{
	public class BlScan2BoPostProc :BusinessObjectBase
	{

		public BlScan2BoPostProc()
		{
		}

		//-------------------------------------------------------------------
		public DataSet Naverwerking(int SessionId, int LanguageId)
		//-------------------------------------------------------------------
		{
			// A new data object per call means no query state is shared between calls.
			DlScan2BoPostProc xdo = new DlScan2BoPostProc();
			return xdo.Naverwerking(SessionId, LanguageId);
		}


		//-------------------------------------------------------------------
		public int xNaverwerking(int SessionId)
		//-------------------------------------------------------------------
		{
			DlScan2BoPostProc xdo = new DlScan2BoPostProc();
			return xdo.xNaverwerking(SessionId);
		}
	}
}
