/*
 * Delegate for handlers receiving a sender and RestartLayoutEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void RestartLayoutEventHandler( object sender, RestartLayoutEventArgs eventArgs );
}//end namespace;
