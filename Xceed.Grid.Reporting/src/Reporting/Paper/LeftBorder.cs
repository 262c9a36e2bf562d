namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// LeftBorder is a border that is rendered at the left of it's main element.
	/// </summary>		
	internal class LeftBorder : Border, IHorizontalBorder
	{
		public LeftBorder()
			: base( 8f )
		{
		}//ctor

		public LeftBorder( LeftBorder border )
			: base( border )
		{
		}

		public LeftBorder( Element element, bool keepTogether )
			: base( element, keepTogether, 8f )
		{
		}//ctor

		public LeftBorder( Element element, float spacing )
			: base( element, spacing )
		{
		}//ctor

		public LeftBorder( Element element, float spacing, bool keepTogether )
			: base( element, keepTogether, spacing )
		{
		}//ctor

		public LeftBorder( Element element )
			: base( element, 8f )
		{
		}//ctor
	}//class
}//namespace
