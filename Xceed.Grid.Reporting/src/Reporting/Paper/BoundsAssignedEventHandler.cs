/*
 * Delegate for handlers receiving a sender and BoundsAssignedEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void BoundsAssignedEventHandler( object sender, BoundsAssignedEventArgs eventArgs );
}//end namespace;
