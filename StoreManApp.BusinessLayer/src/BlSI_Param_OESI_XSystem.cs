/*
 * Fixed-name parameter that reads the "OESI_XSystem" entry and maps its value to a
 * GlobalSettings.ExternalSystems member.
 */
using System;

using LORROLIO.Support.Tools;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlSI_Param_OESI_XSystem.
	/// </summary>
	public class BlSI_Param_OESI_XSystem : BlSI_Param
	{

		#region Constructor

		public BlSI_Param_OESI_XSystem() : base()
		{
			this.ParamName	= "OESI_XSystem";
		}

		#endregion

		#region Other-methods

		public override bool LoadById()
		{
			// The name is set again here because a failed base load clears it.
			this.sParamName	= "OESI_XSystem";
			return base.LoadById();
		}

		public GlobalSettings.ExternalSystems ExternalSystem
		{
			get 
			{
				if (sParamValue == null)
				{
					return GlobalSettings.ExternalSystems.Unknown;
				}

				// Matching is case-sensitive on the trimmed value. The first two members each
				// accept two codes, and null or any other text gives Unknown.
				switch (sParamValue.Trim())
				{
					case "MSS":
					case "GarranixClassic" :
					{
						return GlobalSettings.ExternalSystems.GarranixClassic;
					}
					case "SPC":
					case "GarranixWinStore" :
					{
						return GlobalSettings.ExternalSystems.GarranixWinStore;
					}
					case "GarranixEnterprise" :
					{
						return GlobalSettings.ExternalSystems.GarranixEnterprise;
					}
					default :
					{
						return GlobalSettings.ExternalSystems.Unknown;
					}
				}
			}
		}
		#endregion

	}
}
