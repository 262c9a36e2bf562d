/*
 * Delegate whose handlers receive the raising Expression itself as sender.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void ExpressionEventHandler( Expression sender, ExpressionEventArgs eventArgs );
}//end namespace;
