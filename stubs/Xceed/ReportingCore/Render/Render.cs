/*
 * Stand-in for the Xceed reporting core's renderer bases (Xceed.Reporting.Paper.Render):
 * ILayoutableRenderer, renderer collections and dictionary, the renderer event arguments, the
 * page renderer and the exporter base class with its null exporter.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper.Render
{
	internal interface ILayoutableRenderer : ILayoutable, IRenderer, IRendererResults { }

	internal class RendererCollection : ArrayList
	{
		public RendererCollection() { }
		public RendererCollection( ICollection items ) : base( items ) { }
	}

	/// <summary>Element to renderer map that tells handlers when an element's renderer changes.</summary>
	internal class RendererDictionary
	{
		public interface IRendererChangedEventHandler { void RendererChanged( RendererDictionary sender, Element key, ElementRenderer oldRenderer, ElementRenderer newRenderer ); }

		private readonly Hashtable renderers = new Hashtable();
		private readonly Hashtable handlers = new Hashtable();
		private readonly Environment environment;

		public RendererDictionary( Environment environment ) { this.environment = environment; }

		public ElementRenderer this[ Element element ]
		{
			get { return ( ElementRenderer )this.renderers[ element ]; }
			set
			{
				ElementRenderer old = ( ElementRenderer )this.renderers[ element ];
				this.renderers[ element ] = value;
				ArrayList list = ( ArrayList )this.handlers[ element ];
				if( list != null )
					foreach( IRendererChangedEventHandler handler in list.ToArray() )
						handler.RendererChanged( this, element, old, value );
			}
		}

		public void AddRenderedChangedHandler( Element element, IRendererChangedEventHandler handler )
		{
			ArrayList list = ( ArrayList )this.handlers[ element ];
			if( list == null ) this.handlers[ element ] = list = new ArrayList();
			list.Add( handler );
		}

		public void RemoveRendererChangedHandler( Element element, IRendererChangedEventHandler handler )
		{
			ArrayList list = ( ArrayList )this.handlers[ element ];
			if( list != null ) list.Remove( handler );
		}

		public void Clear() { this.renderers.Clear(); this.handlers.Clear(); }
	}

	internal class RendererEventArgs : EventArgs
	{
		public readonly Environment Environment;
		public RendererEventArgs( Environment environment ) { this.Environment = environment; }
	}

	internal class ResultRendererEventArgs : RendererEventArgs
	{
		public bool Result;
		public ResultRendererEventArgs( Environment environment, bool result ) : base( environment ) { this.Result = result; }
	}

	/// <summary>A render or export step: the bounds of the element and of its borders.</summary>
	internal class RendererRenderEventArgs : RendererEventArgs
	{
		public RectangleD Bounds;
		public RectangleD BorderBounds;
		public RendererRenderEventArgs( Environment environment, RectangleD bounds, RectangleD borderBounds ) : base( environment )
		{
			this.Bounds = bounds; this.BorderBounds = borderBounds;
		}
	}

	internal class ResultRendererRenderEventArgs : RendererRenderEventArgs
	{
		public bool Result;
		public ResultRendererRenderEventArgs( Environment environment, RectangleD bounds, RectangleD borderBounds, bool result ) : base( environment, bounds, borderBounds )
		{
			this.Result = result;
		}
	}

	internal class ResultResetRendererEventArgs : ResultRendererEventArgs
	{
		public bool ResetRender;
		public ResultResetRendererEventArgs( Environment environment, bool result, bool resetRender ) : base( environment, result ) { this.ResetRender = resetRender; }
	}

	internal class ElementRenderEventArgs : EventArgs { }

	/// <summary>
	/// Renders one page: builds the renderer of the page's root element and its page borders,
	/// lays it out on the page's printable area, then renders or exports it. EndRender tells
	/// whether the root has more to show on a further page.
	/// </summary>
	internal class PageRenderer : IRenderer
	{
		public Page Page;
		protected ILayoutableRenderer RootRenderer;

		public PageRenderer( Page page ) { this.Page = page; }

		public virtual bool SetupRender( Environment environment )
		{
			if( this.Page == null || this.Page.RootElement == null )
				return false;
			ILayoutableRenderer root = environment.RendererFactory.CreateElementRenderer( this.Page.RootElement );
			if( root == null )
				return false;
			PageBorderCollection borders = this.Page.TriggerCreatingBorderRenderers( this, environment );
			if( borders != null && borders.Count > 0 )
			{
				IRepeatWithRenderer main = root as IRepeatWithRenderer;
				if( main != null )
					root = environment.RendererFactory.CreateBorderRenderers( borders, main );
			}
			this.RootRenderer = this.Page.TriggerBorderRenderersCreated( this, root, environment );
			return Engine.SetupRender( environment, this.RootRenderer );
		}

		public virtual void ResetRender( Environment environment )
		{
			if( this.RootRenderer != null )
				Engine.ResetRender( environment, this.RootRenderer );
		}

		public virtual bool PrepareRender( Environment environment )
		{
			if( this.RootRenderer == null || !Engine.PrepareRender( environment, this.RootRenderer ) )
				return false;
			RectangleD bounds = environment.PageBounds;
			return Layouter.AutoLayout( environment, this.RootRenderer, bounds );
		}

		public virtual bool Render( Environment environment ) { return Engine.Render( environment, this.RootRenderer ); }

		public virtual bool Export( Exporter exporter, Environment environment ) { return Engine.Export( exporter, environment, this.RootRenderer ); }

		public virtual bool EndRender( Environment environment, ref bool inconclusive )
		{
			return this.RootRenderer != null && Engine.EndRender( environment, this.RootRenderer, ref inconclusive );
		}

		public virtual void CleanupRender( Environment environment )
		{
			if( this.RootRenderer != null )
				Engine.CleanupRender( environment, this.RootRenderer );
			this.RootRenderer = null;
		}
	}

	/// <summary>The renderers' visibility, set on whichever kind of layoutable renderer holds it.</summary>
	internal static class LayoutableRendererExtensions
	{
		extension( ILayoutableRenderer renderer )
		{
			public bool Visible
			{
				get
				{
					GenericGroupRenderer group = renderer as GenericGroupRenderer;
					if( group != null ) return group.Visible;
					ElementRenderer element = renderer as ElementRenderer;
					return element == null || element.Visible;
				}
				set
				{
					GenericGroupRenderer group = renderer as GenericGroupRenderer;
					if( group != null ) { group.Visible = value; return; }
					ElementRenderer element = renderer as ElementRenderer;
					if( element != null ) element.Visible = value;
				}
			}
		}
	}

	/// <summary>
	/// Receives the finished report piece by piece: each renderer sets the bounds and drawing
	/// settings, then calls one of the Export methods.
	/// </summary>
	internal class Exporter
	{
		public RectangleD Bounds;
		public Pen Pen;
		public Brush Brush;
		public Font Font;
		public string Text;
		public StringAlignment HorizontalAlignment;
		public StringAlignment VerticalAlignment;
		public StringTrimming Trimming;
		public bool WordWrap;
		public bool ClipPartialLine;

		public Exporter() { }

		public virtual void Reset()
		{
			this.Bounds = RectangleD.Empty;
			this.Pen = null; this.Brush = null; this.Font = null; this.Text = null;
		}

		public virtual void ExportText( bool multiline ) { }
		public virtual void ExportImage( string filename, System.Drawing.Image image, ImageAttributes attributes, WrapMode wrapMode, RectangleD targetBounds, RectangleD portionBounds ) { }
		public virtual void ExportFill() { }
		public virtual void ExportLine( double x1, double y1, double x2, double y2 ) { }
		public virtual void ExportSpace() { }
	}

	/// <summary>An exporter that drops everything.</summary>
	internal class NullExporter : Exporter { }

	internal class MultiLineLabelRenderer : LabelRenderer { public MultiLineLabelRenderer( Label label ) : base( label ) { } }
	internal class PageBreakRenderer : ElementRenderer { public PageBreakRenderer( Element element ) : base( element ) { } }
}
