/*
 * Carries a page renderer, its page and that page's border collection, the environment and an
 * optional root renderer to handlers of page-border rendering events.
 */
using System;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>Event arguments for when a BorderRenderer is handling the current event.</summary>		
	internal class PageBorderRenderersEventArgs : EventArgs
	{
		public Xceed.Reporting.Paper.Render.Environment Environment;
		public Xceed.Reporting.Paper.Render.PageRenderer PageRenderer;
		public Page Page;
		public PageBorderCollection Borders;
		public Xceed.Reporting.Paper.Render.ILayoutableRenderer RootRenderer;

		/// <summary>
		/// Page and Borders are read from pageRenderer.Page at construction, so pageRenderer and
		/// its Page must be non-null. Replacing the page's Borders later is not reflected in these
		/// arguments. This overload leaves RootRenderer null.
		/// </summary>
		public PageBorderRenderersEventArgs( Xceed.Reporting.Paper.Render.PageRenderer pageRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			this.PageRenderer = pageRenderer;
			this.Page = pageRenderer.Page;
			this.Borders = pageRenderer.Page.Borders;
			this.Environment = environment;
			this.RootRenderer = null;
		}

		public PageBorderRenderersEventArgs( Xceed.Reporting.Paper.Render.PageRenderer pageRenderer, Xceed.Reporting.Paper.Render.ILayoutableRenderer rootRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			this.PageRenderer = pageRenderer;
			this.Page = pageRenderer.Page;
			this.Borders = pageRenderer.Page.Borders;
			this.Environment = environment;
			this.RootRenderer = rootRenderer;
		}
	}
}
