using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Characteristic type, wrapper of DlCharType.
	/// </summary>
	public class BlCharType : BusinessObjectBase
	{
		/// <summary>
		/// The description of the char type used for item lookup, in the language.
		/// </summary>
		public static string GetForItemLookUpLabel(int pLanguageId)
		{
			return new DlCharType().GetForItemLookUpLabel(pLanguageId);
		}
	}
}
