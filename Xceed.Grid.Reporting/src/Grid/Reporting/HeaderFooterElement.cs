/*
 * Stores the settings for one part of a report header or footer: font, text color, format
 * provider, image, image style, text format and vertical alignment. Each setter ignores a value
 * equal to the current one and otherwise stores it and raises the matching Changed event. The
 * Reset methods clear the field without raising that event. Font, Color and Image are marked
 * XmlIgnore and are written to XML through the XmlFont, XmlForeColor and XmlImage surrogate
 * properties, whose ShouldSerialize methods follow those of the real properties. The
 * ICustomTypeDescriptor members report every property wrapped in an EndUserPropertyDescriptor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using Xceed.Grid;
using Xceed.Grid.Reporting.Design;
using Xceed.Utils.XmlSerialization;

namespace Xceed.Grid.Reporting
{
	public class HeaderFooterElement : ICustomTypeDescriptor
	{
		public HeaderFooterElement()
		{
		}

		#region Public Properties

		#region Font

		[Localizable( true ),
		Category( "Appearance" ),
		Description( "The font of this part of the header or footer." ),
		DefaultValue( null ),
		XmlIgnore()]
		public Font Font
		{
			get
			{
				return m_font;
			}

			set
			{
				// Font has no equality operator, so this compares references: assigning a
				// different Font object with the same family and size still raises FontChanged.
				if( m_font == value )
					return;

				m_font = value;
				this.OnFontChanged( EventArgs.Empty );
			}
		}

		/// <summary>
		/// Unlike the setter, this raises no FontChanged; ResetForeColor and ResetImage skip their
		/// events in the same way.
		/// </summary>
		public void ResetFont()
		{
			m_font = null;
		}

		[EditorBrowsable( EditorBrowsableState.Never ),
		Browsable( false )]
		public bool ShouldSerializeFont()
		{
			// Null means no font was set, so nothing is persisted.
			return ( m_font != null );
		}

		[Category( "Property Changed" ),
		Description( "Raised when the value of the Font property is changed" )]
		public event EventHandler FontChanged;
		protected virtual void OnFontChanged( EventArgs e )
		{
			if( this.FontChanged != null )
				this.FontChanged( this, e );
		}

		[Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Never ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		XmlElement( "Font", IsNullable = true )]
		public XmlFont XmlFont
		{
			// Returns a new surrogate on every read, or null when no font is set.
			get
			{
				if( this.Font != null )
					return new XmlFont( this.Font );
				else
					return null;
			}

			set
			{
				// Goes through the Font setter, so reading XML raises FontChanged when the font
				// differs.
				this.Font = ( value == null ) ? null : value.ToFont();
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never ),
		Browsable( false )]
		public bool ShouldSerializeXmlFont()
		{
			// Persists the surrogate under the same condition as Font, so the XML and designer
			// rules stay in step.
			return this.ShouldSerializeFont();
		}

		#endregion

		#region ForeColor

		[Category( "Appearance" ),
		Localizable( true ),
		Description( "The foreground color of this part of the header or footer." ),
		XmlIgnore(),
		EndUserDisplayName( "Font Color" )]
		public Color ForeColor
		{
			get
			{
				return m_foreColor;
			}

			set
			{
				// Color is a struct compared with its equality operator, so assigning the current
				// color again raises no event.
				if( m_foreColor == value )
					return;

				m_foreColor = value;
				this.OnForeColorChanged( EventArgs.Empty );
			}
		}

		public void ResetForeColor()
		{
			// Color.Empty is the unset state that ShouldSerializeForeColor tests for.
			m_foreColor = Color.Empty;
		}

		[EditorBrowsable( EditorBrowsableState.Never ),
		Browsable( false )]
		public bool ShouldSerializeForeColor()
		{
			return !m_foreColor.IsEmpty;
		}

		[Category( "Property Changed" ),
		Description( "Raised when the value of the ForeColor property is changed" )]
		public event EventHandler ForeColorChanged;
		protected virtual void OnForeColorChanged( EventArgs e )
		{
			if( this.ForeColorChanged != null )
				this.ForeColorChanged( this, e );
		}

		[Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Never ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		XmlElement( "ForeColor" )]
		public XmlColor XmlForeColor
		{
			get
			{
				// Unlike XmlFont and XmlImage, this always returns a surrogate, even for
				// Color.Empty; only ShouldSerializeXmlForeColor keeps an unset color out of the
				// output.
				return new XmlColor( this.ForeColor );
			}

			set
			{
				this.ForeColor = value.ToColor();
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never ),
		Browsable( false )]
		public bool ShouldSerializeXmlForeColor()
		{
			return this.ShouldSerializeForeColor();
		}

		#endregion

		#region FormatProvider

		[Browsable( false ),
		DefaultValue( null ),
		XmlIgnore(),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IFormatProvider FormatProvider
		{
			get
			{
				return m_formatProvider;
			}

			set
			{
				if( m_formatProvider == value )
					return;

				m_formatProvider = value;
				this.OnFormatProviderChanged( EventArgs.Empty );
			}
		}

		[Category( "Property Changed" ),
		Description( "Raised when the value of the FormatProvider property is changed." )]
		public event EventHandler FormatProviderChanged;
		protected virtual void OnFormatProviderChanged( EventArgs e )
		{
			if( this.FormatProviderChanged != null )
				this.FormatProviderChanged( this, e );
		}

		#endregion

		#region Image

		[Category( "Appearance" ),
		Localizable( true ),
		Description( "The image displayed in this part of the header or footer." ),
		DefaultValue( null ),
		XmlIgnore()]
		public Image Image
		{
			get
			{
				return m_image;
			}

			set
			{
				// Image is compared by reference, so the same picture loaded twice counts as a
				// change.
				if( m_image == value )
					return;

				m_image = value;
				this.OnImageChanged( EventArgs.Empty );
			}
		}

		public void ResetImage()
		{
			m_image = null;
		}

		[EditorBrowsable( EditorBrowsableState.Never ),
		Browsable( false )]
		public bool ShouldSerializeImage()
		{
			return ( m_image != null );
		}

		[Category( "Property Changed" ),
		Description( "Raised when the value of the Image property is changed" )]
		public event EventHandler ImageChanged;
		protected virtual void OnImageChanged( EventArgs e )
		{
			if( this.ImageChanged != null )
				this.ImageChanged( this, e );
		}

		[Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Never ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		XmlElement( "Image", IsNullable = true )]
		public XmlImage XmlImage
		{
			get
			{
				// Returns null when there is no image, matching IsNullable on the element.
				if( this.Image != null )
					return new XmlImage( this.Image );
				else
					return null;
			}

			set
			{
				this.Image = ( value == null ) ? null : value.ToImage();
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never ),
		Browsable( false )]
		public bool ShouldSerializeXmlImage()
		{
			return this.ShouldSerializeImage();
		}

		#endregion

		#region ImageStyle

		[Category( "Appearance" ),
		Localizable( true ),
		Description( "Indicates the style with which the image is displayed." ),
		DefaultValue( typeof( ImageStyle ), "Stretch" ),
		EndUserDisplayName( "Image Style" )]
		public ImageStyle ImageStyle
		{
			get
			{
				return m_imageStyle;
			}

			set
			{
				if( m_imageStyle == value )
					return;

				m_imageStyle = value;
				this.OnImageStyleChanged( EventArgs.Empty );
			}
		}

		[Category( "Property Changed" ),
		Description( "Raised when the value of the ImageStyle property is changed" )]
		public event EventHandler ImageStyleChanged;
		protected virtual void OnImageStyleChanged( EventArgs e )
		{
			if( this.ImageStyleChanged != null )
				this.ImageStyleChanged( this, e );
		}

		#endregion

		#region TextFormat

		[Category( "Appearance" ),
		Localizable( true ),
		Description( "A string used to dynamically create the header or footer element's text. Use %DATETIME% to print current date, %PAGE% to print page number and %TOTALPAGES% to print the total number of pages." ),
		DefaultValue( "" ),
		EndUserDisplayName( "Text" )]
		public string TextFormat
		{
			get
			{
				return m_textFormat;
			}

			set
			{
				// Null is rejected rather than treated as empty; the field starts as string.Empty,
				// so this property never returns null.
				if( value == null )
					throw new ArgumentNullException( "TextFormat" );

				// The equality test runs before validation, so reassigning the current value
				// returns without counting characters.
				if( m_textFormat == value )
					return;

				// Make sure the number of % is even.
				int totalOddCharacters = 0;
				foreach( char c in value.ToCharArray() )
				{
					if( c == '%' )
						totalOddCharacters++;
				}

				// Only the count is checked, not whether each pair encloses a known token, so
				// "%ANY%" passes.
				if( totalOddCharacters % 2 != 0 )
					throw new ArgumentException( "The TextFormat property must contain an even number of percent (%) characters.", "TextFormat" );

				m_textFormat = value;
				this.OnTextFormatChanged( EventArgs.Empty );
			}
		}

		[Category( "Property Changed" ),
		Description( "Raised when the value of the TextFormat property is changed" )]
		public event EventHandler TextFormatChanged;
		protected virtual void OnTextFormatChanged( EventArgs e )
		{
			if( this.TextFormatChanged != null )
				this.TextFormatChanged( this, e );
		}

		#endregion

		#region VerticalAlignment

		[Category( "Appearance" ),
		Localizable( true ),
		Description( "The vertical alignment of the content of this part of the header or footer." ),
		DefaultValue( typeof( VerticalAlignment ), "Default" ),
		EndUserDisplayName( "Vertical Alignment" )]
		public VerticalAlignment VerticalAlignment
		{
			get
			{
				return m_verticalAlignment;
			}

			set
			{
				if( m_verticalAlignment == value )
					return;

				m_verticalAlignment = value;
				this.OnVerticalAlignmentChanged( EventArgs.Empty );
			}
		}

		[Category( "Property Changed" ),
		Description( "Raised when the value of the VerticalAlignment property is changed" )]
		public event EventHandler VerticalAlignmentChanged;
		protected virtual void OnVerticalAlignmentChanged( EventArgs e )
		{
			if( this.VerticalAlignmentChanged != null )
				this.VerticalAlignmentChanged( this, e );
		}

		#endregion

		#endregion

		#region ICustomTypeDescriptor Members

		/// <summary>
		/// Every ICustomTypeDescriptor member passes true for noCustomTypeDesc, so TypeDescriptor
		/// reads this type's own metadata instead of calling back into these methods, which would
		/// recurse.
		/// </summary>
		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter( this, true );
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents( Attribute[] attributes )
		{
			return TypeDescriptor.GetEvents( this, attributes, true );
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents( this, true );
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName( this, true );
		}

		object ICustomTypeDescriptor.GetPropertyOwner( PropertyDescriptor pd )
		{
			// All descriptors handed out describe this object, so it owns every one of them.
			return this;
		}

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes( this, true );
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties( Attribute[] attributes )
		{
			// Both GetProperties overloads build a new collection on each call and wrap each
			// descriptor in EndUserPropertyDescriptor, so callers that go through TypeDescriptor
			// never see the unwrapped descriptors.
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( this, attributes, true );

			PropertyDescriptorCollection newProperties = new PropertyDescriptorCollection( null );

			foreach( PropertyDescriptor property in properties )
			{
				newProperties.Add( new EndUserPropertyDescriptor( property ) );
			}

			return newProperties;
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( this, true );

			PropertyDescriptorCollection newProperties = new PropertyDescriptorCollection( null );

			foreach( PropertyDescriptor property in properties )
			{
				newProperties.Add( new EndUserPropertyDescriptor( property ) );
			}

			return newProperties;
		}

		object ICustomTypeDescriptor.GetEditor( Type editorBaseType )
		{
			return TypeDescriptor.GetEditor( this, editorBaseType, true );
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty( this, true );
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent( this, true );
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName( this, true );
		}

		#endregion

		private Font m_font;
		private IFormatProvider m_formatProvider;
		private Image m_image;
		private ImageStyle m_imageStyle;
		/// <summary>
		/// Color.Empty stands for no color set; see ShouldSerializeForeColor.
		/// </summary>
		private Color m_foreColor = Color.Empty;
		private string m_textFormat = string.Empty;
		private VerticalAlignment m_verticalAlignment = VerticalAlignment.Default;
	}
}
