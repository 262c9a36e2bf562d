namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// RightBorder is a border that is rendered at the Right of it's main element.
	/// </summary>		
	internal class RightBorder : Border, IHorizontalBorder
	{
		public RightBorder()
			: base( 8f )
		{
		}//ctor

		public RightBorder( RightBorder border )
			: base( border )
		{
		}

		public RightBorder( Element element, bool keepTogether )
			: base( element, keepTogether, 8f )
		{
		}//ctor

		public RightBorder( Element element, float spacing )
			: base( element, spacing )
		{
		}//ctor

		public RightBorder( Element element, float spacing, bool keepTogether )
			: base( element, keepTogether, spacing )
		{
		}//ctor

		public RightBorder( Element element )
			: base( element, 8f )
		{
		}//ctor
	}//class
}//namespace
