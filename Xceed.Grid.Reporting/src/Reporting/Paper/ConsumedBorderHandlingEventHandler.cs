/*
 * Declares ElementRendererEventHandler, a delegate taking a sender and ElementRendererEventArgs.
 */
namespace Xceed.Reporting.Paper
{
	using Xceed.Reporting.Paper.Render;

	delegate void ElementRendererEventHandler( object sender, ElementRendererEventArgs eventArgs );

}//end namespace;
