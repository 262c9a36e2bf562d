/*
 * Loads, lists and updates business options by handing each request to a DlBusOption and copying
 * fields between the two objects. LoadBySystemCode needs BusOptionSystemCode set first and then
 * fills every field from the data object. UpdateValueById needs BusOptionId and BusOptionValue set
 * and writes only the value. LoadAllWithDescr returns a data set and leaves this object unchanged.
 */
using System.Data;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Business option (BusOption table), wrapper of DlBusOption.
	/// </summary>
	public class BlBusOption : BusinessObjectBase
	{
		private int		nBusOptionId;
		private string	sBusOptionSystemCode;
		private string	sBusOptionValue;
		private string	sBusValueType;
		private string	sBusOptionDescr;
		private string	sBusOptionDefaultValue;
		private string	sIsDeleted;

		public BlBusOption()
		{
			// These are the values before any load: id -1 and every string null.
			nBusOptionId			= -1;
			sBusOptionSystemCode	= null;
			sBusOptionValue			= null;
			sBusValueType			= null;
			sBusOptionDescr			= null;
			sBusOptionDefaultValue	= null;
			sIsDeleted				= null;
		}

		#region Properties
		public int BusOptionId { get { return nBusOptionId; } set { nBusOptionId = value; } }
		public string BusOptionSystemCode { get { return sBusOptionSystemCode; } set { sBusOptionSystemCode = value; } }
		public string BusOptionValue { get { return sBusOptionValue; } set { sBusOptionValue = value; } }
		public string BusValueType { get { return sBusValueType; } set { sBusValueType = value; } }
		public string BusOptionDescr { get { return sBusOptionDescr; } set { sBusOptionDescr = value; } }
		public string BusOptionDefaultValue { get { return sBusOptionDefaultValue; } set { sBusOptionDefaultValue = value; } }
		public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }
		#endregion

		public bool LoadBySystemCode()
		{
			DlBusOption dl = new DlBusOption();
			dl.BusOptionSystemCode = sBusOptionSystemCode;
			// CopyFrom runs whether or not the load succeeded, so after a failed load this object
			// holds whatever DlBusOption kept. Check the returned flag before using the fields.
			bool fSuccess = dl.LoadBySystemCode();
			CopyFrom(dl);
			dl.Dispose();
			return fSuccess;
		}

		public DataSet LoadAllWithDescr(int nLanguageId)
		{
			return new DlBusOption().LoadAllWithDescr(nLanguageId);
		}

		public bool UpdateValueById()
		{
			DlBusOption dl = new DlBusOption();
			// Only the id and the new value go to the data object, so the other fields of this
			// object are not written by this update.
			dl.BusOptionId = nBusOptionId;
			dl.BusOptionValue = sBusOptionValue;
			bool fSuccess = dl.UpdateValueById();
			dl.Dispose();
			return fSuccess;
		}

		private void CopyFrom(DlBusOption dl)
		{
			nBusOptionId			= dl.BusOptionId;
			sBusOptionSystemCode	= dl.BusOptionSystemCode;
			sBusOptionValue			= dl.BusOptionValue;
			sBusValueType			= dl.BusValueType;
			sBusOptionDescr			= dl.BusOptionDescr;
			sBusOptionDefaultValue	= dl.BusOptionDefaultValue;
			sIsDeleted				= dl.IsDeleted;
		}
	}
}
