/*
 * Delegate for render or export completed events that carry result arguments.
 */
namespace Xceed.Reporting.Paper.Render
{
	internal delegate void ResultRendererRenderEventHandler( IRenderer sender, ResultRendererRenderEventArgs eventArgs );
}
