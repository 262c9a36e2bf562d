/*
 * Lets a type hand out its items as an IEnumerable on request.
 */
namespace Xceed.Reporting.Paper
{
    interface IDynamicList
    {
        System.Collections.IEnumerable GetEnumerable();
    }//end interface;
}//end namespace;
