/*
 * Delegate for handlers receiving a sender and GetMinMaxEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void GetMinMaxEventHandler( object sender, GetMinMaxEventArgs eventArgs );
}//end namespace;
