/*
 * Marks a break in page content along an Axis packed into the inherited Flags, with an optional
 * AxisExpression and its schedule. Both constructors funnel into Initialize; the parameterless one
 * uses Axis.None, and the schedule starts at EveryPage.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;

using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	[
	DefaultRenderer( typeof( PageBreakRenderer ) )
	]
	internal class PageBreak : Element
	{
		protected AxisExpression AxisExpressionInternal;
		protected ExpressionSchedule AxisExpressionScheduleInternal;

		public PageBreak( ) : base( )
		{
			this.Initialize( Axis.None );
		}

		public PageBreak( Axis axis ) : base( )
		{
			this.Initialize( axis );
		}

		private void Initialize( Axis axis )
		{
			this.Axis = axis;
			this.AxisExpressionScheduleInternal = ExpressionSchedule.EveryPage;
		}

		/// <summary>
		/// Axis occupies bits 9-10 of Flags, the same positions Label uses for horizontal
		/// alignment; the two classes never share an instance.
		/// </summary>
		enum FlagBits
		{
			Axis = 9,
		}

		[
		Flags
		]
		enum FlagMasks
		{
			Axis = 3 << ( int )FlagBits.Axis,
		}

		#region · Public Properties ·
		#region · Axis Properties ·

		[
		DefaultValue( Xceed.Reporting.Paper.Axis.None ),
		]
		public Axis Axis
		{
			set
			{
				// Clears bits 9-10, then ORs in the value shifted to them and masked to two bits:
				// a value of 2 is stored as 2 << 9 = 1024 and the getter shifts it back to 2.
				this.Flags &= ~( int )FlagMasks.Axis;
				this.Flags |= ( ( int )value << ( int )FlagBits.Axis ) & ( int )FlagMasks.Axis;
			}
			get
			{
				return ( Axis )( ( this.Flags & ( int )FlagMasks.Axis ) >> ( int ) FlagBits.Axis );
			}
		}
		#endregion

		#region · AxisExpression ·
		[
		DefaultValue( null ),
		]
		public AxisExpression AxisExpression
		{
			set
			{
				this.AxisExpressionInternal = value;
			}
			get
			{
				return this.AxisExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule AxisExpressionSchedule
		{
			set
			{
				this.AxisExpressionScheduleInternal = value;
			}
			get
			{
				return this.AxisExpressionScheduleInternal;
			}
		}
		#endregion
		#endregion
	}//fin de la classe PageBreak
}//fin du namespace Xceed.Reporting.Paper
