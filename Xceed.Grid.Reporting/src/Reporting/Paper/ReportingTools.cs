/*
 * Provides the sizing, spacing and snapping pieces that a report container uses during layout.
 * SizeLimits holds minimum, maximum and default sizes, and it can merge the valid parts of one set
 * into another. SpacingList stores float gaps in sequences that can repeat. StepRule pulls a
 * position down to a grid of fixed steps inside a range and reports how far the position may move
 * to the neighbouring grid lines. StepRuleCollection keeps rules ordered by range, picks the rule
 * that covers a value, and otherwise just clips the value to min and max. ElementContainer packs
 * its boolean and two-bit layout settings into the inherited Flags integer and pairs each setting
 * with an optional expression and an ExpressionSchedule.
 */
using System;
using System.Collections;
using System.ComponentModel;

using Xceed.Reporting.Paper;

namespace Xceed.Reporting.Paper
{
  /// <summary>
  /// Minimum, maximum and default sizes of an element. When the copy constructors are given null,
  /// they fall back to Clear instead of copying. The numeric constructors build the three sizes
  /// from raw widths and heights.
  /// </summary>
  internal class SizeLimits : MinMax
  {
    public SizeLimits()
    {
      this.Clear();
    }

    public SizeLimits( SizeLimits sizeLimits )
    {
      if( sizeLimits != null )
      {
        this.CopyFrom( sizeLimits );
        return;
      }
      this.Clear();
    }

    public SizeLimits( MinMax minmax )
    {
      if( minmax != null )
      {
        this.CopyFrom( minmax );
        return;
      }
      this.Clear();
    }

    public SizeLimits( MinMax.Struct minmax )
    {
      this.CopyFrom( minmax );
    }

    public SizeLimits( SizeD minSize, SizeD maxSize, SizeD defaultSize )
    {
      this.CopyFrom( minSize, maxSize, defaultSize );
    }

    public SizeLimits( double minSize, double maxSize, double defaultSize )
    {
      this.CopyFrom( minSize, maxSize, defaultSize );
    }

    /// <summary>
    /// Fixed size: minimum, maximum and default all take the given size.
    /// </summary>
    public SizeLimits( SizeD size )
    {
      this.CopyFrom( size, size, size );
    }

    public SizeLimits( double width, double height )
    {
      this.CopyFrom( new SizeD( width, height ) );
    }

    public SizeLimits( double minWidth, double minHeight, double maxWidth, double maxHeight, double defaultWidth, double defaultHeight )
    {
      this.CopyFrom( minWidth, minHeight, maxWidth, maxHeight, defaultWidth, defaultHeight );
    }

    /// <summary>
    /// Square limits: 5 gives 5 by 5 for minimum, maximum and default alike.
    /// </summary>
    public SizeLimits( double size )
    {
      SizeD newSize = new SizeD( size, size );

      this.MinSize = newSize;
      this.MaxSize = newSize;
      this.DefaultSize = newSize;
    }

    /// <summary>
    /// Lets a MinMax.Struct stand wherever a SizeLimits is expected, and builds a new SizeLimits on
    /// each conversion.
    /// </summary>
    public static implicit operator SizeLimits( MinMax.Struct minmax )
    {
      return new SizeLimits( minmax );
    }

    /// <summary>
    /// Merges source into dest in place and returns dest, so `a &amp; b` changes a. Each of the six
    /// width and height components is copied only when Limits.IsSizeValid accepts it, so a
    /// component of source that fails the check leaves dest's value as it was. Merging an instance
    /// with itself changes nothing.
    /// </summary>
    public static SizeLimits operator &( SizeLimits dest, SizeLimits source )
    {
      if( !object.ReferenceEquals( dest, source ) )
      {
        if( Limits.IsSizeValid( source.MinSize.Width ) )
          dest.MinSize.Width = source.MinSize.Width;

        if( Limits.IsSizeValid( source.MinSize.Height ) )
          dest.MinSize.Height = source.MinSize.Height;

        if( Limits.IsSizeValid( source.MaxSize.Width ) )
          dest.MaxSize.Width = source.MaxSize.Width;

        if( Limits.IsSizeValid( source.MaxSize.Height ) )
          dest.MaxSize.Height = source.MaxSize.Height;

        if( Limits.IsSizeValid( source.DefaultSize.Width ) )
          dest.DefaultSize.Width = source.DefaultSize.Width;

        if( Limits.IsSizeValid( source.DefaultSize.Height ) )
          dest.DefaultSize.Height = source.DefaultSize.Height;
      }
      return dest;
    }
  }

  /// <summary>
  /// Float spacing values held as RepeatedSequence objects, each with its own ArrayList of values
  /// and a repetition count. The overrides at the end of the class store every value in a
  /// sequence's list as a boxed float. Clear and RemoveAt act on the sequence returned by
  /// ObtainCurrentSequence.
  /// </summary>
  internal class SpacingList : RepeatedList, ICloneable
  {
    public SpacingList()
    {
    }

    public SpacingList( float value )
    {
      this.AddToSequence( value );
    }

    public SpacingList( params float[] values )
    {
      foreach( float value in values )
      {
        this.AddToSequence( value );
      }
    }

    /// <summary>
    /// Copies the structure: each sequence gets a new ArrayList with the same float values and the
    /// same NumRepetitions, so later edits to one list leave the other alone. The current sequence
    /// is matched by position, because the copied sequences are new objects and cannot be found by
    /// reference.
    /// </summary>
    public SpacingList( SpacingList spacingList )
    {
      foreach( RepeatedSequence repeatedSequence in spacingList.Sequences )
      {
        RepeatedSequence newRepeatedSequence = new RepeatedSequence( new ArrayList( repeatedSequence.List ), repeatedSequence.NumRepetitions );

        this.Add( newRepeatedSequence );
      }

      // IndexOf gives -1 when the source's current sequence is not among its Sequences; in that
      // case the copy's current sequence is not changed.
      int index = spacingList.Sequences.IndexOf( spacingList.CurrentSequenceInternal );

      if( index >= 0 )
      {
        this.CurrentSequenceInternal = ( RepeatedSequence )( this.Sequences[ index ] );
      }
    }

    public int Add( float value )
    {
      return this.AddToSequence( value );
    }

    public void AddRange( params float[] values )
    {
      foreach( float value in values )
      {
        this.AddToSequence( value );
      }
    }

    public void Insert( int index, float value )
    {
      this.InsertToSequence( index, value );
    }

    /// <summary>
    /// Empties only the current sequence's values; other sequences and their repetition counts
    /// remain.
    /// </summary>
    public void Clear()
    {
      RepeatedSequence sequence = this.ObtainCurrentSequence();

      sequence.List.Clear();
    }

    /// <summary>
    /// A negative index is ignored. The index counts within the current sequence only.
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
    /// Reads through the IList view of this list and unboxes the value to float. There is no
    /// setter, so values change only through Add, AddRange, Insert, RemoveAt and Clear.
    /// </summary>
    public float this[ int index ]
    {
      get
      {
        IList list = this;

        return ( float )( list[ index ] );
      }
    }

    /// <summary>
    /// Passes -1 as the repetition count to the base, then adds the values. The ++ operator calls
    /// this overload with no values.
    /// </summary>
    public void AddNewSequence( params float[] values )
    {
      base.AddNewSequence( -1 );
      this.AddRange( values );
    }

    public void AddNewSequence( int numRepetitions, params float[] values )
    {
      base.AddNewSequence( numRepetitions );
      this.AddRange( values );
    }

    /// <summary>
    /// Lets a float stand for a one-value list, as in the container's default (SpacingList)8f. Each
    /// conversion creates a new list.
    /// </summary>
    public static implicit operator SpacingList( float value )
    {
      return new SpacingList( value );
    }

    /// <summary>
    /// Mutates the left operand and returns it, so `s + 2f` alone already changes s. Any container
    /// that shares that instance sees the change.
    /// </summary>
    public static SpacingList operator +( SpacingList spacingList, float value )
    {
      spacingList.Add( value );
      return spacingList;
    }

    /// <summary>
    /// Assigns NumRepetitions on the operand rather than multiplying it: `s * 3 * 2` leaves the
    /// count at 2.
    /// </summary>
    public static SpacingList operator *( SpacingList spacingList, int value )
    {
      spacingList.NumRepetitions = value;
      return spacingList;
    }

    /// <summary>
    /// Starts a new, empty sequence on the operand and returns the same instance. The prefix and
    /// postfix forms both mutate that object.
    /// </summary>
    public static SpacingList operator ++( SpacingList spacingList )
    {
      spacingList.AddNewSequence();
      return spacingList;
    }

    /// <summary>
    /// Every new sequence gets its own empty ArrayList, so sequences never share storage.
    /// </summary>
    protected override RepeatedSequence CreateSequence()
    {
      return new RepeatedSequence( new ArrayList() );
    }

    /// <summary>
    /// Unboxes with a direct float cast, so a boxed value of any other numeric type would throw
    /// InvalidCastException. The public Add and AddRange methods only pass floats.
    /// </summary>
    protected override int AddToSequence( object value, RepeatedSequence sequence )
    {
      float floatValue = ( float )( value );
      return sequence.List.Add( floatValue );
    }

    protected override void InsertToSequence( int index, object value, RepeatedSequence sequence )
    {
      float floatValue = ( float )( value );
      sequence.List.Insert( index, floatValue );
    }

    /// <summary>
    /// Returns a structural copy made by the copy constructor, which also carries over which
    /// sequence is current.
    /// </summary>
    public object Clone()
    {
      return new SpacingList( this );
    }
  }

  /// <summary>
  /// One snapping band: positions between From and To are pulled down to the grid lines From +
  /// k·Step. Besides the snapped position, the Snap methods report negativeDelta and positiveDelta.
  /// These give the room from that position to the next grid line or range end below and above it.
  /// The adjustment overload uses them to decide whether a move crosses a line.
  /// </summary>
  internal class StepRule : IComparable
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public StepRule()
    {
      this.From = 0.0;
      this.To = double.PositiveInfinity;
      this.Step = 0.0;
    }

    /// <summary>
    /// Constructor for step range
    /// </summary>
    /// <param name="from">minimum boundary follow by this step</param>
    /// <param name="to">maximum boundary follow by this step</param>
    /// <param name="step">step</param>
    public StepRule( double from, double to, double step )
    {
      this.From = from;
      this.To = to;
      this.Step = step;
    }

    /// <summary>
    /// Constructor for open-ended step range
    /// </summary>
    /// <param name="from">minimum boundary follow by this step</param>
    /// <param name="step">step</param>
    public StepRule( double from, double step )
    {
      this.From = from;
      this.To = double.PositiveInfinity;
      this.Step = step;
    }

    /// <summary>
    /// Constructor for open-ended step range from zero
    /// </summary>
    /// <param name="step">step</param>
    public StepRule( double step )
    {
      this.From = 0.0;
      this.To = double.PositiveInfinity;
      this.Step = step;
    }

    /// <summary>
    /// Use in sorting, sort first by From and then by To
    /// </summary>
    /// <param name="o">StepRule object to compare to</param>
    /// <returns>-1 : got to before 'o', 0 : equal, 1 : got to after 'o'</returns>
    public int CompareTo( object o )
    {
      double comparison;
      StepRule sr = o as StepRule;
      if( sr != null )
      {
        // Orders by From, then by To, using only the sign of the difference. Anything that is not
        // a StepRule, null included, makes this rule compare greater.
        comparison = this.From - sr.From;
        if( comparison == 0.0 )
          comparison = this.To - sr.To;
      }
      else
        comparison = 1;

      // Two open-ended rules with the same From subtract Infinity from Infinity, which gives NaN.
      // NaN fails both tests, so such rules compare equal.
      if( comparison < 0 )
        return -1;
      else if( comparison > 0 )
        return 1;
      else
        return 0;
    }

    /// <summary>
    /// Compute the deltas to be added to snap 'value' to grid by this step in the given min max
    /// </summary>
    /// <param name="from">actual minimum value in computation</param>
    /// <param name="to">actual maximum value in computation</param>
    /// <param name="value">value to adjust</param>
    /// <param name="negativeDelta">distance 'value' would have to travel to get back to grid (negative)</param>
    /// <param name="positiveDelta">distance 'value' would have to travel to get to next grid line (positive)</param>
    protected void ComputeDeltas( double from, double to, ref double value, out double negativeDelta, out double positiveDelta )
    {
      // Works on a value that should already be on the grid, and clamps it into from..to. Example
      // with From 0, Step 12 and range 0..100: value 48 gets positiveDelta 12 and negativeDelta
      // -12. Value 96 is the last full grid line, so it gets positiveDelta 100 - 96 = 4.
      if( value >= from )
      {
        // in the snapping interval
        if( value >= to )
        {
          // at the end of the snapping interval
          value = to;
          positiveDelta = 0;
        }
        else
        {
          // inside the snapping interval
          double offset = to - ( ( to - this.m_from ) % this.m_step );
          // When the last grid line falls below from, as in a narrow min..max window, the whole
          // window counts as the final partial step.
          if( offset < from )
          {
            offset = from;
          }
          if( value < offset || double.IsNaN( offset ) )
          {
            positiveDelta = this.m_step;
          }
          else
          {
            positiveDelta = to - value;
          }
        }
        // negative delta
        double offset2 = from + this.m_step;
        if( offset2 > to )
        {
          offset2 = to;
        }
        if( value > offset2 )
        {
          negativeDelta = -this.m_step;
        }
        else
        {
          negativeDelta = from - value;
        }
      }
      else
      {
        // before the snapping interval, clip value to beginning of the snapping interval
        value = from;
        // A value clipped up to from can move a full step upward but has no room downward.
        positiveDelta = this.m_step;
        negativeDelta = 0;
      }
    }

    /// <summary>
    /// Snap a value to the step grid
    /// </summary>
    /// <param name="value">ref value to snap</param>
    /// <returns>the delta applied</returns>
    public double Snap( ref double value )
    {
      // Uses the rule's own From and To as the range and throws the deltas away.
      double negativeDelta;
      double positiveDelta;
      return this.SnapCore( this.From, this.To, ref value, out negativeDelta, out positiveDelta );
    }

    /// <summary>
    /// Snap a value to the step grid
    /// </summary>
    /// <param name="value">ref value to snap</param>
    /// <param name="negativeDelta">distance 'value' had to travel to get back to grid (negative)</param>
    /// <param name="positiveDelta">distance 'value' had to travel to get to next grid line (positive)</param>
    /// <param name="min">final value cannot fall bellow this min</param>
    /// <param name="max">final cannot go above this max</param>
    /// <returns>the delta applied</returns>
    public double Snap( ref double value, out double negativeDelta, out double positiveDelta, double min, double max )
    {
      // Narrows the rule's band to its overlap with min..max. For example, From 10, To 50, min 0
      // and max 40 give the range 10..40.
      double from = ( ( min >= this.From ) ? min : this.From );
      double to = ( ( max <= this.To ) ? max : this.To );
      return this.SnapCore( from, to, ref value, out negativeDelta, out positiveDelta );
    }

    /// <summary>
    /// Returns the original value minus its final position. The result is positive when the value
    /// was pulled down to a grid line and negative when it was raised to from: with From 0 and Step
    /// 12, 50 becomes 48 and 2 is returned.
    /// </summary>
    protected double SnapCore( double from, double to, ref double value, out double negativeDelta, out double positiveDelta )
    {
      // The remainder floors values at or above m_from onto the grid. C# keeps the dividend's
      // sign, so a value below m_from moves up instead: 3 with m_from 10 and Step 4 becomes 6, and
      // ComputeDeltas then raises it to from. A value past To is only floored: 105 with To 100
      // lands on 96.
      double clipped;
      double initialFlow = value;

      // snap to grid (or clip to beginning of the snapping interval)
      double flow = initialFlow - ( ( initialFlow - this.m_from ) % this.m_step );

      // find out how much value is left where it is and how much you
      // would need to move outside of the grid to get to the next
      // above grid line or below one
      this.ComputeDeltas( from, to, ref flow, out negativeDelta, out positiveDelta );

      // compute the clipping delta
      clipped = value - flow;
      value = flow;

      return clipped;
    }

    /// <summary>
    /// Same as Snap( ref value, out negativeDelta, out positiveDelta, min, max) but apply the adjustment value 
    /// </summary>
    public double Snap( ref double validValue, double adjustment, out double negativeDelta, out double positiveDelta, double min, double max )
    {
      // Moves validValue by adjustment while staying on the grid. If the move fits within the room
      // reported around validValue, validValue is left as it is and the whole adjustment is
      // returned. Otherwise the target is snapped back toward validValue and the leftover is
      // returned. With From 0, Step 12 and validValue 48: +5 returns 5 and keeps 48; +20 aims at
      // 68, lands on 60 and returns 8; -20 aims at 28, is raised to 36 and returns 0.
      double flow;
      double clipped;

      double from = ( ( min >= this.From ) ? min : this.From );
      double to = ( ( max <= this.To ) ? max : this.To );

      // snap valid value to the grid
      flow = validValue;
      // Only the deltas are kept from this call; they measure the room below and above validValue.
      // flow is overwritten on the next step.
      this.ComputeDeltas( from, to, ref flow, out negativeDelta, out positiveDelta );

      // snap valid value + adjustment to the grid
      flow = validValue + adjustment;

      bool flags;
      if( adjustment < 0 )
      {
        flags = ( ( adjustment < negativeDelta ) ? true : false );
        if( flags )
        {
          // one extra row must be snapped
          double remainder = ( flow - this.m_from ) % this.m_step;
          if( remainder != 0.0 )
          {
            flow -= remainder;
            flow += this.m_step;
          }
        }
      }
      else
        flags = ( ( adjustment > positiveDelta ) ? true : false );

      if( flags )
      {
        // cannot snap last row to the grid because the size is not inside valid range
        // snapping must occur to a valid row in order for the paginator to correctly paginate
        validValue = flow;
        clipped = this.SnapCore( from, to, ref validValue, out negativeDelta, out positiveDelta );
      }
      else
      {
        // validFull can be snap to the grid if needed
        clipped = adjustment;
      }

      return clipped;
    }

    /// <summary>
    /// Step from value
    /// </summary>
    public double From
    {
      get
      {
        return this.m_from;
      }
      set
      {
        this.m_from = value;
      }
    }

    /// <summary>
    /// Step to value
    /// </summary>
    public double To
    {
      get
      {
        return this.m_to;
      }
      set
      {
        this.m_to = value;
      }
    }

    /// <summary>
    /// Actual step of snapping, same unit as value
    /// </summary>
    public double Step
    {
      get
      {
        return this.m_step;
      }
      set
      {
        this.m_step = value;
      }
    }

    protected double m_from;
    protected double m_to;
    protected double m_step;
  }

  /// <summary>
  /// Step rules kept sorted by From and then To through Add, so the Snap methods can search from
  /// the last rule backwards. The indexer setter and the inherited List view write into the inner
  /// list without sorting, so after using them the caller must keep that order.
  /// </summary>
  internal class StepRuleCollection : System.Collections.CollectionBase
  {
    public StepRuleCollection()
    {
    }

    public StepRuleCollection( StepRule item )
    {
      this.Add( item );
    }

    /// <summary>
    /// Each item is cast to StepRule, so a collection holding any other type throws
    /// InvalidCastException. Null items reach Add, which skips them.
    /// </summary>
    public StepRuleCollection( ICollection stepRules )
    {
      foreach( StepRule item in stepRules )
        this.Add( item );
    }

    public StepRuleCollection( params StepRule[] stepRules )
    {
      foreach( StepRule item in stepRules )
        this.Add( item );
    }

    public StepRuleCollection( double from, double to, double step )
    {
      this.Add( new StepRule( from, to, step ) );
    }

    public StepRuleCollection( double from, double step )
    {
      this.Add( new StepRule( from, step ) );
    }

    public StepRuleCollection( double step )
    {
      this.Add( new StepRule( step ) );
    }

    public static implicit operator StepRuleCollection( StepRule rule )
    {
      return new StepRuleCollection( rule );
    }

    /// <summary>
    /// Add a StepRule to the collection
    /// </summary>
    /// <param name="from">step from value</param>
    /// <param name="to">step to value</param>
    /// <param name="step">step value</param>
    /// <returns>index where the StepRule has be inserted, used for internal algorithms</returns>>
    public int Add( double from, double to, double step )
    {
      StepRule item = new StepRule( from, to, step );
      return this.Add( item );
    }

    /// <summary>
    /// Add a StepRule to the collection
    /// </summary>
    /// <param name="item">the StepRule to be added</param>
    /// <returns>index where the StepRule has be inserted, used for internal algorithms</returns>>
    public int Add( StepRule item )
    {
      // Walks back from the last rule while the new rule compares lower, then inserts just after
      // the rule where the walk stopped; a rule equal to an existing one therefore goes after it.
      // On an empty collection, or when the new rule is lowest, the index is 0. Null is not added,
      // and -1 is returned for it.
      int insertAt;
      if( item != null )
      {
        int count = this.InnerList.Count;
        insertAt = count - 1;
        while( insertAt >= 0 && item.CompareTo( this.InnerList[ insertAt ] ) < 0 )
        {
          insertAt--;
        }

        if( insertAt < 0 )
          insertAt = 0;
        else
          insertAt++;
        if( insertAt > count )
          insertAt = count;

        this.InnerList.Insert( insertAt, item );
      }
      else
        insertAt = -1;

      return insertAt;
    }

    /// <summary>
    /// Remove the stepRule from the collection.
    /// </summary>
    public void Remove( StepRule item )
    {
      if( item != null )
        this.InnerList.Remove( item );
    }

    /// <summary>
    /// Access a StepRule item
    /// </summary>
    public StepRule this[ int index ]
    {
      get
      {
        return ( StepRule )this.InnerList[ index ];
      }
      set
      {
        this.InnerList[ index ] = value;
      }
    }

    public double Snap( ref double value, double min, double max )
    {
      double negativeDelta;
      double positiveDelta;
      int stepRuleUsedIndex;
      return this.Snap( ref value, out negativeDelta, out positiveDelta, out stepRuleUsedIndex, min, max );
    }

    public double Snap( ref double value, out int stepRuleUsedIndex, double min, double max )
    {
      double negativeDelta;
      double positiveDelta;
      return this.Snap( ref value, out negativeDelta, out positiveDelta, out stepRuleUsedIndex, min, max );
    }

    /// <summary>
    /// Turns the index into the rule itself, or null when only min/max clipping was applied.
    /// </summary>
    public double Snap( ref double value, out StepRule stepRuleUsed, double min, double max )
    {
      double clipped, negativeDelta, positiveDelta;
      int ruleUsedIndex;
      clipped = this.Snap( ref value, out negativeDelta, out positiveDelta, out ruleUsedIndex, min, max );

      if( ruleUsedIndex >= 0 )
        stepRuleUsed = this[ ruleUsedIndex ];
      else
        stepRuleUsed = null;

      return clipped;
    }


    /// <summary>
    /// Snap a value to be inside the valid range of values
    /// </summary>
    /// <param name="value">value tried to snap. new snapped value is return through it.</param>
    /// <param name="negativeDelta">distance travel to reach grid line (negative)</param>
    /// <param name="positiveDelta">distance travel to reach next grid line (positive)</param>
    /// <param name="stepRuleUsedIndex">stepRule used to snap.</param>
    /// <param name="min">minimum value taken in account (if minimum is greater than stepRule.From)</param>
    /// <param name="max">maximum value taken in account (if maximum is smaller than stepRule.To)</param>
    /// <returns>delta distance clipped when snapping</returns>
    public double Snap( ref double value, out double negativeDelta, out double positiveDelta, out int stepRuleUsedIndex, double min, double max )
    {
      double clipped;
      double flow = value;

      negativeDelta = 0;
      positiveDelta = 0;
      int ruleApplied = -1;
      clipped = 0;

      int index;
      int count = this.InnerList.Count;
      // Searches from the highest range down. Because of the sorted order, the first rule whose
      // closed range From..To contains the value is the one with the largest From, and on a tie
      // the largest To. That rule then snaps the value within the overlap of its range and
      // min..max.
      for( index = count - 1; index >= 0; index-- )
      {
        StepRule rule = ( StepRule )this.InnerList[ index ];
        double to = rule.To;
        if( flow <= to && flow >= rule.From )
        {
          clipped = rule.Snap( ref value, out negativeDelta, out positiveDelta, min, max );

          ruleApplied = index;

          break;
        }
        // A value above this rule's To ends the search. index becomes -1, and the loop's decrement
        // takes it below zero, so the min/max fallback runs and lower rules are not tried.
        if( flow > to )
          index = -1;
      }
      // Runs when no rule matched or the search was cut short; a break leaves index at the matched
      // rule. Example with min 0 and max 100: 120 becomes 100 and 20 is returned, both deltas are
      // 0 and the used index is -1.
      if( index < 0 )
      {
        clipped = this.SnapMinMax( ref value, min, max );

        positiveDelta = 0;
        negativeDelta = 0;
      }

      stepRuleUsedIndex = ruleApplied;
      return clipped;
    }

    /// <summary>
    /// Same as Snap( ref value, out negativeDelta, out positiveDelta, out stepRuleUsedIndex, min, max) but apply the adjustment value 
    /// </summary>
    public double Snap( ref double validValue, double adjustment, out double negativeDelta, out double positiveDelta, double min, double max )
    {
      double flow = validValue;
      double clipped = 0;

      double from, to;

      positiveDelta = 0;
      negativeDelta = 0;

      int index;
      int count = this.InnerList.Count;
      // The search uses the current validValue rather than the target, because the rule's
      // adjustment Snap measures the room around the starting position.
      for( index = count - 1; index >= 0; index-- )
      {
        StepRule rule = ( StepRule )this.InnerList[ index ];
        to = rule.To;
        if( flow <= to && flow >= rule.From )
        {
          double value = flow;
          clipped = rule.Snap( ref flow, adjustment, out negativeDelta, out positiveDelta, min, max );
          // flow changes only when the rule had to re-snap the target because the move passed a
          // grid line or a range end. The raw target may then fall under a different rule, so the
          // protected overload checks it again.
          if( ( adjustment != 0 ) && ( flow != value ) )
          {
            // bump to next row some refinements are required
            validValue = validValue + adjustment;
            clipped = this.Snap( ref validValue, ref negativeDelta, ref positiveDelta, flow, clipped, min, max, rule );
          }
          else
          {
            // no bump to next row needed
            validValue = flow;
          }

          break;
        }
        if( flow > to )
          index = -1;
      }
      // validValue lies under no rule, so the raw target goes through the plain overload, which
      // may itself fall back to min/max clipping. index is reused as that overload's out argument.
      if( index < 0 )
      {
        validValue = validValue + adjustment;
        clipped = this.Snap( ref validValue, out negativeDelta, out positiveDelta, out index, min, max );
      }

      return clipped;
    }

    /// <summary>
    /// Continue snapping value in the direction of the delta. The direction of value is important to know
    /// if negativeDelta and positiveDelta are swapped. If this happen, continue snapping might snap you to a 
    /// wrong grid line.
    /// </summary>
    /// <param name="value">value which is currently travelling between 2 snapping lines</param>
    /// <param name="negativeDelta">negative delta, will be updated to new snapping position</param>
    /// <param name="positiveDelta">positive delta, will be updated to new snapping position</param>
    /// <param name="snappedValue">value detected in range of snap in Snap(...) function</param>
    /// <param name="clipped">negative if value did not fit in snapped region, else 0</param>
    /// <param name="min">minimum value taken in account (if minimum is greater than stepRule.From)</param>
    /// <param name="max">maximum value taken in account (if maximum is smaller than stepRule.To)</param>
    /// <param name="cachedRule">stepRule used for snapped value computation</param>
    /// <returns>clipped return value</returns>
    protected double Snap( ref double value, ref double negativeDelta, ref double positiveDelta, double snappedValue, double clipped, double min, double max, StepRule cachedRule )
    {
      double flow = value;
      int index, count;
      count = this.InnerList.Count;
      for( index = count - 1; index >= 0; index-- )
      {
        StepRule rule = ( StepRule )this.InnerList[ index ];
        double to = rule.To;
        if( flow <= to && flow >= rule.From )
        {
          // If the rule is the same as before, the position it already computed is reused, and the
          // clipped value and deltas passed in are kept. A different rule snaps the raw target
          // within its own range and replaces all three.
          if( rule != cachedRule )
          {
            clipped = rule.Snap( ref value, out negativeDelta, out positiveDelta, min, max );
          }
          else
          {
            value = snappedValue;
          }

          break;
        }
        if( flow > to )
          index = -1;
      }
      // No rule covers the raw target, so it is clipped to min..max and the deltas are cleared,
      // just as in the public overload.
      if( index < 0 )
      {
        clipped = this.SnapMinMax( ref value, min, max );

        negativeDelta = 0;
        positiveDelta = 0;
      }
      return clipped;
    }

    /// <summary>
    /// Clip value to the min and max boundaries
    /// </summary>
    /// <param name="value">value to clip. new clipped value is return through it</param>
    /// <param name="min">minimum value</param>
    /// <param name="max">maximum value</param>
    /// <returns>delta distance clipped when max and min were added</returns>
    protected double SnapMinMax( ref double value, double min, double max )
    {
      // The returned amount is signed: negative when the value is raised to min, positive when it
      // is lowered to max. For example, 120 with max 100 gives 20, and -5 with min 0 gives -5. min
      // is tested first, so when min is above max a low value goes to min.
      double clipped = 0;
      double flow = value;
      if( flow < min )
      {
        clipped = flow - min;
        flow = min;
      }
      else if( flow > max )
      {
        clipped = flow - max;
        flow = max;
      }
      value = flow;

      return clipped;
    }
  }

  internal class Trace
  {
    public Trace()
    {
    }
  }

  #region Legacy

  #region ReportElements

  #region Element

  /// <summary>
  /// Names a renderer type for an element class. AttributeUsage allows it once per class and lets
  /// derived classes inherit it. A null type is rejected at construction, so RendererType is never
  /// null.
  /// </summary>
  [AttributeUsage( AttributeTargets.Class, Inherited=true, AllowMultiple = false )]
  internal class DefaultRendererAttribute : Attribute
  {
    public DefaultRendererAttribute( Type rendererType )
    {
      if( rendererType == null )
        throw new ArgumentNullException( "rendererType" );

      this.m_rendererType = rendererType;
    }

    public Type RendererType
    {
      get { return this.m_rendererType; }
    }

    private Type m_rendererType;
  }

  #endregion

  #region ReportContainers

  #region ElementCollection

  /// <summary>
  /// Typed list of Element built on CollectionBase. Add, Remove and Insert skip null. AddRange and
  /// the indexer setter go through CollectionBase.List, whose default validation throws
  /// ArgumentNullException for a null element.
  /// </summary>
  internal class ElementCollection : System.Collections.CollectionBase
  {
    public ElementCollection()
    {
    }

    public ElementCollection( params Element[] elements )
    {
      this.AddRange( elements );
    }

    public int Add( Element element )
    {
      int count = -1;

      if( element != null )
        count = this.List.Add( element );

      return count;
    }

    public void AddRange( params Element[] items )
    {
      if( items != null )
      {
        IList list = this.List;

        foreach( Element item in items )
          list.Add( item );
      }
    }

    /// <summary>
    /// Each item is cast to Element. A collection holding another type therefore throws
    /// InvalidCastException partway through, after the earlier items have already been added.
    /// </summary>
    public void AddRange( ICollection elements )
    {
      if( elements != null )
      {
        IList list = this.List;

        foreach( Element item in elements )
          list.Add( item );
      }
    }

    public void Remove( Element element )
    {
      if( element != null )
        this.List.Remove( element );
    }

    /// <summary>
    /// Returns the element it was given; for null it inserts nothing and returns null.
    /// </summary>
    public Element Insert( int index, Element element )
    {
      if( element != null )
        this.List.Insert( index, element );

      return element;
    }

    public Element this[ int index ]
    {
      get
      {
        return ( Element )this.List[ index ];
      }
      set
      {
        this.List[ index ] = value;
      }
    }

    public int IndexOf( Element element )
    {
      return this.List.IndexOf( element );
    }

    public bool IsEmpty
    {
      get { return ( this.Count <= 0 ); }
    }
  }

  #endregion

  #region ElementContainer
  /// <summary>
  /// Element that carries layout settings for its children. Each setting has a plain value, an
  /// optional expression of a matching type and an ExpressionSchedule stored beside it. Boolean and
  /// two-bit settings live in the inherited Flags integer, read and written through the masks
  /// below; the others live in the protected fields.
  /// </summary>
  internal class ElementContainer : Element
  {
    #region ElementContainer Members
    protected SizeLimits SizeLimitsInternal;
    protected SizeLimitsExpression SizeLimitsExpressionInternal;
    protected ExpressionSchedule SizeLimitsExpressionScheduleInternal;

    protected SpacingList HorizontalSpacingInternal;
    protected SpacingListExpression HorizontalSpacingExpressionInternal;
    protected ExpressionSchedule HorizontalSpacingExpressionScheduleInternal;

    protected SpacingList VerticalSpacingInternal;
    protected SpacingListExpression VerticalSpacingExpressionInternal;
    protected ExpressionSchedule VerticalSpacingExpressionScheduleInternal;

    protected SpacingListExpression SpacingExpressionInternal;
    protected ExpressionSchedule SpacingExpressionScheduleInternal;

    protected BooleanExpression KeepTogetherExpressionInternal;
    protected ExpressionSchedule KeepTogetherExpressionScheduleInternal;

    protected ElementContainerList ElementContainerListInternal;
    protected ElementContainerListExpression ElementContainerListExpressionInternal;
    protected ExpressionSchedule ElementContainerListExpressionScheduleInternal;

    protected int MaxElementsOnPrimaryAxisInternal;
    protected Int32Expression MaxElementsOnPrimaryAxisExpressionInternal;
    protected ExpressionSchedule MaxElementsOnPrimaryAxisExpressionScheduleInternal;

    protected int MaxElementsOnSecondaryAxisInternal;
    protected Int32Expression MaxElementsOnSecondaryAxisExpressionInternal;
    protected ExpressionSchedule MaxElementsOnSecondaryAxisExpressionScheduleInternal;

    /// <summary>
    /// First Flags bit not claimed here. The masks below take bits 9 through 22, and the two
    /// interpretation settings use two bits each, 19-20 and 21-22.
    /// </summary>
    protected const int FirstUnusedFlagBit = 23;
    #endregion

    #region Reserved FlagMasks & FlagBits
    /// <summary>
    /// One-bit masks built from FlagBits. The two interpretation masks shift 3 (binary 11) so that
    /// each covers a two-bit field.
    /// </summary>
    [Flags]
    private enum FlagMasks
    {
      KeepTogether = 1 << ( int )FlagBits.KeepTogether,
      Reflow = 1 << ( int )FlagBits.Reflow,
      MinMaxIsBox = 1 << ( int )FlagBits.MinMaxIsBox,
      ZeroMinMaxIsBox = 1 << ( int )FlagBits.ZeroMinMaxIsBox,
      RightToLeft = 1 << ( int )FlagBits.RightToLeft,
      BottomToTop = 1 << ( int )FlagBits.BottomToTop,
      UseRemovedChildrenSizeLimits = 1 << ( int )FlagBits.UseRemovedChildrenSizeLimits,
      SameWidth = 1 << ( int )FlagBits.SameWidth,
      SameHeight = 1 << ( int )FlagBits.SameHeight,
      RenderEvenWhenEmpty = 1 << ( int )FlagBits.RenderEvenWhenEmpty,
      HorizontalSizeLimitsInterpretation = 3 << ( int )FlagBits.HorizontalSizeLimitsInterpretation,
      VerticalSizeLimitsInterpretation = 3 << ( int )FlagBits.VerticalSizeLimitsInterpretation,
    }

    /// <summary>
    /// Bit positions in Flags. The jump from 19 to 21 leaves room for the two-bit horizontal field.
    /// </summary>
    private enum FlagBits
    {
      KeepTogether = 9,
      Reflow = 10,
      MinMaxIsBox = 11,
      ZeroMinMaxIsBox = 12,
      RightToLeft = 13,
      BottomToTop = 14,
      UseRemovedChildrenSizeLimits = 15,
      SameWidth = 16,
      SameHeight = 17,
      RenderEvenWhenEmpty = 18,

      HorizontalSizeLimitsInterpretation = 19,
      VerticalSizeLimitsInterpretation = 21,
    }
    #endregion

    #region Constructors

    public ElementContainer( params Border[] borders )
      : base( borders )
    {
      this.Initialize();
    }

    public ElementContainer( Layouter layouter, BorderCollection borders )
      : base( layouter, borders )
    {
      this.Initialize();
    }

    public ElementContainer( BorderCollection borders )
      : base( borders )
    {
      this.Initialize();
    }

    public ElementContainer()
    {
      this.Initialize();
    }

    /// <summary>
    /// Shared by every constructor and runs after the base constructor. The schedules for size
    /// limits, both spacings and keep-together are set to EveryPage, and those for the container
    /// list and both axis maxima to OnSetup.
    /// </summary>
    private void Initialize()
    {
      this.SizeLimitsInternal = ( SizeLimits )Limits.InfiniteSizeLimits;

      // These are two separate instances, so editing one axis's list does not change the other.
      // The Spacing setter, by contrast, makes the two axes share one list.
      this.HorizontalSpacingInternal = ( SpacingList )8f;
      this.VerticalSpacingInternal = ( SpacingList )4f;

      // Reflow and MinMaxIsBox start on, and the combined setter gives both axes the Constraints
      // interpretation.
      this.Reflow = true;
      this.SizeLimitsInterpretation = SizeLimitsInterpretation.Constraints;
      this.MinMaxIsBox = true;
      this.ElementContainerList = null;

      this.MaxElementsOnPrimaryAxis = -1;
      this.MaxElementsOnSecondaryAxis = -1;

      this.SizeLimitsExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.HorizontalSpacingExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.VerticalSpacingExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.KeepTogetherExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.ElementContainerListExpressionSchedule = ExpressionSchedule.OnSetup;

      this.MaxElementsOnPrimaryAxisExpressionSchedule = ExpressionSchedule.OnSetup;
      this.MaxElementsOnSecondaryAxisExpressionSchedule = ExpressionSchedule.OnSetup;
    }
    #endregion

    #region Public Properties

    #region Layout

    /// <summary>
    /// Getter only, so callers change limits on the returned instance, for example with the &amp;
    /// operator, which writes into its left operand.
    /// </summary>
    public SizeLimits SizeLimits
    {
      get
      {
        return this.SizeLimitsInternal;
      }
    }

    [DefaultValue( null )]
    public SizeLimitsExpression SizeLimitsExpression
    {
      get
      {
        return this.SizeLimitsExpressionInternal;
      }
      set
      {
        this.SizeLimitsExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule SizeLimitsExpressionSchedule
    {
      get
      {
        return this.SizeLimitsExpressionScheduleInternal;
      }
      set
      {
        this.SizeLimitsExpressionScheduleInternal = value;
      }
    }

    public SpacingList HorizontalSpacing
    {
      get
      {
        return this.HorizontalSpacingInternal;
      }

      set
      {
        this.HorizontalSpacingInternal = value;
      }
    }

    [DefaultValue( null )]
    public SpacingListExpression HorizontalSpacingExpression
    {
      get
      {
        return this.HorizontalSpacingExpressionInternal;
      }
      set
      {
        this.HorizontalSpacingExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule HorizontalSpacingExpressionSchedule
    {
      get
      {
        return this.HorizontalSpacingExpressionScheduleInternal;
      }
      set
      {
        this.HorizontalSpacingExpressionScheduleInternal = value;
      }
    }

    public SpacingList VerticalSpacing
    {
      get
      {
        return this.VerticalSpacingInternal;
      }

      set
      {
        this.VerticalSpacingInternal = value;
      }
    }

    [DefaultValue( null )]
    public SpacingListExpression VerticalSpacingExpression
    {
      get
      {
        return this.VerticalSpacingExpressionInternal;
      }
      set
      {
        this.VerticalSpacingExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.EveryPage )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule VerticalSpacingExpressionSchedule
    {
      get
      {
        return this.VerticalSpacingExpressionScheduleInternal;
      }
      set
      {
        this.VerticalSpacingExpressionScheduleInternal = value;
      }
    }

    /// <summary>
    /// Write-only. It assigns the same SpacingList instance to both axes, so a later + or * on
    /// HorizontalSpacing also changes VerticalSpacing until one of them is replaced.
    /// </summary>
    public SpacingList Spacing
    {
      set
      {
        this.HorizontalSpacingInternal = value;
        this.VerticalSpacingInternal = value;
      }
    }

    [DefaultValue( null )]
    public SpacingListExpression SpacingExpression
    {
      get
      {
        return this.SpacingExpressionInternal;
      }
      set
      {
        this.SpacingExpressionInternal = value;
      }
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    [DefaultValue( ExpressionSchedule.EveryPage )]
    public ExpressionSchedule SpacingExpressionSchedule
    {
      get
      {
        return this.SpacingExpressionScheduleInternal;
      }
      set
      {
        this.SpacingExpressionScheduleInternal = value;
      }
    }

    /// <summary>
    /// Stored as bit 9 of Flags. The setter sets or clears only that bit and leaves the other
    /// settings packed in Flags intact; the boolean properties below follow the same pattern.
    /// </summary>
    [DefaultValue( false )]
    public bool KeepTogether
    {
      get
      {
        return ( ( this.Flags & ( int )FlagMasks.KeepTogether ) != 0 );
      }
      set
      {
        if( value )
          this.Flags |= ( int )FlagMasks.KeepTogether;
        else
          this.Flags &= ~( int )FlagMasks.KeepTogether;
      }
    }

    [DefaultValue( null )]
    public BooleanExpression KeepTogetherExpression
    {
      get
      {
        return this.KeepTogetherExpressionInternal;
      }
      set
      {
        this.KeepTogetherExpressionInternal = value;
      }
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    [DefaultValue( ExpressionSchedule.EveryPage )]
    public ExpressionSchedule KeepTogetherExpressionSchedule
    {
      get
      {
        return this.KeepTogetherExpressionScheduleInternal;
      }
      set
      {
        this.KeepTogetherExpressionScheduleInternal = value;
      }
    }

    [DefaultValue( null )]
    public ElementContainerList ElementContainerList
    {
      get
      {
        return this.ElementContainerListInternal;
      }
      set
      {
        this.ElementContainerListInternal = value;
      }
    }

    [DefaultValue( null )]
    public ElementContainerListExpression ElementContainerListExpression
    {
      get
      {
        return this.ElementContainerListExpressionInternal;
      }
      set
      {
        this.ElementContainerListExpressionInternal = value;
      }
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    [DefaultValue( ExpressionSchedule.OnSetup )]
    public ExpressionSchedule ElementContainerListExpressionSchedule
    {
      get
      {
        return this.ElementContainerListExpressionScheduleInternal;
      }
      set
      {
        this.ElementContainerListExpressionScheduleInternal = value;
      }
    }

    #endregion

    #region Reflow
    /// <summary>
    /// A plain field rather than a bit in Flags. Initialize starts it at -1 and sets its expression
    /// schedule to OnSetup.
    /// </summary>
    [DefaultValue( -1 )]
    public int MaxElementsOnPrimaryAxis
    {
      get
      {
        return this.MaxElementsOnPrimaryAxisInternal;
      }
      set
      {
        this.MaxElementsOnPrimaryAxisInternal = value;
      }
    }

    [DefaultValue( null )]
    public Int32Expression MaxElementsOnPrimaryAxisExpression
    {
      get
      {
        return this.MaxElementsOnPrimaryAxisExpressionInternal;
      }
      set
      {
        this.MaxElementsOnPrimaryAxisExpressionInternal = value;
      }
    }

    [DefaultValue( ExpressionSchedule.OnSetup )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public ExpressionSchedule MaxElementsOnPrimaryAxisExpressionSchedule
    {
      get
      {
        return this.MaxElementsOnPrimaryAxisExpressionScheduleInternal;
      }
      set
      {
        this.MaxElementsOnPrimaryAxisExpressionScheduleInternal = value;
      }
    }

    [DefaultValue( -1 )]
    public int MaxElementsOnSecondaryAxis
    {
      get
      {
        return this.MaxElementsOnSecondaryAxisInternal;
      }
      set
      {
        this.MaxElementsOnSecondaryAxisInternal = value;
      }
    }

    [DefaultValue( null )]
    public Int32Expression MaxElementsOnSecondaryAxisExpression
    {
      get
      {
        return this.MaxElementsOnSecondaryAxisExpressionInternal;
      }
      set
      {
        this.MaxElementsOnSecondaryAxisExpressionInternal = value;
      }
    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    [DefaultValue( ExpressionSchedule.OnSetup )]
    public ExpressionSchedule MaxElementsOnSecondaryAxisExpressionSchedule
    {
      get
      {
        return this.MaxElementsOnSecondaryAxisExpressionScheduleInternal;
      }
      set
      {
        this.MaxElementsOnSecondaryAxisExpressionScheduleInternal = value;
      }
    }
    #endregion

    /// <summary>
    /// Bit 10 of Flags; it starts true because Initialize sets it.
    /// </summary>
    public bool Reflow
    {
      get
      {
        return ( ( this.Flags & ( int )FlagMasks.Reflow ) != 0 );
      }
      set
      {
        if( value )
          this.Flags |= ( int )FlagMasks.Reflow;
        else
          this.Flags &= ~( int )FlagMasks.Reflow;
      }
    }

    /// <summary>
    /// Two-bit field at bits 19-20. The setter clears the field before OR-ing in the shifted value,
    /// and it masks the result so that only the low two bits of the enum value are kept. For
    /// example, 2 is stored as 2 &lt;&lt; 19, while 5 would be read back as 1.
    /// </summary>
    [DefaultValue( SizeLimitsInterpretation.Constraints )]
    public SizeLimitsInterpretation HorizontalSizeLimitsInterpretation
    {
      get
      {
        return ( SizeLimitsInterpretation )( ( this.Flags & ( int )FlagMasks.HorizontalSizeLimitsInterpretation ) >> ( int )FlagBits.HorizontalSizeLimitsInterpretation );
      }
      set
      {
        this.Flags &= ~( int )FlagMasks.HorizontalSizeLimitsInterpretation;
        this.Flags |= ( ( int )value << ( int )FlagBits.HorizontalSizeLimitsInterpretation ) & ( int )FlagMasks.HorizontalSizeLimitsInterpretation;
      }
    }

    /// <summary>
    /// Same layout as the horizontal field, at bits 21-22.
    /// </summary>
    [DefaultValue( SizeLimitsInterpretation.Constraints )]
    public SizeLimitsInterpretation VerticalSizeLimitsInterpretation
    {
      get
      {
        return ( SizeLimitsInterpretation )( ( this.Flags & ( int )FlagMasks.VerticalSizeLimitsInterpretation ) >> ( int )FlagBits.VerticalSizeLimitsInterpretation );
      }
      set
      {
        this.Flags &= ~( int )FlagMasks.VerticalSizeLimitsInterpretation;
        this.Flags |= ( ( int )value << ( int )FlagBits.VerticalSizeLimitsInterpretation ) & ( int )FlagMasks.VerticalSizeLimitsInterpretation;
      }
    }

    /// <summary>
    /// Write-only shortcut that gives both axes the same interpretation; each axis can still be
    /// read on its own.
    /// </summary>
    [DefaultValue( SizeLimitsInterpretation.Constraints )]
    public SizeLimitsInterpretation SizeLimitsInterpretation
    {
      set
      {
        this.HorizontalSizeLimitsInterpretation = value;
        this.VerticalSizeLimitsInterpretation = value;
      }
    }

    /// <summary>
    /// Bit 11; it starts true from Initialize. ZeroMinMaxIsBox below is a separate bit that
    /// Initialize does not set.
    /// </summary>
    public bool MinMaxIsBox
    {
      get
      {
        return ( ( this.Flags & ( int )FlagMasks.MinMaxIsBox ) != 0 );
      }
      set
      {
        if( value )
          this.Flags |= ( int )FlagMasks.MinMaxIsBox;
        else
          this.Flags &= ~( int )FlagMasks.MinMaxIsBox;
      }
    }

    public bool ZeroMinMaxIsBox
    {
      get
      {
        return ( ( this.Flags & ( int )FlagMasks.ZeroMinMaxIsBox ) != 0 );
      }
      set
      {
        if( value )
          this.Flags |= ( int )FlagMasks.ZeroMinMaxIsBox;
        else
          this.Flags &= ~( int )FlagMasks.ZeroMinMaxIsBox;
      }
    }

    /// <summary>
    /// Bits 13 (RightToLeft) and 14 (BottomToTop) are independent, so both can be set at once.
    /// </summary>
    public bool RightToLeft
    {
      get
      {
        return ( ( this.Flags & ( int )FlagMasks.RightToLeft ) != 0 );
      }
      set
      {
        if( value )
          this.Flags |= ( int )FlagMasks.RightToLeft;
        else
          this.Flags &= ~( int )FlagMasks.RightToLeft;
      }
    }

    public bool BottomToTop
    {
      get
      {
        return ( ( this.Flags & ( int )FlagMasks.BottomToTop ) != 0 );
      }
      set
      {
        if( value )
          this.Flags |= ( int )FlagMasks.BottomToTop;
        else
          this.Flags &= ~( int )FlagMasks.BottomToTop;
      }
    }

    /// <summary>
    /// Bit 15; Initialize leaves it untouched.
    /// </summary>
    public bool UseRemovedChildrenSizeLimits
    {
      get
      {
        return ( ( this.Flags & ( int )FlagMasks.UseRemovedChildrenSizeLimits ) != 0 );
      }
      set
      {
        if( value )
          this.Flags |= ( int )FlagMasks.UseRemovedChildrenSizeLimits;
        else
          this.Flags &= ~( int )FlagMasks.UseRemovedChildrenSizeLimits;
      }
    }

    /// <summary>
    /// Bit 18; Initialize leaves it untouched.
    /// </summary>
    public bool RenderEvenWhenEmpty
    {
      get
      {
        return ( ( this.Flags & ( int )FlagMasks.RenderEvenWhenEmpty ) != 0 );
      }
      set
      {
        if( value )
          this.Flags |= ( int )FlagMasks.RenderEvenWhenEmpty;
        else
          this.Flags &= ~( int )FlagMasks.RenderEvenWhenEmpty;
      }
    }

    #endregion
  }
  #endregion

  #endregion

  #endregion

  #endregion
}
