/*
 * Holds three public renderer references, all null until callers assign them.
 */
namespace Xceed.Reporting.Paper.Render
{
  internal class SpanningBorderRendererGroup
  {
    public ILayoutableRenderer OriginalBorderRootRenderer;
    public BorderRootRenderer BorderRootRenderer;
    public RendererWrapper MainRenderers;
    public SpanningBorderRendererGroup()
    {
    }
  }
}
