/*
 * Straight line elements drawn with a Pen. Line passes its orientation flag to BorderElement and
 * keeps the pen, an optional pen expression and its schedule. HorizontalLine and VerticalLine add
 * nothing but a fixed flag, false or true, and forward the colour, width or pen they receive.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using Xceed.Reporting.Paper.Singles;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	#region · Class Line ·
	[
	DefaultRenderer( typeof( Xceed.Reporting.Paper.Render.LineRenderer ) ),
	]
	internal class Line : BorderElement
	{
		protected System.Drawing.Pen PenInternal;
		protected PenExpression PenExpressionInternal;
		protected ExpressionSchedule PenExpressionScheduleInternal;
		private System.Drawing.Pen OwnedPen;

		/// <summary>
		/// The parameterless form passes false, the same flag HorizontalLine uses.
		/// </summary>
		public Line( ) : base( false )
		{
			this.Initialize( null );
		}

		public Line( bool vertical ) : base( vertical )
		{
			this.Initialize( null );
		}

		public Line( bool vertical, Color color ) : base( vertical )
		{
			this.Initialize( this.OwnedPen = new System.Drawing.Pen( color ) );
		}

		public Line( bool vertical, Color color, float penWidth ) : base( vertical )
		{
			this.Initialize( this.OwnedPen = new System.Drawing.Pen( color, penWidth ) );
		}

		public Line( bool vertical, System.Drawing.Pen pen ) : base( vertical )
		{
			this.Initialize( pen );
		}

		/// <summary>
		/// A constructor that supplies no pen gets a new black pen of default width, so Pen is
		/// never null after construction; the expression starts empty on the EveryPage schedule.
		/// </summary>
		private void Initialize( System.Drawing.Pen pen )
		{
			if( pen == null )
			{
				pen = this.OwnedPen = new System.Drawing.Pen( System.Drawing.Color.Black );
			}

			this.PenInternal = pen;
			this.PenExpressionInternal = null;
			this.PenExpressionScheduleInternal = ExpressionSchedule.EveryPage;
		}

		/// <summary>
		/// Disposes the pen the line created itself, then defers to the base.
		/// </summary>
		protected override void Dispose( bool disposeManagedResources )
		{
			if( disposeManagedResources && this.OwnedPen != null )
			{
				this.OwnedPen.Dispose();
				this.OwnedPen = null;
			}
			base.Dispose( disposeManagedResources );
		}

		#region · Public Properties ·
		[
		DefaultValue( typeof( System.Drawing.Color ), "System.Drawing.Color.Black" ),
		]
		public System.Drawing.Pen Pen
		{
			set
			{
				// Stored as given, so this can replace the pen set by Initialize with null.
				this.PenInternal = value;
			}
			get
			{
				return this.PenInternal;
			}
		}

		[
		DefaultValue( null ),
		]
		public PenExpression PenExpression
		{
			set
			{
				this.PenExpressionInternal = value;
			}
			get
			{
				return this.PenExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule PenExpressionSchedule
		{
			set
			{
				this.PenExpressionScheduleInternal = value;
			}
			get
			{
				return this.PenExpressionScheduleInternal;
			}
		}
		#endregion·Public Properties·
	}//fin de la classe Line
	#endregion·Class Line·


	#region · Class HorizontalLine ·
	internal class HorizontalLine : Line
	{
		public HorizontalLine( ) : base( false )
		{
		}

		public HorizontalLine( System.Drawing.Color color ) : base( false, color )
		{
		}

		public HorizontalLine( System.Drawing.Color color, float penWidth ) : base( false, color, penWidth )
		{
		}

		public HorizontalLine( System.Drawing.Pen pen ) : base( false, pen )
		{
		}
	}//fin de la classe HorizontalLine
	#endregion·Class HorizontalLine·

	#region · Class VerticalLine ·
	internal class VerticalLine : Line
	{
		public VerticalLine( ) : base( true )
		{
		}

		public VerticalLine( System.Drawing.Color color ) : base( true, color )
		{
		}

		public VerticalLine( System.Drawing.Color color, float penWidth ) : base( true, color, penWidth )
		{
		}

		public VerticalLine( System.Drawing.Pen pen ) : base( true, pen )
		{
		}
	}//fin de la classe VerticalLine
	#endregion·Class VerticalLine·
}//fin du namespace Xceed.Reporting.Paper
