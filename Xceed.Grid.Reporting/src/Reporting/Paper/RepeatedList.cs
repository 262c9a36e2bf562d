/*
 * Holds an ordered list of RepeatedSequence objects and presents them as one flat list read by
 * index. Each sequence contributes its items times its repetition count, or without end. A current
 * sequence receives every addition: adding a sequence makes it current, and ObtainCurrentSequence
 * creates one on demand. Index lookup and the enumerator both wrap from the last sequence back to
 * the first, and an enumeration can be saved and resumed through IListPosition. Subclasses choose
 * how values are stored by supplying CreateSequence, AddToSequence and InsertToSequence.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	internal abstract class RepeatedList : IList, IPositionedEnumerable
	{
		#region PositionedEnumerator internal class
		/// <summary>
		/// Walks the sequences in order, delegating to each sequence's own enumerator, and can be
		/// rebuilt from a saved Position.
		/// </summary>
		public class PositionedEnumerator : IPositionedEnumerator
		{
			#region Position internal class
			/// <summary>
			/// Holds the sequence index plus the inner enumerator's own position, which is enough
			/// to resume enumeration later.
			/// </summary>
			protected class Position : IListPosition
			{
				#region Public class members
				public IList Sequences;
				public int SequenceIndex;
				public IListPosition PositionedSequenceEnumerator;
				#endregion Public class members

				#region Public methods
				public Position( IList sequences, int sequenceIndex, IPositionedEnumerator enumerator )
				{
					this.Sequences = sequences;
					this.SequenceIndex = sequenceIndex;
					// Before the first MoveNext there is no inner enumerator, so no inner position
					// is kept.
					this.PositionedSequenceEnumerator = ( enumerator != null ) ? enumerator.GetCurrentPosition() : null;
				}
				#endregion Public methods
			}
			#endregion

			public PositionedEnumerator( IList sequences )
			{
				this.Sequences = sequences;
				this.Reset();
			}

			/// <summary>
			/// Only a Position made by this enumerator type is accepted, and anything else throws
			/// InvalidCastException. The inner enumerator is rebuilt as a RepeatedSequence
			/// enumerator from its saved position.
			/// </summary>
			public PositionedEnumerator( IListPosition position )
			{
				Position pos = position as Position;
				if( pos == null )
					throw new InvalidCastException();

				this.Sequences = pos.Sequences;
				this.m_sequenceIndex = pos.SequenceIndex;
				if( pos.PositionedSequenceEnumerator != null )
					this.m_enumerator = new RepeatedSequence.PositionedEnumerator( pos.PositionedSequenceEnumerator );
				else
					this.m_enumerator = null;
			}

			#region Public IEnumerator interface
			public void Reset()
			{
				// -1 means no sequence has been entered yet, so the first MoveNext moves to index
				// 0.
				this.m_sequenceIndex = -1;
				this.m_enumerator = null;
			}

			public object Current
			{
				get
				{
					return this.m_enumerator.Current;
				}
			}

			/// <summary>
			/// Tries the current sequence first, then moves to the following sequences, wrapping
			/// from the last to the first. It stops only when it comes back to its starting
			/// sequence without finding an element. Example: A = [1] and B = [2], each repeated
			/// once, yield 1, 2, 1, 2 and so on.
			/// </summary>
			public bool MoveNext()
			{
				bool moveNext = true;
				IPositionedEnumerable enumerable = null;
				bool moveNextMustBeCalled;
				// Before the first call the start is taken as the last sequence, so one full pass
				// covers every sequence once.
				int oldSequenceIndex = ( this.m_sequenceIndex < 0 ) ? this.Sequences.Count - 1 : this.m_sequenceIndex;

				do
				{
					if( this.m_enumerator != null )
					{
						moveNext = this.m_enumerator.MoveNext();
						if( moveNext )
							break;
					}

					int count = this.Sequences.Count;
					// Wrapping to 0 is what makes the enumeration cycle; with no sequences at all
					// it returns false.
					if( ++this.m_sequenceIndex >= count )
					{
						this.m_sequenceIndex = 0;
						moveNext = ( count > 0 );
						if( !moveNext )
							break;
					}

					
					enumerable = ( IPositionedEnumerable )this.Sequences[ this.m_sequenceIndex ];
					// Passing null asks for a fresh enumerator that starts at the beginning of the
					// sequence.
					this.m_enumerator = enumerable.GetEnumerator( null );
					this.m_enumerator.Reset();
					moveNext = this.m_enumerator.MoveNext();
					if( moveNext )
						break;

					// An empty sequence is skipped unless it is the starting one, which ends the
					// search.
					if( this.m_sequenceIndex != oldSequenceIndex )
						moveNextMustBeCalled = true;
					else
					{
						moveNextMustBeCalled = false;
						moveNext = false;
					}
				}
				while( moveNextMustBeCalled );

				return moveNext;
			}
			#endregion


			#region IPositionedEnumerator interface
			public IListPosition GetCurrentPosition()
			{
				return new Position( this.Sequences, this.m_sequenceIndex, this.m_enumerator );
			}
			#endregion

			#region Protected members
			protected IList Sequences;
			protected int m_sequenceIndex;
			protected IPositionedEnumerator m_enumerator;
			#endregion Members
		}
		#endregion

		/// <summary>
		/// The default sequence repeats without end.
		/// </summary>
		public RepeatedList()
			: this( true )
		{
		}

		public RepeatedList( bool createDefaultEmptySequence )
		{
			this.Sequences = new ArrayList( 1 );
			if( createDefaultEmptySequence )
				this.AddNewSequence();
		}

		public void ClearAll()
		{
			// Unlike IList.Clear, this leaves no sequence; the next addition creates one through
			// ObtainCurrentSequence.
			this.Sequences.Clear();
			this.CurrentSequenceInternal = null;
		}

		/// <summary>
		/// Reads and writes the repetition count of the current sequence only.
		/// </summary>
		public int NumRepetitions
		{
			get
			{
				return ( this.CurrentSequenceInternal.NumRepetitions );
			}

			set
			{
				this.CurrentSequenceInternal.NumRepetitions = value;
			}
		}

		public void AddNewSequence()
		{
			// -1 means the new sequence repeats without end.
			this.AddNewSequence( -1 );
		}

		public void AddNewSequence( int numRepetitons )
		{
			RepeatedSequence sequence = this.CreateSequence();
			sequence.NumRepetitions = numRepetitons;
			this.Add( sequence );
		}
			
		/// <summary>
		/// Two lists are equal when they have the same number of sequences and each pair of
		/// sequences is equal in order; which sequence is current is not compared.
		/// </summary>
		public override bool Equals(object o)
		{
			bool equal;
			RepeatedList repList = o as RepeatedList;
			if( repList == null )
				return ( false );

			equal = ( this.Sequences.Count == repList.Sequences.Count );
			if( equal )
			{
				int c = this.Sequences.Count;
				for( int i = 0; i < c; ++i )
				{
					if( !this.Sequences[ i ].Equals( repList.Sequences[ i ] ) )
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
			// Equal lists have equal sequence counts, so this hash agrees with Equals.
			return ( this.Sequences.Count );
		}

		#region IList interface

		bool IList.IsReadOnly
		{
			get
			{
				return ( true );
			}
		}

		/// <summary>
		/// Reads and writes go through GetIndexInSequence, so an index past the end wraps around;
		/// only a list with no items throws ArgumentOutOfRangeException.
		/// </summary>
		object IList.this[ int index ]
		{
			get
			{
				RepeatedSequence sequence;
				if( this.GetIndexInSequence( index, out sequence, out index ) )
					return ( sequence.List[ index ] );
				else
					throw new ArgumentOutOfRangeException();
			}

			set
			{
				RepeatedSequence sequence;
				if( this.GetIndexInSequence( index, out sequence, out index ) )
					sequence.List[ index ] = value;
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Subtracts each sequence's Count from the index until one sequence contains it, then
		/// reduces the remainder modulo that sequence's item count. If no sequence contains it, the
		/// loop starts over with the reduced index, so indices wrap around the whole list. Example:
		/// with A = [5, 7] repeated twice (Count 4) and B = [3] endless, index 3 gives A[1] = 7 and
		/// index 5 gives B[0] = 3. With A alone, index 6 becomes 2 after one pass, and 2 % 2 = 0
		/// gives A[0] = 5.
		/// </summary>
		protected bool GetIndexInSequence( int linearIndex,
										out RepeatedSequence sequence,
										out int indexInSequence )
		{
			sequence = null;
			indexInSequence = -1;

			int oldLinearIndex, savedLinearIndex, count;
			savedLinearIndex = linearIndex;

			do
			{
				oldLinearIndex = linearIndex = savedLinearIndex;

				foreach( RepeatedSequence currSequence in this.Sequences )
				{
					count = currSequence.Count;
					if( savedLinearIndex < count )
					{
						count = currSequence.List.Count;
						savedLinearIndex %= count;
						sequence = currSequence;
						indexInSequence = savedLinearIndex;
						return ( true );
					}
					else
						savedLinearIndex -= count;
				}

			} while( linearIndex != savedLinearIndex );

			// Reached when a pass left the index unchanged, meaning every sequence was empty, so
			// nothing can contain it.
			return ( false );
		}

		void IList.RemoveAt( int index )
		{
		}

		void IList.Insert( int index, object value )
		{
		}

		void IList.Remove( object value )
		{
		}

		bool IList.Contains( object value )
		{
			return ( false );
		}

		void IList.Clear()
		{
			// Leaves a single fresh endless sequence as current rather than none.
			this.Sequences.Clear();
			AddNewSequence();
		}

		int IList.IndexOf( object value )
		{
			return ( 0 );
		}

		int IList.Add( object value )
		{
			// Appends to the current sequence, creating one if the list has none.
			return ( this.AddToSequence( value, this.ObtainCurrentSequence() ) );
		}

		bool IList.IsFixedSize
		{
			get
			{
				return ( false );
			}
		}
		#endregion

		#region ICollection interface

		bool ICollection.IsSynchronized
		{
			get
			{
				return ( false );
			}
		}

		/// <summary>
		/// Adds up the Count of each sequence. An endless sequence reports Int32.MaxValue, which is
		/// returned at once, so later sequences are not counted.
		/// </summary>
		int ICollection.Count
		{
			get
			{
				int count = 0;
				int subCount;

				foreach( RepeatedSequence sequence in this.Sequences )
				{
					subCount = sequence.Count;
					if( subCount >= Int32.MaxValue )
					{
						count = subCount;
						break;
					}
					else
						count += subCount;
				}

				return ( count );
			}
		}

		void ICollection.CopyTo( Array array, int index )
		{
		}

		object ICollection.SyncRoot
		{
			get
			{
				return ( null );
			}
		}

		#endregion

		#region IEnumerable interface

		public IEnumerator GetEnumerator()
		{
			return ( new PositionedEnumerator( this.Sequences ) );
		}

		#endregion

		#region IPositionedEnumerable interface

		public IPositionedEnumerator GetEnumerator( IListPosition position )
		{
			// A null position starts from the beginning; otherwise enumeration resumes at the
			// saved position.
			if( position == null )
				return ( new PositionedEnumerator( this.Sequences ) );
			else
				return ( new PositionedEnumerator( position ) );
		}

		#endregion


		/// <summary>
		/// The added sequence becomes current, so later values go into it.
		/// </summary>
		protected void Add( RepeatedSequence sequence )
		{
			this.Sequences.Add( sequence );
			this.CurrentSequenceInternal = sequence;
		}

		protected int AddToSequence( object value )
		{
			RepeatedSequence sequence = ObtainCurrentSequence();

			return ( this.AddToSequence( value, sequence ) );
		}

		protected void InsertToSequence( int index, object value )
		{
			RepeatedSequence sequence = ObtainCurrentSequence();

			InsertToSequence( index, value, sequence );
		}

		public RepeatedSequence ActiveSequence
		{
			get
			{
				return ( this.CurrentSequenceInternal );
			}
		}

		/// <summary>
		/// Makes sure a current sequence exists by creating an endless one when there is none, e.g.
		/// after ClearAll.
		/// </summary>
		public RepeatedSequence ObtainCurrentSequence()
		{
			if( this.CurrentSequenceInternal == null )
				this.AddNewSequence();

			return ( this.CurrentSequenceInternal );
		}

		/// <summary>
		/// Enumerators keep this same ArrayList, so they see sequences added after they were
		/// created.
		/// </summary>
		protected ArrayList Sequences;
		/// <summary>
		/// Target of additions; it is null after ClearAll until ObtainCurrentSequence runs.
		/// </summary>
		protected RepeatedSequence CurrentSequenceInternal;
		public RepeatedSequence CurrentSequence { get { return ( this.CurrentSequenceInternal ); } }

		protected abstract int AddToSequence( object avalue, RepeatedSequence sequence );

		protected abstract void InsertToSequence( int index, object value, RepeatedSequence sequence );

		protected abstract RepeatedSequence CreateSequence();
	}
}
