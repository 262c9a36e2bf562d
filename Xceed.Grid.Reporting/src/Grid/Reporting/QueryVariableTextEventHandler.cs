/*
 * Delegate for handlers given QueryVariableTextEventArgs to supply variable text.
 */
namespace Xceed.Grid.Reporting
{
    public delegate void QueryVariableTextEventHandler( object sender, QueryVariableTextEventArgs e );
}
