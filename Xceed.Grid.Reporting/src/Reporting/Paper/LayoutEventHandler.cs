/*
 * Delegate for handlers receiving a sender and LayoutEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void LayoutEventHandler( object sender, LayoutEventArgs eventArgs );
}
