/*
 * Pairs a list of items with a repetition count and enumerates the items that many times, or
 * endlessly when the count is negative. Count reports the resulting length, which is
 * Int32.MaxValue when endless. The enumerator can hand out a copy of its position and be rebuilt
 * from one, which RepeatedList uses to resume enumeration.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	internal class RepeatedSequence : IEnumerable, IPositionedEnumerable
	{
		#region PositionedEnumerator internal class
		public class PositionedEnumerator : IPositionedEnumerator
		{
			#region Position internal class
			/// <summary>
			/// Repetition counts down the passes left and is set to NumRepetitions on Reset.
			/// </summary>
			protected class Position : IListPosition
			{
				#region Public class members
				public RepeatedSequence Sequence;
				public int Index;
				public int Repetition;
				#endregion Public class members

				#region Public methods
				public Position( RepeatedSequence sequence )
				{
					this.Sequence = sequence;
					this.Index = 0;
					this.Repetition = 0;
				}

				public Position( Position position )
				{
					this.Sequence = position.Sequence;
					this.Index = position.Index;
					this.Repetition = position.Repetition;
				}
				#endregion Public methods
			}
			#endregion

			public PositionedEnumerator( RepeatedSequence sequence )
			{
				// NumRepetitions is read at Reset, so a later change to it takes effect only after
				// another Reset.
				this.m_data = new Position( sequence );
				this.Reset();
			}

			public PositionedEnumerator( IListPosition position )
			{
				Position pos = position as Position;
				if( pos == null )
					throw new InvalidCastException();

				// Copies the saved position, so advancing this enumerator leaves the saved one
				// unchanged.
				this.m_data = new Position( pos );
			}

			#region Public IEnumerator interface
			public void Reset()
			{
				this.m_data.Repetition = this.m_data.Sequence.NumRepetitions;
				this.m_data.Index = -1;
			}

			public object Current
			{
				get
				{
					int count = this.m_data.Sequence.List.Count;

					// Past the end it returns null rather than throwing.
					if( this.m_data.Index < count )
						return ( this.m_data.Sequence.List[ this.m_data.Index ] );
					else
						return null;
				}
			}

			/// <summary>
			/// At the end of the items it uses up one repetition; with NumRepetitions 2 and items
			/// [a, b] it yields a, b, a, b and then false. A negative count is never decremented,
			/// so the items cycle forever, while an empty list stops at once.
			/// </summary>
			public bool MoveNext()
			{
				bool moveNext = true;

				int count = this.m_data.Sequence.List.Count;
				if( ++this.m_data.Index >= count )
				{
					moveNext = ( this.m_data.Repetition >= 0 ? --this.m_data.Repetition > 0 : true );
					if( moveNext )
					{
						this.m_data.Index = 0;
						moveNext = ( count > 0 );
					}
				}

				return ( moveNext );
			}
			#endregion

			#region IPositionedEnumerator interface
			public IListPosition GetCurrentPosition()
			{
				// Returns a copy, so later MoveNext calls do not change the captured position.
				return new Position( this.m_data);
			}
			#endregion

			#region Protected members
			protected Position m_data;	
			#endregion Members

		}
		#endregion

		public RepeatedSequence( IList list )
		{
			this.List = list;
			// Sets NumRepetitions to -1.
			this.InfiniteRepetition = true;
		}

		public RepeatedSequence( IList list, int repetitions)
		{
			this.List = list;
			this.NumRepetitions = repetitions;
		}

		public override bool Equals(object o)
		{
			bool equal;
			RepeatedSequence repSeq = o as RepeatedSequence;
			if( repSeq == null )
				return false;

			// Two sequences are equal when their repetition counts match and their items, compared
			// in order with Equals, all match.
			equal = ( ( this.NumRepetitions == repSeq.NumRepetitions  ) &&
					  ( this.List.Count == repSeq.List.Count ) );

			if( equal )
			{
				int c = this.List.Count;
				for( int i = 0; i < c; ++i )
				{
					if( !this.List[ i ].Equals( repSeq.List[ i ] ) )
					{
						equal = false;
						break;
					}
				}
			}

			return ( equal );
		}
	
		public override int GetHashCode()
		{
			// Uses only values that Equals also compares, so equal sequences get the same hash.
			return ( this.NumRepetitions ^ this.List.Count );
		}

		#region IEnumerable interface

		public IEnumerator GetEnumerator()
		{
			return (new PositionedEnumerator( this ));
		}

		#endregion

		#region IPositionedEnumerable interface

		public IPositionedEnumerator GetEnumerator( IListPosition position )
		{
			if( position == null )
				return ( new PositionedEnumerator( this ) );
			else
				return ( new PositionedEnumerator( position ) );
		}
		#endregion

		/// <summary>
		/// Items times repetitions, e.g. 3 items repeated 4 times gives 12. An endless non-empty
		/// sequence gives Int32.MaxValue, and an empty one gives 0 whatever the count.
		/// </summary>
		public int Count
		{
			get
			{
				int count = this.List.Count;

				if( count > 0 )
				{
					if( this.InfiniteRepetition )
						count = Int32.MaxValue;
					else
						count *= this.NumRepetitions;
				}

				return ( count );
			}
		}		

		public bool InfiniteRepetition
		{
			get
			{
				return ( this.NumRepetitions < 0 );
			}

			set
			{
				// Turning it off changes an endless count to 1 and leaves a finite count as it is.
				if( value )
					this.NumRepetitions = -1;
				else if( this.NumRepetitions < 0 )
					this.NumRepetitions = 1;
			}
		}

		public IList List;
		/// <summary>
		/// A negative value means endless; RepeatedList.AddNewSequence() uses -1.
		/// </summary>
		public int NumRepetitions;
	}
}
