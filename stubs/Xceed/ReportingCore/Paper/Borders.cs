/*
 * Stand-in for the Xceed reporting core's border compilers (Xceed.Reporting.Paper BorderCompiler
 * and BorderRecompiler): they wrap an element's renderer in the renderers of its borders. Top
 * and bottom borders stack above and below the element, left and right borders sit beside it,
 * and layers lie over the whole.
 */
using System;
using System.Collections;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal class BorderCompiler
	{
		protected readonly RendererFactory Factory;

		public BorderCompiler( RendererFactory factory ) { this.Factory = factory; }

		public ILayoutableRenderer CompileBorders( IList borders, IRepeatWithRenderer mainElementRenderer, Environment environment )
		{
			return Compile( borders, mainElementRenderer, mainElementRenderer, environment );
		}

		/// <summary>The renderer of one border: the one it already has, else a new one for its element.</summary>
		protected virtual ILayoutableRenderer CreateBorderRenderer( Border border, Environment environment )
		{
			ElementRenderer existing = BorderRecompiler.RendererOf( border );
			if( existing != null )
				return existing;
			ElementRenderer elementRenderer;
			ILayoutableRenderer renderer = environment.RendererFactory.CreateElementRenderer( border.Element, out elementRenderer );
			if( elementRenderer != null )
				elementRenderer.Border = border;
			return renderer;
		}

		protected BorderRootRenderer Compile( IList borders, IRepeatWithRenderer main, ILayoutableRenderer mainRenderer, Environment environment )
		{
			ArrayList top = new ArrayList(), bottom = new ArrayList(), left = new ArrayList(), right = new ArrayList(), layers = new ArrayList();
			foreach( Border border in borders )
			{
				if( border == null || border.Element == null )
					continue;
				ILayoutableRenderer renderer = this.CreateBorderRenderer( border, environment );
				if( renderer == null ) continue;
				if( border is TopBorder ) top.Add( renderer );
				else if( border is BottomBorder ) bottom.Add( renderer );
				else if( border is LeftBorder ) left.Add( renderer );
				else if( border is RightBorder ) right.Add( renderer );
				else layers.Add( renderer );
			}

			ILayoutableRenderer current = mainRenderer;
			if( left.Count > 0 || right.Count > 0 )
			{
				ArrayList row = new ArrayList( left ); row.Add( current ); row.AddRange( right );
				current = Wrap( main, row, Layouters.HorizontalLayouter );
			}
			if( top.Count > 0 || bottom.Count > 0 )
			{
				ArrayList column = new ArrayList( top ); column.Add( current ); column.AddRange( bottom );
				current = Wrap( main, column, Layouters.VerticalLayouter );
			}
			ArrayList stack = new ArrayList(); stack.Add( current ); stack.AddRange( layers );
			BorderGroupRenderer group = Wrap( main, stack, Layouters.LayeredLayouter );
			return new BorderRootRenderer( main, group );
		}

		private static BorderGroupRenderer Wrap( IRepeatWithRenderer main, ArrayList renderers, Layouter layouter )
		{
			BorderGroupRenderer group = new BorderGroupRenderer( main, ( ILayoutableRenderer[] )renderers.ToArray( typeof( ILayoutableRenderer ) ) );
			group.GroupArea.Layouter = layouter;
			group.GroupArea.Spacing = ( SpacingList )0f;
			return group;
		}
	}

	/// <summary>Compiles again the borders of renderers that already exist, around a wrapper of main renderers.</summary>
	internal class BorderRecompiler : BorderCompiler
	{
		private interface IElementRendererBorder { ElementRenderer Renderer { get; } }

		public class TopElementRendererBorder : TopBorder, IElementRendererBorder
		{
			public TopElementRendererBorder( TopBorder border, ElementRenderer renderer ) : base( border ) { this.Renderer = renderer; }
			public ElementRenderer Renderer { get; private set; }
		}

		public class BottomElementRendererBorder : BottomBorder, IElementRendererBorder
		{
			public BottomElementRendererBorder( BottomBorder border, ElementRenderer renderer ) : base( border ) { this.Renderer = renderer; }
			public ElementRenderer Renderer { get; private set; }
		}

		public class LayerElementRendererBorder : Layer, IElementRendererBorder
		{
			public LayerElementRendererBorder( Layer layer, ElementRenderer renderer ) : base( layer ) { this.Renderer = renderer; }
			public ElementRenderer Renderer { get; private set; }
		}

		internal static ElementRenderer RendererOf( Border border )
		{
			IElementRendererBorder withRenderer = border as IElementRendererBorder;
			return withRenderer == null ? null : withRenderer.Renderer;
		}

		public BorderRecompiler() : base( null ) { }

		public BorderRootRenderer CompileBorders( IList borders, RendererWrapper mainRenderers, Environment environment )
		{
			return this.Compile( borders, mainRenderers, mainRenderers, environment );
		}
	}
}
