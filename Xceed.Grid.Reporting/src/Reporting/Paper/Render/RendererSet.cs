/*
 * A concrete renderer set whose source list is its own Renderers collection. The second
 * constructor also hands the base a caller-supplied rendering list.
 */
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
	internal class RendererSet : SetBase
	{
		public RendererSet() : base()
		{
			this.Renderers = new RendererCollection();

			return;
		}

		public RendererSet( IList renderingRendererList ) : base( renderingRendererList )
		{
			this.Renderers = new RendererCollection();

			return;
		}


		public override IList SourceList
		{
			get
			{
				return this.Renderers;
			}
		}


		public RendererCollection Renderers;
	}
}
