/*
 * Holds a salutation's id, code and deletion flag. It has no database access of its own, and its
 * LoadById only throws.
 */
using System;
using LORROLIO.Support.DataLayer;

namespace StoreManApp.DataLayer
{
	public class DlSalutation : DataObjectBaseForms
	{
		// used for SELECT, DELETE, UPDATE
		private int nSalutationId;
		private string sSalutationCode;
 
		// used for DELETE and UPDATE
		private string sIsDeleted;

		public DlSalutation()
		{
			nSalutationId = -1;
			sSalutationCode = null;
 
			sIsDeleted = null;
		}
		#region

		public int SalutationId
		{
			get { return nSalutationId;	}
			set	{ nSalutationId = value; }
		}
		public string SalutationCode
		{
			get { return sSalutationCode; }
			set	{ sSalutationCode = value; }
		}

		public string IsDeleted
		{
			get { return sIsDeleted; }
			set	{ sIsDeleted = value; }
		}

		#endregion

		/// <summary>
		/// Always throws ArgumentException, whatever the fields hold, so no salutation can be
		/// loaded through this class.
		/// </summary>
		public bool LoadById()
		{
			throw new ArgumentException("do not call this function");
		}
	}
}
