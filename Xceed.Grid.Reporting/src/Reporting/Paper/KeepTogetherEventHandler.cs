/*
 * Delegate for handlers receiving a sender and KeepTogetherEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void KeepTogetherEventHandler( object sender, KeepTogetherEventArgs eventArgs );
}//end namespace;
