/*
 * Lays out, draws and exports a straight line for a Line element. A vertical line runs along the
 * left edge of its layout bounds, and a horizontal one along the top edge. Per-render overrides of
 * orientation and pen live in the inherited PropertyTable; EvaluateExpressions writes them, and
 * the getters fall back to the Line's own values. Render and Export both take their endpoints from
 * ComputeLineCoordinates.
 */
using System;
using System.Drawing;

using Xceed.Pdf;


namespace Xceed.Reporting.Paper.Render
{
  internal class LineRenderer : ElementRenderer
  {
    #region --- Constructors ---

    public LineRenderer( Line line )
      : base( line )
    {
    }

    #endregion

    #region --- Methods ---

    /// <summary>
    /// The pen width fixes the line's thickness across its direction, while its length may range
    /// from zero to unbounded. Adding 0.0 leaves the base minimum and default lengths as they were.
    /// Example: a vertical line with a 2-unit pen gets FixedWidth 2 and any height.
    /// </summary>
    public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
    {
      Environment environment = (Environment) context;
      Graphics graphics = environment.Graphics;

      base.GetMinMax( minmax, constraints, parentList, context );

      if( this.Vertical )
      {
        minmax.FixedWidth = this.Pen.Width;
        minmax.MinSize.Height += 0.0;
        minmax.DefaultSize.Height += 0.0;
        minmax.MaxSize.Height += Double.PositiveInfinity;
      }
      else
      {
        minmax.FixedHeight = this.Pen.Width;
        minmax.MinSize.Width += 0.0;
        minmax.DefaultSize.Width += 0.0;
        minmax.MaxSize.Width += Double.PositiveInfinity;
      }
    }

    public override Boolean Render( Environment environment )
    {
      base.Render( environment );

      RectangleF lineCoordinates = this.ComputeLineCoordinates();
      environment.Graphics.DrawLine( this.Pen,
        lineCoordinates.Left,
        lineCoordinates.Top,
        lineCoordinates.Right,
        lineCoordinates.Bottom );

      return false;
    }

    public override Boolean Export( Exporter exporter, Environment environment )
    {
      base.Export( exporter, environment );

      exporter.Pen = this.Pen;
      exporter.Brush = this.Pen.Brush;
      
      RectangleD bounds = this.ComputeLineCoordinates();
      exporter.ExportLine( bounds.Left, bounds.Top, bounds.Right, bounds.Bottom );

      return false;
    }

    /// <summary>
    /// Returns the two endpoints packed in a rectangle, which callers read back as (Left, Top) for
    /// the start and (Right, Bottom) for the end. Example: a horizontal line with bounds from (10,
    /// 20) to (110, 22) runs from (10, 20) to (110, 20).
    /// </summary>
    protected RectangleD ComputeLineCoordinates()
    {
    	RectangleD bounds = this.ResultsInternal.Bounds;
    	PointD start;
    	PointD end;

      if( this.Vertical )
      {
    	  start = new PointD( bounds.Left, bounds.Top );
    	  end = new PointD( bounds.Left, bounds.Bottom );
    	}
    	else
    	{
    	  start = new PointD( bounds.Left, bounds.Top );
    	  end = new PointD( bounds.Right, bounds.Top );
      }

      RectangleD retVal = new RectangleD( start, end );
      return retVal;
    }

    /// <summary>
    /// An expression runs only when its schedule equals currentTime; that schedule is the
    /// expression's own, or the Line's per-property schedule when the expression's is Unspecified.
    /// </summary>
    public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
    {
      ExpressionSchedule expressionSchedule;
      Line line = this.Line;

      base.EvaluateExpressions( currentTime, environment );

      BooleanExpression horizontalExpression = line.HorizontalExpression;
      if( horizontalExpression != null )
      {
        expressionSchedule = horizontalExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = line.HorizontalExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          Boolean horizontal = horizontalExpression.EvaluateBoolean( this, environment );
          this.Horizontal = horizontal;
        }
      }

      // Horizontal and Vertical both write the same stored value, and Vertical is evaluated
      // second, so if both fire in one pass the Vertical expression decides the orientation.
      BooleanExpression verticalExpression = line.VerticalExpression;
      if( verticalExpression != null )
      {
        expressionSchedule = verticalExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = line.VerticalExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          Boolean vertical = verticalExpression.EvaluateBoolean( this, environment );
          this.Vertical = vertical;
        }
      }

      PenExpression penExpression = line.PenExpression;
      if( penExpression != null )
      {
        expressionSchedule = penExpression.EvaluationSchedule;
        if ( expressionSchedule == ExpressionSchedule.Unspecified )
          expressionSchedule = line.PenExpressionSchedule;

        if( expressionSchedule == currentTime )
        {
          Pen pen = penExpression.EvaluatePen( this, environment );
          this.Pen = pen;
        }
      }
    }

    #endregion

    #region --- Properties ---

    /// <summary>
    /// Write-only alias: setting Horizontal stores the opposite value as Vertical.
    /// </summary>
    [BindToElementExpression( "HorizontalExpression", "HorizontalExpressionSchedule" )]
    public Boolean Horizontal
    {
      set
      {
        this.Vertical = ! value;
      }
    }

    [BindToElementExpression( "VerticalExpression", "VerticalExpressionSchedule" )]
    public Boolean Vertical
    {
      get
      {
        if( this.PropertyTable.Contains( LineRenderer.VerticalPropertyKey ) )
          return (Boolean) this.PropertyTable[ LineRenderer.VerticalPropertyKey ];
        else
          return this.Line.Vertical;
      }
      set
      {
        this.PropertyTable[ LineRenderer.VerticalPropertyKey ] = value;
      }
    }

    [BindToElementExpression("PenExpression", "PenExpressionSchedule")]
    public Pen Pen
    {
      get
      {
        if( this.PropertyTable.Contains( LineRenderer.PenPropertyKey ) )
          return (Pen) this.PropertyTable[ LineRenderer.PenPropertyKey ];
        else
          return this.Line.Pen;
      }
      set
      {
        this.PropertyTable[ LineRenderer.PenPropertyKey ] = value;
      }
    }

    public Line Line
    {
      get
      {
        return (Line) this.ElementInternal;
      }
    }

    #endregion

    #region --- Fields ---

    /// <summary>
    /// Identity keys for the overrides in PropertyTable. Horizontal needs none because it writes
    /// through Vertical.
    /// </summary>
    private static readonly object VerticalPropertyKey = new object();
    private static readonly object PenPropertyKey = new object();

    #endregion
  }
}
