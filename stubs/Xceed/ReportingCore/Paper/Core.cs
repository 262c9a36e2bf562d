/*
 * Stand-in for smaller pieces of the Xceed reporting core (Xceed.Reporting.Paper): the
 * BindToElementExpression attribute, BooleanObject, list positions, element container lists,
 * layouter and border marker interfaces, margin frames and keep-together data.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	[AttributeUsage( AttributeTargets.All, AllowMultiple = true )]
	internal class BindToElementExpressionAttribute : Attribute
	{
		public BindToElementExpressionAttribute( string expression, string schedule ) { this.Expression = expression; this.Schedule = schedule; }
		public string Expression;
		public string Schedule;
	}

	internal class BooleanObject
	{
		public bool Value;
		public BooleanObject() { }
		public BooleanObject( bool value ) { this.Value = value; }

		public static implicit operator BooleanObject( bool value ) { return new BooleanObject( value ); }
	}

	internal interface IListPosition { }

	internal interface IVerticalBorder { }
	internal interface IHorizontalBorder { }
	internal interface ILayeredBorder { }
	internal interface IVerticalLayouter { }
	internal interface IHorizontalLayouter { }
	internal interface ILayeredLayouter { }
	internal interface I2DLayouter { }

	/// <summary>The element containers a container element lays out in turn, read from a position.</summary>
	internal class ElementContainerList : ArrayList, IPositionedEnumerable
	{
		public IPositionedEnumerator GetEnumerator( IListPosition position )
		{
			return new PositionedEnumerator( this, position as Position );
		}

		private class Position : IListPosition
		{
			public readonly int Index;
			public Position( int index ) { this.Index = index; }
		}

		private class PositionedEnumerator : IPositionedEnumerator
		{
			private readonly ArrayList list;
			private readonly int start;
			private int index;

			public PositionedEnumerator( ArrayList list, Position position )
			{
				this.list = list;
				this.start = position == null ? -1 : position.Index - 1;
				this.index = this.start;
			}

			public object Current { get { return this.list[ this.index ]; } }
			public bool MoveNext() { return ++this.index < this.list.Count; }
			public void Reset() { this.index = this.start; }
			public IListPosition GetCurrentPosition() { return new Position( this.index ); }
		}
	}

	internal class KeepTogetherData { }

	/// <summary>Space kept free inside an area's bounds.</summary>
	internal class MarginFrame
	{
		public double Left;
		public double Top;
		public double Right;
		public double Bottom;
	}
}
