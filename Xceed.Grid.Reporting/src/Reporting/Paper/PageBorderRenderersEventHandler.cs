/*
 * Delegate for handlers receiving a sender and PageBorderRenderersEventArgs.
 */
namespace Xceed.Reporting.Paper
{
	using Xceed.Reporting.Paper;

    internal delegate void PageBorderRenderersEventHandler( object sender, PageBorderRenderersEventArgs eventArgs );
}//end namespace;
