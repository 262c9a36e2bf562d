/*
 * Delegate for handlers receiving a sender and LayoutResultsEventArgs.
 */
namespace Xceed.Reporting.Paper{
    using Xceed.Reporting.Paper;

    internal delegate void LayoutResultsEventHandler( object sender, LayoutResultsEventArgs eventArgs );
}//end namespace;
