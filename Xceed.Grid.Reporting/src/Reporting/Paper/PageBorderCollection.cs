/*
 * Keeps page borders in three ordered regions of one list: standard borders at the front,
 * background layers in the middle, and header or footer borders at the end. ComputeInsertIndex
 * picks each new item's position from two counters and updates them, and every add path inserts at
 * that position. Remove decrements the counter of the region it removes from, so the counters must
 * stay in step with the list for positions to remain correct.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>A collection of border that can be added to a <c>Page</c> element.</summary>
	internal class PageBorderCollection : CollectionBase
	{
		/// <summary>
		/// HeaderFooterBorderCount is the number of BehaveAsHeader items at the end of the list.
		/// The middle region's size is Count minus both counters.
		/// </summary>
		protected int HeaderFooterBorderCount;
		protected int StandardBorderCount;

		public PageBorderCollection()
		{
			this.Initialize();
		}

		public PageBorderCollection( Border[] items )
		{
			this.Initialize();
			this.AddRange( items );
		}

		private void Initialize()
		{
			this.HeaderFooterBorderCount = 0;
			this.StandardBorderCount = 0;
		}

		protected int ComputeInsertIndex( Border border )
		{
			return this.ComputeInsertIndex( border, false );
		}

		/// <summary>
		/// Headers are appended at the end, and background items go just before the headers. Other
		/// items are inserted after the existing standard borders, so standard borders keep call
		/// order. For example, with [top, header], a new standard border goes to index 1 and
		/// StandardBorderCount becomes 2.
		/// </summary>
		protected int ComputeInsertIndex( Border border, bool behaveAsBackground )
		{
			int index;

			if( border.BehaveAsHeader )
			{
				index = this.List.Count;
				this.HeaderFooterBorderCount++;
			}//if
			else
			{
				if( behaveAsBackground )
				{
					index = this.List.Count - this.HeaderFooterBorderCount;
				}//if
				else
				{
					index = this.StandardBorderCount++;
				}//else
			}//else

			return ( index );
		}//ComputeInsertIndex

		/// <summary>
		/// Returns the computed position, or -1 for null. AddLayer also comes through here, so its
		/// Layer joins the standard region, not the background region.
		/// </summary>
		public int Add( Border item )
		{
			int index = -1;

			if( item != null )
			{
				index = this.ComputeInsertIndex( item );
				this.List.Insert( index, item );
			}
			return ( index );
		}

		/// <summary>
		/// The position is recomputed for each item, so an array that mixes header and standard
		/// borders still places each one in its own region.
		/// </summary>
		public void Add( params Border[] items )
		{
			if( items != null )
			{
				int index;
				IList list = this.List;

				foreach( Border item in items )
				{
					index = this.ComputeInsertIndex( item );
					list.Insert( index, item );
				}
			}//if..foreach..list
		}

		protected int Add( Border item, bool behaveAsBackground )
		{
			int index = -1;

			if( item != null )
			{
				index = this.ComputeInsertIndex( item, behaveAsBackground );
				this.List.Insert( index, item );
			}

			return ( index );
		}

		public void AddRange( params Border[] items )
		{
			if( items != null )
			{
				int index;
				IList list = this.List;

				foreach( Border item in items )
				{
					index = this.ComputeInsertIndex( item );
					list.Insert( index, item );
				}
			}
		}

		public void AddRange( System.Collections.ICollection items )
		{
			if( items != null )
			{
				int index;
				IList list = this.List;

				foreach( Border item in items )
				{
					index = this.ComputeInsertIndex( item );
					list.Insert( index, item );
				}
			}
		}

		public void Remove( Border item )
		{
			if( item != null )
			{
				int index = this.List.IndexOf( item );

				if( index >= 0 )
				{
					// The region is judged from the index before RemoveAt shrinks Count. An item
					// in the middle region changes neither counter.
					if( index < this.StandardBorderCount )
					{
						this.StandardBorderCount--;
					}//if
					else if( index >= this.List.Count - this.HeaderFooterBorderCount )
					{
						this.HeaderFooterBorderCount--;
					}//else if

					this.List.RemoveAt( index );
				}//if
			}
		}

		public Border this[ int index ]
		{
			get
			{
				return ( ( Border )this.List[ index ] );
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

		#region Add [Top/Bottom/Left/Right]Borders

		/// <summary>
		/// Page borders added here have RepeatWithMainElement cleared, unlike the BorderCollection
		/// shortcuts, which keep the default of true.
		/// </summary>
		public void AddTopBorder( Element element )
		{
			Border border = new TopBorder( element );
			border.RepeatWithMainElement = false;
			this.Add( border );
		}

		public void AddBottomBorder( Element element )
		{
			Border border = new BottomBorder( element );
			border.RepeatWithMainElement = false;
			this.Add( border );
		}

		public void AddLeftBorder( Element element )
		{
			Border border = new LeftBorder( element );
			border.RepeatWithMainElement = false;
			this.Add( border );
		}

		public void AddRightBorder( Element element )
		{
			Border border = new RightBorder( element );
			border.RepeatWithMainElement = false;
			this.Add( border );
		}
		#endregion // [Top/Bottom/Left/Right]Borders			

		/// <summary>
		/// Adds four zero-spacing borders in the order top, right, bottom, left. None is a header,
		/// so each takes the next standard slot and they stay in that order.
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

		#region Layers

		public void AddLayer( Element element )
		{
			this.Add( new Layer( element ) );
		}

		public void AddBackgroundLayer( Element element )
		{
			this.AddBackgroundLayer( new Layer( element ) );
		}

		/// <summary>
		/// layercount is the size of the middle region. When it is empty, a Layer wrapping a Spacer
		/// with DemandMaximumSize set is inserted first. So with [top, header], the result is [top,
		/// spacer layer, layer, header].
		/// </summary>
		public void AddBackgroundLayer( Layer layer )
		{
			int layercount = this.List.Count - this.StandardBorderCount - this.HeaderFooterBorderCount;

			if( layercount <= 0 )
			{
				Spacer spacer = new Spacer();
				spacer.DemandMaximumSize = true;
				this.Add( new Layer( spacer ), true );
			}//if
			this.Add( layer, true );
		}
		#endregion //Layers

		#region Headers and Footers

		public void AddHorizontalHeader( Element element )
		{
			Border border = new LeftBorder( element );
			border.BehaveAsHeader = true;
			this.Add( border );
		}

		public void AddHorizontalFooter( Element element )
		{
			Border border = new RightBorder( element );
			border.BehaveAsHeader = true;
			this.Add( border );
		}

		public void AddVerticalHeader( Element element )
		{
			Border border = new TopBorder( element );
			border.BehaveAsHeader = true;
			this.Add( border );
		}

		public void AddVerticalFooter( Element element )
		{
			Border border = new BottomBorder( element );
			border.BehaveAsHeader = true;
			this.Add( border );
		}
		#endregion //Headers and Footers
	}//class
}//namespace
