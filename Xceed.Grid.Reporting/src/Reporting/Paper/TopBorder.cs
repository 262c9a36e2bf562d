namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// TopBorder is a border that is rendered on the top of it's main element.
	/// </summary>		
	internal class TopBorder : Border, IVerticalBorder
	{
		public TopBorder()
			: base( 4f )
		{
		}//ctor

		public TopBorder( TopBorder border )
			: base( border )
		{
		}

		public TopBorder( Element element, bool keepTogether )
			: base( element, keepTogether, 4f )
		{
		}//ctor

		public TopBorder( Element element, bool keepTogether, bool spanWithMainElement )
			: base( element, keepTogether, spanWithMainElement, 4f )
		{
		}//ctor

		public TopBorder( Element element, float spacing )
			: base( element, spacing )
		{
		}//ctor

		public TopBorder( Element element, float spacing, bool keepTogether )
			: base( element, keepTogether, spacing )
		{
		}//ctor

		public TopBorder( Element element, float spacing, bool keepTogether, bool spanWithMainElement )
			: base( element, keepTogether, spanWithMainElement, spacing )
		{
		}//ctor

		public TopBorder( Element element )
			: base( element, 4f )
		{
		}//ctor
	}//class
}//namespace
