/*
 * A Label that keeps all of Label's state and construction rules and differs only in naming
 * MultiLineLabelRenderer as its default renderer. Each constructor forwards its arguments to the
 * matching Label constructor, then calls Initialize, which is empty, so text, font, colour and
 * layout defaults are exactly the ones Label sets.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Xceed.Reporting.Paper.Singles;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	#region · Class MultiLineLabel ·
	[
	DefaultProperty( "Text" ),
	DefaultRenderer( typeof( Xceed.Reporting.Paper.Render.MultiLineLabelRenderer ) ),
	]
	internal class MultiLineLabel : Label
	{
		/// <summary>
		/// Relies on Label's parameterless constructor, so the text is "Label" in DefaultFont.
		/// </summary>
		public MultiLineLabel( )
		{
			this.Initialize( );
		}

		public MultiLineLabel( string text ) : base( text )
		{
			this.Initialize( );
		}

		public MultiLineLabel( string text, FontStyle style ) : base( text, style )
		{
			this.Initialize( );
		}

		public MultiLineLabel( string text, float size, FontStyle style ) : base( text, size, style )
		{
			this.Initialize( );
		}

		public MultiLineLabel( string text, Font font, double width ) : base( text, font, width )
		{
			this.Initialize( );
		}

		public MultiLineLabel( string text, params Border[] borders ) : base( text, borders )
		{
			this.Initialize( );
		}

		public MultiLineLabel( StringExpression textExpression ) : base( textExpression )
		{
			this.Initialize( );
		}

		public MultiLineLabel( StringExpression textExpression, params Border[] borders ) : base( textExpression, borders )
		{
			this.Initialize( );
		}

		private void Initialize( )
		{
		}
	}//fin de la classe MultiLineLabel
	#endregion·Class MultiLineLabel·
}//fin du namespace Xceed.Reporting.Paper
