namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// BottomBorder is a border that is rendered at the bottom of it's main element.
	/// </summary>		
	internal class BottomBorder : Border, IVerticalBorder
	{
		public BottomBorder()
			: base( 4f )
		{
		}//ctor

		public BottomBorder( BottomBorder border )
			: base( border )
		{
		}

		public BottomBorder( Element element, bool keepTogether )
			: base( element, keepTogether, 4f )
		{
		}//ctor

		public BottomBorder( Element element, bool keepTogether, bool spanWithMainElement )
			: base( element, keepTogether, spanWithMainElement, 4f )
		{
		}//ctor

		public BottomBorder( Element element, float spacing )
			: base( element, spacing )
		{
		}//ctor

		public BottomBorder( Element element, float spacing, bool keepTogether )
			: base( element, keepTogether, spacing )
		{
		}//ctor

		public BottomBorder( Element element, float spacing, bool keepTogether, bool spanWithMainElement )
			: base( element, keepTogether, spanWithMainElement, spacing )
		{
		}//ctor

		public BottomBorder( Element element )
			: base( element, 4f )
		{
		}//ctor
	}//class
}//namespace
