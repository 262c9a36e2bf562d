/*
 * Delegate for handlers receiving a sender and ElementRenderEventArgs.
 */
namespace Xceed.Reporting.Paper.Render
{
    internal delegate void ElementRenderEventHandler( object sender, ElementRenderEventArgs eventArgs );
}
