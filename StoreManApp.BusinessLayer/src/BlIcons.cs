using System;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlIcons.
	/// </summary>
	public class BlIcons:BusinessObjectBase
	{
		public BlIcons()
		{
		}

		public bool LoadById()
		{
			return true;
		}

		/// <summary>
		/// Returns the physical (bitmap) name of a icon
		/// </summary>
		/// <param name="LogicalName">Name that is used in the code</param>
		/// <returns>The physical name if there is a icon with that name</returns>
		/// <remarks>Why not use reflection ? Because this methods is used frequently, that's why we don't want to use 
		/// Resources because they are resolved a runtime, which is slow</remarks>
		public static string GetPhysicalName(string LogicalName)
		{
			string LwLogicalName = LogicalName.ToLower();
			for (int LwIconNr = 0; LwIconNr < LogicalNames.GetLength(0); LwIconNr++)
			{
				if (LogicalNames[LwIconNr].Equals(LwLogicalName))
				{
					return PhysicalNames[LwIconNr];
				}
			}
			return null;
		}
		/// <summary>
		/// Returns a bitmap of a icon
		/// </summary>
		/// <param name="LogicalName">Name that is used in the code</param>
		/// <returns>The bitmap if there is a icon with that name</returns>
		/// <remarks>Why not use resources directly? Because this way it is possibe that another name is used for the bitmap name</remarks>
		public static System.Drawing.Bitmap GetBitmap(string LogicalName)
		{
			string PhysicalName = GetPhysicalName(LogicalName);
			if (PhysicalName == null)
			{
				return null;
			}
			else
			{
				return new System.Drawing.Bitmap(typeof(StoreManBusiness.plaatjes.ResourceLocator), PhysicalName);
			}
		}

		private static string[] LogicalNames = {
			"ordered"
			,"received"
			,"corrected"
		};
		private static string[] PhysicalNames = {
			"ordered.bmp"
			,"received.bmp"
			,"corrected.bmp"
		};
	}
}
