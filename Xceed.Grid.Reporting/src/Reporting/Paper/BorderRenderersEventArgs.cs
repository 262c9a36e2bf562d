/*
 * Carries an element renderer, its element and border collection, the environment and an optional
 * root renderer to handlers of border-rendering events.
 */
using System;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>Event arguments for when a BorderRenderer is handling the current event.</summary>		
	internal class BorderRenderersEventArgs : EventArgs
	{
		public Xceed.Reporting.Paper.Render.Environment Environment;
		public Xceed.Reporting.Paper.Render.ElementRenderer ElementRenderer;
		public Element Element;
		public BorderCollection Borders;
		public Xceed.Reporting.Paper.Render.ILayoutableRenderer RootRenderer;

		/// <summary>
		/// Element and Borders are read from elementRenderer once, at construction, so
		/// elementRenderer must not be null. This overload leaves RootRenderer null.
		/// </summary>
		public BorderRenderersEventArgs( Xceed.Reporting.Paper.Render.ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			this.ElementRenderer = elementRenderer;
			this.Element = elementRenderer.Element;
			this.Borders = elementRenderer.Borders;
			this.Environment = environment;
			this.RootRenderer = null;
		}

		/// <summary>
		/// Same as the other constructor, but also stores the given root renderer, which may itself
		/// be null.
		/// </summary>
		public BorderRenderersEventArgs( Xceed.Reporting.Paper.Render.ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.ILayoutableRenderer rootRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			this.ElementRenderer = elementRenderer;
			this.Element = elementRenderer.Element;
			this.Borders = elementRenderer.Borders;
			this.Environment = environment;
			this.RootRenderer = rootRenderer;
		}
	}
}
