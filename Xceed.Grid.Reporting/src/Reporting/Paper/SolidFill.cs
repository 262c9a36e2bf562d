/*
 * Fill whose brush, held by the base Fill, is a SolidBrush; Color reads and writes that brush
 * directly instead of keeping its own copy. Every constructor passes through either the color
 * constructor or the brush constructor, and both call Initialize to set the brush color and an
 * EveryPage schedule for ColorExpression. The minSize overloads chain first and then set
 * SizeLimitOverrides.MinSize. Drawing goes to SolidFillRenderer.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
  [DefaultRenderer(typeof(SolidFillRenderer))]
  internal class SolidFill : Fill
  {
    #region Constructor(s) and related stuffs

    /// <summary>
    /// Chains to the color constructor with Transparent, so the brush is fully initialized.
    /// </summary>
    public SolidFill()
      : this(System.Drawing.Color.Transparent)
    {
      // empty constructor for Xml Serialization purposes.
    }

    /// <summary>
    /// Runs after chaining, so Initialize has already set the color; SizeF is cast to SizeD.
    /// </summary>
    public SolidFill(System.Drawing.SizeF minSize)
      : this(System.Drawing.Color.Transparent)
    {
      this.SizeLimitOverridesInternal.MinSize = (SizeD)minSize;
    }

    public SolidFill(System.Drawing.Color color)
      : base(color)
    {
      this.Initialize(color);
    }

    public SolidFill(System.Drawing.Color color, System.Drawing.SizeF minSize)
      : this(color)
    {
      this.SizeLimitOverridesInternal.MinSize = (SizeD)minSize;
    }

    /// <summary>
    /// Color.FromArgb replaces the alpha, e.g. 128 with Red gives half-transparent red; it throws
    /// ArgumentException for alpha outside 0 to 255.
    /// </summary>
    public SolidFill(int alpha, System.Drawing.Color color)
      : this(System.Drawing.Color.FromArgb(alpha, color))
    {
    }

    public SolidFill(System.Drawing.SolidBrush solidBrush)
      : base(solidBrush)
    {
      this.Initialize(solidBrush.Color);
    }


    /// <summary>
    /// Writes the color onto the brush even when it came from that brush, so both constructor paths
    /// end with the same state.
    /// </summary>
    private void Initialize(System.Drawing.Color color)
    {
      this.SolidBrush.Color = color;
      this.ColorExpressionScheduleInternal = ExpressionSchedule.EveryPage;
    }

    #endregion Constructor(s) and related stuffs

    #region Color Property

	/// <summary>
	/// The brush is the only storage, so renderers reading SolidBrush see changes made here.
	/// </summary>
	public System.Drawing.Color Color
    {
      get
      {
        return this.SolidBrush.Color;
      }

      set
      {
        this.SolidBrush.Color = value;
      }
    }

    #endregion Color Property

    #region ColorExpression Property

	[System.ComponentModel.DefaultValue(null)]
    public ColorExpression ColorExpression
    {
      get
      {
        return this.ColorExpressionInternal;
      }

      set
      {
        this.ColorExpressionInternal = value;
      }
    }

    protected ColorExpression ColorExpressionInternal;
    #endregion ColorExpression Property

    #region ColorExpressionSchedule Property

#pragma warning disable 1591
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.DefaultValue(ExpressionSchedule.EveryPage)]
    public ExpressionSchedule ColorExpressionSchedule
    {
      get
      {
        return this.ColorExpressionScheduleInternal;
      }

      set
      {
        this.ColorExpressionScheduleInternal = value;
      }
    }

    protected ExpressionSchedule ColorExpressionScheduleInternal;
#pragma warning restore 1591

    #endregion ColorExpressionSchedule Property

    #region SolidBrush Property

#pragma warning disable 1591
    /// <summary>
    /// Casts BrushInternal, so an InvalidCastException follows if the base brush is not a
    /// SolidBrush.
    /// </summary>
    public System.Drawing.SolidBrush SolidBrush
    {
      get
      {
        return ((System.Drawing.SolidBrush)(this.BrushInternal));
      }
    }
	#pragma warning restore 1591

    #endregion SolidBrush Property
  }
}
