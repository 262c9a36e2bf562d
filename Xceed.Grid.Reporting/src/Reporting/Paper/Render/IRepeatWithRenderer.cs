/*
 * A layoutable renderer that can be linked to another renderer to repeat with.
 */
namespace Xceed.Reporting.Paper.Render
{
	interface IRepeatWithRenderer : ILayoutableRenderer
	{
		IRepeatWithRenderer RepeatWith
		{
			get;
			set;
		}
	}//end interface;
}
