/*
 * A typed list of ILayoutableRenderer items built on CollectionBase. It offers add, remove and
 * insert that skip nulls, a sorted insert driven by an IComparer, and sorting of the inner list.
 * The ICollection constructor and AddRange go straight to InnerList, so they neither skip nulls
 * nor check item types.
 */
using System;
using System.Collections;

using Xceed.Drawing;
using Xceed.Pdf;


namespace Xceed.Reporting.Paper.Render
{
	internal class LayoutableRendererCollection : CollectionBase
	{
		public LayoutableRendererCollection()
			: base()
		{
		}

		public LayoutableRendererCollection( ILayoutableRenderer item )
			: base()
		{
			this.Add( item );
		}
 
		public LayoutableRendererCollection( ICollection items )
			: base()
		{
			this.InnerList.AddRange( items );
		}
 
		public Boolean IsEmpty
		{
			get
			{
				return this.Count <= 0;
			}
		}
 
		/// <summary>
		/// Returns the new index, or -1 when the item is null and nothing is added.
		/// </summary>
		public int Add( ILayoutableRenderer item )
		{
			int index;
 
			if( item != null )
        index = this.List.Add( item );
			else
				index = -1;

			return index;
		}

		/// <summary>
		/// Returns -1 and adds nothing when the item is null or when an equal item is already in
		/// the list.
		/// </summary>
		public int AddUnique( ILayoutableRenderer item )
		{
			int index;
 
			if( item != null && ! this.List.Contains( item ) )
        index = this.List.Add( item );
			else
				index = -1;

			return index;
		}

		public void AddRange( ICollection items )
		{
			this.InnerList.AddRange( items );
		}

		public void Remove( ILayoutableRenderer item )
		{
			if( item != null )
							List.Remove( item );
		}

		public void Insert( int index, ILayoutableRenderer item )
		{
			if( item != null )
							List.Insert( index, item );
		}

		/// <summary>
		/// Walks back from the end while the item compares less than the element there, then
		/// inserts just after the stopping point, so a new item lands after any equal ones.
		/// Example: inserting 3 into [1,3,5] stops at index 1 and inserts at 2, giving [1,3,3,5]. A
		/// null item inserts nothing and returns Count - 1.
		/// </summary>
		public int Insert( ILayoutableRenderer item, IComparer comparer )
		{
			int	 start = this.List.Count - 1;

			if( item != null )
			{
				for( ; start >= 0 && comparer.Compare( item, this.List[ start ] ) < 0; start-- );

				start++;

				this.List.Insert( start, item );
			}

			return start;
		}

    public virtual void Sort( IComparer comparer )
    {
      this.InnerList.Sort( comparer );
    }

    public virtual void Sort( int index, int count, IComparer comparer )
    {
      this.InnerList.Sort( index, count, comparer );
    }

    public ILayoutableRenderer this[ int index ]
		{
			get { return (ILayoutableRenderer) this.List[ index ]; }
			set { this.List[ index ] = value; }
		}


		public int IndexOf( ILayoutableRenderer item )
		{
      return this.List.IndexOf ( item );
		}

		/// <summary>
		/// These overloads accept the wider ILayoutable or IRenderer types and search the same
		/// list.
		/// </summary>
		public int IndexOf( ILayoutable item )
		{
      return this.List.IndexOf ( item );
		}

		public bool Contains ( ILayoutableRenderer value )  
		{
      return this.List.Contains ( value ) ;
    }

    public bool Contains ( IRenderer value )  
    {
      return this.List.Contains ( value ) ;
    }
  }
}
