/*
 * Delegate for handlers receiving a sender and SizeLimitsPostedEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void SizeLimitsPostedEventHandler( object sender, SizeLimitsPostedEventArgs eventArgs );
}//end namespace;
