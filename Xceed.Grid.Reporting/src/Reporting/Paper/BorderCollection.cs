/*
 * Stores Border objects in insertion order on top of CollectionBase and offers shortcuts that
 * build and append common border kinds. The shortcuts create TopBorder, BottomBorder, LeftBorder,
 * RightBorder or Layer objects, sometimes mark them BehaveAsHeader, and add them. The
 * single-border shortcuts return the index given by the single-item Add. A border's position in
 * this list follows call order only; its kind or header status does not move it.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	internal class BorderCollection : CollectionBase
	{
		public BorderCollection()
		{
		}

		/// <summary>
		/// Delegates to AddRange, so items go in in array order, and a null array leaves the
		/// collection empty.
		/// </summary>
		public BorderCollection( Border[] items )
		{
			this.AddRange( items );
		}

		/// <summary>
		/// Returns the position reported by the underlying list, or -1 when item is null and
		/// nothing is added. The shortcut methods below pass this value back to their callers.
		/// </summary>
		public int Add( Border item )
		{
			int index = -1;

			if( item != null )
			{
				index = this.List.Add( item );
			}

			return ( index );
		}

		/// <summary>
		/// Appends each element in array order. Unlike the single-item Add, it passes entries to
		/// the list without a null check and returns no indices. A null array is ignored.
		/// </summary>
		public void Add( params Border[] items )
		{
			if( items != null )
			{
				IList list = this.List;

				foreach( Border item in items )
				{
					list.Add( item );
				}
			}//if..foreach..list
		}

		/// <summary>
		/// Behaves the same as the params Add overload.
		/// </summary>
		public void AddRange( params Border[] items )
		{
			if( items != null )
			{
				IList list = this.List;

				foreach( Border item in items )
				{
					list.Add( item );
				}
			}
		}

		/// <summary>
		/// The foreach casts each item to Border. A collection holding any other type fails with an
		/// InvalidCastException at that item, and the items before it stay added.
		/// </summary>
		public void AddRange( System.Collections.ICollection items )
		{
			if( items != null )
			{
				IList list = this.List;

				foreach( Border item in items )
				{
					list.Add( item );
				}
			}
		}

		/// <summary>
		/// Null is ignored; otherwise the first matching entry, if there is one, is removed.
		/// </summary>
		public void Remove( Border item )
		{
			if( item != null )
			{
				this.List.Remove( item );
			}
		}

		/// <summary>
		/// A null item is skipped, so nothing is inserted and later indices stay unchanged.
		/// </summary>
		public void Insert( int index, Border item )
		{
			if( item != null )
			{
				this.List.Insert( index, item );
			}
		}

		public Border this[ int index ]
		{
			get
			{
				return ( ( Border )this.List[ index ] );
			}
			set
			{
				this.List[ index ] = value;
			}
		}

		public int IndexOf( Border item )
		{
			return this.List.IndexOf( item );
		}

		public bool IsEmpty
		{
			get
			{
				return this.Count <= 0;
			}
		}

		#region Add TopBorders, BottomBorders, LeftBorders, RightBorders

		/// <summary>
		/// TopBorder(element) and the TopBorder overloads with keepTogether but no spacing use a
		/// spacing of 4. The matching LeftBorder and RightBorder overloads use 8.
		/// </summary>
		public int AddTopBorder( Element element )
		{
			return ( this.Add( new TopBorder( element ) ) );
		}

		public int AddTopBorder( Element element, float spacing )
		{
			return ( this.Add( new TopBorder( element, spacing ) ) );
		}

		public int AddTopBorder( Element element, bool keepTogether )
		{
			return ( this.Add( new TopBorder( element, keepTogether ) ) );
		}

		public int AddTopBorder( Element element, bool keepTogether, bool spanWithTreeBranch )
		{
			return ( this.Add( new TopBorder( element, keepTogether, spanWithTreeBranch ) ) );
		}

		/// <summary>
		/// Here the spacing comes before keepTogether, the reverse of the Border base constructor.
		/// This order matches the TopBorder overload it calls.
		/// </summary>
		public int AddTopBorder( Element element, float spacing, bool keepTogether )
		{
			return ( this.Add( new TopBorder( element, spacing, keepTogether ) ) );
		}

		public int AddTopBorder( Element element, float spacing, bool keepTogether, bool spanWithTreeBranch )
		{
			return ( this.Add( new TopBorder( element, spacing, keepTogether, spanWithTreeBranch ) ) );
		}

		public int AddBottomBorder( Element element )
		{
			return ( this.Add( new BottomBorder( element ) ) );
		}

		public int AddBottomBorder( Element element, float spacing )
		{
			return ( this.Add( new BottomBorder( element, spacing ) ) );
		}

		public int AddBottomBorder( Element element, bool keepTogether )
		{
			return ( this.Add( new BottomBorder( element, keepTogether ) ) );
		}

		public int AddBottomBorder( Element element, bool keepTogether, bool spanWithTreeBranch )
		{
			return ( this.Add( new BottomBorder( element, keepTogether, spanWithTreeBranch ) ) );
		}

		public int AddBottomBorder( Element element, float spacing, bool keepTogether )
		{
			return ( this.Add( new BottomBorder( element, spacing, keepTogether ) ) );
		}

		public int AddBottomBorder( Element element, float spacing, bool keepTogether, bool spanWithTreeBranch )
		{
			return ( this.Add( new BottomBorder( element, spacing, keepTogether, spanWithTreeBranch ) ) );
		}

		public int AddLeftBorder( Element element )
		{
			return ( this.Add( new LeftBorder( element ) ) );
		}

		public int AddLeftBorder( Element element, float spacing )
		{
			return ( this.Add( new LeftBorder( element, spacing ) ) );
		}

		public int AddLeftBorder( Element element, bool keepTogether )
		{
			return ( this.Add( new LeftBorder( element, keepTogether ) ) );
		}

		public int AddLeftBorder( Element element, float spacing, bool keepTogether )
		{
			return ( this.Add( new LeftBorder( element, spacing, keepTogether ) ) );
		}

		public int AddRightBorder( Element element )
		{
			return ( this.Add( new RightBorder( element ) ) );
		}

		public int AddRightBorder( Element element, float spacing )
		{
			return ( this.Add( new RightBorder( element, spacing ) ) );
		}

		public int AddRightBorder( Element element, float spacing, bool keepTogether )
		{
			return ( this.Add( new RightBorder( element, spacing, keepTogether ) ) );
		}
		#endregion Add TopBorders, BottomBorders, LeftBorders, RightBorders

		#region Add Layers
		/// <summary>
		/// A Layer turns on FavorPhysicalWidth, FavorPhysicalHeight and SpanWithTreeBranch by
		/// default, unlike the other border kinds.
		/// </summary>
		public int AddLayer( Element element )
		{
			return ( this.Add( new Layer( element ) ) );
		}

		public int AddLayer( Element element, bool keepTogether )
		{
			return ( this.Add( new Layer( element, keepTogether ) ) );
		}

		/// <summary>
		/// favorPhysicalSize replaces both physical-size defaults with the same value.
		/// </summary>
		public int AddLayer( Element element, bool keepTogether, bool favorPhysicalSize )
		{
			return ( this.Add( new Layer( element, keepTogether, favorPhysicalSize ) ) );
		}
		#endregion Add Layers

		#region Add Headers and footers
		/// <summary>
		/// Horizontal headers and footers are left and right borders, and vertical ones are top and
		/// bottom borders. Each is marked BehaveAsHeader before it is added; its other settings
		/// come from the plain border constructors.
		/// </summary>
		public int AddHorizontalHeader( Element element )
		{
			Border border = new LeftBorder( element );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddHorizontalHeader( Element element, float spacing )
		{
			Border border = new LeftBorder( element, spacing );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddHorizontalHeader( Element element, float spacing, bool keepTogether )
		{
			Border border = new LeftBorder( element, spacing, keepTogether );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddHorizontalFooter( Element element )
		{
			Border border = new RightBorder( element );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddHorizontalFooter( Element element, float spacing )
		{
			Border border = new RightBorder( element, spacing );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddHorizontalFooter( Element element, float spacing, bool keepTogether )
		{
			Border border = new RightBorder( element, spacing, keepTogether );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddVerticalHeader( Element element )
		{
			Border border = new TopBorder( element );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddVerticalHeader( Element element, float spacing )
		{
			Border border = new TopBorder( element, spacing );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddVerticalHeader( Element element, float spacing, bool keepTogether )
		{
			Border border = new TopBorder( element, spacing, keepTogether );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddVerticalFooter( Element element )
		{
			Border border = new BottomBorder( element );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddVerticalFooter( Element element, float spacing )
		{
			Border border = new BottomBorder( element, spacing );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		public int AddVerticalFooter( Element element, float spacing, bool keepTogether )
		{
			Border border = new BottomBorder( element, spacing, keepTogether );
			border.BehaveAsHeader = true;

			return ( this.Add( border ) );
		}

		/// <summary>
		/// A layered header is a Layer with BehaveAsHeader set; it keeps the Layer defaults.
		/// </summary>
		public int AddLayeredHeader( Element element )
		{
			Border border = new Layer( element );
			border.BehaveAsHeader = true;
			return ( this.Add( border ) );
		}

		public int AddLayeredHeader( Element element, bool keepTogether )
		{
			Border border = new Layer( element, keepTogether );
			border.BehaveAsHeader = true;
			return ( this.Add( border ) );
		}
		#endregion Add Headers and footers

		/// <summary>
		/// One Spacer instance becomes the Element of both borders, each with zero spacing and
		/// KeepTogether on. The left border is added before the right one.
		/// </summary>
		public void AddHorizontalCenteringBorders()
		{
			Spacer spacer = new Spacer();
			this.AddLeftBorder( spacer, 0, true );
			this.AddRightBorder( spacer, 0, true );
		}

		/// <summary>
		/// Same as the horizontal version, but with a top border and a bottom border sharing one
		/// Spacer.
		/// </summary>
		public void AddVerticalCenteringBorders()
		{
			Spacer spacer = new Spacer();
			this.AddTopBorder( spacer, 0, true );
			this.AddBottomBorder( spacer, 0, true );
		}

		/// <summary>
		/// Builds four zero-spacing borders in the order top, right, bottom, left. The top and
		/// bottom borders share horizontalElement, and the left and right borders share
		/// verticalElement. The params Add then appends them in that order.
		/// </summary>
		public void AddRectangularBorder( Element horizontalElement, Element verticalElement )
		{
			Border[] borders = new Border[ 4 ];
			borders[ 0 ] = new TopBorder( horizontalElement, 0f );
			borders[ 1 ] = new RightBorder( verticalElement, 0f );
			borders[ 2 ] = new BottomBorder( horizontalElement, 0f );
			borders[ 3 ] = new LeftBorder( verticalElement, 0f );
			this.Add( borders );
		}
	}//class
}
