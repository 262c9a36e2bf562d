/*
 * Holds the image export resolution and a flag that records whether it was assigned, so an
 * explicit Fine can be told apart from the default Fine.
 */
namespace Xceed.Grid.Reporting
{
	public class ImageExportSettings : ExportSettings
	{
		public ImageExportSettings() : base() { }

		public ImageExportResolution Resolution
		{
			get
			{
				return m_resolution;
			}

			set
			{
				m_resolution = value;
				m_isResolutionDefined = true;
			}
		}

		public bool IsResolutionDefined
		{
			get
			{
				return m_isResolutionDefined;
			}
		}

		public void ResetResolution()
		{
			m_resolution = ImageExportResolution.Fine;
			m_isResolutionDefined = false;
		}

		private bool m_isResolutionDefined = false;
		private ImageExportResolution m_resolution = ImageExportResolution.Fine;	
	}
}
