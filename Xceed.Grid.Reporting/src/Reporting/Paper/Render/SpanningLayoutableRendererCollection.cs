/*
 * Keeps two lists side by side: the CollectionBase list of actual renderers and a list of
 * effective renderers, which may be SpanGroupRenderer layers. Add and AddUnique feed both,
 * removing an actual renderer also drops its matching effective entry, and Clear empties both.
 * Insert, the indexer and Sort touch only the actual list, so the two lists are not index-aligned.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
  internal class SpanningLayoutableRendererCollection : CollectionBase
  {
    // No need to index this one since is only used to find the SpanningRenderer through
    // the initial Renderer.
    protected ArrayList EffectiveSpanningListInternal;

    public SpanningLayoutableRendererCollection( ) : base()
    {
      this.EffectiveSpanningListInternal = new ArrayList( );
    }

    public bool IsEmpty
    {
      get
      {
        return ( this.Count <= 0 );
      }
    }

    /// <summary>
    /// Returns the index in the actual list, or -1 when actualRenderer is null and nothing is
    /// added.
    /// </summary>
    public int Add( ILayoutableRenderer effectiveRenderer, ILayoutableRenderer actualRenderer )
    {
      int lastIndex = 0;

      if ( actualRenderer != null )
      {
        lastIndex = this.List.Add( actualRenderer );
        this.EffectiveSpanningListInternal.Add( effectiveRenderer );
      }
      else
      {
        lastIndex = -1;
      }

      return lastIndex;
    }

    /// <summary>
    /// Returns -1 and adds nothing when actualRenderer is null or already present. The effective
    /// renderer is appended only if not yet listed, so several actual renderers can share one
    /// entry.
    /// </summary>
    public int AddUnique( ILayoutableRenderer effectiveRenderer, ILayoutableRenderer actualRenderer )
    {
      int lastIndex = 0;

      if ( actualRenderer != null && !this.List.Contains( actualRenderer ) )
      {
        lastIndex = this.List.Add( actualRenderer );
        if ( !this.EffectiveSpanningListInternal.Contains( effectiveRenderer ) )
          this.EffectiveSpanningListInternal.Add( effectiveRenderer );
      }
      else
      {
        lastIndex = -1;
      }

      return lastIndex;
    }

    public void Remove( ILayoutableRenderer item )
    {
      if ( item != null )
        this.List.Remove( item );
    }

    /// <summary>
    /// Called by CollectionBase after each removal. The effective entry matching the removed value,
    /// found by searching from the end, is removed too.
    /// </summary>
    protected override void OnRemoveComplete( int index, object value )
    {
      base.OnRemoveComplete( index, value );

      index = this.IndexOfActualInEffective( value );

      if ( index >= 0 )
        this.EffectiveSpanningListInternal.RemoveAt( index );
    }

    protected override void OnClearComplete()
    {
      base.OnClearComplete();

      this.EffectiveSpanningListInternal.Clear();
    }

    /// <summary>
    /// Only the actual list changes; no effective renderer is inserted.
    /// </summary>
    public void Insert( int index, ILayoutableRenderer item )
    {
      if ( item != null )
        this.List.Insert( index, item );
    }

    /// <summary>
    /// Inserts after the last element not greater than item, so equal items keep insertion order.
    /// Example: inserting 4 into [1, 3, 5] steps back past 5, stops at 3 and inserts at index 2.
    /// </summary>
    public int Insert( ILayoutableRenderer item, IComparer comparer )
    {
      int i = this.List.Count - 1;
      if ( item != null )
      {
        while ( i >= 0 && comparer.Compare( item, this.List[ i ] ) < 0 )
          i--;

        i++;

        this.List.Insert( i, item );
      }

      return i;
    }

    /// <summary>
    /// Sorts the inner list directly, bypassing CollectionBase hooks and leaving the effective list
    /// as it is.
    /// </summary>
    public virtual void Sort(IComparer comparer )
    {
      this.InnerList.Sort( comparer );
    }

    public virtual void Sort( int index, int count, IComparer comparer )
    {
      this.InnerList.Sort( index, count, comparer );
    }

    public ILayoutableRenderer this[int index]
    {
      get
      {
        return ( ILayoutableRenderer )this.List[ index ];
      }
      set
      {
        this.List[ index ] = value;
      }
    }

    public int IndexOf( ILayoutableRenderer item )
    {
      return this.List.IndexOf( item );
    }

    public int IndexOf( ILayoutable item )
    {
      return this.List.IndexOf( item );
    }

    /// <summary>
    /// Returns the last index whose entry is the object itself or a SpanGroupRenderer whose
    /// MainElementRenderer is that object. Returns -1 when none matches.
    /// </summary>
    protected int IndexOfActualInEffective( object actualLayoutableRenderer )
    {
      int i = this.EffectiveSpanningListInternal.Count - 1;
      for ( ; i >= 0; i-- )
      {
        object layoutableRenderer = this.EffectiveSpanningListInternal[ i ];

        if ( layoutableRenderer == actualLayoutableRenderer )
          break;

        SpanGroupRenderer effectiveLayoutableRenderer =
          layoutableRenderer as SpanGroupRenderer;

        if ( effectiveLayoutableRenderer != null )
        {
          if ( effectiveLayoutableRenderer.MainElementRenderer ==
            actualLayoutableRenderer )
            break;
        }
      }

      return i;
    }

    public bool Contains( ILayoutableRenderer value )
    {
      return this.List.Contains( value );
    }

    public bool Contains( IRenderer value )
    {
      return this.List.Contains( value );
    }

    /// <summary>
    /// Determine if a SpanLayer exist for the specified element.
    /// </summary>
    /// <param name="value">actual Layoutable who's span layer is in the collection.</param>
    /// <returns>bool indicating whether the element possess a spanning layer.</returns>
    public bool ContainsEffective( object value )
    {
      return this.EffectiveSpanningListInternal.Contains( value );
    }

    /// <summary>
    /// Determine if a SpanLayer exist for the specified element.
    /// </summary>
    /// <param name="actual">actual Layoutable who's span layer is in the collection.</param>
    /// <returns>SpanLayer associated</returns>
    public SpanGroupRenderer FindEffectiveFromActual( object actual )
    {
      // Same backward search, but matching only through MainElementRenderer and not by identity;
      // null when nothing matches.
      int i = this.EffectiveSpanningListInternal.Count - 1;
      SpanGroupRenderer effectiveRenderer = null;
      for ( ; i >= 0; i-- )
      {
        effectiveRenderer = this.EffectiveSpanningListInternal[ i ] as SpanGroupRenderer;

        if ( effectiveRenderer != null &&
          effectiveRenderer.MainElementRenderer == actual )
          break;
      }

      if ( i < 0 )
        return null;

      return effectiveRenderer;
    }

    public IEnumerable EffectiveSpanningListEnumerable
    {
      get
      {
        // Returns the live effective list itself.
        return this.EffectiveSpanningListInternal;
      }
    }
  }
}
