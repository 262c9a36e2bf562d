/*
 * Renders a SolidFill with a Color that an expression may override. EvaluateExpressions evaluates
 * the color when its schedule matches the current time, using the fill's ColorExpressionSchedule
 * when the expression says Default. The result is stored in the property table, where it takes
 * precedence over the fill's own Color.
 */
using System;
using System.Drawing;

namespace Xceed.Reporting.Paper.Render
{
  internal class SolidFillRenderer : FillRenderer
  {
    #region class constructor
    public SolidFillRenderer( SolidFill solidFill )
      : base( solidFill )
    {
    }
    #endregion

    public override void EvaluateExpressions( ExpressionSchedule currentTime,
      Environment environment )
    {
      SolidFill element = this.SolidFill;

      base.EvaluateExpressions( currentTime, environment );

      ColorExpression colorExpression = element.ColorExpression;
      if ( colorExpression != null )
      {
        ExpressionSchedule schedule = colorExpression.EvaluationSchedule;
        if ( schedule == ExpressionSchedule.Default )
          schedule = element.ColorExpressionSchedule;

        if ( schedule == currentTime )
        {
          Color color = colorExpression.EvaluateColor( this, environment );
          this.Color = color;
        }
      }
    }

    [BindToElementExpression( "ColorExpression",
       "ColorExpressionSchedule" )]
    public Color Color
    {
      get
      {
        if ( this.PropertyTable.Contains( ColorPropertyKey ) )
        {
          Color value = ( Color )this.PropertyTable[ ColorPropertyKey ];
          return value;
        }

        Color color = ( ( SolidFill )this.ElementInternal ).Color;
        return color;
      }
      set
      {
        this.PropertyTable[ ColorPropertyKey ] = value;
      }
    }

    public SolidFill SolidFill
    {
      get
      {
        return ( SolidFill )this.ElementInternal;
      }
    }

    /// <summary>
    /// Key for an evaluated or assigned color; while no entry exists, Color reads through to the
    /// SolidFill.
    /// </summary>
    private static readonly object ColorPropertyKey = new object();
  }
}
