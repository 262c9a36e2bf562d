namespace Xceed.Reporting.Paper.Render
{
  /// <summary>
  /// Root element of the border's renderer hierarchy.
  /// Represent the renderered element itself, without its borders.
  /// </summary>
  internal class BorderRootRenderer : BorderGroupRenderer
  {
    public BorderRootRenderer( IRepeatWithRenderer mainElementRenderer,
      BorderGroupRenderer borderGroupRenderer ) :
      base( mainElementRenderer, borderGroupRenderer.Layoutable, borderGroupRenderer.Renderers )
    {
    }
  }
}
