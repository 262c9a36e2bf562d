/*
 * An ordered list of pages built on CollectionBase that raises PageAdded after each addition and
 * PageRemoved after each removal. Both events always carry EventArgs.Empty, so handlers must look
 * at the collection itself to learn what changed.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	#region · Class PageCollection ·
	internal class PageCollection: CollectionBase
	{
		public PageCollection( )
		{
		}

		public PageCollection( params Page[] items )
		{
			this.AddRange( items );
		}

		#region · Events ·

		public event EventHandler PageAdded;
		public event EventHandler PageRemoved;
		#endregion

		#region · Public Methods ·
		/// <summary>
		/// A null page is ignored and returned as is; otherwise the page is appended and PageAdded
		/// raised once.
		/// </summary>
		public Page Add( Page page )
		{
			if( page != null )
			{
				List.Add( page );
				OnPageAdded( EventArgs.Empty );
			}

			return page;
		}

		/// <summary>
		/// Each item is added as it comes and PageAdded is raised once per item, so adding three
		/// pages raises it three times.
		/// </summary>
		public void AddRange( ICollection pages )
		{
			if( pages != null )
			{
				IEnumerator enumerator;

				enumerator = pages.GetEnumerator( );

				while( enumerator.MoveNext( ) )
				{
					List.Add( enumerator.Current );
					OnPageAdded( EventArgs.Empty );
				}
			}
		}

		public void Remove( Page page )
		{
			if( page != null )
			{
				// CollectionBase throws ArgumentException for a page that is not in the list, so
				// PageRemoved follows only an actual removal.
				List.Remove( page );
				OnPageRemoved( EventArgs.Empty );
			}
		}
		#endregion

		#region · Public Properties ·
		public Page this[ int index ]
		{
			get
			{
				return ( Page )List[ index ];
			}

			// Replacing an item through the indexer raises neither event.
			set
			{
				List[ index ] = value;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return this.Count <= 0;
			}
		}
		#endregion

		#region · Insert Method ·

		public Page Insert( int index, Page page )
		{
			if( page != null )
			{
				// List.Insert accepts indexes from 0 to Count, and a null page is ignored as in
				// Add.
				List.Insert( index, page );
				OnPageAdded( EventArgs.Empty );
			}

			return page;
		}
		#endregion
		
		#region · Protected Methods ·
		protected virtual void OnPageAdded( EventArgs e )
		{
			if( PageAdded != null )
			{
				PageAdded( this, e );
			}
		}

		protected virtual void OnPageRemoved( EventArgs e )
		{
			if( PageRemoved != null )
			{
				PageRemoved( this, e );
			}
		}
		#endregion
	}//fin de la classe PageCollection
	#endregion
}//fin du namespace Xceed.Reporting.Paper
