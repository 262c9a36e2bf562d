/*
 * Abstract event arguments that carry the element renderer and environment, plus a result value
 * whose storage each subclass defines through ResultObject.
 */
using System;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>Base abstract class of EventArgs objects.</summary>		
	internal abstract class ExpressionEventArgs : EventArgs
	{
		public Xceed.Reporting.Paper.Render.ElementRenderer ElementRenderer;
		public Xceed.Reporting.Paper.Render.Environment Environment;
		public abstract System.Object ResultObject { get; set; }

		public ExpressionEventArgs( Xceed.Reporting.Paper.Render.ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			this.ElementRenderer = elementRenderer;
			this.Environment = environment;
		}

		public ExpressionEventArgs( Xceed.Reporting.Paper.Render.ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment, System.Object result )
		{
			this.ElementRenderer = elementRenderer;
			this.Environment = environment;
			// This calls the subclass's ResultObject setter before the subclass constructor body
			// has run, so that setter must not rely on state the body sets.
			this.ResultObject = result;
		}
	}
}
