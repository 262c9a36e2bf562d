/*
 * Delegate for handlers receiving a sender and BorderRenderersEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    using Xceed.Reporting.Paper;

    internal delegate void BorderRenderersEventHandler( object sender, BorderRenderersEventArgs eventArgs );
}//end namespace;
