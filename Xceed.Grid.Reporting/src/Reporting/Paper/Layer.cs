using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>A Layer is a special border that is rendered over the main element
	/// without displacing the element.</summary>
	internal class Layer : Border, ILayeredBorder
	{
		public Layer() : base()
		{
			this.Initialize();
		}

		public Layer( Layer layer ) : base( layer )
		{
			this.Initialize();
		}

		public Layer( Element element )
			: base( element )
		{
			this.Initialize();
		}//ctor

		public Layer( Element element, bool keepTogether )
			: base( element, keepTogether )
		{
			this.Initialize();
		}//ctor

		public Layer( Element element, bool keepTogether, bool favorPhysicalSize )
			: base( element, keepTogether )
		{
			this.Initialize();
			this.FavorPhysicalWidth = favorPhysicalSize;
			this.FavorPhysicalHeight = favorPhysicalSize;
		}//ctor

		private void Initialize()
		{
			// How the Layer handles it's size by default.
			this.FavorPhysicalWidth = true;
			this.FavorPhysicalHeight = true;

			// How the Layer passes on to other elements.
			this.SpanWithTreeBranch = true;
		}//Initialize
	}//class
}
