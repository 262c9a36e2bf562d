/*
 * Describes an element that is repeated under a ForExpression, with an optional cap on total
 * repetitions and on repetitions per page. Each value can also come from an expression with its
 * own schedule. Every constructor ends in Initialize, which sets the same defaults: a limit of -1
 * for both caps, null expressions and EveryPage schedules. Only the constructors that take
 * maxRepetitions also set KeepTogether. The other constructors differ only in the expression,
 * element and layouter they pass.
 */
using System;

using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
  /// <summary>
  /// Drawing is handed to RepeatElementRenderer through the DefaultRenderer attribute.
  /// </summary>
  [DefaultRenderer(typeof(RepeatElementRenderer))]
  internal class RepeatElement : ElementContainer, IElementContainer
  {
    #region Constructor(s) and related stuffs

    /// <summary>
    /// Uses a CounterForExpression built with 1, no element, the vertical layouter and -1 for the
    /// repetition cap.
    /// </summary>
    public RepeatElement()
    {
      this.Initialize(new CounterForExpression(1), null, Layouters.VerticalLayouter, -1);
    }

    public RepeatElement(Element element)
    {
      this.Initialize(new CounterForExpression(1), element, Layouters.VerticalLayouter, -1);
    }

    public RepeatElement(ForExpression expression)
    {
      this.Initialize(expression, null, Layouters.VerticalLayouter, -1);
    }

    public RepeatElement(ForExpression expression, Element element)
    {
      this.Initialize(expression, element, Layouters.VerticalLayouter, -1);
    }

    /// <summary>
    /// This is the first of the two overloads that set KeepTogether to true; the other constructors
    /// leave it at the base value.
    /// </summary>
    public RepeatElement(int maxRepetitions, ForExpression expression, Element element)
    {
      this.Initialize(expression, element, Layouters.VerticalLayouter, maxRepetitions);

      this.KeepTogether = true;
    }

    /// <summary>
    /// The borders go to the base constructor, which runs before Initialize, so the fields set
    /// below are not touched by it.
    /// </summary>
    public RepeatElement(int maxRepetitions, ForExpression expression, Element element, params Border[] borders)
      : base(borders)
    {
      this.Initialize(expression, element, Layouters.VerticalLayouter, maxRepetitions);

      this.KeepTogether = true;
    }

    public RepeatElement(Element element, Layouter layouter)
    {
      this.Initialize(new CounterForExpression(1), element, layouter, -1);
    }

    public RepeatElement(Element element, ForExpression expression, Layouter layouter)
    {
      this.Initialize(expression, element, layouter, -1);
    }


    /// <summary>
    /// The element is assigned through the public Element setter, so passing this container as its
    /// own element makes any constructor throw. MaxRepetitionsPerPage is always -1 here, whatever
    /// maxRepetitions is.
    /// </summary>
    private void Initialize(ForExpression expression, Element element, Layouter layouter, int maxRepetitions)
    {
      this.ForInternal = expression;
      this.Element = element;

      this.LayouterInternal = layouter;

      this.MaxRepetitionsPerPageInternal = -1;

      this.MaxRepetitionsInternal = maxRepetitions;
      this.ElementExpressionInternal = null;
      this.ElementExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.MaxRepetitionsExpressionInternal = null;
#pragma warning disable 618,612
      this.MaxRepetitionsExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.MaxRepetitionsPerPageExpressionInternal = null;
#pragma warning restore 618,612
      this.MaxRepetitionsPerPageExpressionScheduleInternal = ExpressionSchedule.EveryPage;
    }

    #endregion Constructor(s) and related stuffs

    #region MaxRepetitionsPerPage Property

    /// <summary>
    /// -1 matches what Initialize writes, so designers and serializers treat an untouched instance
    /// as default; no range check is done on assignment.
    /// </summary>
    [System.ComponentModel.DefaultValue(-1)]
    public int MaxRepetitionsPerPage
    {
      get
      {
        return this.MaxRepetitionsPerPageInternal;
      }
      
      set
      {
        this.MaxRepetitionsPerPageInternal = value;
      }
    }

    /// <summary>
    /// Protected so derived types can write it directly, which bypasses the property.
    /// </summary>
    protected int MaxRepetitionsPerPageInternal;
    #endregion MaxRepetitionsPerPage Property

    #region MaxRepetitionsPerPageExpression Property

#pragma warning disable 1591
    /// <summary>
    /// Null, the Initialize value, means no expression is set; assignments are stored without
    /// checks.
    /// </summary>
    [System.ComponentModel.DefaultValue(null)]
    public Int32Expression MaxRepetitionsPerPageExpression
    {
      get
      {
        return this.MaxRepetitionsPerPageExpressionInternal;
      }
      
      set
      {
        this.MaxRepetitionsPerPageExpressionInternal = value;
      }
    }

    protected Int32Expression MaxRepetitionsPerPageExpressionInternal;
#pragma warning restore 1591

    #endregion MaxRepetitionsPerPageExpression Property

    #region MaxRepetitionsPerPageExpressionSchedule Property

#pragma warning disable 1591
    /// <summary>
    /// Hidden from IntelliSense by EditorBrowsable Never but still public and settable.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.DefaultValue(ExpressionSchedule.EveryPage)]
    public ExpressionSchedule MaxRepetitionsPerPageExpressionSchedule
    {
      get { return this.MaxRepetitionsPerPageExpressionScheduleInternal; }
      set { this.MaxRepetitionsPerPageExpressionScheduleInternal = value; }
    }

    protected ExpressionSchedule MaxRepetitionsPerPageExpressionScheduleInternal;
#pragma warning restore 1591

    #endregion MaxRepetitionsPerPageExpressionSchedule Property

    #region MaxRepetitions Property

    /// <summary>
    /// Holds -1 unless one of the maxRepetitions constructors or this setter provides another
    /// value.
    /// </summary>
    [System.ComponentModel.DefaultValue(-1)]
    public int MaxRepetitions
    {
      get
      {
        return this.MaxRepetitionsInternal;
      }
      
      set
      {
        this.MaxRepetitionsInternal = value;
      }
    }

    /// <summary>
    /// Private, unlike its sibling fields, so derived types must go through MaxRepetitions.
    /// </summary>
    private int MaxRepetitionsInternal;
    #endregion MaxRepetitions Property

    #region MaxRepetitionsExpression Property

#pragma warning disable 1591
    [System.ComponentModel.DefaultValue(null)]
    public Int32Expression MaxRepetitionsExpression
    {
      get
      {
        return this.MaxRepetitionsExpressionInternal;
      }
      
      set
      {
        this.MaxRepetitionsExpressionInternal = value;
      }
    }

    protected Int32Expression MaxRepetitionsExpressionInternal;
#pragma warning restore 1591

    #endregion MaxRepetitionsExpression Property

    #region MaxRepetitionsExpressionSchedule Property

#pragma warning disable 1591
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.DefaultValue(ExpressionSchedule.EveryPage)]
    public ExpressionSchedule MaxRepetitionsExpressionSchedule
    {
      get { return this.MaxRepetitionsExpressionScheduleInternal; }
      set { this.MaxRepetitionsExpressionScheduleInternal = value; }
    }

    protected ExpressionSchedule MaxRepetitionsExpressionScheduleInternal;
#pragma warning restore 1591

    #endregion MaxRepetitionsExpressionSchedule Property

    #region Element Property

    [System.ComponentModel.DefaultValue(null)]
    public Element Element
    {
      get
      {
        return this.ElementInternal;
      }

      // Only a direct self-reference is refused; null is accepted and clears the element.
      set
      {
        if (value != this)
        {
          this.ElementInternal = value;
        }
        else
        {
          // Assigning the container as its own element throws ArgumentException.
          throw new System.ArgumentException("The element cannot repeat itself.");
        }
      }
    }

    protected Element ElementInternal;
    #endregion Element Property

    #region ElementExpression Property

	[System.ComponentModel.DefaultValue(null)]
    public ElementExpression ElementExpression
    {
      get
      {
        return this.ElementExpressionInternal;
      }

      set
      {
        this.ElementExpressionInternal = value;
      }
    }

    protected ElementExpression ElementExpressionInternal;
    #endregion ElementExpression Property

    #region ElementExpressionSchedule Property

#pragma warning disable 1591
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.DefaultValue(ExpressionSchedule.EveryPage)]
    public ExpressionSchedule ElementExpressionSchedule
    {
      get
      {
        return this.ElementExpressionScheduleInternal;
      }

      set
      {
        this.ElementExpressionScheduleInternal = value;
      }
    }

    protected ExpressionSchedule ElementExpressionScheduleInternal;
#pragma warning restore 1591

    #endregion ElementExpressionSchedule Property

    #region For Property

	/// <summary>
	/// No null check, so a constructor given a null expression stores null here.
	/// </summary>
	public ForExpression For
    {
      get
      {
        return this.ForInternal;
      }

      set
      {
        this.ForInternal = value;
      }
    }

    protected ForExpression ForInternal;
    #endregion For Property

    #region IElementContainer Interface Stub(s) and related stuffs

	/// <summary>
	/// Explicit interface member that exposes the same field as Element, typed as object.
	/// </summary>
	object IElementContainer.Element
    {
      get { return this.ElementInternal; }
    }

    #endregion IElementContainer Interface Stub(s) and related stuffs
  }
}
