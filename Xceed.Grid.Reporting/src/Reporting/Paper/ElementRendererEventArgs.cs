/*
 * Passes the current element renderer and the rendering environment to event handlers. The
 * environment-only constructor chains to the full one with a null renderer, so handlers must allow
 * ElementRenderer to be null.
 */
using System;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>Event arguments for when an ElementRenderer is handling the current event.</summary>		
	internal class ElementRendererEventArgs : EventArgs
	{
		public Xceed.Reporting.Paper.Render.ElementRenderer ElementRenderer;
		public Xceed.Reporting.Paper.Render.Environment Environment;

		public ElementRendererEventArgs( Xceed.Reporting.Paper.Render.Environment environment )
			: this( null, environment )
		{
		}

		public ElementRendererEventArgs( Xceed.Reporting.Paper.Render.ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			this.ElementRenderer = elementRenderer;
			this.Environment = environment;
		}
	}
}
