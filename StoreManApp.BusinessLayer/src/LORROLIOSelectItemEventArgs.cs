/*
 * Carries an item id as the payload of an event; the id is fixed at construction and read-only
 * afterwards.
 */
namespace StoreManApp.BusinessLayer{

	using System;

	/// <summary>
	/// Summary description for LORROLIOSelectItemEventArgs.
	/// </summary>
	public class LORROLIOSelectItemEventArgs:EventArgs
	{
		private int nItemId;

		public LORROLIOSelectItemEventArgs(int itemId)
		{
			nItemId=itemId;
		}

		public int ItemId
		{
			get
			{
				return nItemId;
			}
		}
	}
}
