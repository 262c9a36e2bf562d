/*
 * Holds the settings of one border attached to a main element: the element to draw, its spacing, a
 * render count and six boolean options packed as bits in the shared Flags integer. Every
 * constructor goes through Initialize, which clears Flags and applies the defaults; the
 * constructor then overrides selected options. Each boolean property reads and writes its own mask
 * bit in Flags rather than a separate field. The copy constructor rebuilds a border by reading the
 * public properties of another instance.
 */
using System;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>Base abstract class for all border objects.</summary>
	internal abstract class Border
	{
		/// <summary>Flags representing different aspect of the <c>Border</c> instance.</summary>
		[Flags]
		private enum FlagMasks
		{
			/// <summary>
			/// Each mask is a distinct power of two, so options combine in Flags without
			/// overlapping; a new option would need the next free bit, 0x0040.
			/// </summary>
			KeepTogether = 0x0001, // Flags - 1
			RepeatWithMainElement = 0x0002, // Flags - 2
			SpanWithTreeBranch = 0x0004, // Flags - 4
			BehaveAsHeader = 0x0008, // Flags - 8
			FavorPhysicalWidth = 0x0010, // Flags - 16
			FavorPhysicalHeight = 0x0020, // Flags - 32
		}

		/// <summary>Bits representing different aspect of the <c>Border</c> instance.</summary>
		private enum FlagBits
		{
			KeepTogether,
			RepeatWithMainElement,
			SpanWithTreeBranch,
			BehaveAsHeader,
			FavorPhysicalWidth,
			FavorPhysicalHeight
		}

		#region Fields
		/// <summary>Main element to be rendered with or in the <c>Border</c>.</summary>
		public Element Element;
		/// <summary>Amount of spacing offset needed when rendering the main element.</summary>
		public float Spacing;

		/// <summary>Number of times this <c>Border</c> will be rendered (-1 by default).</summary>
		public int RenderCount;

		/// <summary>
		/// Bit field behind the six boolean options. For example, 0x0003 means KeepTogether and
		/// RepeatWithMainElement are on and the other four are off.
		/// </summary>
		protected int Flags;
		#endregion //Fields

		#region Constructors
		public Border()
		{
			this.Initialize( null, false, 0 );
		}//ctor

		/// <summary>
		/// Initialize runs first to reset Flags, then each value is copied through its property.
		/// The source must not be null, and the Element reference is shared with the source rather
		/// than duplicated.
		/// </summary>
		public Border( Border border )
		{
			this.Initialize( null, false, 0 );
			this.Element = border.Element;
			this.Spacing = border.Spacing;
			this.KeepTogether = border.KeepTogether;
			this.RenderCount = border.RenderCount;
			this.RepeatWithMainElement = border.RepeatWithMainElement;
			this.SpanWithTreeBranch = border.SpanWithTreeBranch;
			this.BehaveAsHeader = border.BehaveAsHeader;
			this.FavorPhysicalWidth = border.FavorPhysicalWidth;
			this.FavorPhysicalHeight = border.FavorPhysicalHeight;
		}

		public Border( float spacing )
		{
			this.Initialize( null, false, spacing );
		}//ctor

		public Border( Element element, float spacing )
		{
			this.Initialize( element, false, spacing );
		}//ctor

		public Border( Element element, bool keepTogether )
		{
			this.Initialize( element, keepTogether, 0 );
		}//ctor

		/// <summary>
		/// SpanWithTreeBranch is set after Initialize because Initialize always clears it.
		/// </summary>
		public Border( Element element, bool keepTogether, bool spanWithTreeBranch )
		{
			this.Initialize( element, keepTogether, 0 );
			this.SpanWithTreeBranch = spanWithTreeBranch;
		}//ctor

		public Border( Element element, bool keepTogether, float spacing )
		{
			this.Initialize( element, keepTogether, spacing );
		}//ctor

		public Border( Element element, bool keepTogether, bool spanWithTreeBranch, float spacing )
		{
			this.Initialize( element, keepTogether, spacing );
			this.SpanWithTreeBranch = spanWithTreeBranch;
		}//ctor

		public Border( Element element )
		{
			this.Initialize( element, false, 0 );
		}//ctor

		/// <summary>
		/// Initialize sets RepeatWithMainElement to true, so passing false here overrides that
		/// default at construction.
		/// </summary>
		public Border( Element element, bool keepTogether, float spacing, bool repeatWithMainElement, bool behaveAsHeader )
		{
			this.Initialize( element, keepTogether, spacing );

			this.RepeatWithMainElement = repeatWithMainElement;
			this.BehaveAsHeader = behaveAsHeader;
		}//ctor

		/// <summary>
		/// Flags is zeroed first so the defaults below start from a known state:
		/// RepeatWithMainElement true, the other five options false, and RenderCount -1.
		/// </summary>
		private void Initialize( Element element, bool keepTogether, float spacing )
		{
			this.Flags = 0;

			this.Element = element;
			this.Spacing = spacing;
			this.KeepTogether = keepTogether;
			this.RenderCount = -1;
			this.RepeatWithMainElement = true;
			this.SpanWithTreeBranch = false;
			this.BehaveAsHeader = false;
			this.FavorPhysicalWidth = false;
			this.FavorPhysicalHeight = false;
		}
		#endregion //Constructors

		#region Properties public System.Boolean KeepTogether {get; set;}
		/// <summary>
		/// Each boolean property below follows the same pattern. The getter tests its mask bit in
		/// Flags. The setter ORs the mask in to turn the option on, or ANDs with the mask's
		/// complement to turn it off, leaving the other bits untouched.
		/// </summary>
		[System.ComponentModel.DefaultValue( false )]
		public bool KeepTogether
		{
			get
			{
				return ( ( ( this.Flags & ( int )FlagMasks.KeepTogether ) == 0 ) ? false : true );
			}
			set
			{
				// For example, with Flags 0x0002, setting true gives 0x0003, and setting false
				// afterwards returns it to 0x0002.
				if( value )
					this.Flags |= ( int )FlagMasks.KeepTogether;
				else
					this.Flags &= ~( int )FlagMasks.KeepTogether;
			}
		}
		#endregion Properties public System.Boolean KeepTogether {get; set;}

		#region Properties public System.Boolean RepeatWithMainElement {get; set;}
		/// <summary>
		/// DefaultValue true matches Initialize, which sets this bit on every construction.
		/// </summary>
		[System.ComponentModel.DefaultValue( true )]
		public bool RepeatWithMainElement
		{
			get
			{
				return ( ( ( this.Flags & ( int )FlagMasks.RepeatWithMainElement ) == 0 ) ? false : true );
			}
			set
			{
				if( value )
					this.Flags |= ( int )FlagMasks.RepeatWithMainElement;
				else
					this.Flags &= ~( int )FlagMasks.RepeatWithMainElement;
			}
		}
		#endregion Properties public System.Boolean RepeatWithMainElement {get; set;}

		#region Properties public System.Boolean SpanWithTreeBranch {get; set;}
		[System.ComponentModel.DefaultValue( false )]
		public bool SpanWithTreeBranch
		{
			get
			{
				return ( ( ( this.Flags & ( int )FlagMasks.SpanWithTreeBranch ) == 0 ) ? false : true );
			}
			set
			{
				if( value )
					this.Flags |= ( int )FlagMasks.SpanWithTreeBranch;
				else
					this.Flags &= ~( int )FlagMasks.SpanWithTreeBranch;
			}
		}
		#endregion Properties public System.Boolean SpanWithTreeBranch {get; set;}

		#region Properties public System.Boolean BehaveAsHeader {get; set;}
		[System.ComponentModel.DefaultValue( false )]
		public bool BehaveAsHeader
		{
			get
			{
				return ( ( ( this.Flags & ( int )FlagMasks.BehaveAsHeader ) == 0 ) ? false : true );
			}
			set
			{
				if( value )
					this.Flags |= ( int )FlagMasks.BehaveAsHeader;
				else
					this.Flags &= ~( int )FlagMasks.BehaveAsHeader;
			}
		}
		#endregion Properties public System.Boolean BehaveAsHeader {get; set;}
		#region Properties public System.Boolean RenderOnlyOnce {set;}
		/// <summary>
		/// Uses RenderCount rather than a flag bit. Setting true forces RenderCount to 1. Setting
		/// false resets it to -1 only if it is currently 1, so a count such as 3 is left as is.
		/// </summary>
		public bool RenderOnlyOnce
		{
			set
			{
				if( value )
					this.RenderCount = 1;
				else if( this.RenderCount == 1 )
					this.RenderCount = -1;
			}
			// True only when RenderCount is exactly 1; the default of -1 reads as false.
			get
			{
				return this.RenderCount == 1;
			}
		}
		#endregion Properties public System.Boolean RenderOnlyOnce {set;}

		#region Properties public System.Boolean FavorPhysicalWidth {get; set;}
		/// <summary>
		/// Initialize clears this option, though the Layer constructors turn it on through their
		/// own Initialize.
		/// </summary>
		public bool FavorPhysicalWidth
		{
			get
			{
				return ( ( ( this.Flags & ( int )FlagMasks.FavorPhysicalWidth ) == 0 ) ? false : true );
			}
			set
			{
				if( value )
					this.Flags |= ( int )FlagMasks.FavorPhysicalWidth;
				else
					this.Flags &= ~( int )FlagMasks.FavorPhysicalWidth;
			}
		}
		#endregion Properties public System.Boolean FavorPhysicalWidth {get; set;}

		#region Properties public System.Boolean FavorPhysicalHeight {get; set;}
		public bool FavorPhysicalHeight
		{
			get
			{
				return ( ( ( this.Flags & ( int )FlagMasks.FavorPhysicalHeight ) == 0 ) ? false : true );
			}
			set
			{
				if( value )
					this.Flags |= ( int )FlagMasks.FavorPhysicalHeight;
				else
					this.Flags &= ~( int )FlagMasks.FavorPhysicalHeight;
			}
		}
		#endregion Properties public System.Boolean FavorPhysicalHeight {get; set;}

		#region Properties public System.Boolean FavorPhysicalSize {set;}
		/// <summary>
		/// Write-only shortcut that gives FavorPhysicalWidth and FavorPhysicalHeight the same
		/// value; it has no getter because the two can differ.
		/// </summary>
		public bool FavorPhysicalSize
		{
			set
			{
				this.FavorPhysicalWidth = value;
				this.FavorPhysicalHeight = value;
			}
		}
		#endregion Properties public System.Boolean FavorPhysicalSize {set;}
	}
}
