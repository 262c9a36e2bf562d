// Strongly typed access to Properties/Resources.resx (the form's picture).
namespace StoreManCmd.Properties
{
	using System.Globalization;
	using System.Resources;

	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("StoreManCmd.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static System.Drawing.Bitmap keyboard2
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("keyboard2", resourceCulture); }
		}
	}
}
