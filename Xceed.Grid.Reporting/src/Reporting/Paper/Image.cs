/*
 * Describes an image element placed on report paper: it holds a System.Drawing.Image together with
 * its sizing, area limits, alignment, offset, wrap mode, aspect-ratio and PPI settings, and most
 * settings are paired with an optional expression and an evaluation schedule. The constructors
 * take the image from a file, from an embedded resource or from an existing image object, and all
 * of them finish by calling Initialize, which sets every default. Small enumerated and boolean
 * settings are packed into the inherited Flags value, using the FlagBits offsets and FlagMasks
 * masks, while larger values live in protected fields. An image loaded by this class and the
 * ImageAttributes it creates are tracked in separate owned fields and released in Dispose. An
 * image handed in by the caller is never released here.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Drawing2D = System.Drawing.Drawing2D;
using Drawing2DImaging = System.Drawing.Imaging;
using Xceed.Grid;

namespace Xceed.Reporting.Paper
{
  using Drawing = System.Drawing;
  /// <seealso cref="Xceed.Reporting.Paper.Render.ImageRenderer"/>
  [DefaultRenderer( typeof ( Xceed.Reporting.Paper.Render.ImageRenderer ) )]
  internal class Image : Element
  {
    /// <summary>
    /// Loads the image from disk at once, so a missing or unreadable file throws here and not
    /// later. The loaded image is recorded as owned so Dispose releases it. Both axes get
    /// ImageSizing.Fixed, and the path is kept as Filename.
    /// </summary>
    public Image( string filename )
    {
      Drawing.Image image = Drawing.Image.FromFile( filename );
      this.OwnedImageInternal = image;
      this.Initialize( image, ImageSizing.Fixed, ImageSizing.Fixed, filename );
    }

    /// <summary>
    /// Works like the filename-only constructor, except that the one sizing value is applied to
    /// both width and height.
    /// </summary>
    public Image( string filename, ImageSizing sizing )
    {
      Drawing.Image image = Drawing.Image.FromFile( filename );
      this.OwnedImageInternal = image;
      this.Initialize( image, sizing, sizing, filename );
    }

    /// <summary>
    /// Wraps an image supplied by the caller without recording it as owned, so Dispose leaves its
    /// lifetime to the caller. Filename becomes the empty string.
    /// </summary>
    public Image( Drawing.Image image )
    {
      this.Initialize( image, ImageSizing.Fixed, ImageSizing.Fixed, null );
    }

    /// <summary>
    /// The caller keeps ownership of the image, and the single sizing value applies to both axes.
    /// </summary>
    public Image( Drawing.Image image, ImageSizing sizing )
    {
      this.Initialize( image, sizing, sizing, null );
    }

    /// <summary>
    /// Loads a named embedded resource from the assembly of the given type through the Bitmap(Type,
    /// string) constructor. The bitmap is owned and disposed with this element, and Filename is the
    /// empty string.
    /// </summary>
    public Image( Type type, string resource )
    {
      Drawing.Bitmap image = new Drawing.Bitmap( type, resource );
      this.OwnedImageInternal = image;
      this.Initialize( image, ImageSizing.Fixed, ImageSizing.Fixed, null );
    }

    /// <summary>
    /// Resource variant that applies one sizing value to both axes. Ownership works the same as in
    /// the other resource constructor.
    /// </summary>
    public Image( Type type, string resource, ImageSizing sizing )
    {
      Drawing.Bitmap image = new Drawing.Bitmap( type, resource );
      this.OwnedImageInternal = image;
      this.Initialize( image, sizing, sizing, null );
    }

    // Called in constructors.
    private void Initialize( Drawing.Image image,
      ImageSizing ImageWidthSizing, ImageSizing ImageHeightSizing,
      string filename )
    {
      // Null becomes the empty string, so Filename is never null right after construction, though
      // its setter still accepts null later.
      if( filename == null )
        filename = string.Empty;

      this.FilenameInternal = filename;

      this.ImageInternal = image;

      // These setters clear and write only their own two bits of Flags, so every other bit already
      // stored in Flags is kept.
      this.ImageWidthSizing = ImageWidthSizing;
      this.ImageHeightSizing = ImageHeightSizing;

      // A new ImageAttributes is made for each element and also remembered in
      // OwnedAttributesInternal. This way, replacing Attributes later does not lose track of the
      // object that Dispose must release.
      this.AttributesInternal = new Drawing2DImaging.ImageAttributes();
      this.OwnedAttributesInternal = this.AttributesInternal;

      // Set some attributes as defaults.
      this.WrapMode = Drawing2D.WrapMode.Clamp;

      // AutoOffset and Alignment both start at TopLeft, and Offset starts at (0, 0), matching the
      // DefaultValue attributes on those properties.
      this.AutoOffsetInternal = Drawing.ContentAlignment.TopLeft;
      this.OffsetInternal = Drawing.PointF.Empty;
      this.AlignmentInternal = Drawing.ContentAlignment.TopLeft;

      // NaN is the starting value for both dimensions. Code that reads them must use double.IsNaN,
      // because NaN compares unequal to every value, itself included.
      this.ImageWidthInternal = Double.NaN;
      this.ImageHeightInternal = Double.NaN;

      // Default and maximum area sizing are set for both axes here. The minimum area properties
      // are not assigned, so they read back whatever their Flags bits already hold.
      this.DefaultImageAreaWidth = ImageAreaSizing.ImageSize;
      this.DefaultImageAreaHeight = ImageAreaSizing.ImageSize;

      this.MaxImageAreaWidth = ImageAreaSizing.ImageSize;
      this.MaxImageAreaHeight = ImageAreaSizing.ImageSize;

      // Each expression schedule starts at EveryPage, which matches the DefaultValue attributes on
      // the schedule properties.
      this.ImageExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.ImageWidthSizingExpressionScheduleInternal =
        ExpressionSchedule.EveryPage;
      this.ImageHeightSizingExpressionScheduleInternal =
        ExpressionSchedule.EveryPage;
      this.ImageSizingExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.ImageWidthExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.ImageHeightExpressionScheduleInternal = ExpressionSchedule.EveryPage;
      this.ImageSizeExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.AlignmentExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.FilenameExpressionScheduleInternal = ExpressionSchedule.EveryPage;

      this.PreserveAspectRatioExpressionScheduleInternal =
        ExpressionSchedule.EveryPage;
      this.PreserveAspectRatioOnVerticalAxisExpressionSchedule =
        ExpressionSchedule.EveryPage;
    }

    /// <summary>
    /// Releases only what this element created: an image loaded from a file or resource, and the
    /// ImageAttributes made in Initialize. Each owned field is set to null after disposal, so a
    /// repeated call skips it, and the base class is always called afterwards.
    /// </summary>
    protected override void Dispose( bool disposeManagedResources )
    {
      // When the flag is false, no managed object is touched and control goes straight to the base
      // class.
      if( disposeManagedResources )
      {
        if( this.OwnedImageInternal != null )
        {
          this.OwnedImageInternal.Dispose();
          this.OwnedImageInternal = null;
        }

        if( this.OwnedAttributesInternal != null )
        {
          this.OwnedAttributesInternal.Dispose();
          this.OwnedAttributesInternal = null;
        }
      }

      base.Dispose( disposeManagedResources );
    }

    #region SystemImage

    /// <summary>
    /// The getter returns the current image. Assigning a new image leaves OwnedImageInternal
    /// unchanged: an image loaded by a constructor is still disposed with the element, and the
    /// assigned image is not.
    /// </summary>
    public Drawing.Image SystemImage
    {
      get { return this.ImageInternal; }
      set { this.ImageInternal = value; }
    }

    #endregion SystemImage

    #region ImageExpression

    /// <seealso cref="ImageExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public ImageExpression ImageExpression
    {
      // Optional expression for the image, stored apart from SystemImage. The matching schedule
      // property holds when it is evaluated.
      get { return this.ImageExpressionInternal; }
      set { this.ImageExpressionInternal = value; }
    }

    /// <seealso cref="ImageExpression"/>
    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule ImageExpressionSchedule
    {
      get { return this.ImageExpressionScheduleInternal; }
      set { this.ImageExpressionScheduleInternal = value; }
    }

    #endregion ImageExpression

    #region ImageArea

    /// <summary>
    /// Each area setting is a two-bit field in Flags. The getter masks the field and shifts it
    /// down. The setter first clears the field, then ORs in the shifted value, masked so that a
    /// value above 3 cannot spill into neighbouring fields. For example, a value of 2 at bit 9
    /// becomes 2 &lt;&lt; 9 = 1024, which lies inside the mask 3 &lt;&lt; 9 = 1536, and reading
    /// gives (Flags &amp; 1536) &gt;&gt; 9 = 2.
    /// </summary>
    public ImageAreaSizing MinImageAreaWidth
    {
      get { return ( ImageAreaSizing ) ( ( this.Flags & ( ( int ) FlagMasks.MinImageAreaWidth ) ) >> ( int ) FlagBits.MinImageAreaWidth ); }
      set
      {
        this.Flags &= ~( int ) FlagMasks.MinImageAreaWidth;
        this.Flags |= ( ( ( int ) value ) << ( int ) FlagBits.MinImageAreaWidth ) & ( int ) FlagMasks.MinImageAreaWidth;
      }
    }

    /// <summary>
    /// Occupies bits 11 and 12 of Flags, using the same clear-then-set pattern.
    /// </summary>
    public ImageAreaSizing MaxImageAreaWidth
    {
      get { return ( ImageAreaSizing ) ( ( this.Flags & ( int ) FlagMasks.MaxImageAreaWidth ) >> ( int ) FlagBits.MaxImageAreaWidth ); }
      set
      {
        this.Flags &= ~( int ) FlagMasks.MaxImageAreaWidth;
        this.Flags |= ( ( ( int ) value ) << ( int ) FlagBits.MaxImageAreaWidth ) & ( int ) FlagMasks.MaxImageAreaWidth;
      }
    }

    /// <summary>
    /// Occupies bits 13 and 14. Initialize sets it to ImageAreaSizing.ImageSize.
    /// </summary>
    public ImageAreaSizing DefaultImageAreaWidth
    {
      get { return ( ImageAreaSizing ) ( ( this.Flags & ( ( int ) FlagMasks.DefaultImageAreaWidth ) ) >> ( int ) FlagBits.DefaultImageAreaWidth ); }
      set
      {
        this.Flags &= ~( int ) FlagMasks.DefaultImageAreaWidth;
        this.Flags |= ( ( ( int ) value ) << ( int ) FlagBits.DefaultImageAreaWidth ) & ( int ) FlagMasks.DefaultImageAreaWidth;
      }
    }

    /// <summary>
    /// Occupies bits 15 and 16. It is not set in Initialize.
    /// </summary>
    public ImageAreaSizing MinImageAreaHeight
    {
      get { return ( ImageAreaSizing ) ( ( this.Flags & ( ( int ) FlagMasks.MinImageAreaHeight ) ) >> ( int ) FlagBits.MinImageAreaHeight ); }
      set
      {
        this.Flags &= ~( int ) FlagMasks.MinImageAreaHeight;
        this.Flags |= ( ( ( int ) value ) << ( int ) FlagBits.MinImageAreaHeight ) & ( int ) FlagMasks.MinImageAreaHeight;
      }
    }

    /// <summary>
    /// Occupies bits 17 and 18. Initialize sets it to ImageAreaSizing.ImageSize.
    /// </summary>
    public ImageAreaSizing MaxImageAreaHeight
    {
      get { return ( ImageAreaSizing ) ( ( this.Flags & ( int ) FlagMasks.MaxImageAreaHeight ) >> ( int ) FlagBits.MaxImageAreaHeight ); }
      set
      {
        this.Flags &= ~( int ) FlagMasks.MaxImageAreaHeight;
        this.Flags |= ( ( ( int ) value ) << ( int ) FlagBits.MaxImageAreaHeight ) & ( int ) FlagMasks.MaxImageAreaHeight;
      }
    }

    /// <summary>
    /// Occupies bits 19 and 20. Initialize sets it to ImageAreaSizing.ImageSize.
    /// </summary>
    public ImageAreaSizing DefaultImageAreaHeight
    {
      get { return ( ImageAreaSizing ) ( ( this.Flags & ( ( int ) FlagMasks.DefaultImageAreaHeight ) ) >> ( int ) FlagBits.DefaultImageAreaHeight ); }
      set
      {
        this.Flags &= ~( int ) FlagMasks.DefaultImageAreaHeight;
        this.Flags |= ( ( ( int ) value ) << ( int ) FlagBits.DefaultImageAreaHeight ) & ( int ) FlagMasks.DefaultImageAreaHeight;
      }
    }

    /// <summary>
    /// Write-only shortcut that gives both axes the same minimum. To read the values back, use the
    /// width and height properties.
    /// </summary>
    public ImageAreaSizing MinImageArea
    {
      set
      {
        this.MinImageAreaWidth = value;
        this.MinImageAreaHeight = value;
      }
    }

    /// <summary>
    /// Write-only shortcut that sets the maximum for both axes through their separate setters.
    /// </summary>
    public ImageAreaSizing MaxImageArea
    {
      set
      {
        this.MaxImageAreaWidth = value;
        this.MaxImageAreaHeight = value;
      }
    }

    /// <summary>
    /// Write-only shortcut that sets the default area for both axes through their separate setters.
    /// </summary>
    public ImageAreaSizing DefaultImageArea
    {
      set
      {
        this.DefaultImageAreaWidth = value;
        this.DefaultImageAreaHeight = value;
      }
    }

    #endregion ImageArea

    #region ImageSizing

    /// <summary>
    /// A two-bit field at bits 21 and 22, using the same clear-then-set pattern as the area
    /// properties. The constructors always assign it through Initialize.
    /// </summary>
    public ImageSizing ImageWidthSizing
    {
      get { return ( ImageSizing ) ( ( this.Flags & ( ( int ) FlagMasks.ImageWidthSizing ) ) >> ( int ) FlagBits.ImageWidthSizing ); }
      set
      {
        this.Flags &= ~( int ) FlagMasks.ImageWidthSizing;
        this.Flags |= ( ( ( int ) value ) << ( int ) FlagBits.ImageWidthSizing ) & ( int ) FlagMasks.ImageWidthSizing;
      }
    }

    /// <seealso cref="ImageWidthSizingExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public ImageSizingExpression ImageWidthSizingExpression
    {
      // Per-axis sizing expression, held apart from the ImageSizingExpression that covers both
      // axes.
      get { return this.ImageWidthSizingExpressionInternal; }
      set { this.ImageWidthSizingExpressionInternal = value; }
    }

    /// <seealso cref="ImageWidthSizingExpression"/>
    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule ImageWidthSizingExpressionSchedule
    {
      get { return this.ImageWidthSizingExpressionScheduleInternal; }
      set { this.ImageWidthSizingExpressionScheduleInternal = value; }
    }

    /// <summary>
    /// A two-bit field at bits 23 and 24. The single-sizing constructors store the same value here
    /// as in the width sizing.
    /// </summary>
    public ImageSizing ImageHeightSizing
    {
      get { return ( ImageSizing ) ( ( this.Flags & ( ( int ) FlagMasks.ImageHeightSizing ) ) >> ( int ) FlagBits.ImageHeightSizing ); }
      set
      {
        this.Flags &= ~( int ) FlagMasks.ImageHeightSizing;
        this.Flags |= ( ( ( int ) value ) << ( int ) FlagBits.ImageHeightSizing ) & ( int ) FlagMasks.ImageHeightSizing;
      }
    }

    /// <seealso cref="ImageHeightSizingExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public ImageSizingExpression ImageHeightSizingExpression
    {
      get { return this.ImageHeightSizingExpressionInternal; }
      set { this.ImageHeightSizingExpressionInternal = value; }
    }

    /// <seealso cref="ImageHeightSizingExpression"/>
    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule ImageHeightSizingExpressionSchedule
    {
      get { return this.ImageHeightSizingExpressionScheduleInternal; }
      set { this.ImageHeightSizingExpressionScheduleInternal = value; }
    }

    /// <summary>
    /// Write-only: assigns one sizing to both axes through their own setters, in the same way the
    /// constructors that take a single sizing do.
    /// </summary>
    public ImageSizing ImageSizing
    {
      set
      {
        this.ImageWidthSizing = value;
        this.ImageHeightSizing = value;
      }
    }

    /// <seealso cref="ImageSizingExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public ImageSizingExpression ImageSizingExpression
    {
      get { return this.ImageSizingExpressionInternal; }
      set { this.ImageSizingExpressionInternal = value; }
    }

    /// <seealso cref="ImageSizingExpression"/>
    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule ImageSizingExpressionSchedule
    {
      get { return this.ImageSizingExpressionScheduleInternal; }
      set { this.ImageSizingExpressionScheduleInternal = value; }
    }

    #endregion ImageSizing

    #region ImageSize

    /// <summary>
    /// Stored in a plain double field, not in Flags, and NaN after Initialize.
    /// </summary>
    public double ImageWidth
    {
      get { return this.ImageWidthInternal; }
      set { this.ImageWidthInternal = value; }
    }

    /// <seealso cref="ImageWidthExpressionSchedule"/>
    [ DefaultValue( (string)null ) ]
    public DoubleExpression ImageWidthExpression
    {
      get { return this.ImageWidthExpressionInternal; }
      set { this.ImageWidthExpressionInternal = value; }
    }

    /// <seealso cref="ImageWidthExpression"/>
    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule ImageWidthExpressionSchedule
    {
      get { return this.ImageWidthExpressionScheduleInternal; }
      set { this.ImageWidthExpressionScheduleInternal = value; }
    }

    /// <summary>
    /// Stored in a plain double field, not in Flags, and NaN after Initialize.
    /// </summary>
    public double ImageHeight
    {
      get { return this.ImageHeightInternal; }
      set { this.ImageHeightInternal = value; }
    }

    /// <seealso cref="ImageHeightExpressionSchedule"/>
    [ DefaultValue( (string)null ) ]
    public DoubleExpression ImageHeightExpression
    {
      get { return this.ImageHeightExpressionInternal; }
      set { this.ImageHeightExpressionInternal = value; }
    }

    /// <seealso cref="ImageHeightExpression"/>
    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule ImageHeightExpressionSchedule
    {
      get { return this.ImageHeightExpressionScheduleInternal; }
      set { this.ImageHeightExpressionScheduleInternal = value; }
    }

    /// <summary>
    /// Write-only: copies Width and Height of the SizeD into the two backing fields directly, so
    /// nothing in the ImageWidth or ImageHeight setters runs. There is no combined getter.
    /// </summary>
    public SizeD ImageSize
    {
      set
      {
        this.ImageWidthInternal = value.Width;
        this.ImageHeightInternal = value.Height;
      }
    }

    /// <seealso cref="ImageSizeExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public SizeDExpression ImageSizeExpression
    {
      get { return this.ImageSizeExpressionInternal; }
      set { this.ImageSizeExpressionInternal = value; }
    }

    /// <seealso cref="ImageSizeExpression"/>
    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule ImageSizeExpressionSchedule
    {
      get { return this.ImageSizeExpressionScheduleInternal; }
      set { this.ImageSizeExpressionScheduleInternal = value; }
    }

    #endregion ImageSize

    #region Attributes

    /// <summary>
    /// Assigning a different object does not dispose the one created in Initialize. That one stays
    /// in OwnedAttributesInternal until Dispose, and an object assigned here is never disposed by
    /// this element.
    /// </summary>
    public Drawing2DImaging.ImageAttributes Attributes
    {
      get { return this.AttributesInternal; }
      set { this.AttributesInternal = value; }
    }

    /// <remarks>
    /// Default value is <see cref="F:System.Drawing.Drawing2D.WrapMode.Clamp"/>.
    /// </remarks>
    [ DefaultValue( WrapMode.Clamp ) ]
    public Drawing2D.WrapMode WrapMode
    {
      // A three-bit field at bits 25 to 27. The third bit is needed because WrapMode values run
      // from Tile (0) to Clamp (4), and 4 does not fit in two bits. Initialize sets Clamp.
      get { return ( Drawing2D.WrapMode ) ( ( this.Flags & ( ( int ) FlagMasks.WrapMode ) ) >> ( int ) FlagBits.WrapMode ); }
      set
      {
        this.Flags &= ~( int ) FlagMasks.WrapMode;
        this.Flags |= ( ( ( int ) value ) << ( int ) FlagBits.WrapMode ) & ( int ) FlagMasks.WrapMode;
      }
    }

    #endregion Attributes

    #region Offset and alignment

    [ DefaultValue( Drawing.ContentAlignment.TopLeft ) ]
    public Drawing.ContentAlignment AutoOffset
    {
      get { return this.AutoOffsetInternal; }
      set { this.AutoOffsetInternal = value; }
    }

    /// <summary>
    /// Plain field, starting at PointF.Empty, which is (0, 0).
    /// </summary>
    public Drawing.PointF Offset
    {
      get { return this.OffsetInternal; }
      set { this.OffsetInternal = value; }
    }

    [ DefaultValue( Drawing.ContentAlignment.TopLeft ) ]
    public Drawing.ContentAlignment Alignment
    {
      get { return this.AlignmentInternal; }
      set { this.AlignmentInternal = value; }
    }

    #region AlignmentExpression

    /// <seealso cref="AlignmentExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public ContentAlignmentExpression AlignmentExpression
    {
      get { return this.AlignmentExpressionInternal; }
      set { this.AlignmentExpressionInternal = value; }
    }

    /// <seealso cref="AlignmentExpression"/>
    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule AlignmentExpressionSchedule
    {
      get { return this.AlignmentExpressionScheduleInternal; }
      set { this.AlignmentExpressionScheduleInternal = value; }
    }

    #endregion AlignmentExpression

    #endregion Offset and alignment

    #region PreserveAspectRatio

    [ DefaultValue( false ) ]
    public bool PreserveAspectRatio
    {
      // A single bit at position 28. The setter sets or clears only that bit and leaves both
      // axis-specific flags untouched.
      get { return ( ( this.Flags & ( ( int ) FlagMasks.PreserveAspectRatio ) ) != 0 ); }
      set
      {
        if( value == true )
          this.Flags |= ( int ) FlagMasks.PreserveAspectRatio;
        else
          this.Flags &= ~( int ) FlagMasks.PreserveAspectRatio;
      }
    }

    /// <seealso cref="PreserveAspectRatioExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public BooleanExpression PreserveAspectRatioExpression
    {
      get { return this.PreserveAspectRatioExpressionInternal; }
      set { this.PreserveAspectRatioExpressionInternal = value; }
    }

    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule PreserveAspectRatioExpressionSchedule
    {
      get { return this.PreserveAspectRatioExpressionScheduleInternal; }
      set { this.PreserveAspectRatioExpressionScheduleInternal = value; }
    }

    /// <summary>
    /// Horizontal and vertical preservation cannot both be on: setting this to true clears the
    /// vertical flag. Setting it to false clears only this bit and leaves the vertical flag as it
    /// was. The cross call cannot loop back, because it passes false, which only clears a bit.
    /// Example: with vertical on, setting horizontal to true leaves horizontal on and vertical off.
    /// </summary>
    [ DefaultValue( false ) ]
    public bool PreserveAspectRatioOnHorizontalAxis
    {
      get
      {
        return ( ( this.Flags & ( ( int ) FlagMasks.PreserveAspectRatioOnHorizontalAxis ) ) != 0 );
      }
      set
      {
        if( value == true )
        {
          this.Flags |= ( int ) FlagMasks.PreserveAspectRatioOnHorizontalAxis;

          // Remove condition on vertical axis.
          this.PreserveAspectRatioOnVerticalAxis = false;
        }
        else
          this.Flags &= ~( int ) FlagMasks.PreserveAspectRatioOnHorizontalAxis;
      }
    }

    /// <seealso cref="PreserveAspectRatioOnHorizontalAxisExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public BooleanExpression PreserveAspectRatioOnHorizontalAxisExpression
    {
      get
      {
        return this.PreserveAspectRatioOnHorizontalAxisExpressionInternal;
      }
      set
      {
        this.PreserveAspectRatioOnHorizontalAxisExpressionInternal = value;
      }
    }

    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule PreserveAspectRatioOnHorizontalAxisExpressionSchedule
    {
      get
      {
        return this.PreserveAspectRatioOnHorizontalAxisExpressionScheduleInternal;
      }
      set
      {
        this.PreserveAspectRatioOnHorizontalAxisExpressionScheduleInternal =
          value;
      }
    }

    /// <summary>
    /// Mirrors the horizontal property: setting this to true clears the horizontal flag, while
    /// false clears only bit 30. The last of the two set to true wins.
    /// </summary>
    [ DefaultValue( false ) ]
    public bool PreserveAspectRatioOnVerticalAxis
    {
      get
      {
        return ( ( this.Flags & ( ( int ) FlagMasks.PreserveAspectRatioOnVerticalAxis ) ) != 0 );
      }
      set
      {
        if( value == true )
        {
          this.Flags |= ( int ) FlagMasks.PreserveAspectRatioOnVerticalAxis;

          // Remove condition on horizontal axis.
          this.PreserveAspectRatioOnHorizontalAxis = false;
        }
        else
          this.Flags &= ~( int ) FlagMasks.PreserveAspectRatioOnVerticalAxis;
      }
    }

    /// <seealso cref="PreserveAspectRatioOnVerticalAxisExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public BooleanExpression PreserveAspectRatioOnVerticalAxisExpression
    {
      get
      {
        return this.PreserveAspectRatioOnVerticalAxisExpressionInternal;
      }
      set
      {
        this.PreserveAspectRatioOnVerticalAxisExpressionInternal = value;
      }
    }

    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule PreserveAspectRatioOnVerticalAxisExpressionSchedule
    {
      get
      {
        return this.PreserveAspectRatioOnVerticalAxisExpressionScheduleInternal;
      }
      set
      {
        this.PreserveAspectRatioOnVerticalAxisExpressionScheduleInternal =
          value;
      }
    }

    #endregion PreserveAspectRatio

    #region IgnorePPI

    [ DefaultValue( false ) ]
    public bool IgnoreWidthPPI
    {
      // The mask is 1 << 31, the sign bit of an int. For that reason the getter tests for a
      // nonzero result rather than a positive one.
      get { return ( ( this.Flags & ( ( int ) FlagMasks.IgnoreWidthPPI ) ) != 0 ); }
      set
      {
        if( value == true )
          this.Flags |= ( int ) FlagMasks.IgnoreWidthPPI;
        else
          this.Flags &= ~( int ) FlagMasks.IgnoreWidthPPI;
      }
    }

    [ DefaultValue( false ) ]
    public bool IgnoreHeightPPI
    {
      // Held in its own bool field rather than in a Flags bit, so the IgnoreHeightPPI mask is not
      // read here.
      get { return this.IgnoreHeightPPIInternal; }
      set { this.IgnoreHeightPPIInternal = value; }
    }

    /// <summary>
    /// Write-only: sets the width flag in Flags and the height bool field to the same value.
    /// </summary>
    public bool IgnorePPI
    {
      set
      {
        this.IgnoreWidthPPI = value;
        this.IgnoreHeightPPI = value;
      }
    }

    #endregion IgnorePPI

    #region Filename

    /// <summary>
    /// The setter only stores the string and does not load or replace the image. A null from the
    /// constructors is already turned into the empty string by Initialize.
    /// </summary>
    public string Filename
    {
      get { return this.FilenameInternal; }
      set { this.FilenameInternal = value; }
    }

    /// <seealso cref="FilenameExpressionSchedule"/>
    [ DefaultValue( null ) ]
    public StringExpression FilenameExpression
    {
      get { return this.FilenameExpressionInternal; }
      set { this.FilenameExpressionInternal = value; }
    }

    /// <seealso cref="FilenameExpression"/>
    [ DefaultValue( ExpressionSchedule.EveryPage ) ]
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public ExpressionSchedule FilenameExpressionSchedule
    {
      get { return this.FilenameExpressionScheduleInternal; }
      set { this.FilenameExpressionScheduleInternal = value; }
    }

    #endregion Filename

    #region Private members

    #region Element members

    /// <summary>
    /// Bit position just past the last entry in FlagBits, which is 32.
    /// </summary>
    protected const int FirstUnusedFlagBit = 33;

    #endregion Element members

    #region Image members

    // Image is created in the constructors rather than on demand
    // because load errors should raise exception when the Image is
    // created rather than delayed to when it is included in a document.
    protected Drawing.Image ImageInternal;

    // Resources created by this element and released when it is disposed.
    private Drawing.Image OwnedImageInternal;
    /// <summary>
    /// Created in Initialize for every instance, and kept even when Attributes is later set to
    /// another object.
    /// </summary>
    private Drawing2DImaging.ImageAttributes OwnedAttributesInternal;

    private bool IgnoreHeightPPIInternal;

    protected ImageExpression ImageExpressionInternal;
    // Describes when to evaluate ImageExpression.
    protected ExpressionSchedule ImageExpressionScheduleInternal;

    // Sizing is expression dependable.
    protected ImageSizingExpression ImageWidthSizingExpressionInternal;
    // Describes when to evaluate ImageSizingExpression.
    protected ExpressionSchedule ImageWidthSizingExpressionScheduleInternal;

    // Sizing is expression dependable.
    protected ImageSizingExpression ImageHeightSizingExpressionInternal;
    // Describes when to evaluate ImageSizingExpression.
    protected ExpressionSchedule ImageHeightSizingExpressionScheduleInternal;

    //Sizing is expression dependable.
    protected ImageSizingExpression ImageSizingExpressionInternal;
    // Describe when to evaluate ImageSizingExpression.
    protected ExpressionSchedule ImageSizingExpressionScheduleInternal;

    /// <summary>
    /// NaN after Initialize. Read through ImageWidth; the ImageSize setter also writes it.
    /// </summary>
    protected double ImageWidthInternal;
    protected DoubleExpression ImageWidthExpressionInternal;
    // Describe when to evaluate ImageWidthExpression.
    protected ExpressionSchedule ImageWidthExpressionScheduleInternal;

    /// <summary>
    /// NaN after Initialize. Read through ImageHeight; the ImageSize setter also writes it.
    /// </summary>
    protected double ImageHeightInternal;
    protected DoubleExpression ImageHeightExpressionInternal;
    // Describe when to evaluate ImageHeightExpression.
    protected ExpressionSchedule ImageHeightExpressionScheduleInternal;

    protected SizeDExpression ImageSizeExpressionInternal;
    // Describe when to evaluate ImageSizeExpression.
    protected ExpressionSchedule ImageSizeExpressionScheduleInternal;

    /// <summary>
    /// The ImageAttributes exposed by the Attributes property. At first it is the same object as
    /// OwnedAttributesInternal.
    /// </summary>
    protected Drawing2DImaging.ImageAttributes AttributesInternal;

    protected Drawing.ContentAlignment AutoOffsetInternal;
    protected Drawing.PointF OffsetInternal;
    protected Drawing.ContentAlignment AlignmentInternal;

    protected ContentAlignmentExpression AlignmentExpressionInternal;
    // Describe when to evaluate AlignmentExpression.
    protected ExpressionSchedule AlignmentExpressionScheduleInternal;

    //PreserveAspectRatioExpression is expression dependable.
    protected BooleanExpression PreserveAspectRatioExpressionInternal;
    // Describes when to evaluate PreserveAspectRatioExpression.
    protected ExpressionSchedule PreserveAspectRatioExpressionScheduleInternal;

    //PreserveAspectRatioOnHorizontalAxisExpression is expression dependable.
    protected BooleanExpression
      PreserveAspectRatioOnHorizontalAxisExpressionInternal;
    // Describes when to evaluate PreserveAspectRatioOnHorizontalAxisExpression.
    protected ExpressionSchedule
      PreserveAspectRatioOnHorizontalAxisExpressionScheduleInternal;

    //PreserveAspectRatioOnVerticalAxisExpression is expression
    //dependable.
    protected BooleanExpression
      PreserveAspectRatioOnVerticalAxisExpressionInternal;
    // Describes when to evaluate PreserveAspectRatioOnVerticalAxisExpression.
    protected ExpressionSchedule
      PreserveAspectRatioOnVerticalAxisExpressionScheduleInternal;

    /// <summary>
    /// Set by Initialize to the constructor's path, or to the empty string when no file was used.
    /// </summary>
    protected string FilenameInternal;

    protected StringExpression FilenameExpressionInternal;
    // Describes when to evaluate FilenameExpression.
    protected ExpressionSchedule FilenameExpressionScheduleInternal;
    #endregion Image members

    /// <summary>
    /// Starting bit of each packed field in Flags. The two-bit fields sit two apart from 9 to 24,
    /// WrapMode takes bits 25 to 27, and each boolean takes one bit from 28 upward. Bits below 9
    /// are not touched by this class.
    /// </summary>
    private enum FlagBits
    {
      MinImageAreaWidth = 9,
      MaxImageAreaWidth = 11,
      DefaultImageAreaWidth = 13,
      MinImageAreaHeight = 15,
      MaxImageAreaHeight = 17,
      DefaultImageAreaHeight = 19,
      ImageWidthSizing = 21,
      ImageHeightSizing = 23,
      WrapMode = 25,
      PreserveAspectRatio = 28,
      PreserveAspectRatioOnHorizontalAxis = 29,
      PreserveAspectRatioOnVerticalAxis = 30,
      IgnoreWidthPPI = 31,
      IgnoreHeightPPI = 32
    }

    /// <summary>
    /// Each mask shifts a field-width mask (3 for two bits, 7 for three bits, 1 for one bit) to the
    /// start bit from FlagBits. Setters clear a field with ~mask, and getters AND with the mask
    /// before shifting down.
    /// </summary>
    [ Flags ]
    private enum FlagMasks
    {
      MinImageAreaWidth = 3 << ( int ) FlagBits.MinImageAreaWidth,
      MaxImageAreaWidth = 3 << ( int ) FlagBits.MaxImageAreaWidth,
      DefaultImageAreaWidth = 3 << ( int ) FlagBits.DefaultImageAreaWidth,
      MinImageAreaHeight = 3 << ( int ) FlagBits.MinImageAreaHeight,
      MaxImageAreaHeight = 3 << ( int ) FlagBits.MaxImageAreaHeight,
      DefaultImageAreaHeight = 3 << ( int ) FlagBits.DefaultImageAreaHeight,
      ImageWidthSizing = 3 << ( int ) FlagBits.ImageWidthSizing,
      ImageHeightSizing = 3 << ( int ) FlagBits.ImageHeightSizing,
      WrapMode = 7 << ( int ) FlagBits.WrapMode,
      PreserveAspectRatio = 1 << ( int ) FlagBits.PreserveAspectRatio,
      PreserveAspectRatioOnHorizontalAxis = 1 << ( int ) FlagBits.PreserveAspectRatioOnHorizontalAxis,
      PreserveAspectRatioOnVerticalAxis = 1 << ( int ) FlagBits.PreserveAspectRatioOnVerticalAxis,
      IgnoreWidthPPI = 1 << ( int ) FlagBits.IgnoreWidthPPI,
      IgnoreHeightPPI = 1 << ( int ) FlagBits.IgnoreHeightPPI,
      IgnorePPI = FlagMasks.IgnoreWidthPPI | FlagMasks.IgnoreHeightPPI
    }
    #endregion Private members
  }
}
