/*
 * Exposes a group's items as a non-generic IList.
 */
namespace Xceed.Reporting.Paper
{
	using System.Collections;
	using Xceed.Reporting.Paper;

	interface IGroup
	{
		IList Items
		{
			get;
		}
	}//end interface;
}//end namespace;
