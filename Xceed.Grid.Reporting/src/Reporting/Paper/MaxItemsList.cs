/*
 * Stores integers such as Limits.UnlimitedItems in a RepeatedList, so a short run of values can
 * stand for a repeated or endless series read by index. Values are appended to or inserted into
 * the current sequence. ++ starts a new sequence, and * sets how often the current one repeats.
 * Cloning copies each sequence and the choice of current sequence, so later edits to the copy do
 * not reach the source.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	internal class MaxItemsList : RepeatedList, ICloneable
	{
		public MaxItemsList()
			: base()
		{
		}

		public MaxItemsList( bool createDefaultEmptySequence )
			: base( createDefaultEmptySequence )
		{
		}

		/// <summary>
		/// Uses the default base constructor, so the value goes into a sequence that repeats
		/// forever, and indices 0, 1, 2 and so on all read that value.
		/// </summary>
		public MaxItemsList( int value )
		{
			this.AddToSequence( value );
		}
		
		public MaxItemsList( params int[] values )
		{
			foreach( int value in values )
				this.AddToSequence( value );
		}

		/// <summary>
		/// Skips the default sequence and copies each source sequence into a new ArrayList with the
		/// same repetition count. The current sequence is matched by position; if the source has
		/// none, the copy stays on the last copied sequence.
		/// </summary>
		public MaxItemsList( MaxItemsList maxItemsList )
			: base( false )
		{
			foreach( RepeatedSequence sequence in maxItemsList.Sequences )
			{
				RepeatedSequence newSequence = new RepeatedSequence( new ArrayList( sequence.List ), sequence.NumRepetitions );
				this.Add( newSequence );
			}

			int sequenceIndex = maxItemsList.Sequences.IndexOf( maxItemsList.CurrentSequenceInternal );
			if( sequenceIndex >= 0 )
				this.CurrentSequenceInternal = ( RepeatedSequence )this.Sequences[ sequenceIndex ];
		}

		public int Add( int value )
		{
			return ( this.AddToSequence( value ) );
		}

		public void AddRange( params int[] values )
		{
			foreach( int value in values )
				this.AddToSequence( value );
		}

		public void Insert( int index, int value )
		{
			this.InsertToSequence( index, value );
		}

		public void ClearCurrentSequence()
		{
			RepeatedSequence sequence = this.ObtainCurrentSequence();
			sequence.List.Clear();
		}
	
		/// <summary>
		/// A negative index is ignored, and the index counts within the current sequence, not the
		/// whole list.
		/// </summary>
		public void RemoveAt( int index )
		{
			if( index >= 0 )
			{	
				RepeatedSequence sequence = this.ObtainCurrentSequence();
				sequence.List.RemoveAt( index );
			}
		}

		/// <summary>
		/// Goes through the list's linear-index lookup, so an index wraps across sequences and
		/// repetitions.
		/// </summary>
		public int this[ int index ]
		{
			get
			{
				return ( ( int )( ( IList )this )[ index ] );
			}
		}

		public void AddNewSequence( int numRepetitions, params int[] values)
		{
			base.AddNewSequence( numRepetitions );
			this.AddRange( values );
		}

		#region operators

		/// <summary>
		/// An int becomes a one-value list that repeats forever, so a plain number can be used
		/// where a MaxItemsList is expected.
		/// </summary>
		public static implicit operator MaxItemsList( int value )
		{
			return ( new MaxItemsList( value ) );
		}

		/// <summary>
		/// Changes and returns the left operand itself rather than a copy, so m + 3 also appends 3
		/// to m.
		/// </summary>
		public static MaxItemsList operator +( MaxItemsList maxItemsList, int value )
		{
			maxItemsList.Add( value );
			return ( maxItemsList );
		}

		/// <summary>
		/// Sets the repetition count of the current sequence only, e.g. a list holding [5, 3] times
		/// 2 yields 5, 3, 5, 3.
		/// </summary>
		public static MaxItemsList operator *( MaxItemsList maxItemsList, int value )
		{
			maxItemsList.NumRepetitions = value;
			return ( maxItemsList );
		}

		/// <summary>
		/// Starts a new, endlessly repeating sequence, which becomes the target of later additions.
		/// </summary>
		public static MaxItemsList operator ++( MaxItemsList maxItemsList )
		{
			maxItemsList.AddNewSequence();
			return ( maxItemsList );
		}
		#endregion operators

		#region Implementation of abstract member

		protected override RepeatedSequence CreateSequence()
		{
			return( new RepeatedSequence( new ArrayList() ) );
		}

		protected override int AddToSequence( object value, RepeatedSequence sequence )
		{
			// The unboxing cast throws InvalidCastException for a value that is not an int.
			int intValue = ( int )value;
			return ( sequence.List.Add( intValue ) );
		}

		protected override void InsertToSequence( int index, object value, RepeatedSequence sequence )
		{
			int intValue = ( int )value;
			sequence.List.Insert( index, intValue );
		}
		#endregion

		#region ICloneable interface

		public object Clone()
		{
			return ( new MaxItemsList( this ) );
		}
		#endregion
	}
}
