/*
 * Delegate for renderer stage events, with the IRenderer as sender.
 */
namespace Xceed.Reporting.Paper.Render
{
	internal delegate void RendererEventHandler( IRenderer sender, RendererEventArgs eventArgs );
}
