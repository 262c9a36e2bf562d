/*
 * Holds ForExpression items in a typed list built on CollectionBase, so every change goes through
 * List and raises CollectionBase's insert hooks, which subclasses can override. Add, Remove and
 * Insert ignore null. AddRange and the indexer setter do not filter null.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	internal class ForExpressionCollection : CollectionBase
	{
		#region Constructors
		public ForExpressionCollection()
		{
		}

		public ForExpressionCollection( ICollection items )
		{
			AddRange( items );
		}

		public ForExpressionCollection( params ForExpression[] items )
		{
			AddRange( items );
		}
		#endregion

		#region Methods
		public int Add( ForExpression item )
		{
			// A null item returns -1 and adds nothing.
			int result = -1;

			if( item != null )
				result = List.Add( item );

			return result;
		}

		public void AddRange( ICollection items )
		{
			if( items != null )
			{
				IList innerList = List;

				// The foreach casts each element to ForExpression, so an item of any other type
				// throws InvalidCastException partway through, leaving earlier items added.
				foreach( ForExpression item in items )
					innerList.Add( item );
			}
		}

		public void Remove( ForExpression item )
		{
			if( item != null )
				List.Remove( item );
		}

		public void Insert( int index, ForExpression item )
		{
			if( item != null )
				List.Insert( index, item );
		}
		#endregion

		#region Properties
		public ForExpression this[ int index ]
		{
			get
			{
				return ( ForExpression )List[ index ];
			}
			set
			{
				List[ index ] = value;
			}
		}

		public int IndexOf( ForExpression item )
		{
			return List.IndexOf( item );
		}

		public bool IsEmpty
		{
			get
			{
				return ( this.Count <= 0 );
			}
		}
		#endregion
	}
}
