/*
 * Gives access to the element an object holds, typed as object.
 */
namespace Xceed.Reporting.Paper
{
	interface IElementContainer
	{
		object Element
		{
			get;
		}
	}//end interface;
}//end namespace;
