/*
 * Delegate for the end-render completed event, which takes reset result arguments.
 */
namespace Xceed.Reporting.Paper.Render
{
	internal delegate void ResultResetRendererEventHandler( IRenderer sender, ResultResetRendererEventArgs eventArgs );
}
