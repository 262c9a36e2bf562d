/*
 * Delegate for handlers receiving a sender and BreakValueEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void BreakValueEventHandler( object sender, BreakValueEventArgs eventArgs );
}//end namespace;
