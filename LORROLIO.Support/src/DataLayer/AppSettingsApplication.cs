using LORROLIO.Support.DataLayer.QueryManager;
using System.Data.SqlClient;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// Datalaag invoerprocedure opberen meerdere gebruikers
	/// </summary>
	public class AppSettingsApplication : AppSettingsUser
	{
		/// <summary>
		/// Opbergen waarde van applicatie
		/// </summary>
		/// <param name="sGroupName">Groep instelling</param>
		/// <param name="sFieldName">Instelling</param>
		/// <param name="value">Waarde</param>
		public bool SetValue (string sGroupName, string sFieldName, int value)
		{
			return StoreValue (-1, sGroupName, sFieldName, value);
		}

		/// <summary>
		/// Opbergen waarde van applicatie
		/// </summary>
		/// <param name="sGroupName">Groep instelling</param>
		/// <param name="sFieldName">Instelling</param>
		/// <param name="value">Waarde</param>
		public bool SetValue (string sGroupName, string sFieldName, string value)
		{
			return StoreValue (-1, sGroupName, sFieldName, value);
		}

		/// <summary>
		/// Haalt waarde op
		/// </summary>
		/// <param name="sGroupName">Groep instelling</param>
		/// <param name="sFieldName">Instelling</param>
		/// <returns>Waarde</returns>
		public object GetValue(string sGroupName, string sFieldName)
		{
			return RetrieveValue(-1, sGroupName, sFieldName);
		}
	}
}
