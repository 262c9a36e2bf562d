/*
 * Holds the outcome of each render stage. Export keeps a plain bool, the others keep a
 * BooleanObject, and a separate flag records an inconclusive end.
 */
namespace Xceed.Reporting.Paper.Render
{
    internal interface IRendererResults
    {
		BooleanObject SetupRenderResult
		{
			get;
			set;
		}

        BooleanObject PrepareRenderResult
        {
            get;
            set;
        }

        BooleanObject RenderResult
        {
            get;
            set;
        }

		bool ExportResult
		{
			get;
			set;
		}

        BooleanObject EndRenderResult
        {
            get;
            set;
        }

		bool EndRenderResultInconclusive
		{
			get;
			set;
		}
	}
}
