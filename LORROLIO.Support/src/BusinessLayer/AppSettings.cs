/*
 * Where a setting is kept. The settings themselves are stored per employee through
 * DataLayer.AppSettingsUser (AppSettingsApplication for the whole application).
 */
namespace LORROLIO.Support.BusinessLayer
{
	public class AppSettings
	{
		public enum SettingType
		{
			Default = 0,
			User = 1,
			DatabaseSetting = 2
		}
	}
}
