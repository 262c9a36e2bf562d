using System.Data;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Field captions per language (LanguageId, KeyStr, ValueStr), wrapper of DlField.
	/// </summary>
	public class BlField : BusinessObjectBase
	{
		public DataSet GetFields()
		{
			DlField dl = new DlField();
			DataSet ds = dl.GetFields();
			dl.Dispose();
			return ds;
		}
	}
}
