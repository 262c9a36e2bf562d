using System;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Instellingen van StoreMan per medewerker. Elk SettingType wordt bewaard in de
	/// database-instellingen van de medewerker (AppSettingsUser), de enige opslag die er is;
	/// zonder opgeslagen waarde geldt de meegegeven standaardwaarde.
	/// </summary>
	public class AppSettingsStoreMan
	{
		public AppSettingsStoreMan()
		{
		}

		public object GetValue(AppSettings.SettingType settingType, int employeeId, string groupName, string fieldName, string defaultValue)
		{
			return GetValue((int)settingType, employeeId, groupName, fieldName, defaultValue);
		}

		public object GetValue(int settingType, int employeeId, string groupName, string fieldName, string defaultValue)
		{
			object value = new AppSettingsUser().GetValue(employeeId, groupName, fieldName);
			if (value == null || value == DBNull.Value)
				value = defaultValue;
			return value;
		}

		public bool SetValue(AppSettings.SettingType settingType, int employeeId, string groupName, string fieldName, string value)
		{
			return SetValue((int)settingType, employeeId, groupName, fieldName, value);
		}

		public bool SetValue(int settingType, int employeeId, string groupName, string fieldName, string value)
		{
			return new AppSettingsUser().SetValue(employeeId, groupName, fieldName, value);
		}
	}
}
