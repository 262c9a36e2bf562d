/*
 * Delegate for handlers receiving a sender and ChildrenSizeLimitsPostedEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void ChildrenSizeLimitsPostedEventHandler( object sender, ChildrenSizeLimitsPostedEventArgs eventArgs );
}//end namespace;
