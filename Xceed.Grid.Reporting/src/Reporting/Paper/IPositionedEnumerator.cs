/*
 * An enumerator that can report its current position, which IPositionedEnumerable.GetEnumerator
 * accepts to start another enumerator at the same place.
 */
using System.Collections;

namespace Xceed.Reporting.Paper
{
	//used by Document to be able to copy the enumerators positions between the main layout
	//and the trial layout: the only way to keep the same enumerator as the one used by the main
	//layouting process: cannot create a new one and fuss with the Reset().
	interface IPositionedEnumerator : IEnumerator
	{
		IListPosition GetCurrentPosition();
	}
}//end namespace;
