/*
 * Creates an enumerator that starts from a given list position.
 */
namespace Xceed.Reporting.Paper
{
	interface IPositionedEnumerable
	{
		IPositionedEnumerator GetEnumerator( IListPosition position );
	}//end interface;
}//end namespace;
