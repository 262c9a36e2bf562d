/*
 * Holds everything needed to paint a block of report text: the literal text or a string
 * expression, the font, the colour and brush, and how the text is aligned, trimmed, wrapped and
 * clipped inside its bounds. Every constructor funnels into Initialize, which fills in fallbacks
 * and starting layout values, so a label is usable as soon as it is built. The settings that fit
 * in a few bits are packed into the inherited Flags value, while font, colour and brush live in
 * their own fields. Each setting also has an expression and an ExpressionSchedule, stored next to
 * the fixed value; nothing in this class evaluates them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Xceed.Reporting.Paper.Singles;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	#region · Class Label ·
	[
	DefaultProperty( "Text" ),
	DefaultRenderer( typeof( Xceed.Reporting.Paper.Render.LabelRenderer ) ),
	]
	internal class Label : Element
	{
		/// <summary>
		/// First Flags bit left free by this class: WordWrap sits on bit 17, so a subclass that
		/// packs settings of its own should start at 18 to avoid overwriting these.
		/// </summary>
		protected const int FirstUnusedFlagBit = 18;


		/// <summary>
		/// Bit offsets in Flags where each packed setting starts: horizontal alignment takes bits
		/// 9-10, vertical alignment 11-12, trimming 13-15, then one bit each for ClipPartialLine
		/// and WordWrap.
		/// </summary>
		enum FlagBits
		{
			HorizontalAlignment = 9,
			VerticalAlignment   = 11,
			Trimming            = 13,
			ClipPartialLine     = 16,
			WordWrap            = 17,
		}

		/// <summary>
		/// Masks sized to the values they carry: two bits hold the three StringAlignment values and
		/// three bits hold the six StringTrimming values. For example HorizontalAlignment is 3
		/// &lt;&lt; 9 = 1536 and Trimming is 7 &lt;&lt; 13 = 57344.
		/// </summary>
		[
		Flags
		]
		enum FlagMasks
		{
			HorizontalAlignment = 3 << ( int )FlagBits.HorizontalAlignment,
			VerticalAlignment   = 3 << ( int )FlagBits.VerticalAlignment,
			Trimming            = 7 << ( int )FlagBits.Trimming,
			ClipPartialLine     = 1 << ( int )FlagBits.ClipPartialLine,
			WordWrap            = 1 << ( int )FlagBits.WordWrap,
		}

		/// <summary>
		/// Fallback used whenever a constructor receives no font, so every such label refers to
		/// this one shared instance; the FontSize and FontStyle setters assign a new Font to the
		/// field instead of altering this one.
		/// </summary>
		public static Font DefaultFont = new Font( FontFamily.GenericSerif, 12 );

		/// <summary>
		/// Literal text; Initialize turns null into "Label", but the Text setter stores null as
		/// given.
		/// </summary>
		protected string TextInternal;

		/// <summary>
		/// Optional text expression kept next to TextInternal; this class only stores and returns
		/// it.
		/// </summary>
		protected StringExpression TextExpressionInternal;
		protected ExpressionSchedule TextExpressionScheduleInternal;

		protected StringAlignmentExpression HorizontalAlignmentExpressionInternal;
		protected ExpressionSchedule HorizontalAlignmentExpressionScheduleInternal;

		protected StringAlignmentExpression VerticalAlignmentExpressionInternal;
		protected ExpressionSchedule VerticalAlignmentExpressionScheduleInternal;

		protected StringTrimmingExpression TrimmingExpressionInternal;
		protected ExpressionSchedule TrimmingExpressionScheduleInternal;

		protected BooleanExpression ClipPartialLineExpressionInternal;
		protected ExpressionSchedule ClipPartialLineExpressionScheduleInternal;

		protected BooleanExpression WordWrapExpressionInternal;
		protected ExpressionSchedule WordWrapExpressionScheduleInternal;

		protected System.Drawing.Font FontInternal;

		protected FontExpression FontExpressionInternal;
		protected ExpressionSchedule FontExpressionScheduleInternal;

		/// <summary>
		/// Colour the brush is built from; Initialize and the Color setter keep the two in step.
		/// </summary>
		protected System.Drawing.Color FontColorInternal;

		protected ColorExpression ColorExpressionInternal;
		protected ExpressionSchedule ColorExpressionScheduleInternal;

		/// <summary>
		/// SolidBrush made from FontColorInternal, rebuilt by the Color setter or replaced directly
		/// through Brush.
		/// </summary>
		protected System.Drawing.Brush BrushInternal;

		protected BrushExpression BrushExpressionInternal;
		protected ExpressionSchedule BrushExpressionScheduleInternal;

		protected SingleExpression FontSizeExpressionInternal;
		protected ExpressionSchedule FontSizeExpressionScheduleInternal;

		protected FontStyleExpression FontStyleExpressionInternal;
		protected ExpressionSchedule FontStyleExpressionScheduleInternal;

		public Label( )
		{
			this.Initialize( null, null, null, System.Drawing.Color.Black );
		}

		public Label( string text )
		{
			this.Initialize( text, null, null, System.Drawing.Color.Black );
		}

		/// <summary>
		/// These two constructors build a sans-serif font with the requested style, 12 points or
		/// the given size, unlike DefaultFont, which is serif.
		/// </summary>
		public Label( string text, FontStyle style )
		{
			this.Initialize( text, null, new Font( FontFamily.GenericSansSerif, 12, style ), System.Drawing.Color.Black );
		}

		public Label( string text, float size, FontStyle style )
		{
			this.Initialize( text, null, new Font( FontFamily.GenericSansSerif, size, style ), System.Drawing.Color.Black );
		}

		public Label( string text, Font font )
		{
			this.Initialize( text, null, font, System.Drawing.Color.Black );
		}

		/// <summary>
		/// Width is assigned on the element once Initialize has set text, font, brush and layout
		/// bits.
		/// </summary>
		public Label( string text, Font font, double width )
		{
			this.Initialize( text, null, font, System.Drawing.Color.Black );
			this.Width                = width;
		}

		/// <summary>
		/// The borders go to the base Element constructor; the text still gets the fallback font
		/// and black.
		/// </summary>
		public Label( string text, params Border[] borders ) : base( borders )
		{
			this.Initialize( text, null, null, System.Drawing.Color.Black );
		}

		public Label( StringExpression textExpression )
		{
			this.Initialize( null, textExpression, null, System.Drawing.Color.Black );
		}

		public Label( StringExpression textExpression, params Border[] borders ) : base( borders )
		{
			this.Initialize( null, textExpression, null, System.Drawing.Color.Black );
		}

		public Label( string text, System.Drawing.Font font, System.Drawing.Color color )
		{
			this.Initialize( text, null, font, color );
		}

		public Label( StringExpression textExpression, System.Drawing.Font font, System.Drawing.Color color )
		{
			this.Initialize( null, textExpression, font, color );
		}

		/// <summary>
		/// Lets a subclass pass a literal text and an expression together; a null text still
		/// becomes "Label".
		/// </summary>
		protected Label( string text, StringExpression textExpression, System.Drawing.Font font, System.Drawing.Color color )
		{
			this.Initialize( text, textExpression, font, color );
		}

		/// <summary>
		/// Common setup for all constructors. A null text becomes "Label" and a null font becomes
		/// DefaultFont, so Text and Font are never null right after construction. The colour must
		/// be stored before the brush is made, because the SolidBrush is built from
		/// FontColorInternal. Alignment starts at Near, trimming at EllipsisWord and wrapping on,
		/// written through the properties so they land in the Flags bits.
		/// </summary>
		private void Initialize( string text, StringExpression textExpression, Font font, Color color )
		{
			if( text == null )
			{
				text = "Label";
			}

			if( font == null )
			{
				font = Label.DefaultFont;
			}

			this.TextInternal = text;

			this.FontColorInternal = color;

			this.FontInternal = font;
			this.BrushInternal = new System.Drawing.SolidBrush( this.FontColorInternal );

			this.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.VerticalAlignment = System.Drawing.StringAlignment.Near;
			this.Trimming = System.Drawing.StringTrimming.EllipsisWord;
			this.ClipPartialLine = true;
			this.WordWrap = true;

			this.TextExpressionInternal = textExpression;
			// The text, font, brush, colour, size and style expressions all start on the EveryPage
			// schedule.
			this.TextExpressionScheduleInternal = ExpressionSchedule.EveryPage;

			this.FontExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.BrushExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.ColorExpressionScheduleInternal = ExpressionSchedule.EveryPage;

			this.FontSizeExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.FontStyleExpressionScheduleInternal = ExpressionSchedule.EveryPage;

			this.FavorPhysicalHeight = true;
		}
		
		#region · Public Properties ·
		#region · Text And Text Expression ·

		[
		DefaultValue( "Label" ),
		]
		public string Text
		{
			set
			{
				this.TextInternal = value;
			}
			get
			{
				return this.TextInternal;
			}
		}

		[
		DefaultValue( null ),
		]
		public StringExpression TextExpression
		{
			set
			{
				this.TextExpressionInternal = value;
			}
			get
			{
				return this.TextExpressionInternal;
			}
		}

		/// <summary>
		/// Hidden from code editors; like the other schedule properties it only stores the value
		/// beside its expression.
		/// </summary>
		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule TextExpressionSchedule
		{
			set
			{
				this.TextExpressionScheduleInternal = value;
			}
			get
			{
				return this.TextExpressionScheduleInternal;
			}
		}

		#endregion


		[
		DefaultValue( typeof( System.Drawing.StringAlignment ), "Near" ),
		]
		public StringAlignment HorizontalAlignment
		{
			set
			{
				// Clear the field's two bits first, then OR in the shifted value cut down by the
				// mask, so only the low two bits of value survive. Far (2) is stored as 2 << 9 =
				// 1024.
				this.Flags &= ~( int )FlagMasks.HorizontalAlignment;
				this.Flags |= ( ( int )value << ( int )FlagBits.HorizontalAlignment ) & ( int )FlagMasks.HorizontalAlignment;
			}
			get
			{
				// Masks out bits 9-10 and shifts them back down: 1024 in those bits reads back as
				// 2, Far.
				return ( StringAlignment )( ( this.Flags & ( int )FlagMasks.HorizontalAlignment ) >> ( int ) FlagBits.HorizontalAlignment );
			}
		}

		[
		DefaultValue( null ),
		]
		public StringAlignmentExpression HorizontalAlignmentExpression
		{
			set
			{
				this.HorizontalAlignmentExpressionInternal = value;
			}
			get
			{
				return this.HorizontalAlignmentExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule HorizontalAlignmentExpressionSchedule
		{
			set
			{
				this.HorizontalAlignmentExpressionScheduleInternal = value;
			}
			get
			{
				return this.HorizontalAlignmentExpressionScheduleInternal;
			}
		}

		[
		DefaultValue( typeof( System.Drawing.StringAlignment ), "Near" ),
		]
		public StringAlignment VerticalAlignment
		{
			set
			{
				// Same clear-then-set pattern on bits 11-12: Center (1) is stored as 1 << 11 =
				// 2048.
				this.Flags &= ~( int )FlagMasks.VerticalAlignment;
				this.Flags |= ( ( int )value << ( int )FlagBits.VerticalAlignment ) & ( int )FlagMasks.VerticalAlignment;
			}
			get
			{
				return ( StringAlignment )( ( this.Flags & ( int )FlagMasks.VerticalAlignment ) >> ( int ) FlagBits.VerticalAlignment );
			}
		}

		[
		DefaultValue( null ),
		]
		public StringAlignmentExpression VerticalAlignmentExpression
		{
			set
			{
				this.VerticalAlignmentExpressionInternal = value;
			}
			get
			{
				return this.VerticalAlignmentExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule VerticalAlignmentExpressionSchedule
		{
			set
			{
				this.VerticalAlignmentExpressionScheduleInternal = value;
			}
			get
			{
				return this.VerticalAlignmentExpressionScheduleInternal;
			}
		}

		[
		DefaultValue( typeof( System.Drawing.StringTrimming ), "EllipsisWord" ),
		]
		public StringTrimming Trimming
		{
			set
			{
				// Three bits at 13-15 hold the trimming value: EllipsisWord (4) is stored as 4 <<
				// 13 = 32768, and the getter shifts it back to 4.
				this.Flags &= ~( int )FlagMasks.Trimming;
				this.Flags |= ( ( int )value << ( int )FlagBits.Trimming ) & ( int )FlagMasks.Trimming;
			}
			get
			{
				return ( StringTrimming )( ( this.Flags & ( int )FlagMasks.Trimming ) >> ( int ) FlagBits.Trimming );
			}
		}

		[
		DefaultValue( null ),
		]
		public StringTrimmingExpression TrimmingExpression
		{
			set
			{
				this.TrimmingExpressionInternal = value;
			}
			get
			{
				return this.TrimmingExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule TrimmingExpressionSchedule
		{
			set
			{
				this.TrimmingExpressionScheduleInternal = value;
			}
			get
			{
				return this.TrimmingExpressionScheduleInternal;
			}
		}

		[
		DefaultValue( true ),
		]
		public bool ClipPartialLine
		{
			set
			{
				// One bit: set for true, cleared for false; the getter reports true whenever that
				// bit is non-zero.
				if( value )
				{
					this.Flags |= ( int )FlagMasks.ClipPartialLine;
				}
				else
				{
					this.Flags &= ~( int )FlagMasks.ClipPartialLine;
				}
			}
			get
			{
				return !( ( this.Flags & ( int )FlagMasks.ClipPartialLine ) == 0 );
			}
		}

		[
		DefaultValue( null ),
		]
		public BooleanExpression ClipPartialLineExpression
		{
			set
			{
				this.ClipPartialLineExpressionInternal = value;
			}
			get
			{
				return this.ClipPartialLineExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule ClipPartialLineExpressionSchedule
		{
			set
			{
				this.ClipPartialLineExpressionScheduleInternal = value;
			}
			get
			{
				return this.ClipPartialLineExpressionScheduleInternal;
			}
		}

		[
		DefaultValue( true ),
		]
		public bool WordWrap
		{
			set
			{
				// Bit 17; Initialize turns it on, so labels wrap until this is set to false.
				if( value )
				{
					this.Flags |= ( int )FlagMasks.WordWrap;
				}
				else
				{
					this.Flags &= ~( int )FlagMasks.WordWrap;
				}
			}
			get
			{
				return !( ( this.Flags & ( int )FlagMasks.WordWrap ) == 0 );
			}
		}

		[
		DefaultValue( null ),
		]
		public BooleanExpression WordWrapExpression
		{
			set
			{
				this.WordWrapExpressionInternal = value;
			}
			get
			{
				return this.WordWrapExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule WordWrapExpressionSchedule
		{
			set
			{
				this.WordWrapExpressionScheduleInternal = value;
			}
			get
			{
				return this.WordWrapExpressionScheduleInternal;
			}
		}

		/// <summary>
		/// Stored as given; after a null is assigned, the FontSize and FontStyle accessors throw.
		/// </summary>
		public System.Drawing.Font Font
		{
			set
			{
				this.FontInternal = value;
			}
			get
			{
				return this.FontInternal;
			}
		}

		[
		DefaultValue( null ),
		]
		public FontExpression FontExpression
		{
			set
			{
				this.FontExpressionInternal = value;
			}
			get
			{
				return this.FontExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule FontExpressionSchedule
		{
			set
			{
				this.FontExpressionScheduleInternal = value;
			}
			get
			{
				return this.FontExpressionScheduleInternal;
			}
		}

		[
		DefaultValue( typeof( System.Drawing.Color ), "System.Drawing.Color.Black" ),
		]
		public Color Color
		{
			set
			{
				// A new colour disposes the current brush and builds a new SolidBrush from that
				// colour, so a brush assigned through Brush is disposed and replaced at this
				// point.
				this.FontColorInternal = value;

				this.BrushInternal.Dispose();

				this.BrushInternal = new System.Drawing.SolidBrush( this.FontColorInternal );
			}
			get
			{
				return this.FontColorInternal;
			}
		}

		[
		DefaultValue( null ),
		]
		public ColorExpression ColorExpression
		{
			set
			{
				this.ColorExpressionInternal = value;
			}
			get
			{
				return this.ColorExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule ColorExpressionSchedule
		{
			set
			{
				this.ColorExpressionScheduleInternal = value;
			}
			get
			{
				return this.ColorExpressionScheduleInternal;
			}
		}

		/// <summary>
		/// Brush and Color are stored apart: assigning a brush leaves FontColorInternal unchanged.
		/// </summary>
		[
		Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public System.Drawing.Brush Brush
		{
			set
			{
				this.BrushInternal = value;
			}
			get
			{
				return this.BrushInternal;
			}
		}

		[
		DefaultValue( null ),
		]
		public BrushExpression BrushExpression
		{
			set
			{
				this.BrushExpressionInternal = value;
			}
			get
			{
				return this.BrushExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule BrushExpressionSchedule
		{
			set
			{
				this.BrushExpressionScheduleInternal = value;
			}
			get
			{
				return this.BrushExpressionScheduleInternal;
			}
		}

		[
		DefaultValue( 12 ),
		]
		public float FontSize
		{
			set
			{
				// Without a current font there is no family or style to copy, so the setter throws
				// ArgumentNullException.
				if( this.FontInternal == null )
				{
					throw new ArgumentNullException( );
				}
				else
				{
					// Builds a new Font with the current family and style at the new size: a
					// 12-point bold font set to 10 becomes a 10-point bold font of the same
					// family.
					this.FontInternal = new Font( this.FontInternal.FontFamily, value, this.FontInternal.Style );
				}
			}
			get
			{
				// Reads Size from the current font, throwing ArgumentNullException when Font is
				// null.
				if( this.FontInternal == null )
				{
					throw new System.ArgumentNullException( );
				}
				else
				{
					return this.FontInternal.Size;
				}
			}
		}

		[
		DefaultValue( null ),
		]
		public SingleExpression FontSizeExpression
		{
			set
			{
				this.FontSizeExpressionInternal = value;
			}
			get
			{
				return this.FontSizeExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule FontSizeExpressionSchedule
		{
			set
			{
				this.FontSizeExpressionScheduleInternal = value;
			}
			get
			{
				return this.FontSizeExpressionScheduleInternal;
			}
		}

		public FontStyle FontStyle
		{
			set
			{
				if( this.FontInternal == null )
				{
					throw new ArgumentNullException( );
				}
				else
				{
					// The Font(Font, FontStyle) constructor keeps family and size and swaps only
					// the style.
					this.FontInternal = new Font( this.FontInternal, value );
				}
			}
			get
			{
				if( this.FontInternal == null )
				{
					throw new System.ArgumentNullException( );
				}
				else
				{
					return this.FontInternal.Style;
				}
			}
		}

		[
		DefaultValue( null ),
		]
		public FontStyleExpression FontStyleExpression
		{
			set
			{
				this.FontStyleExpressionInternal = value;
			}
			get
			{
				return this.FontStyleExpressionInternal;
			}
		}

		[
		DefaultValue( ExpressionSchedule.EveryPage ),
		EditorBrowsable( EditorBrowsableState.Never ),
		]
		public ExpressionSchedule FontStyleExpressionSchedule
		{
			set
			{
				this.FontStyleExpressionScheduleInternal = value;
			}
			get
			{
				return this.FontStyleExpressionScheduleInternal;
			}
		}
		#endregion·Public Properties·
	}//fin de la classe Label
	#endregion·Class Label·
}//fin du namespace Xceed.Reporting.Paper
