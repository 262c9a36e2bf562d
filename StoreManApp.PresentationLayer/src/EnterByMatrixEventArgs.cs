/*
 * Carries four totals from the constructor to read-only properties, so a handler can compare new
 * against old: received 12 against old 10 is a change of 2.
 */
using System;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Nieuwe en vorige totalen (ontvangen en gecorrigeerd) van een EnterByMatrix.
	/// </summary>
	public class EnterByMatrixEventArgs : EventArgs
	{
		/// <summary>
		/// Set only in the constructor; the object never changes after creation.
		/// </summary>
		private int totalsReceived;
		private int oldTotalsReceived;
		private int totalsCorrected;
		private int oldTotalsCorrected;

		public EnterByMatrixEventArgs(int totalsReceived, int oldTotalsReceived, int totalsCorrected, int oldTotalsCorrected)
		{
			this.totalsReceived = totalsReceived;
			this.oldTotalsReceived = oldTotalsReceived;
			this.totalsCorrected = totalsCorrected;
			this.oldTotalsCorrected = oldTotalsCorrected;
		}

		public int TotalsReceived
		{
			get { return totalsReceived; }
		}

		public int OldTotalsReceived
		{
			get { return oldTotalsReceived; }
		}

		public int TotalsCorrected
		{
			get { return totalsCorrected; }
		}

		public int OldTotalsCorrected
		{
			get { return oldTotalsCorrected; }
		}
	}
}
