/*
 * Typed list of ElementRenderer objects on top of CollectionBase that drops null input. Add,
 * Remove and Insert do nothing when given null, and Add then returns -1. The indexer casts each
 * stored object back to ElementRenderer.
 */
using System;
using Xceed.Utils.Collections;

namespace Xceed.Reporting.Paper.Render
{
  internal class ElementRendererCollection : System.Collections.CollectionBase
  {
    #region Properties

    public bool IsEmpty
    {
      get
      {
        // Count is never negative, so this is true exactly when the list holds no items.
        return ( this.Count <= 0 );
      }
    }

    #endregion Properties

    #region Methods

    public bool Contains( ElementRenderer item )
    {
      return ( this.List.Contains( item ) );
    }

    /// <summary>
    /// Returns the position reported by the underlying list, or -1 when renderer is null and
    /// nothing was stored.
    /// </summary>
    public int Add( ElementRenderer renderer )
    {
      int index = -1;

      if( renderer != null )
      {
        index = this.List.Add( renderer );
      }

      return index;
    }

    public void Remove( ElementRenderer renderer )
    {
      if( renderer != null )
      {
        this.List.Remove( renderer );
      }
    }

    public void Insert( int index, ElementRenderer renderer )
    {
      if( renderer != null )
      {
        this.List.Insert( index, renderer );
      }
    }

    #endregion Methods

    #region Indexers

    public ElementRenderer this[ int index ]
    {
      get
      {
        return ( (ElementRenderer)this.List[ index ] );
      }
      set
      {
        // Unlike Add and Insert, the setter does not check for null, so it stores whatever value
        // it is given.
        this.List[ index ] = value;
      }
    }

    #endregion Indexers
  }
}
