/*
 * Holds the appearance settings of a report header or footer section: three lazily created
 * elements (left, center, right), background color and image, top and bottom border lines, font,
 * colors, alignment, margins and a height range. Each setter raises its own change event, and only
 * when the stored value really changes. Most persisted values come in pairs: a designer-facing
 * property marked XmlIgnore and a hidden Xml-prefixed twin that XmlSerializer uses, which yields
 * null or defers to a ShouldSerialize method so unset values are left out. MinHeight and MaxHeight
 * clamp each other, and property grids receive the normal properties wrapped in
 * EndUserPropertyDescriptor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
namespace Xceed.Grid.Reporting
{
  /// <summary>
  /// Unset state is stored as sentinel values rather than flags: null for elements, borders, image
  /// and font, Color.Empty for colors, and -1 for MaxHeight. The IsXDefined and ShouldSerializeX
  /// members read those sentinels directly.
  /// </summary>
  public class HeaderFooter : ICustomTypeDescriptor
  {
    /// <summary>
    /// Leaves every element and border null; each is created the first time its property is read.
    /// </summary>
    public HeaderFooter() { }

    /// <summary>
    /// Stores the three references as passed; a null argument leaves that slot undefined until its
    /// property is first read, so the matching IsXDefined check reports false for it.
    /// </summary>
    public HeaderFooter( HeaderFooterElement leftElement,
      HeaderFooterElement centerElement, HeaderFooterElement rightElement )
    {
      m_left = leftElement;
      m_center = centerElement;
      m_right = rightElement;
    }

    /// <summary>
    /// Shown as expandable content in the designer; XmlIgnore keeps XmlSerializer away from this
    /// setter-less lazy getter, and XmlLeftElement carries the value instead.
    /// </summary>
    [Xceed.Grid.Reporting.Design.EndUserBrowsable( false )]
    [TypeConverter( "Xceed.Grid.Design.BlankExpandableObjectConverter,"
      + "Xceed.Grid.Design"
      + ",Version=3.7.8125.15060" + ",Culture=neutral"
      + ",PublicKeyToken=ba83ff368b7563c6" )]
    [Category( "Appearance" )]
    [Description( "The left element of the header or footer section." )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [System.Xml.Serialization.XmlIgnore]
    public HeaderFooterElement LeftElement
    {
      get
      {
        // Reading LeftElement creates the element on demand, so after any read
        // IsLeftElementDefined is true; code that only wants to test for presence must use
        // IsLeftElementDefined, or it creates an empty element as a side effect.
        if( m_left == null )
          m_left = new HeaderFooterElement();

        return m_left;
      }
    }

    [Browsable( false )]
    public bool IsLeftElementDefined
    {
      get
      {
        // Tests the field itself, because going through LeftElement would create the element.
        return m_left != null;
      }
    }

    /// <summary>
    /// Returns the slot to undefined; the next read of LeftElement builds a fresh element, and
    /// XmlLeftElement writes nothing until then.
    /// </summary>
    public void ResetLeftElement()
    {
      m_left = null;
    }

    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlElement( "LeftElement" )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public HeaderFooterElement XmlLeftElement
    {
      get
      {
        // Checking IsLeftElementDefined before reading LeftElement keeps serialization from
        // creating an empty element; returning null makes XmlSerializer omit the LeftElement node,
        // since IsNullable is not set on the attribute.
        if( !this.IsLeftElementDefined )
          return null;

        return LeftElement;
      }
      set
      {
        // Assigned straight to the field; a null coming from the serializer leaves the slot
        // undefined, exactly as ResetLeftElement does.
        m_left = value;
      }
    }

    [Xceed.Grid.Reporting.Design.EndUserBrowsable( false )]
    [TypeConverter( "Xceed.Grid.Design.BlankExpandableObjectConverter,"
      + "Xceed.Grid.Design"
      + ",Version=3.7.8125.15060" + ",Culture=neutral"
      + ",PublicKeyToken=ba83ff368b7563c6" )]
    [Category( "Appearance" )]
    [Description( "The center element of the header or footer section." )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [System.Xml.Serialization.XmlIgnore]
    public HeaderFooterElement CenterElement
    {
      get
      {
        // Same lazy creation as LeftElement: the first read makes IsCenterElementDefined true.
        if( m_center == null )
          m_center = new HeaderFooterElement();

        return m_center;
      }
    }

    [Browsable( false )]
    public bool IsCenterElementDefined
    {
      get
      {
        return m_center != null;
      }
    }

    public void ResetCenterElement()
    {
      m_center = null;
    }

    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlElement( "CenterElement" )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public HeaderFooterElement XmlCenterElement
    {
      get
      {
        // Guarded like XmlLeftElement so that writing XML does not create a center element.
        if( !this.IsCenterElementDefined )
          return null;

        return CenterElement;
      }
      set
      {
        m_center = value;
      }
    }

    [Xceed.Grid.Reporting.Design.EndUserBrowsable( false )]
    [TypeConverter( "Xceed.Grid.Design.BlankExpandableObjectConverter,"
      + "Xceed.Grid.Design"
      + ",Version=3.7.8125.15060" + ",Culture=neutral"
      + ",PublicKeyToken=ba83ff368b7563c6" )]
    [Category( "Appearance" )]
    [Description( "The right element of the header or footer section." )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [System.Xml.Serialization.XmlIgnore]
    public HeaderFooterElement RightElement
    {
      get
      {
        // Same lazy creation as the other two elements; reading marks the right element as
        // defined.
        if( m_right == null )
          m_right = new HeaderFooterElement();

        return m_right;
      }
    }

    [Browsable( false )]
    public bool IsRightElementDefined
    {
      get
      {
        return m_right != null;
      }
    }

    public void ResetRightElement()
    {
      m_right = null;
    }

    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlElement( "RightElement" )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public HeaderFooterElement XmlRightElement
    {
      get
      {
        // Guarded like the other element twins, so an untouched right element is never written.
        if( !this.IsRightElementDefined )
          return null;

        return RightElement;
      }
      set
      {
        m_right = value;
      }
    }

    /// <summary>
    /// XmlIgnore hands persistence of the color to XmlBackColor, which wraps it in an XmlColor.
    /// </summary>
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Background Color" )]
    [Localizable( true )]
    [Category( "Appearance" )]
    [Description( "The background color"
      + " of the header or footer section." )]
    [System.Xml.Serialization.XmlIgnore]
    public Color BackColor
    {
      get
      {
        return m_backColor;
      }

      set
      {
        // Returning early on an equal value means BackColorChanged is raised only on a real
        // change; assigning the same color twice raises it once.
        if( m_backColor == value )
          return;

        m_backColor = value;
        OnBackColorChanged( EventArgs.Empty );
      }
    }

    /// <summary>
    /// Clears the field directly instead of going through BackColor, so a reset raises no
    /// BackColorChanged event.
    /// </summary>
    public void ResetBackColor()
    {
      m_backColor = Color.Empty;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeBackColor()
    {
      // Color.Empty stands for not set, so only an explicitly chosen color is persisted by the
      // designer.
      return !( m_backColor.IsEmpty );
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the BackColor property is changed" )]
    public event EventHandler BackColorChanged;

    /// <summary>
    /// Protected virtual so a subclass can react to the change or replace the raising; the null
    /// check skips the call when no handler is attached.
    /// </summary>
    protected virtual void OnBackColorChanged( EventArgs e )
    {
      if( this.BackColorChanged != null )
        this.BackColorChanged( this, e );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlElement( "BackColor" )]
    public Xceed.Utils.XmlSerialization.XmlColor XmlBackColor
    {
      get
      {
        // Always returns a wrapper, even for Color.Empty; ShouldSerializeXmlBackColor is what
        // keeps an unset color out of the XML, because XmlSerializer honours a ShouldSerialize
        // method named after the property.
        return new Xceed.Utils.XmlSerialization.XmlColor( this.BackColor );
      }

      set
      {
        // Goes through BackColor rather than the field, so loading XML raises BackColorChanged
        // when the loaded color differs from the current one.
        this.BackColor = value.ToColor();
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeXmlBackColor()
    {
      // Ties the XML twin to the designer rule: written only when BackColor is not empty.
      return this.ShouldSerializeBackColor();
    }

    [Localizable( true )]
    [DefaultValue( null )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Background Image" )]
    [Category( "Appearance" )]
    [Description( "The background image"
      + " of the header or footer section." )]
    [System.Xml.Serialization.XmlIgnore]
    public System.Drawing.Image BackgroundImage
    {
      get
      {
        return m_backgroundImage;
      }

      set
      {
        // Image does not overload equality, so this compares references; assigning a different
        // Image object with the same picture still counts as a change and raises
        // BackgroundImageChanged.
        if( m_backgroundImage == value )
          return;

        m_backgroundImage = value;
        OnBackgroundImageChanged( EventArgs.Empty );
      }
    }

    public void ResetBackgroundImage()
    {
      // Resets without raising BackgroundImageChanged.
      m_backgroundImage = null;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeBackgroundImage()
    {
      return ( m_backgroundImage != null );
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of"
      + " the BackgroundImage property is changed" )]
    public event EventHandler BackgroundImageChanged;

    protected virtual void OnBackgroundImageChanged( EventArgs e )
    {
      if( this.BackgroundImageChanged != null )
        this.BackgroundImageChanged( this, e );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlElement( "BackgroundImage", IsNullable = true )]
    public Xceed.Utils.XmlSerialization.XmlImage XmlBackgroundImage
    {
      get
      {
        // No image yields null; ShouldSerializeXmlBackgroundImage then returns false, so no
        // element is written at all.
        if( this.BackgroundImage != null )
          return new Xceed.Utils.XmlSerialization.XmlImage( this.BackgroundImage );

        return null;
      }

      set
      {
        // Null from the XML maps back to no image; otherwise the wrapper rebuilds an Image, and
        // the assignment goes through BackgroundImage so the change event fires.
        this.BackgroundImage = ( value == null ? null : value.ToImage() );
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeXmlBackgroundImage()
    {
      return this.ShouldSerializeBackgroundImage();
    }

    [Localizable( true )]
    [DefaultValue( typeof( ContentAlignment ), "MiddleCenter" )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Background Image Alignment" )]
    [Category( "Appearance" )]
    [Description( "The alignment"
      + " of the header or footer section's background image." )]
    public ContentAlignment BackgroundImageAlignment
    {
      get
      {
        return m_backgroundImageAlignment;
      }

      set
      {
        // No Reset or ShouldSerialize method exists for this property; the DefaultValue of
        // MiddleCenter, which matches the field initializer, is what the designer compares against
        // to decide whether to persist or reset it.
        if( m_backgroundImageAlignment == value )
          return;

        m_backgroundImageAlignment = value;
        OnBackgroundImageAlignmentChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of"
      + " the BackgroundImageAlignment property is changed" )]
    public event EventHandler BackgroundImageAlignmentChanged;

    protected virtual void OnBackgroundImageAlignmentChanged( EventArgs e )
    {
      if( this.BackgroundImageAlignmentChanged != null )
        this.BackgroundImageAlignmentChanged( this, e );
    }

    [Localizable( true )]
    [DefaultValue( typeof( Xceed.Grid.ImageStyle ), "Stretch" )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Background Image Style" )]
    [Category( "Appearance" )]
    [Description( "The style"
      + " of the header or footer section's background image." )]
    public Xceed.Grid.ImageStyle BackgroundImageStyle
    {
      get
      {
        return m_backgroundImageStyle;
      }

      set
      {
        // As with the alignment, the DefaultValue of Stretch must stay equal to the field
        // initializer for designer persistence and reset to behave.
        if( m_backgroundImageStyle == value )
          return;

        m_backgroundImageStyle = value;
        OnBackgroundImageStyleChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of"
      + " the BackgroundImageStyle property is changed" )]
    public event EventHandler BackgroundImageStyleChanged;

    protected virtual void OnBackgroundImageStyleChanged( EventArgs e )
    {
      if( this.BackgroundImageStyleChanged != null )
        this.BackgroundImageStyleChanged( this, e );
    }

    /// <summary>
    /// The converter drives editing of the line in the grid; Content visibility makes the designer
    /// persist the line's own members rather than assign a new object, which fits a property with
    /// no setter.
    /// </summary>
    [TypeConverter( typeof( Xceed.Grid.Reporting.Design.ReportLineConverter ) )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Line Above" )]
    [Category( "Appearance" )]
    [Description( "The report style"
      + " of the header or footer's top border." )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [System.Xml.Serialization.XmlIgnore]
    public ReportLine TopBorder
    {
      get
      {
        // Creates the line on first read and returns it from the assignment expression; from then
        // on IsTopBorderDefined is true even if nothing on the line was changed.
        if( m_topBorder == null )
          return ( m_topBorder = new ReportLine() );

        return m_topBorder;
      }
    }

    [Browsable( false )]
    public bool IsTopBorderDefined
    {
      get
      {
        return m_topBorder != null;
      }
    }

    public void ResetTopBorder()
    {
      m_topBorder = null;
    }

    private bool ShouldSerializeTopBorder()
    {
      // A border is worth writing only if it exists and at least one of dash style, fore color or
      // thickness was set on it, so an untouched line created by a mere read is skipped.
      // IsTopBorderDefined is tested first because reading TopBorder would create the line.
      if( !this.IsTopBorderDefined )
        return false;

      ReportLine obj = this.TopBorder;
      return this.TopBorder.IsDashStyleDefined || obj.IsForeColorDefined
        || obj.IsThicknessDefined;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlElement( "TopBorder" )]
    public ReportLine XmlTopBorder
    {
      get
      {
        // Returning null for an absent or untouched border makes XmlSerializer leave out the
        // TopBorder node.
        if( !ShouldSerializeTopBorder() )
          return null;

        return this.TopBorder;
      }

      set
      {
        // Null clears the border exactly as ResetTopBorder does; any other line replaces the
        // current one by reference.
        if( value == null )
        {
          this.ResetTopBorder();
          return;
        }

        m_topBorder = value;
      }
    }

    [TypeConverter( typeof( Xceed.Grid.Reporting.Design.ReportLineConverter ) )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Line Below" )]
    [Category( "Appearance" )]
    [Description( "The report style"
      + " of the header or footer's bottom border." )]
    [System.Xml.Serialization.XmlIgnore]
    public ReportLine BottomBorder
    {
      get
      {
        // Same lazy creation as TopBorder: any read marks the bottom border as defined.
        if( m_bottomBorder == null )
          m_bottomBorder = new ReportLine();

        return m_bottomBorder;
      }
    }

    [Browsable( false )]
    public bool IsBottomBorderDefined
    {
      get
      {
        return m_bottomBorder != null;
      }
    }

    public void ResetBottomBorder()
    {
      m_bottomBorder = null;
    }

    private bool ShouldSerializeBottomBorder()
    {
      // Same rule as ShouldSerializeTopBorder: the existence test comes first so the check itself
      // never creates a line.
      if( !this.IsBottomBorderDefined )
        return false;

      ReportLine obj = this.BottomBorder;
      return this.BottomBorder.IsDashStyleDefined || obj.IsForeColorDefined
        || obj.IsThicknessDefined;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlElement( "BottomBorder" )]
    public ReportLine XmlBottomBorder
    {
      get
      {
        // An absent or untouched bottom border is returned as null and therefore not written.
        if( !ShouldSerializeBottomBorder() )
          return null;

        return this.BottomBorder;
      }

      set
      {
        // Null clears the bottom border, matching ResetBottomBorder.
        if( value == null )
        {
          this.ResetBottomBorder();
          return;
        }

        m_bottomBorder = value;
      }
    }

    [Localizable( true )]
    [DefaultValue( null )]
    [Xceed.Grid.Reporting.Design.EndUserBrowsable( false )]
    [Category( "Appearance" )]
    [Description( "The header or footer section's font." )]
    [System.Xml.Serialization.XmlIgnore]
    public Font Font
    {
      get
      {
        return m_font;
      }

      set
      {
        // Font does not overload equality, so a new Font instance with identical settings still
        // counts as a change and raises FontChanged.
        if( m_font == value )
          return;

        m_font = value;
        OnFontChanged( EventArgs.Empty );
      }
    }

    public void ResetFont()
    {
      // Null means no section font is set; a reset raises no FontChanged.
      m_font = null;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeFont()
    {
      return ( m_font != null );
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the Font property is changed" )]
    public event EventHandler FontChanged;

    protected virtual void OnFontChanged( EventArgs e )
    {
      if( this.FontChanged != null )
        this.FontChanged( this, e );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlElement( "Font", IsNullable = true )]
    public Xceed.Utils.XmlSerialization.XmlFont XmlFont
    {
      get
      {
        // A missing font yields null, and ShouldSerializeXmlFont keeps the node out of the XML in
        // that case.
        if( this.Font != null )
          return new Xceed.Utils.XmlSerialization.XmlFont( this.Font );

        return null;
      }

      set
      {
        // Routed through Font so that loading raises FontChanged when the value differs.
        this.Font = ( value == null ? null : value.ToFont() );
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeXmlFont()
    {
      return this.ShouldSerializeFont();
    }

    [Localizable( true )]
    [Category( "Appearance" )]
    [Description( "The foreground color"
      + " of the header or footer section." )]
    [Xceed.Grid.Reporting.Design.EndUserBrowsable( false )]
    [System.Xml.Serialization.XmlIgnore]
    public Color ForeColor
    {
      get
      {
        return m_foreColor;
      }

      set
      {
        // Same early return as BackColor, so ForeColorChanged fires only on a real change.
        if( m_foreColor == value )
          return;

        m_foreColor = value;
        OnForeColorChanged( EventArgs.Empty );
      }
    }

    public void ResetForeColor()
    {
      // Clears to Color.Empty without raising ForeColorChanged.
      m_foreColor = Color.Empty;
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeForeColor()
    {
      return !( m_foreColor.IsEmpty );
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the ForeColor property is changed" )]
    public event EventHandler ForeColorChanged;

    protected virtual void OnForeColorChanged( EventArgs e )
    {
      if( this.ForeColorChanged != null )
        this.ForeColorChanged( this, e );
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlElement( "ForeColor" )]
    public Xceed.Utils.XmlSerialization.XmlColor XmlForeColor
    {
      get
      {
        // Always wraps the color, even when empty; ShouldSerializeXmlForeColor decides whether it
        // is written.
        return new Xceed.Utils.XmlSerialization.XmlColor( this.ForeColor );
      }

      set
      {
        // Goes through ForeColor so the change event fires during loading.
        this.ForeColor = value.ToColor();
      }
    }

    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public bool ShouldSerializeXmlForeColor()
    {
      return this.ShouldSerializeForeColor();
    }

    [DefaultValue( null )]
    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [System.Xml.Serialization.XmlIgnore]
    public System.IFormatProvider FormatProvider
    {
      // Hidden from the property grid, hidden from designer serialization and ignored by
      // XmlSerializer, so this value is not persisted by either path and must be set again in code
      // after loading.
      get
      {
        return m_formatProvider;
      }

      set
      {
        if( m_formatProvider == value )
          return;

        m_formatProvider = value;
        OnFormatProviderChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of" +
      " the FormatProvider property is changed." )]
    public event EventHandler FormatProviderChanged;

    protected virtual void OnFormatProviderChanged( EventArgs e )
    {
      if( this.FormatProviderChanged != null )
        this.FormatProviderChanged( this, e );
    }

    [Localizable( true )]
    [DefaultValue( typeof( Xceed.Grid.VerticalAlignment ), "Default" )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Vertical Alignment" )]
    [Category( "Appearance" )]
    [Description( "The vertical alignment"
      + " of the header or footer section's content." )]
    public Xceed.Grid.VerticalAlignment VerticalAlignment
    {
      get
      {
        return m_verticalAlignment;
      }

      set
      {
        // The DefaultValue of Default matches the field initializer, which the designer relies on
        // in place of a ShouldSerialize method.
        if( m_verticalAlignment == value )
          return;

        m_verticalAlignment = value;
        OnVerticalAlignmentChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the VerticalAlignment"
      + " property is changed" )]
    public event EventHandler VerticalAlignmentChanged;

    protected virtual void OnVerticalAlignmentChanged( EventArgs e )
    {
      if( this.VerticalAlignmentChanged != null )
        this.VerticalAlignmentChanged( this, e );
    }

    [Localizable( true )]
    [DefaultValue( typeof( Boolean ), "True" )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Preserve Image Aspect Ratio" )]
    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, "
      + "Xceed.Grid"
      + ",Version=3.7.8125.15060" + ",Culture=neutral"
      + ",PublicKeyToken=ba83ff368b7563c6",
      typeof( System.Drawing.Design.UITypeEditor ) )]
    [Category( "Appearance" )]
    [Description( "Indicates if" +
      " the aspect ratio of the background image should be preserved." )]
    public bool PreserveImageAspectRatio
    {
      get
      {
        return m_preserveImageAspectRatio;
      }

      set
      {
        // The field starts at true to match the DefaultValue attribute, so a section preserves the
        // image aspect ratio unless told otherwise.
        if( m_preserveImageAspectRatio == value )
          return;

        m_preserveImageAspectRatio = value;
        OnPreserveImageAspectRatioChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of" +
      " the PreserveImageAspectRatio property is changed." )]
    public event EventHandler PreserveImageAspectRatioChanged;

    protected virtual void OnPreserveImageAspectRatioChanged( EventArgs e )
    {
      if( this.PreserveImageAspectRatioChanged != null )
        this.PreserveImageAspectRatioChanged( this, e );
    }

    [Localizable( true )]
    [DefaultValue( 0 )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Margin Above" )]
    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, "
      + "Xceed.Grid"
      + ",Version=3.7.8125.15060" + ",Culture=neutral"
      + ",PublicKeyToken=ba83ff368b7563c6",
      typeof( System.Drawing.Design.UITypeEditor ) )]
    [Category( "Appearance" )]
    [Description( "The height of the header or footer section's"
      + " top margin, in hundredths of an inch." )]
    public int TopMargin
    {
      get
      {
        return m_topMargin;
      }

      set
      {
        // The equality check runs before the range check; a negative value then throws
        // ArgumentOutOfRangeException, leaving the old value in place and raising no
        // TopMarginChanged. Zero is allowed.
        if( m_topMargin == value )
          return;

        if( value < 0 )
          throw new ArgumentOutOfRangeException( "TopMargin", value,
            "TopMargin must be greater than or equal to zero." );

        m_topMargin = value;
        OnTopMarginChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the TopMargin property is changed" )]
    public event EventHandler TopMarginChanged;

    protected virtual void OnTopMarginChanged( EventArgs e )
    {
      if( this.TopMarginChanged != null )
        this.TopMarginChanged( this, e );
    }

    [Localizable( true )]
    [DefaultValue( 0 )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Margin Below" )]
    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, "
      + "Xceed.Grid"
      + ",Version=3.7.8125.15060" + ",Culture=neutral"
      + ",PublicKeyToken=ba83ff368b7563c6",
      typeof( System.Drawing.Design.UITypeEditor ) )]
    [Category( "Appearance" )]
    [Description( "The height of the header or footer section's"
      + " bottom margin, in hundredths of an inch." )]
    public int BottomMargin
    {
      get
      {
        return m_bottomMargin;
      }

      set
      {
        // Same order as TopMargin: compare, reject negatives, store, then raise
        // BottomMarginChanged.
        if( m_bottomMargin == value )
          return;

        if( value < 0 )
          throw new ArgumentOutOfRangeException( "BottomMargin", value,
            "BottomMargin must be greater than or equal to zero." );

        m_bottomMargin = value;
        OnBottomMarginChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the BottomMargin property is changed" )]
    public event EventHandler BottomMarginChanged;

    protected virtual void OnBottomMarginChanged( EventArgs e )
    {
      if( this.BottomMarginChanged != null )
        this.BottomMarginChanged( this, e );
    }

    [Localizable( true )]
    [DefaultValue( 0 )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Minimum Allowed Height" )]
    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, "
      + "Xceed.Grid"
      + ",Version=3.7.8125.15060" + ",Culture=neutral"
      + ",PublicKeyToken=ba83ff368b7563c6",
      typeof( System.Drawing.Design.UITypeEditor ) )]
    [Category( "Appearance" )]
    [Description( "The minimum height of the header or footer section," +
      " in hundredths of an inch." )]
    public int MinHeight
    {
      get
      {
        return m_minHeight;
      }

      set
      {
        if( m_minHeight == value )
          return;

        // MinHeight cannot be negative; unlike MaxHeight it has no -1 meaning.
        if( value < 0 )
          throw new ArgumentOutOfRangeException( "MinHeight", value,
            "MinHeight must be greater than or equal to zero." );

        m_minHeight = value;

        // Keeps MinHeight no greater than MaxHeight whenever a maximum exists. Example: MaxHeight
        // 30, set MinHeight to 50; the field becomes 50, and since 50 > 30 MaxHeight is raised to
        // 50. That nested setter's check (50 < 50) fails, so it does not call back here, and it
        // raises MaxHeightChanged before this setter raises MinHeightChanged. With MaxHeight at -1
        // no adjustment happens.
        if( m_maxHeight >= 0 && m_minHeight > m_maxHeight )
          this.MaxHeight = m_minHeight;

        // Raised only after the field and any clamped MaxHeight are final, so handlers see a
        // consistent pair.
        OnMinHeightChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the MinHeight property is changed." )]
    public event EventHandler MinHeightChanged;

    protected virtual void OnMinHeightChanged( EventArgs e )
    {
      if( this.MinHeightChanged != null )
        this.MinHeightChanged( this, e );
    }

    [Localizable( true )]
    [DefaultValue( -1 )]
    [Xceed.Grid.Reporting.Design.EndUserDisplayName( "Maximum Allowed Height" )]
    [Editor( "Xceed.Grid.Reporting.Design.UnitValueEditor, "
      + "Xceed.Grid"
      + ",Version=3.7.8125.15060" + ",Culture=neutral"
      + ",PublicKeyToken=ba83ff368b7563c6",
      typeof( System.Drawing.Design.UITypeEditor ) )]
    [Category( "Appearance" )]
    [Description( "The maximum height of the header or footer section," +
      " in hundredths of an inch. A value of -1 indicates"
      + " there is no maximum height." )]
    public int MaxHeight
    {
      get
      {
        return m_maxHeight;
      }

      set
      {
        if( m_maxHeight == value )
          return;

        // -1 is the only negative value accepted and means no maximum; anything lower throws.
        if( value < -1 )
          throw new ArgumentOutOfRangeException( "MaxHeight", value,
            "MaxHeight must be greater than or equal to -1." );

        m_maxHeight = value;

        // Mirror of the MinHeight rule: lowering the maximum below the minimum pulls MinHeight
        // down. Example: MinHeight 50, set MaxHeight to 20; the field becomes 20, 20 < 50, so
        // MinHeight becomes 20, whose own check (20 > 20) fails and ends the chain.
        // MinHeightChanged fires before MaxHeightChanged. Setting -1 skips the clamp and keeps
        // MinHeight.
        if( m_maxHeight >= 0 && m_maxHeight < m_minHeight )
          this.MinHeight = m_maxHeight;

        OnMaxHeightChanged( EventArgs.Empty );
      }
    }

    [Category( "Property Changed" )]
    [Description( "Raised when the value of the MaxHeight property is changed." )]
    public event EventHandler MaxHeightChanged;

    protected virtual void OnMaxHeightChanged( EventArgs e )
    {
      if( this.MaxHeightChanged != null )
        this.MaxHeightChanged( this, e );
    }

    #region ICustomTypeDescriptor Members
    System.ComponentModel.TypeConverter
      ICustomTypeDescriptor.GetConverter()
    {
      // Passing true for noCustomTypeDesc makes TypeDescriptor describe the class from its
      // metadata without calling back into this ICustomTypeDescriptor implementation, which would
      // otherwise recurse; every delegating member below relies on that flag.
      return TypeDescriptor.GetConverter( this, true );
    }

    EventDescriptorCollection
      ICustomTypeDescriptor.GetEvents( Attribute[] attributes )
    {
      return TypeDescriptor.GetEvents( this, attributes, true );
    }

    EventDescriptorCollection
      ICustomTypeDescriptor.GetEvents()
    {
      return TypeDescriptor.GetEvents( this, true );
    }

    string
      ICustomTypeDescriptor.GetComponentName()
    {
      return TypeDescriptor.GetComponentName( this, true );
    }

    object
      ICustomTypeDescriptor.GetPropertyOwner( PropertyDescriptor pd )
    {
      // Every property descriptor, wrapped or not, acts on this object itself.
      return this;
    }

    AttributeCollection
      ICustomTypeDescriptor.GetAttributes()
    {
      return TypeDescriptor.GetAttributes( this, true );
    }

    PropertyDescriptorCollection
      ICustomTypeDescriptor.GetProperties( Attribute[] attributes )
    {
      // Gets the ordinary reflected properties filtered by the given attributes, then wraps each
      // one, so excluded properties never reach the wrapper.
      PropertyDescriptorCollection baseCollection =
        TypeDescriptor.GetProperties( this, attributes, true );

      // Starting from a null array gives an empty collection that Add can grow.
      PropertyDescriptorCollection endUserCollection =
        new PropertyDescriptorCollection( null );

      foreach( PropertyDescriptor desc in baseCollection )
        endUserCollection.Add( new
Xceed.Grid.Reporting.Design.EndUserPropertyDescriptor( desc ) );

      return endUserCollection;
    }

    PropertyDescriptorCollection
      ICustomTypeDescriptor.GetProperties()
    {
      // Same wrapping without an attribute filter; both overloads must stay in step, or a property
      // grid would show different property sets depending on which overload it calls.
      PropertyDescriptorCollection baseCollection =
        TypeDescriptor.GetProperties( this, true );

      PropertyDescriptorCollection endUserCollection =
        new PropertyDescriptorCollection( null );

      foreach( PropertyDescriptor desc in baseCollection )
        endUserCollection.Add( new
Xceed.Grid.Reporting.Design.EndUserPropertyDescriptor( desc ) );

      return endUserCollection;
    }

    object
      ICustomTypeDescriptor.GetEditor( Type editorBaseType )
    {
      return TypeDescriptor.GetEditor( this, editorBaseType, true );
    }

    PropertyDescriptor
      ICustomTypeDescriptor.GetDefaultProperty()
    {
      return TypeDescriptor.GetDefaultProperty( this, true );
    }

    EventDescriptor
      ICustomTypeDescriptor.GetDefaultEvent()
    {
      return TypeDescriptor.GetDefaultEvent( this, true );
    }

    string
      ICustomTypeDescriptor.GetClassName()
    {
      return TypeDescriptor.GetClassName( this, true );
    }
    #endregion

    /// <summary>
    /// Null in the three element fields and the two border fields means not defined; the lazy
    /// getters, the IsXDefined checks and the Xml twins all depend on that.
    /// </summary>
    private HeaderFooterElement m_left;
    private HeaderFooterElement m_center;
    private HeaderFooterElement m_right;
    /// <summary>
    /// Color.Empty here and in m_foreColor means not set, which the ShouldSerialize methods test.
    /// </summary>
    private Color m_backColor = Color.Empty;
    private System.Drawing.Image m_backgroundImage = null;
    /// <summary>
    /// These initial values must match the DefaultValue attributes on their properties
    /// (MiddleCenter, Stretch, Default, true, 0, 0, 0, -1), because the designer compares against
    /// those attributes when deciding what to persist or reset.
    /// </summary>
    private ContentAlignment m_backgroundImageAlignment = 
      ContentAlignment.MiddleCenter;
    private ImageStyle m_backgroundImageStyle = ImageStyle.Stretch;
    private ReportLine m_topBorder = null;
    private ReportLine m_bottomBorder = null;
    private Font m_font = null;
    private Color m_foreColor = Color.Empty;
    private IFormatProvider m_formatProvider = null;
    private VerticalAlignment m_verticalAlignment = VerticalAlignment.Default;
    private bool m_preserveImageAspectRatio = true;
    private int m_topMargin = 0;
    private int m_bottomMargin = 0;
    private int m_minHeight = 0;
    /// <summary>
    /// -1 means no maximum height; MaxHeight accepts it, and the MinHeight clamp skips it.
    /// </summary>
    private int m_maxHeight = -1;
  }
}
