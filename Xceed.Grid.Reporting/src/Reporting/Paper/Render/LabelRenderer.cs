/*
 * Lays out, draws and exports one text label for a Label element. Per-render overrides of the
 * label's text and formatting live in the inherited PropertyTable. EvaluateExpressions writes
 * evaluated values there through the property setters, and each getter falls back to the Label's
 * own value until an override exists. GetMinMax turns the measured text into size limits for
 * layout. Render then draws with GDI+ into the laid-out bounds, and Export hands the same settings
 * to an Exporter. Each override calls its base implementation first and then adds the
 * label-specific work.
 */
using System;
using System.Drawing;

using Xceed.Pdf;


namespace Xceed.Reporting.Paper.Render
{
  internal class LabelRenderer : ElementRenderer
  {
    #region --- Constructors ---

    public LabelRenderer( Label label )
      : base( label )
    {
    }

    #endregion

    #region --- Methods ---

    /// <summary>
    /// Adds the text's measured size on top of what the base contributes. Width may grow without
    /// limit. Min, default and max height all get the same measured amount, so the height is pinned
    /// to the text.
    /// </summary>
    public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
    {
      SizeD	stringSize;

      string text = this.Text;
      Font	font = this.Font;

      // The layout context must be the rendering Environment, or this cast fails; its
      // MeasurementGraphics is the device the text is measured against.
      Environment environment = (Environment) context;
      Graphics		measurementGraphics = environment.MeasurementGraphics;

      base.GetMinMax( minmax,
        constraints,
        parentList,
        context );

      // Measurement honours only the word-wrap setting. Alignment, Trimming and ClipPartialLine
      // are not applied here, although Render applies them, so measured and drawn layouts can
      // differ.
      using ( System.Drawing.StringFormat stringFormat = new StringFormat() )
      {
        // Don't trim label at all.
        stringFormat.Trimming = StringTrimming.None;
        if( !this.WordWrap )
          stringFormat.FormatFlags |= StringFormatFlags.NoWrap;

        // The measuring box has unbounded width and a height of one line of the font, rounded up
        // to a whole unit. For example, a font height of 13.6 gives 14.
        SizeD maxSize = new SizeD( Double.PositiveInfinity, Math.Ceiling( font.GetHeight( measurementGraphics ) ) );

        stringSize = Engine.MeasureString( text, font, maxSize, stringFormat, measurementGraphics );
      }

      minmax.MinSize.Width += stringSize.Width;
      minmax.DefaultSize.Width += stringSize.Width;
      // Adding infinity to any finite double yields infinity, so the max width ends up unbounded
      // whatever the base set.
      minmax.MaxSize.Width += Double.PositiveInfinity;

      minmax.MinSize.Height += stringSize.Height;
      minmax.DefaultSize.Height += stringSize.Height;
      minmax.MaxSize.Height += stringSize.Height;
    }

    /// <summary>
    /// Draws the current Text with the current Font and Brush into the bounds produced by layout.
    /// Wrapping and whole-line clipping come from the constructor flags; alignment and trimming are
    /// set on the StringFormat afterwards.
    /// </summary>
    public override Boolean Render( Environment environment )
    {
      base.Render( environment );

      RectangleF bounds = this.ResultsInternal.Bounds;
      // Starts from no flags, so only the two options tested below can end up set.
      System.Drawing.StringFormatFlags flags = (System.Drawing.StringFormatFlags) 0;
      if( ! this.WordWrap )
        flags |= System.Drawing.StringFormatFlags.NoWrap;
      // LineLimit makes GDI+ lay out only whole lines. A last line that would be cut by the bottom
      // of the bounds is left out rather than drawn in part.
      if( this.ClipPartialLine ) 
        flags |= System.Drawing.StringFormatFlags.LineLimit;

      using( StringFormat stringFormat = new StringFormat( flags ) )
      {
        stringFormat.Alignment = this.HorizontalAlignment;
        stringFormat.LineAlignment = this.VerticalAlignment;
        stringFormat.Trimming = this.Trimming;

        environment.Graphics.DrawString( this.Text,
          this.Font,
          this.Brush,
          bounds,
          stringFormat );
      }

      return false;
    }

    /// <summary>
    /// Copies every formatting value and the text onto the exporter, and only then calls
    /// ExportText, so that call sees this label's values.
    /// </summary>
    public override Boolean Export( Exporter exporter, Environment environment )
    {
      base.Export( exporter, environment );

      exporter.Brush = this.Brush;
      exporter.Font = this.Font;
      exporter.HorizontalAlignment = this.HorizontalAlignment;
      exporter.VerticalAlignment = this.VerticalAlignment;
      exporter.Trimming = this.Trimming;
      exporter.WordWrap = this.WordWrap;
      exporter.ClipPartialLine = this.ClipPartialLine;
      exporter.Text = this.Text;
      // The area's FavorPhysicalHeight flag is passed straight through to ExportText.
      bool favorNaturalHeight = this.AreaInternal.FavorPhysicalHeight;
      exporter.ExportText( favorNaturalHeight );

      return false;
    }

    /// <summary>
    /// Evaluates each Label expression whose schedule matches currentTime and stores the result as
    /// an override; properties with no match in this pass keep their current value. An expression's
    /// own EvaluationSchedule decides, and only when it is Unspecified does the Label's
    /// per-property schedule apply. Example: a TextExpression with schedule Unspecified and
    /// TextExpressionSchedule equal to currentTime is evaluated now; any other schedule leaves Text
    /// unchanged.
    /// </summary>
    public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
    {
      ExpressionSchedule expressionSchedule;
      Label label = this.Label;

      base.EvaluateExpressions( currentTime, environment );

      StringExpression textExpression = label.TextExpression;
      if( textExpression != null )
      {
        expressionSchedule = textExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.TextExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          string text = textExpression.EvaluateString( this, environment );
          this.Text = text;
        }
      }

      StringAlignmentExpression horizontalAlignmentExpression = label.HorizontalAlignmentExpression;
      if( horizontalAlignmentExpression != null )
      {
        expressionSchedule = horizontalAlignmentExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.HorizontalAlignmentExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          StringAlignment horizontalAlignment = horizontalAlignmentExpression.EvaluateStringAlignment( this, environment );
          this.HorizontalAlignment = horizontalAlignment;
        }
      }

      StringAlignmentExpression verticalAlignmentExpression = label.VerticalAlignmentExpression;
      if( verticalAlignmentExpression != null )
      {
        expressionSchedule = verticalAlignmentExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.VerticalAlignmentExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          StringAlignment verticalAlignment = verticalAlignmentExpression.EvaluateStringAlignment( this, environment );
          this.VerticalAlignment = verticalAlignment;
        }
      }

      StringTrimmingExpression trimmingExpression = label.TrimmingExpression;
      if( trimmingExpression != null )
      {
        expressionSchedule = trimmingExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.TrimmingExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          StringTrimming trimming = trimmingExpression.EvaluateStringTrimming( this, environment );
          this.Trimming = trimming;
        }
      }

      BooleanExpression clipPartialLineExpression = label.ClipPartialLineExpression;
      if( clipPartialLineExpression != null )
      {
        expressionSchedule = clipPartialLineExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.ClipPartialLineExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          Boolean clipPartialLine = clipPartialLineExpression.EvaluateBoolean( this, environment );
          this.ClipPartialLine = clipPartialLine;
        }
      }

      BooleanExpression wordWrapExpression = label.WordWrapExpression;
      if( wordWrapExpression != null )
      {
        expressionSchedule = wordWrapExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.WordWrapExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          Boolean wordWrap = wordWrapExpression.EvaluateBoolean( this, environment );
          this.WordWrap = wordWrap;
        }
      }

      ColorExpression colorExpression = label.ColorExpression;
      if( colorExpression != null )
      {
        expressionSchedule = colorExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.ColorExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          Color color = colorExpression.EvaluateColor( this, environment );
          this.Color = color;
        }
      }

      BrushExpression brushExpression = label.BrushExpression;
      if( brushExpression != null )
      {
        expressionSchedule = brushExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.BrushExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          Brush brush = brushExpression.EvaluateBrush( this, environment );
          this.Brush = brush;
        }
      }

      // FontSize and FontStyle are applied on top of whatever Font is current at that moment, so
      // their order relative to the Font expression matters.
      SingleExpression fontSizeExpression = label.FontSizeExpression;
      if( fontSizeExpression != null )
      {
        expressionSchedule = fontSizeExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.FontSizeExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          Single fontSize = fontSizeExpression.EvaluateSingle( this, environment );
          this.FontSize = fontSize;
        }
      }

      FontStyleExpression fontStyleExpression = label.FontStyleExpression;
      if( fontStyleExpression != null )
      {
        expressionSchedule = fontStyleExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.FontStyleExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          FontStyle fontStyle = fontStyleExpression.EvaluateFontStyle( this, environment );
          this.FontStyle = fontStyle;
        }
      }

      // Evaluated last, so a font produced here replaces any size or style change made earlier in
      // the same pass.
      FontExpression fontExpression = label.FontExpression;
      if( fontExpression != null )
      {
        expressionSchedule = fontExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = label.FontExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          Font font = fontExpression.EvaluateFont( this, environment );
          this.Font = font;
        }
      }
    }

    #endregion

    #region --- Properties ---

    /// <summary>
    /// Each bound property follows one pattern. The getter returns the override stored under the
    /// property's private key if there is one, otherwise the Label's own value, and the setter
    /// stores an override. Nothing in this class removes an override, and the Label itself is never
    /// written. The two names in the attribute are the same Label members that EvaluateExpressions
    /// reads for this property.
    /// </summary>
    [BindToElementExpression( "TextExpression", "TextExpressionSchedule" )]
    public string Text
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.TextPropertyKey ) )
          return (string) this.PropertyTable[ LabelRenderer.TextPropertyKey ];
        else
          return this.Label.Text;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.TextPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "HorizontalAlignmentExpression", "HorizontalAlignmentExpressionSchedule" )]
    public StringAlignment HorizontalAlignment
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.HorizontalAlignmentPropertyKey ) )
          return (StringAlignment) this.PropertyTable[ LabelRenderer.HorizontalAlignmentPropertyKey ];
        else
          return this.Label.HorizontalAlignment;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.HorizontalAlignmentPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "VerticalAlignmentExpression", "VerticalAlignmentExpressionSchedule" )]
    public StringAlignment VerticalAlignment
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.VerticalAlignmentPropertyKey ) )
          return (StringAlignment) this.PropertyTable[ LabelRenderer.VerticalAlignmentPropertyKey ];
        else
          return this.Label.VerticalAlignment;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.VerticalAlignmentPropertyKey ] = value;
      }
    }
    
    [BindToElementExpression( "TrimmingExpression", "TrimmingExpressionSchedule" )]
    public StringTrimming Trimming
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.TrimmingPropertyKey ) )
          return (StringTrimming) this.PropertyTable[ LabelRenderer.TrimmingPropertyKey ];
        else
          return this.Label.Trimming;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.TrimmingPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "ClipPartialLineExpression", "ClipPartialLineExpressionSchedule" )]
    public Boolean ClipPartialLine
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.ClipPartialLinePropertyKey ) )
          return (Boolean) this.PropertyTable[ LabelRenderer.ClipPartialLinePropertyKey ];
        else
          return this.Label.ClipPartialLine;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.ClipPartialLinePropertyKey ] = value;
      }
    }

    [BindToElementExpression( "WordWrapExpression", "WordWrapExpressionSchedule" )]
    public Boolean WordWrap
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.WordWrapPropertyKey ) )
          return (Boolean) this.PropertyTable[ LabelRenderer.WordWrapPropertyKey ];
        else
          return this.Label.WordWrap;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.WordWrapPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "ColorExpression", "ColorExpressionSchedule" )]
    public Color Color
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.ColorPropertyKey ) )
          return (Color) this.PropertyTable[ LabelRenderer.ColorPropertyKey ];
        else
          return this.Label.Color;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.ColorPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "BrushExpression", "BrushExpressionSchedule" )]
    public Brush Brush
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.BrushPropertyKey ) )
          return (Brush) this.PropertyTable[ LabelRenderer.BrushPropertyKey ];
        else
          return this.Label.Brush;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.BrushPropertyKey ] = value;
      }
    }

    /// <summary>
    /// Write-only. Rebuilds the current Font with the same family and style but the new size, then
    /// stores it through the Font setter, so the new size is visible only through Font.
    /// </summary>
    [BindToElementExpression( "FontSizeExpression", "FontSizeExpressionSchedule" )]
    public Single FontSize
    {
      set
      {
        Font font = this.Font;
        font = new Font( font.FontFamily, value, font.Style );
        this.Font = font;
      }
    }

    /// <summary>
    /// Write-only. Keeps the current font's family and size and swaps only the style; for example,
    /// a 10-point Regular font set to Bold becomes a 10-point Bold font, stored through the Font
    /// setter.
    /// </summary>
    [BindToElementExpression( "FontStyleExpression", "FontStyleExpressionSchedule" )]
    public FontStyle FontStyle
    {
      set
      {
        Font font = this.Font;
        font = new Font( font, value );
        this.Font = font;
      }
    }

    [BindToElementExpression("FontExpression", "FontExpressionSchedule")]
    public Font Font
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.FontPropertyKey ) )
          return (Font) this.PropertyTable[ LabelRenderer.FontPropertyKey ];
        else
          return this.Label.Font;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.FontPropertyKey ] = value;
      }
    }

    /// <summary>
    /// The rendered element cast to Label; every fallback value in the getters comes from it.
    /// </summary>
    public Label Label
    {
      get
      {
        return (Label) this.ElementInternal;
      }
    }

    #endregion

    #region --- Fields ---

    /// <summary>
    /// Each key is a distinct object that equals only itself, so every property's override has its
    /// own slot in the shared PropertyTable.
    /// </summary>
    private static readonly object TextPropertyKey = new object();
    private static readonly object HorizontalAlignmentPropertyKey = new object();
    private static readonly object VerticalAlignmentPropertyKey = new object();
    private static readonly object TrimmingPropertyKey = new object();
    private static readonly object ClipPartialLinePropertyKey = new object();
    private static readonly object WordWrapPropertyKey = new object();
    private static readonly object ColorPropertyKey = new object();
    private static readonly object BrushPropertyKey = new object();
    private static readonly object FontPropertyKey = new object();

    #endregion
  }
}
