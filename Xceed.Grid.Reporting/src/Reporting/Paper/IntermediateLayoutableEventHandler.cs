/*
 * Delegate for handlers receiving a sender and IntermediateLayoutableEventArgs.
 */
namespace Xceed.Reporting.Paper
{
    internal delegate void IntermediateLayoutableEventHandler( object sender, IntermediateLayoutableEventArgs eventArgs );
}//end namespace;
