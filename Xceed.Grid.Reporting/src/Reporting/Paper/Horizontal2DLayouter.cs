/*
 * Lays out a group's children as a two-dimensional grid by wrapping them into rows, and the
 * inherited vertical layout stacks those rows. Each row is a horizontally laid out group whose
 * children are a contiguous window (SubList) over a shared MasterList, which is filled one item at
 * a time from the incoming layoutables. During the size-limits pass, the group area's children are
 * temporarily replaced by the GroupList of rows, and AskMinMaxEnumerator creates a new row only
 * after the existing rows run out. MaxPrimaryAxisItems caps the items per row and
 * MaxSecondaryAxisItems caps the number of rows. The row list is stored on the group's results so
 * that a later pass with fixed constraints reuses it, and source items that no row took are
 * removed and cut off.
 */
using System;
using System.Collections;
using Xceed.Utils.Math;

namespace Xceed.Reporting.Paper
{
  internal class Horizontal2DLayouter : VerticalLayouter, I2DLayouter
  {
    /// <summary>
    /// Runs the base vertical pass over rows instead of the original children, then restores the
    /// original list and trims it to what the rows used. On return, count holds the source item
    /// count taken before the unused items are removed.
    /// </summary>
    protected override ILayoutable AskChildrenSizeLimits(
      object context,
      ILayoutable groupLayoutable,
      GroupArea groupArea,
      IEnumerable layoutables,
      GroupAreaResults groupAreaResults,
      SizeLimits childrenSizeLimits,
      SizeLimits constraints,
      IPositionedEnumerator maxItemsEnumerator,
      LayoutableCollection parentList,
      ref Axis aspectAxis,
      out int count,
      out SizeD spaceNeeded)
    {
      bool fixedConstraints = constraints.IsFixed();

      MasterList masterList;
      GroupList groupList;

      // With fixed constraints, the rows built by an earlier pass are read back from the results.
      // Clearing Enumerable stops the master list from pulling new items, so the rows can only
      // revisit items already gathered.
      if ( fixedConstraints )
      {
        groupList = (GroupList)groupAreaResults.Layoutables;
        masterList = groupList.MasterList;
        masterList.Enumerable = null;
        masterList.FixedConstraints = true;
      }
      else
      {
        // Otherwise a fresh master list draws items from the layoutables enumerable in its order,
        // and an empty row list is started.
        masterList = new MasterList(
          groupArea.Layoutables, layoutables, fixedConstraints, groupLayoutable, groupArea, groupAreaResults, parentList, context );

        groupList = new GroupList( masterList );
      }

      // The base layouter reads groupArea.Layoutables, so it is pointed at the rows for the
      // duration of the call and restored right after.
      IList sourceTemp = groupArea.Layoutables;
      groupArea.Layoutables = groupList;

      // The base enumerates this to get rows, which are created on demand. The enumerable keeps
      // its last enumerator so the last row's SubList can be read after the call.
      var enumerable = new AskMinMaxEnumerable( groupList, masterList );

      ILayoutable cutOffPoint = base.AskChildrenSizeLimits(
        context,
        groupLayoutable,
        groupArea,
        enumerable,
        groupAreaResults,
        childrenSizeLimits,
        constraints,
        maxItemsEnumerator,
        parentList,
        ref aspectAxis,
        out count,
        out spaceNeeded );

      groupArea.Layoutables = sourceTemp;
      count = sourceTemp.Count;

      // Kept on the results so a later pass with fixed constraints can pick up the same rows.
      groupAreaResults.Layoutables = groupList;

      if ( enumerable.LastEnumeratorCreated != null )
      {
        SubList lastUsedSubList = enumerable.LastEnumeratorCreated.LastUsedSubList;
        int lastUsedEndIndex = ( lastUsedSubList != null ) ? lastUsedSubList.EndIndex : -1;
        // Master-list indices are compared with source indices here, so the enumerable must yield
        // items in source order. The loop walks from the end so that each RemoveAt leaves lower
        // indices valid. Example: 10 source items and a last EndIndex of 6 remove and cut off
        // items 9, 8 and 7. With no row at all, the bound of -1 removes every item.
        for ( int i = sourceTemp.Count - 1; i >= lastUsedEndIndex + 1; i-- )
        {
          ILayoutable item = (ILayoutable)sourceTemp[ i ];
          sourceTemp.RemoveAt( i );
          AreaResults temp = item.Results;
          temp.TriggerCutOff( item, LayoutPhase.AskSizeLimits, parentList, context );
        }
      }

      return cutOffPoint;
    }


    /// <summary>
    /// Each GetEnumerator call replaces LastEnumeratorCreated, so the caller sees only the most
    /// recent enumeration's last row.
    /// </summary>
    protected class AskMinMaxEnumerable : IEnumerable
    {
      public GroupList Groups;
      public MasterList MasterList;
      public AskMinMaxEnumerator LastEnumeratorCreated;

      public AskMinMaxEnumerable( GroupList groups, MasterList masterList )
      {
        this.Groups = groups;
        this.MasterList = masterList;
        this.LastEnumeratorCreated = null;
      }

      public IEnumerator GetEnumerator()
      {
        this.LastEnumeratorCreated = new AskMinMaxEnumerator( this.Groups, this.MasterList );
        return this.LastEnumeratorCreated;
      }
    }

    /// <summary>
    /// Yields the existing rows first, then appends new rows one at a time. Each new row's SubList
    /// starts right after the previous row's EndIndex.
    /// </summary>
    protected class AskMinMaxEnumerator : IEnumerator
    {
      protected SubList LastSubListInternal = null;
      public GroupList Groups;
      public MasterList MasterList;
      protected int IndexInternal;

      public AskMinMaxEnumerator( GroupList groups, MasterList masterList )
      {
        this.Groups = groups;
        this.MasterList = masterList;

        Reset();
      }

      /// <summary>
      /// Recreates the master list's source enumerator, or clears it when Enumerable is null; items
      /// already in the master list stay. The last existing row's SubList becomes the point that
      /// new rows continue from.
      /// </summary>
      public void Reset()
      {
        this.MasterList.Reset();

        if ( Groups.Count > 0 )
        {
          Row lastRow = Groups.LastRow;
          this.LastSubListInternal = (SubList)lastRow.GroupArea.Layoutables;
        }
        else
        {
          this.LastSubListInternal = null;
        }

        this.IndexInternal = -1;
      }

      public object Current
      {
        get
        {
          var result = Groups[ this.IndexInternal ];

          return result;
        }
      }

      public bool MoveNext()
      {
        bool result = false;

        int nextIndex = this.IndexInternal + 1;

        if ( nextIndex < Groups.Count )
        {
          this.IndexInternal = nextIndex;
          result = true;
        }
        else
        {
          // Once the existing rows are exhausted, a new row is made only while the row count is
          // below MaxSecondaryAxisItems; a negative value means no limit.
          int maxSecondaryAxisItems = this.MasterList.GroupArea.MaxSecondaryAxisItems;

          if ( maxSecondaryAxisItems < 0
            || Groups.Count < maxSecondaryAxisItems )
          {
            int newFirstVal;

            // The new row starts one past the previous row's EndIndex, or at 0 when there is none.
            // Example: a previous row covering 0..3 gives a start of 4. A SubList's EndIndex only
            // advances as it grows, so if the previous row was never enumerated, the new row
            // starts at the same index.
            if ( this.LastSubListInternal != null )
              newFirstVal = this.LastSubListInternal.EndIndex;
            else
              newFirstVal = -1;

            newFirstVal++;

            // Pulls at most one item from the source when the start index is not yet in the master
            // list; false ends the enumeration.
            result = this.MasterList.HasMoreElements( newFirstVal );

            if ( result == true )
            {
              this.LastSubListInternal = this.MasterList.CreateSubList( newFirstVal );

              // The row's SubList begins empty, with EndIndex one below its start, and gains items
              // only through SubList.GrowList.
              var newRow = new Row( new GroupAreaResultsNonCopying() );

              Groups.LastRow = newRow;
              ILayoutable rowLayoutable = newRow;

              GroupArea newRowGroupArea = newRow.GroupArea;
              // Each row places its items side by side and takes KeepTogether from the grid's own
              // group area.
              newRowGroupArea.Layouter = Layouters.HorizontalLayouter;
              newRowGroupArea.KeepTogether = this.MasterList.GroupArea.KeepTogether;
              newRowGroupArea.Layoutables = this.LastSubListInternal;

              // With fixed constraints, the row reuses the aspect axis already recorded on the
              // grid's results.
              if ( this.MasterList.FixedConstraints )
              {
                rowLayoutable.Results.AspectAxis = this.MasterList.GroupAreaResults.AspectAxis;
              }

              // PostNewIntermediateLayoutable may return a layoutable other than newRow, possibly
              // one already in Groups, hence the Contains check before adding.
              rowLayoutable = this.MasterList.GroupAreaResults.PostNewIntermediateLayoutable(
                this.MasterList.Layoutable, newRow, Groups, LayoutPhase.AskSizeLimits, this.MasterList.ParentList, this.MasterList.Context );

              if ( !( Groups.Contains( rowLayoutable ) ) )
                Groups.Add( rowLayoutable );
            }
          }
          else
          {
            result = false;
          }

          if ( result == true )
          {
            // Current then refers to the last entry in Groups, whether it was just added or
            // already present.
            this.IndexInternal = Groups.Count - 1;
          }
        }

        return result;
      }

      public SubList LastUsedSubList
      {
        get
        {
          return this.LastSubListInternal;
        }
      }
    }


    /// <summary>
    /// Holds the rows in order. LastRow is the most recently created Row, and its SubList is where
    /// enumeration resumes after a Reset.
    /// </summary>
    protected class GroupList : LayoutableCollection
    {
      public MasterList MasterList;
      public Row LastRow;

      public GroupList( MasterList masterList )
      {
        this.MasterList = masterList;
        this.LastRow = null;
      }
    }


    /// <summary>
    /// Flat list of the grid's items, filled lazily from Enumerable, into which every row's SubList
    /// indexes. It also carries the grid's layoutable, group area, results, parent list and
    /// context, which are needed to create rows.
    /// </summary>
    protected class MasterList : LayoutableCollection
    {
      protected IList SourceInternal;
      protected IEnumerator EnumeratorInternal;
      public IEnumerable Enumerable;
      public bool FixedConstraints;

      public ILayoutable Layoutable;
      public GroupArea GroupArea;
      public GroupAreaResults GroupAreaResults;
      public LayoutableCollection ParentList;
      public object Context;


      public MasterList(
        IList source,
        IEnumerable enumerable,
        bool fixedConstraints,
        ILayoutable layoutable,
        GroupArea groupArea,
        GroupAreaResults groupAreaResults,
        LayoutableCollection parentList,
        object context )
      {
        this.SourceInternal = source;
        this.Enumerable = enumerable;
        this.FixedConstraints = fixedConstraints;

        this.Layoutable = layoutable;
        this.GroupArea = groupArea;
        this.GroupAreaResults = groupAreaResults;
        this.ParentList = parentList;
        this.Context = context;
      }

      public void Reset()
      {
        if ( this.Enumerable != null )
        {
          this.EnumeratorInternal = this.Enumerable.GetEnumerator();
          this.EnumeratorInternal.Reset();
        }
        else
        {
          this.EnumeratorInternal = null;
        }
      }

      /// <summary>
      /// Returns false when there is no enumerator (the fixed-constraints case) or the source is
      /// exhausted; otherwise it appends the next item.
      /// </summary>
      public bool GrowList()
      {
        bool hasMoreValues = ( this.EnumeratorInternal != null && this.EnumeratorInternal.MoveNext() );

        bool result = hasMoreValues;

        if ( hasMoreValues == true )
        {
          this.Add( (ILayoutable)this.EnumeratorInternal.Current );
        }

        return result;
      }

      public SubList CreateSubList( int startingIndex )
      {
        var subList = new SubList( this, startingIndex );

        return subList;
      }

      /// <summary>
      /// Grows by at most one item, so callers should pass an index no greater than Count. Example:
      /// with Count 5, index 5 pulls a sixth item if the source has one, while index 3 returns true
      /// at once.
      /// </summary>
      public bool HasMoreElements( int index )
      {
        bool result;

        if ( index >= this.Count )
        {
          result = this.GrowList();
        }
        else
        {
          result = true;
        }

        return result;
      }
    }

    /// <summary>
    /// An inclusive window [StartIndex, EndIndex] over the master list, holding no items of its
    /// own. Add and Insert throw, so the window widens only through GrowList.
    /// </summary>
    protected class SubList : IList, ICollection, IEnumerable, IDynamicList
    {
      protected int StartIndexInternal;
      protected int EndIndexInternal;
      public MasterList MasterList;
      protected DynamicEnumerable Enumerable;

      public SubList( MasterList masterList, int startIndex )
      {
        this.MasterList = masterList;
        this.StartIndexInternal = startIndex;
        // Setting EndIndex one below StartIndex makes Count zero, so the window starts empty.
        this.EndIndexInternal = startIndex - 1;
        this.Enumerable = new DynamicEnumerable( this );
      }

      #region IList Members

      public bool IsReadOnly
      {
        get
        {
          return false;
        }
      }

      public object this[ int index ]
      {
        get
        {
          index = ComputeEffectiveIndex( index, true );
          return this.MasterList[ index ];
        }
        set
        {
          index = ComputeEffectiveIndex( index, true );
          this.MasterList[ index ] = (ILayoutable)value;
        }
      }

      /// <summary>
      /// Narrows the window at whichever end the index falls on and leaves the master list as it
      /// is. Example: window 4..7 with RemoveAt(0) becomes 5..7; an interior index changes nothing.
      /// </summary>
      public void RemoveAt( int index )
      {
        index = ComputeEffectiveIndex( index, true );

        if ( index == this.StartIndexInternal )
          this.StartIndexInternal++;
        else if ( index == this.EndIndexInternal )
          this.EndIndexInternal--;
      }

      public void Insert( int index, object value )
      {
        throw new NotSupportedException();
      }

      /// <summary>
      /// Unlike RemoveAt, this deletes the item from the shared master list, which shifts the
      /// master index of every later item.
      /// </summary>
      public void Remove( object value )
      {
        int index = this.IndexOf( value );

        if ( index >= 0 )
          this.MasterList.RemoveAt( index + this.StartIndexInternal );
      }

      public bool Contains( object value )
      {
        int index = this.MasterList.IndexOf( (ILayoutable)value );

        bool result;

        if ( index >= 0 )
        {
          result = ( index >= this.StartIndexInternal && index <= this.EndIndexInternal );
        }
        else
        {
          result = false;
        }

        return result;
      }

      /// <summary>
      /// Empties the window without touching the master list.
      /// </summary>
      public void Clear()
      {
        this.EndIndexInternal = this.StartIndexInternal - 1;
      }

      /// <summary>
      /// Maps a master index back to a window-relative one. Example: window 4..7 with the item at
      /// master index 6 gives 2; an item outside the window gives -1.
      /// </summary>
      public int IndexOf( object value )
      {
        int index = this.MasterList.IndexOf( (ILayoutable)value );

        if ( index >= 0 )
        {
          if ( ( index < this.StartIndexInternal )
            || ( index > this.EndIndexInternal ) )
            index = -1;
          else
            index -= this.StartIndexInternal;
        }

        return index;
      }

      public int Add( object value )
      {
        throw new NotSupportedException();
      }

      public bool IsFixedSize
      {
        get
        {
          return false;
        }
      }

      #endregion

      #region ICollection Members

      public bool IsSynchronized
      {
        get
        {
          return false;
        }
      }

      public int Count
      {
        get
        {
          return this.EndIndexInternal - this.StartIndexInternal + 1;
        }
      }

      public void CopyTo( Array array, int index )
      {
        throw new NotSupportedException();
      }

      public object SyncRoot
      {
        get
        {
          return this;
        }
      }

      #endregion


      #region IEnumerable Members

      public IEnumerator GetEnumerator()
      {
        return new Enumerator( this, false );
      }

      /// <summary>
      /// GetEnumerator only walks the current window, whereas enumerators from this enumerable
      /// widen the window as they advance.
      /// </summary>
      public IEnumerable GetEnumerable()
      {
        return this.Enumerable;
      }

      #endregion


      // Returns true if the list could be grown by one element.
      public bool GrowList()
      {
        bool hasMoreElements;

        int newEndIndexInternal = this.EndIndexInternal + 1;

        // Asks the master list for a new item only when the window already reaches the master
        // list's end; otherwise the next existing master item is taken into the window.
        if ( newEndIndexInternal >= this.MasterList.Count )
        {
          hasMoreElements = this.MasterList.GrowList();
        }
        else
        {
          hasMoreElements = true;
        }

        if ( hasMoreElements == true )
        {
          this.EndIndexInternal = newEndIndexInternal;
        }

        return hasMoreElements;
      }

      /// <summary>
      /// Converts a window-relative index to a master index. Example: for window 4..7, index 2
      /// gives 6, while index 4 gives 8, which is past EndIndex, so it throws or returns -1.
      /// </summary>
      protected int ComputeEffectiveIndex( int index, bool throwExceptions )
      {
        if ( index < 0 )
        {
          if ( throwExceptions )
            throw new IndexOutOfRangeException();

          return -1;
        }

        index += this.StartIndexInternal;

        if ( index > this.EndIndexInternal )
        {
          if ( throwExceptions )
            throw new IndexOutOfRangeException();

          return -1;
        }

        return index;
      }

      public int StartIndex
      {
        get
        {
          return this.StartIndexInternal;
        }
      }

      public int EndIndex
      {
        get
        {
          return this.EndIndexInternal;
        }
      }


      protected class DynamicEnumerable : IEnumerable
      {
        public SubList SubList;

        public DynamicEnumerable( SubList subList )
        {
          this.SubList = subList;
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
          var result = new Enumerator( this.SubList, true );

          return result;
        }

        #endregion
      }

      /// <summary>
      /// CurrentIndexInternal is a master-list index that starts one before StartIndex.
      /// </summary>
      protected class Enumerator : IEnumerator
      {
        protected int CurrentIndexInternal;
        public SubList SubList;

        public bool CanGrow;

        public Enumerator( SubList subList, bool canGrow )
        {
          this.SubList = subList;
          this.CanGrow = canGrow;

          Reset();
        }

        #region IEnumerator Members

        public void Reset()
        {
          this.CurrentIndexInternal = this.SubList.StartIndex - 1;
        }

        public object Current
        {
          get
          {
            var result = this.SubList.MasterList[ this.CurrentIndexInternal ];

            return result;
          }
        }

        public bool MoveNext()
        {
          bool result;

          int maxPrimaryAxisItems = this.SubList.MasterList.GroupArea.MaxPrimaryAxisItems;

          // For a growing enumerator, the cap is tested before every step, so once the window
          // holds MaxPrimaryAxisItems items, MoveNext returns false. A negative cap means no
          // limit.
          if ( this.CanGrow == false
            || maxPrimaryAxisItems < 0
            || this.SubList.Count < maxPrimaryAxisItems )
          {
            int newIndex = this.CurrentIndexInternal + 1;

            if ( newIndex > this.SubList.EndIndex )
            {
              if ( this.CanGrow )
              {
                result = this.SubList.GrowList();

                if ( result == true )
                {
                  this.CurrentIndexInternal = newIndex;
                }
              }
              else
              {
                result = false;
              }
            }
            else
            {
              this.CurrentIndexInternal = newIndex;
              result = true;
            }
          }
          else
          {
            result = false;
          }

          return result;
        }

        #endregion
      }
    }


    /// <summary>
    /// One row of the grid: a group whose children are a SubList, which also adjusts the partial
    /// size limits its results post.
    /// </summary>
    protected class Row : GenericGroupLayoutable, GroupAreaResults.IPartialChildrenSizeLimitsPosted
    {
      public Row() : base()
      {
      }

      public Row( GroupArea groupArea, GroupAreaResults groupAreaResults ) : base( groupArea, groupAreaResults )
      {
      }

      public Row( GroupAreaResults groupAreaResults ) : base( groupAreaResults )
      {
      }

      /// <summary>
      /// Sets the row's needed width to 0. When no height is needed either, a cut-off child with at
      /// most one size-limits failure has its failure count reset.
      /// </summary>
      void GroupAreaResults.IPartialChildrenSizeLimitsPosted.OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs )
      {
        eventArgs.NeededSpace.Width = 0;

        if ( eventArgs.NeededSpace.Height <= 0 )
        {
          ILayoutable cutOffPoint = eventArgs.CutOffPoint;
          AreaResults results = cutOffPoint.Results;

          if ( results.SizeLimitsFailureCount <= 1 )
          {
            results.ResetSizeLimitsFailureCount();
          }
        }
      }
    }
  }


  /// <summary>
  /// Typed list of ILayoutable built on CollectionBase. The ICollection constructor and AddRange go
  /// through InnerList, so they bypass CollectionBase's On* hooks and the null check in Add.
  /// </summary>
  internal class LayoutableCollection : System.Collections.CollectionBase
  {

    public LayoutableCollection()
      : base()
    { }


    public LayoutableCollection( ILayoutable item )
      : this()
    {
      this.Add( item );
    }


    public LayoutableCollection( ICollection items )
      : this()
    {
      this.InnerList.AddRange( items );
    }


    public bool IsEmpty
    {
      get
      {
        return ( this.Count <= 0 );
      }

    }

    /// <summary>
    /// A null item is not added, and -1 is returned in its place.
    /// </summary>
    public int Add( ILayoutable item )
    {
      int listIndex;
      if ( item != null )
        listIndex = List.Add( item );
      else
        listIndex = -1;
      return listIndex;
    }


    public void AddRange( ICollection items )
    {
      this.InnerList.AddRange( items );
    }


    public void Remove( ILayoutable item )
    {
      if ( item != null )
        List.Remove( item );
    }


    public void Insert( int index, ILayoutable item )
    {
      if ( item != null )
        List.Insert( index, item );
    }


    /// <summary>
    /// Inserts after the last element that the item does not sort before, so equal items keep their
    /// arrival order. Example: inserting 3 into [1,3,5] stops the scan at index 1 and places 3 at
    /// index 2, giving [1,3,3,5]. An empty list inserts at 0, and a null item inserts nothing and
    /// returns Count - 1.
    /// </summary>
    public int Insert( ILayoutable item, System.Collections.IComparer comparer )
    {
      int position = List.Count - 1;
      if ( item != null )
      {
        for ( ; ( position >= 0 ) && ( comparer.Compare( item, List[ position ] ) < 0 ); position-- )
        {
        }
        position++;
        if ( position < 0 )
          position = 0;
        List.Insert( position, item );
      }
      return position;
    }


    public virtual void Sort( System.Collections.IComparer comparer )
    {
      this.InnerList.Sort( comparer );
    }


    public virtual void Sort( int index, int count, System.Collections.IComparer comparer )
    {
      this.InnerList.Sort( index, count, comparer );
    }


    public ILayoutable this[ int index ]
    {
      get
      {
        return (ILayoutable)List[ index ];
      }

      set
      {
        List[ index ] = value;
      }
    }


    public int IndexOf( ILayoutable item )
    {
      return List.IndexOf( item );
    }


    public bool Contains( ILayoutable value )
    {
      return List.Contains( value );
    }


  }
}
