/*
 * Delegate for render or export invoked events, with an IRenderer sender.
 */
namespace Xceed.Reporting.Paper.Render
{
	internal delegate void RendererRenderEventHandler( IRenderer sender, RendererRenderEventArgs eventArgs );
}
