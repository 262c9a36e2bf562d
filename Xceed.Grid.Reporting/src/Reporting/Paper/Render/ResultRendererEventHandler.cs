/*
 * Delegate for stage-completed events that carry a result, with an IRenderer sender.
 */
namespace Xceed.Reporting.Paper.Render
{
	internal delegate void ResultRendererEventHandler( IRenderer sender, ResultRendererEventArgs eventArgs );
}
