/*
 * Lays out and draws one image element of a paper report, and hands it to an exporter.
 * EvaluateExpressions stores per-render overrides in PropertyTable, and the property getters
 * prefer those overrides over the bound element's own values. PrepareRender picks the aspect axis
 * on AreaInternal, and GetMinMax reads that axis to size the area. GetMinMax also stores the
 * scaled size in ImageSizeAfterAspectRatio. Render and Export both call PrepareImageCoordinates,
 * which reads that stored size, so layout has to run before drawing for the aspect-ratio paths to
 * see current values.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Xceed.Reporting;

namespace Xceed.Reporting.Paper.Render
{
  /// <summary>
  /// Renderer for a Xceed.Reporting.Paper.Image element; every value not overridden by an
  /// expression is read from that element.
  /// </summary>
  internal class ImageRenderer : ElementRenderer
  {
    /// <summary>
    /// The base keeps the element as ElementInternal, and the Image property casts it back.
    /// </summary>
    public ImageRenderer( Image image )
      : base( image )
    {
    }

    /// <summary>
    /// Only runs when the base prepared successfully. The horizontal flag wins over the vertical
    /// one when both are set. PreserveAspectRatio alone, with neither axis flag set, yields
    /// Axis.None, so GetMinMax then uses the unscaled sizes.
    /// </summary>
    public override bool PrepareRender( Environment environment )
    {
      bool prepared = base.PrepareRender( environment );
      if( prepared )
      {
        Axis aspectAxis;
        if( this.DoesPreserveAspectRatio() )
        {
          if( PreserveAspectRatioOnHorizontalAxis )
            aspectAxis = Axis.Horizontal;
          else if( PreserveAspectRatioOnVerticalAxis )
            aspectAxis = Axis.Vertical;
          else
            aspectAxis = Axis.None;
        }
        else
          aspectAxis = Axis.None;

        // Stored on the area so that GetMinMax, which runs later, knows which dimension is fixed
        // and which one follows from the ratio.
        this.AreaInternal.AspectAxis = aspectAxis;
      }
      return prepared;
    }

    /// <summary>
    /// Adds the image's share to the min, default and max sizes that the base filled in. There are
    /// two paths. When an aspect axis is set and that axis has a fixed extent, the other dimension
    /// is derived from the ratio and added equally to all three sizes. Otherwise both dimensions
    /// come from the area-sizing rules applied to the effective image size.
    /// </summary>
    public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
    {
      base.GetMinMax( minmax, constraints, parentList, context );

      System.Drawing.Image imageObj = this.SystemImage;
      SizeD imageSize;
      ImageAreaSizing minWidth = this.MinImageAreaWidth;
      ImageAreaSizing maxWidth = this.MaxImageAreaWidth;
      ImageAreaSizing defaultWidth = this.DefaultImageAreaWidth;
      ImageAreaSizing minHeight = this.MinImageAreaHeight;
      ImageAreaSizing maxHeight = this.MaxImageAreaHeight;
      ImageAreaSizing defaultHeight = this.DefaultImageAreaHeight;
      ImageSizing horzCalc = this.ImageWidthSizing;
      ImageSizing vertCalc = this.ImageHeightSizing;
      // Effective sizes are in hundredths of an inch unless PPI is ignored or an explicit size is
      // set; see ComputeEffectiveImageWidth.
      imageSize.Width = this.ComputeEffectiveImageWidth( imageObj );
      imageSize.Height = this.ComputeEffectiveImageHeight( imageObj );

      double aspectAlongImageSize;

      if( this.AreaInternal.AspectAxis == Axis.Horizontal )
      {
        // The area's own size overrides are checked before the parent's constraints; -1 marks "no
        // fixed width" and sends control to the fallback below.
        if( this.AreaInternal.SizeLimitOverrides.IsWidthFixed() )
          aspectAlongImageSize = this.AreaInternal.SizeLimitOverrides.MaxSize.Width;
        else if( constraints.IsWidthFixed() )
          aspectAlongImageSize = constraints.MaxSize.Width;
        else
          aspectAlongImageSize = -1;

        if( aspectAlongImageSize >= 0 )
        {
          // Example: a fixed width of 200 and an image of 400 by 300 give a height of 200 * 300 /
          // 400 = 150, so the stored size is 200 by 150.
          this.ImageSizeAfterAspectRatio.Width = aspectAlongImageSize;
          // calculate the image height based on the aspect ratio
          aspectAlongImageSize = aspectAlongImageSize * imageSize.Height / imageSize.Width;

          this.ImageSizeAfterAspectRatio.Height = aspectAlongImageSize;
          // The derived height is exact, so min, default and max heights all grow by the same
          // amount. The width is still driven by the area-sizing settings against the unscaled
          // image width.
          minmax.MinSize.Height += aspectAlongImageSize;
          minmax.DefaultSize.Height += aspectAlongImageSize;
          minmax.MaxSize.Height += aspectAlongImageSize;

          minmax.MinSize.Width += this.ConvertImageAreaSizingToNumericValue( minWidth, imageSize.Width );
          minmax.DefaultSize.Width += this.ConvertImageAreaSizingToNumericValue( defaultWidth, imageSize.Width );
          minmax.MaxSize.Width += this.ConvertImageAreaSizingToNumericValue( maxWidth, imageSize.Width );
        }
      }
      else if( AreaInternal.AspectAxis == Axis.Vertical )
      {
        if( this.AreaInternal.SizeLimitOverrides.IsHeightFixed() )
          aspectAlongImageSize = this.AreaInternal.SizeLimitOverrides.MaxSize.Height;
        else if( constraints.IsHeightFixed() )
          aspectAlongImageSize = constraints.MaxSize.Height;
        else
          aspectAlongImageSize = -1;

        if( aspectAlongImageSize >= 0 )
        {
          // Mirror of the horizontal case: a fixed height of 150 on a 400 by 300 image gives a
          // width of 150 * 400 / 300 = 200.
          this.ImageSizeAfterAspectRatio.Height = aspectAlongImageSize;
          // calculate the image width based on the aspect ratio
          aspectAlongImageSize = aspectAlongImageSize * imageSize.Width / imageSize.Height;

          this.ImageSizeAfterAspectRatio.Width = aspectAlongImageSize;
          minmax.MinSize.Width += aspectAlongImageSize;
          minmax.DefaultSize.Width += aspectAlongImageSize;
          minmax.MaxSize.Width += aspectAlongImageSize;

          minmax.MinSize.Height += this.ConvertImageAreaSizingToNumericValue( minHeight, imageSize.Height );
          minmax.DefaultSize.Height += this.ConvertImageAreaSizingToNumericValue( defaultHeight, imageSize.Height );
          minmax.MaxSize.Height += this.ConvertImageAreaSizingToNumericValue( maxHeight, imageSize.Height );
        }
      }
      else
        aspectAlongImageSize = -1;

      // The variable also serves as a flag here. After scaling it stays non-negative for positive
      // image sizes, so this fallback only runs when no axis applies or that axis had no fixed
      // extent.
      if( aspectAlongImageSize < 0 )
      {
        minmax.MinSize.Width += this.ConvertImageAreaSizingToNumericValue( minWidth, imageSize.Width );
        minmax.MinSize.Height += this.ConvertImageAreaSizingToNumericValue( minHeight, imageSize.Height );
        minmax.DefaultSize.Width += this.ConvertImageAreaSizingToNumericValue( defaultWidth, imageSize.Width );
        minmax.DefaultSize.Height += this.ConvertImageAreaSizingToNumericValue( defaultHeight, imageSize.Height );
        minmax.MaxSize.Width += this.ConvertImageAreaSizingToNumericValue( maxWidth, imageSize.Width );
        minmax.MaxSize.Height += this.ConvertImageAreaSizingToNumericValue( maxHeight, imageSize.Height );
        // With no scaling, the stored size is simply the effective image size, which
        // PrepareImageCoordinates may read later.
        this.ImageSizeAfterAspectRatio = imageSize;
      }
    }

    /// <summary>
    /// Draws the image into the laid-out bounds. It computes three destination points and a pixel
    /// source rectangle, then draws through DrawImage. The Graphics state is saved and restored
    /// around the draw, so the interpolation and smoothing changes do not affect later drawing. It
    /// always returns false.
    /// </summary>
    public override bool Render( Environment environment )
    {
      base.Render( environment );

      Graphics g = environment.Graphics;
      System.Drawing.Image image = this.SystemImage;
      RectangleF bounds = ( RectangleF )ResultsInternal.Bounds;

      // setup the src rect and the dest points
      PointF[] destPoints;
      RectangleF srcRect;
      ImageAttributes attributes = this.Attributes;
      WrapMode wrapMode = this.WrapMode;
      // DrawImage maps these points, in order, to the source rectangle's upper-left, upper-right
      // and lower-left corners.
      destPoints = new PointF[ 3 ];
      this.PrepareImageCoordinates( destPoints, out srcRect, bounds, wrapMode, image );
      // With a tiling wrap mode, a source rectangle larger than the image repeats it; Clamp draws
      // it once.
      attributes.SetWrapMode( wrapMode );

      GraphicsState originalGraphicsState;
      originalGraphicsState = g.Save();
      g.InterpolationMode = InterpolationMode.Default;
      g.SmoothingMode = SmoothingMode.Default;
      g.DrawImage( image, destPoints, srcRect, GraphicsUnit.Pixel, attributes );
      g.Restore( originalGraphicsState );

      return false;
    }

    /// <summary>
    /// Computes the same coordinates as Render, but against the exporter's bounds. It then passes
    /// the image, file name, attributes, wrap mode and both rectangles to the exporter. The
    /// element's name becomes the exporter's text. It always returns false.
    /// </summary>
    public override bool Export( Exporter exporter, Environment environment )
    {
      base.Export( exporter, environment );
      exporter.Text = this.Image.Name;

      string filename = this.Filename;
      System.Drawing.Image img = this.SystemImage;
      ImageAttributes attributes = this.Attributes;
      WrapMode wrapMode = this.WrapMode;
      PointF[] destPoints = new PointF[ 3 ];
      RectangleF srcRect;
      this.PrepareImageCoordinates( destPoints, out srcRect, ( RectangleF )exporter.Bounds, wrapMode, img );
      attributes.SetWrapMode( wrapMode );

      // The rectangle spans from the first point to the corner given by the second point's X and
      // the third point's Y.
      RectangleD destRect = new RectangleD( destPoints[ 0 ], new PointF( destPoints[ 1 ].X, destPoints[ 2 ].Y ) );
      RectangleD srcRectD = new RectangleD( srcRect );

      exporter.ExportImage( filename, img, attributes, wrapMode, destRect, srcRectD );
      return false;
    }

    /// <summary>
    /// An explicit ImageWidth is used when Limits accepts it. Otherwise the width comes from the
    /// pixel width, scaled by the horizontal DPI unless PPI is ignored. Example: 300 px at 96 dpi
    /// gives 300 * 100 / 96 = 312.5 hundredths of an inch.
    /// </summary>
    protected double ComputeEffectiveImageWidth( System.Drawing.Image systemImage )
    {
      double value;
      if( Limits.IsSizeInvalid( this.ImageWidth ) )
      {
        if( !this.IgnoreWidthPPI )
        {
          double resolution = systemImage.HorizontalResolution;
          // Example: 150 px at 72 dpi is 208.333333..., kept as 208.33333, so repeated calls give
          // values that compare equal.
          value = systemImage.Size.Width * 100.0 / resolution;
          // fix rounding error issues.
          value = Math.Round( value, 5 );
        }
        else
        {
          // With PPI ignored, raw pixels are used as layout units.
          value = systemImage.Size.Width;
        }
      }
      else
      {
        value = this.ImageWidth;
      }

      return value;
    }

    /// <summary>
    /// Same rule as the width, using ImageHeight, VerticalResolution and IgnoreHeightPPI.
    /// </summary>
    protected double ComputeEffectiveImageHeight( System.Drawing.Image systemImage )
    {
      double value;
      if( Limits.IsSizeInvalid( this.ImageHeight ) )
      {
        if( !this.IgnoreHeightPPI )
        {
          double resolution = systemImage.VerticalResolution;
          value = systemImage.Size.Height * 100.0 / resolution;
          // fix rounding error issues.
          value = Math.Round( value, 5 );
        }
        else
        {
          value = systemImage.Size.Height;
        }
      }
      else
      {
        value = this.ImageHeight;
      }

      return value;
    }

    /// <summary>
    /// Computes the drawn size and where it goes, in steps whose order matters. First it finds the
    /// drawn size effWidth by effHeight and remaps AutoOffset for flexible axes. Under Clamp it
    /// shifts the bounds by the offset and takes the whole image as the source. It then shrinks the
    /// bounds to the drawn size where sizing requires, and places the three destination points by
    /// Alignment. For tiling wrap modes it finally sets a source rectangle that starts at the
    /// offset and spans the bounds.
    /// </summary>
    protected void PrepareImageCoordinates( PointF[] destPoints, out RectangleF srcRect, RectangleF bounds, WrapMode wrapMode, System.Drawing.Image image )
    {
      // The out parameter needs a value on every path; both wrap-mode branches below assign it
      // again.
      srcRect = RectangleF.Empty;
      PointF offset;
      ContentAlignment alignment = this.Alignment;
      float width, spaceWidth, spaceHeight, height;
      float effWidth = 0.0f, effHeight = 0.0f;
      ImageSizing horzCalc = this.ImageWidthSizing;
      ImageSizing vertCalc = this.ImageHeightSizing;
      double imageWidth = this.ComputeEffectiveImageWidth( image );
      double imageHeight = this.ComputeEffectiveImageHeight( image );

      bool preserveAspectRatio;
      // Kept in a local because the offset and sizing steps below branch on it again.
      if( preserveAspectRatio = this.DoesPreserveAspectRatio() )
      {
        // When only an axis flag is set, each dimension is first taken without fitting. A Natural
        // axis takes the size stored by GetMinMax. A non-fixed axis also takes that stored size
        // unless the bounds are smaller. Any other axis takes the bounds. If the bounds are
        // smaller than the derived size, the code switches to full fitting.
        bool effectivePreserveAspectRatio = this.PreserveAspectRatio;
        if( !effectivePreserveAspectRatio )
        {
          if( horzCalc == ImageSizing.Natural )
            effWidth = ( float )this.ImageSizeAfterAspectRatio.Width;
          else if( this.PreserveAspectRatioOnVerticalAxis )
          {
            // Example: vertical axis mode derived a width of 150; bounds only 120 wide cannot hold
            // it, so the image is fitted instead.
            if( bounds.Width < this.ImageSizeAfterAspectRatio.Width )
              effectivePreserveAspectRatio = true;
            else
              effWidth = ( float )this.ImageSizeAfterAspectRatio.Width;
          }
          else
            effWidth = ( float )bounds.Width;

          if( vertCalc == ImageSizing.Natural )
            effHeight = ( float )this.ImageSizeAfterAspectRatio.Height;
          else if( this.PreserveAspectRatioOnHorizontalAxis )
          {
            if( bounds.Height < this.ImageSizeAfterAspectRatio.Height )
              effectivePreserveAspectRatio = true;
            else
              effHeight = ( float )this.ImageSizeAfterAspectRatio.Height;
          }
          else
            effHeight = ( float )bounds.Height;
        }

        // Fits the image inside the available box while keeping its ratio. Natural axes offer the
        // image size and other axes offer the bounds. Two candidates are tried: fill the height,
        // or fill the width. The one whose leftover space is non-negative and smaller wins. Both
        // candidate sizes are computed first, and the chosen branch overwrites one of them.
        if( effectivePreserveAspectRatio )
        {
          double usedWidth;
          if( horzCalc != ImageSizing.Natural )
            usedWidth = bounds.Width;
          else
            usedWidth = imageWidth;

          double usedHeight;
          if( vertCalc != ImageSizing.Natural )
            usedHeight = bounds.Height;
          else
            usedHeight = imageHeight;

          // Despite its name, this is the width obtained when the height fills usedHeight;
          // scaledWidth1 is the horizontal room it leaves.
          double ratio = imageWidth / imageHeight;
          double newHeight = usedHeight * ratio;

          effWidth = ( float )newHeight;

          double scaledWidth1 = usedWidth - newHeight;

          ratio = imageHeight / imageWidth;
          // This is the height obtained when the width fills usedWidth; scaledWidth2 is the
          // vertical room it leaves.
          newHeight = usedWidth * ratio;

          effHeight = ( float )newHeight;

          double scaledWidth2 = usedHeight - newHeight;

          // Example: a 400 by 200 image in 300 by 300 bounds. Filling the height gives a width of
          // 600, leaving -300, which is rejected. Filling the width gives a height of 150, leaving
          // 150. The result is 300 by 150.
          if( scaledWidth1 < scaledWidth2 && scaledWidth1 >= 0 )
          {
            effHeight = ( float )usedHeight;
          }
          else if( scaledWidth2 >= 0 )
          {
            effWidth = ( float )usedWidth;
          }
          else
          {
            // Reached only if both leftovers are negative; the less negative candidate is kept.
            if( scaledWidth1 > scaledWidth2 )
              effHeight = ( float )usedHeight;
            else
              effWidth = ( float )usedWidth;
          }
        }
      }
      else
      {
        // Without aspect preservation, the drawn size is the effective image size. Whether the
        // bounds shrink to it depends on the sizing step below.
        effWidth = ( float )imageWidth;
        effHeight = ( float )imageHeight;
      }

      ContentAlignment autoOffset = this.AutoOffset;
      // Without aspect preservation, non-Natural axes keep the full bounds extent, so a Flexible
      // axis has its alignment part forced to Left or Top. Both axes Flexible gives TopLeft.
      // Because that case is handled first, at most one of the two checks in each case below can
      // change the value.
      if( !preserveAspectRatio )
      {
        if( ( horzCalc == ImageSizing.Flexible ) && ( vertCalc == ImageSizing.Flexible ) )
          autoOffset = ContentAlignment.TopLeft;
        else
        {
          switch( autoOffset )
          {
            case ContentAlignment.BottomCenter:
              {
                if( horzCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.BottomLeft;

                if( vertCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopCenter;

                break;
              }

            case ContentAlignment.BottomLeft:
              {
                if( horzCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.BottomLeft;

                if( vertCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopLeft;

                break;
              }
            case ContentAlignment.BottomRight:
              {
                if( horzCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.BottomLeft;

                if( vertCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopRight;

                break;
              }
            case ContentAlignment.MiddleCenter:
              {
                if( horzCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.MiddleLeft;

                if( vertCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopCenter;

                break;
              }
            case ContentAlignment.MiddleLeft:
              {
                if( horzCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.MiddleLeft;

                if( vertCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopLeft;

                break;
              }

            case ContentAlignment.MiddleRight:
              {
                if( horzCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.MiddleLeft;

                if( vertCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopRight;

                break;
              }
            case ContentAlignment.TopCenter:
              {
                if( horzCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopLeft;

                if( vertCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopCenter;

                break;
              }

            case ContentAlignment.TopLeft:
              {
                if( horzCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopLeft;

                if( vertCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopLeft;

                break;
              }
            case ContentAlignment.TopRight:
              {
                if( horzCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopLeft;

                if( vertCalc == ImageSizing.Flexible )
                  autoOffset = ContentAlignment.TopRight;
                break;
              }
          }
        }
      }

      // Clamp places a single copy of the image. An Offset of exactly (0,0) is treated as unset,
      // so an explicit zero offset also falls back to AutoOffset.
      if( wrapMode == WrapMode.Clamp )
      {
        offset = this.Offset;
        if( offset.Equals( PointF.Empty ) )
        {
          switch( autoOffset )
          {
            case ContentAlignment.BottomCenter:
              {
                width = bounds.Width / 2;
                spaceWidth = effWidth / 2;
                offset = new PointF( width - spaceWidth, bounds.Height - effHeight );
                break;
              }

            case ContentAlignment.BottomLeft:
              {
                offset = new PointF( 0, bounds.Height - effHeight );
                break;
              }

            case ContentAlignment.BottomRight:
              {
                offset = new PointF( bounds.Width - effWidth, bounds.Height - effHeight );
                break;
              }

            // Example: bounds of 200 by 100 and a drawn size of 80 by 40 give an offset of (60,
            // 30), centring the image.
            case ContentAlignment.MiddleCenter:
              {
                width = bounds.Width / 2;
                spaceWidth = effWidth / 2;
                height = bounds.Height / 2;
                spaceHeight = effHeight / 2;
                offset = new PointF( width - spaceWidth, height - spaceHeight );
                break;
              }

            case ContentAlignment.MiddleLeft:
              {
                height = bounds.Height / 2;
                spaceHeight = effHeight / 2;
                offset = new PointF( 0, height - spaceHeight );
                break;
              }

            case ContentAlignment.MiddleRight:
              {
                height = bounds.Height / 2;
                spaceHeight = effHeight / 2;
                offset = new PointF( bounds.Width - effWidth, height - spaceHeight );
                break;
              }

            case ContentAlignment.TopCenter:
              {
                width = bounds.Width / 2;
                spaceWidth = effWidth / 2;
                offset = new PointF( width - spaceWidth, 0.0f );
                break;
              }

            case ContentAlignment.TopLeft:
              {
                offset = new PointF( 0.0f, 0.0f );
                break;
              }
            case ContentAlignment.TopRight:
              {
                offset = new PointF( bounds.Width - effWidth, 0.0f );
                break;
              }
          }
        }

        // Only the bounds' location moves; their size is adjusted in the next step.
        bounds.Location = new PointF( bounds.X + offset.X, bounds.Y + offset.Y );
        // The whole image, in pixels, is the source, so under Clamp it is drawn exactly once.
        srcRect = new RectangleF( PointF.Empty, new SizeF( image.Width, image.Height ) );
      }

      // Preserving the ratio sets the bounds to the fitted size on both axes. Otherwise only
      // Natural axes shrink to the image size, and the other axes keep the bounds extent and
      // stretch to it.
      if( preserveAspectRatio )
      {
        bounds.Width = effWidth;
        bounds.Height = effHeight;
      }
      else
      {
        if( horzCalc == ImageSizing.Natural )
          bounds.Width = effWidth;
        if( vertCalc == ImageSizing.Natural )
          bounds.Height = effHeight;
      }

      // The Center and Middle variants place a strip of the drawn size centred in the bounds.
      // Example: TopCenter with a bounds width of 200 and an effWidth of 80 spans from Left+60 to
      // Left+140. For the Bottom and Right variants, the first point sits on the bottom or right
      // edge.
      switch( alignment )
      {
        case ContentAlignment.BottomCenter:
          {
            width = bounds.Width / 2;
            spaceWidth = effWidth / 2;
            destPoints[ 0 ] = new PointF( bounds.Left + ( width - spaceWidth ), bounds.Bottom );
            destPoints[ 1 ] = new PointF( bounds.Left + ( width + spaceWidth ), bounds.Bottom );
            destPoints[ 2 ] = new PointF( bounds.Left + ( width - spaceWidth ), bounds.Top );
            break;
          }

        case ContentAlignment.BottomLeft:
          {
            destPoints[ 0 ] = new PointF( bounds.Left, bounds.Bottom );
            destPoints[ 1 ] = new PointF( bounds.Right, bounds.Bottom );
            destPoints[ 2 ] = new PointF( bounds.Left, bounds.Top );
            break;
          }

        case ContentAlignment.BottomRight:
          {
            destPoints[ 0 ] = new PointF( bounds.Right, bounds.Bottom );
            destPoints[ 1 ] = new PointF( bounds.Left, bounds.Bottom );
            destPoints[ 2 ] = new PointF( bounds.Right, bounds.Top );
            break;
          }

        case ContentAlignment.MiddleCenter:
          {
            width = bounds.Width / 2;
            spaceWidth = effWidth / 2;
            height = bounds.Height / 2;
            spaceHeight = effHeight / 2;
            destPoints[ 0 ] = new PointF( bounds.Left + ( width - spaceWidth ), bounds.Top + ( height - spaceHeight ) );
            destPoints[ 1 ] = new PointF( bounds.Left + ( width + spaceWidth ), bounds.Top + ( height - spaceHeight ) );
            destPoints[ 2 ] = new PointF( bounds.Left + ( width - spaceWidth ), bounds.Top + ( height + spaceHeight ) );
            break;
          }

        case ContentAlignment.MiddleLeft:
          {
            height = bounds.Height / 2;
            spaceHeight = effHeight / 2;
            destPoints[ 0 ] = new PointF( bounds.Left, bounds.Top + ( height - spaceHeight ) );
            destPoints[ 1 ] = new PointF( bounds.Right, bounds.Top + ( height - spaceHeight ) );
            destPoints[ 2 ] = new PointF( bounds.Left, bounds.Top + ( height + spaceHeight ) );
            break;
          }

        case ContentAlignment.MiddleRight:
          {
            height = bounds.Height / 2;
            spaceHeight = effHeight / 2;
            destPoints[ 0 ] = new PointF( bounds.Right, bounds.Top + ( height - spaceHeight ) );
            destPoints[ 1 ] = new PointF( bounds.Left, bounds.Top + ( height - spaceHeight ) );
            destPoints[ 2 ] = new PointF( bounds.Right, bounds.Top + ( height + spaceHeight ) );
            break;
          }

        case ContentAlignment.TopCenter:
          {
            width = bounds.Width / 2;
            spaceWidth = effWidth / 2;
            destPoints[ 0 ] = new PointF( bounds.Left + ( width - spaceWidth ), bounds.Top );
            destPoints[ 1 ] = new PointF( bounds.Left + ( width + spaceWidth ), bounds.Top );
            destPoints[ 2 ] = new PointF( bounds.Left + ( width - spaceWidth ), bounds.Bottom );
            break;
          }

        case ContentAlignment.TopLeft:
          {
            destPoints[ 0 ] = new PointF( bounds.Left, bounds.Top );
            destPoints[ 1 ] = new PointF( bounds.Right, bounds.Top );
            destPoints[ 2 ] = new PointF( bounds.Left, bounds.Bottom );
            break;
          }
        case ContentAlignment.TopRight:
          {
            destPoints[ 0 ] = new PointF( bounds.Right, bounds.Top );
            destPoints[ 1 ] = new PointF( bounds.Left, bounds.Top );
            destPoints[ 2 ] = new PointF( bounds.Right, bounds.Bottom );
            break;
          }
      }

      // Tiling path. The offset is where the source rectangle starts, so it sets how the repeated
      // tiles line up with the bounds; (0,0) again means "derive from AutoOffset".
      offset = this.Offset;
      if( wrapMode != WrapMode.Clamp )
      {
        if( offset.Equals( PointF.Empty ) )
        {
          switch( autoOffset )
          {
            case ContentAlignment.BottomCenter:
              {
                // Modulo aligns tiles to the chosen edge. For centring with a width of 250 and a
                // tile width of 100: 250 % 100 / 2 - 100 = -75. The tiles then start 75 units in
                // and leave 75 at the far side.
                offset.X = ( bounds.Width % effWidth / 2 ) - effWidth;
                offset.Y = effHeight - ( bounds.Height % effHeight );
                break;
              }

            case ContentAlignment.BottomLeft:
              {
                offset.Y = effHeight - ( bounds.Height % effHeight );
                break;
              }
            case ContentAlignment.BottomRight:
              {
                // Example: a width of 250 and a tile width of 100 give 100 - 50 = 50. The source
                // then spans 50 to 300, so a tile boundary falls exactly on the right edge.
                offset.X = ( effWidth - ( bounds.Width % effWidth ) );
                offset.Y = effHeight - ( bounds.Height % effHeight );
                break;
              }
            case ContentAlignment.MiddleCenter:
              {
                offset.X = ( bounds.Width % effWidth / 2 ) - effWidth;
                offset.Y = ( bounds.Height % effHeight / 2 ) - effHeight;
                break;
              }

            case ContentAlignment.MiddleLeft:
              {
                offset.Y = ( bounds.Height % effHeight / 2 ) - effHeight;
                break;
              }

            case ContentAlignment.MiddleRight:
              {
                offset.X = effWidth - ( bounds.Width % effWidth );
                offset.Y = ( bounds.Height % effHeight / 2 ) - effHeight;
                break;
              }

            case ContentAlignment.TopCenter:
              {
                offset.X = ( bounds.Width % effWidth / 2 ) - effWidth;
                break;
              }

            case ContentAlignment.TopRight:
              {
                offset.X = effWidth - ( bounds.Width % effWidth );
                break;
              }
          }
        }

        // TopLeft has no case, so its offset stays (0,0) and tiling starts at the image origin.
        // The source spans the bounds' size, so it is larger than the image whenever the bounds
        // are.
        srcRect = new RectangleF( offset, bounds.Size );
      }
    }

    /// <summary>
    /// True when any of the three preservation flags is set, including PreserveAspectRatio with no
    /// axis chosen.
    /// </summary>
    public bool DoesPreserveAspectRatio()
    {
      bool doesPreserveAspectRatio =
        ( PreserveAspectRatio || PreserveAspectRatioOnHorizontalAxis ||
          PreserveAspectRatioOnVerticalAxis );
      return doesPreserveAspectRatio;
    }

    /// <summary>
    /// The result is added to a MinMax size. Constant adds nothing, so the base value stays.
    /// Infinite makes the sum positive infinity. Any other value adds the effective image size.
    /// </summary>
    protected double ConvertImageAreaSizingToNumericValue( ImageAreaSizing imageAreaSizing, double imageSize )
    {
      double convertedSize;
      if( imageAreaSizing == ImageAreaSizing.Constant )
        convertedSize = 0.0;
      else if( imageAreaSizing == ImageAreaSizing.Infinite )
        convertedSize = double.PositiveInfinity;
      else
        convertedSize = imageSize;

      return convertedSize;
    }

    /// <summary>
    /// For each expression defined on the element, it picks a schedule: the expression's own
    /// schedule, or the element's matching schedule when that one is Default. The expression is
    /// evaluated only when that schedule equals currentTime, and the result is stored as an
    /// override. Because of the order, Sizing overwrites both per-axis sizings when they share a
    /// schedule. ImageSize likewise overwrites ImageWidth and ImageHeight.
    /// </summary>
    public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
    {
      base.EvaluateExpressions( currentTime, environment );

      Xceed.Reporting.Paper.Image paperImage = this.Image;

      // Image...
      System.Drawing.Image imageSource;
      ImageSizing imageSizing;
      double imageValue;
      SizeD sizeDValue;
      ContentAlignment alignmentValue;

      ImageExpression imageExp = paperImage.ImageExpression;
      if( imageExp != null )
      {
        ExpressionSchedule schedule = imageExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.ImageExpressionSchedule;

        if( schedule == currentTime )
        {
          imageSource = imageExp.EvaluateImage( this, environment );
          // The setter stores the value in PropertyTable, so later layout and drawing see it
          // instead of the element's image.
          this.SystemImage = imageSource;
        }
      }

      ImageSizingExpression imageSizingExp = paperImage.ImageWidthSizingExpression;
      if( imageSizingExp != null )
      {
        ExpressionSchedule schedule = imageSizingExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.ImageWidthSizingExpressionSchedule;

        if( schedule == currentTime )
        {
          imageSizing = imageSizingExp.EvaluateImageSizing( this, environment );
          this.ImageWidthSizing = imageSizing;
        }
      }

      imageSizingExp = paperImage.ImageHeightSizingExpression;
      if( imageSizingExp != null )
      {
        ExpressionSchedule schedule = imageSizingExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.ImageHeightSizingExpressionSchedule;

        if( schedule == currentTime )
        {
          imageSizing = imageSizingExp.EvaluateImageSizing( this, environment );
          this.ImageHeightSizing = imageSizing;
        }
      }

      imageSizingExp = paperImage.ImageSizingExpression;
      if( imageSizingExp != null )
      {
        ExpressionSchedule schedule = imageSizingExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.ImageSizingExpressionSchedule;

        if( schedule == currentTime )
        {
          imageSizing = imageSizingExp.EvaluateImageSizing( this, environment );
          this.Sizing = imageSizing;
        }
      }

      DoubleExpression imageWidthExp = paperImage.ImageWidthExpression;
      if( imageWidthExp != null )
      {
        ExpressionSchedule schedule = imageWidthExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.ImageWidthExpressionSchedule;

        if( schedule == currentTime )
        {
          imageValue = imageWidthExp.EvaluateDouble( this, environment );
          this.ImageWidth = imageValue;
        }
      }

      // The same variable now holds the height expression, which feeds ImageHeight.
      imageWidthExp = paperImage.ImageHeightExpression;
      if( imageWidthExp != null )
      {
        ExpressionSchedule schedule = imageWidthExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.ImageHeightExpressionSchedule;

        if( schedule == currentTime )
        {
          imageValue = imageWidthExp.EvaluateDouble( this, environment );
          this.ImageHeight = imageValue;
        }
      }

      SizeDExpression sizeDExp = paperImage.ImageSizeExpression;
      if( sizeDExp != null )
      {
        ExpressionSchedule schedule = sizeDExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.ImageSizeExpressionSchedule;

        if( schedule == currentTime )
        {
          sizeDValue = sizeDExp.EvaluateSizeD( this, environment );
          // The setter splits the value into the ImageWidth and ImageHeight overrides.
          this.ImageSize = sizeDValue;
        }
      }

      //Alignment
      ContentAlignmentExpression alignmentExp = paperImage.AlignmentExpression;
      if( alignmentExp != null )
      {
        ExpressionSchedule schedule = alignmentExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.AlignmentExpressionSchedule;

        if( schedule == currentTime )
        {
          alignmentValue = alignmentExp.EvaluateContentAlignment( this, environment );
          this.Alignment = alignmentValue;
        }
      }

      BooleanExpression booleanExp;
      bool booleanValue;

      // Preserve aspect ratio.
      booleanExp = paperImage.PreserveAspectRatioExpression;

      if( booleanExp != null )
      {
        ExpressionSchedule schedule = booleanExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.PreserveAspectRatioExpressionSchedule;

        if( schedule == currentTime )
        {
          booleanValue = booleanExp.EvaluateBoolean( this, environment );
          this.PreserveAspectRatio = booleanValue;
        }
      }

      booleanExp = paperImage.PreserveAspectRatioOnHorizontalAxisExpression;
      if( booleanExp != null )
      {
        ExpressionSchedule schedule = booleanExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.PreserveAspectRatioOnHorizontalAxisExpressionSchedule;

        if( schedule == currentTime )
        {
          booleanValue = booleanExp.EvaluateBoolean( this, environment );
          this.PreserveAspectRatioOnHorizontalAxis = booleanValue;
        }
      }

      booleanExp = paperImage.PreserveAspectRatioOnVerticalAxisExpression;
      if( booleanExp != null )
      {
        ExpressionSchedule schedule = booleanExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.PreserveAspectRatioOnVerticalAxisExpressionSchedule;

        if( schedule == currentTime )
        {
          booleanValue = booleanExp.EvaluateBoolean( this, environment );
          this.PreserveAspectRatioOnVerticalAxis = booleanValue;
        }
      }

      StringExpression stringExp = paperImage.FilenameExpression;

      if( stringExp != null )
      {
        ExpressionSchedule schedule = stringExp.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Default )
          schedule = paperImage.FilenameExpressionSchedule;

        if( schedule == currentTime )
        {
          string stringValue = stringExp.EvaluateString( this, environment );
          this.Filename = stringValue;
        }
      }
    }

    #region Read-Only Properties
    /// <summary>
    /// Each overridable property follows the same pattern. An expression result stored under its
    /// key in PropertyTable wins; otherwise the bound element's value is returned. The assertion
    /// documents that an element must be bound before any read.
    /// </summary>
    [BindToElementExpression( "ImageExpression", "ImageExpressionSchedule" )]
    public System.Drawing.Image SystemImage
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( ImageObjectPropertyKey ) )
          return ( System.Drawing.Image )this.PropertyTable[ ImageObjectPropertyKey ];
        else
          return this.Image.SystemImage;
      }
      set
      {
        this.PropertyTable[ ImageObjectPropertyKey ] = value;
      }
    }

    /// <summary>
    /// These area-sizing settings have no expression and are read straight from the element.
    /// </summary>
    public ImageAreaSizing MinImageAreaWidth
    {
      get
      {
        return this.Image.MinImageAreaWidth;
      }
    }
    public ImageAreaSizing MaxImageAreaWidth
    {
      get
      {
        return this.Image.MaxImageAreaWidth;
      }
    }
    public ImageAreaSizing DefaultImageAreaWidth
    {
      get
      {
        return this.Image.DefaultImageAreaWidth;
      }
    }
    public ImageAreaSizing MinImageAreaHeight
    {
      get
      {
        return this.Image.MinImageAreaHeight;
      }
    }
    public ImageAreaSizing MaxImageAreaHeight
    {
      get
      {
        return this.Image.MaxImageAreaHeight;
      }
    }
    public ImageAreaSizing DefaultImageAreaHeight
    {
      get
      {
        return this.Image.DefaultImageAreaHeight;
      }
    }

    [BindToElementExpression( "ImageWidthSizingExpression", "ImageWidthSizingExpressionSchedule" )]
    public ImageSizing ImageWidthSizing
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( ImageWidthSizingPropertyKey ) )
          return ( ImageSizing )this.PropertyTable[ ImageWidthSizingPropertyKey ];
        else
          return this.Image.ImageWidthSizing;
      }
      set
      {
        this.PropertyTable[ ImageWidthSizingPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "ImageHeightSizingExpression", "ImageHeightSizingExpressionSchedule" )]
    public ImageSizing ImageHeightSizing
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( ImageHeightSizingPropertyKey ) )
          return ( ImageSizing )this.PropertyTable[ ImageHeightSizingPropertyKey ];
        else
          return this.Image.ImageHeightSizing;
      }
      set
      {
        this.PropertyTable[ ImageHeightSizingPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "ImageWidthExpression", "ImageWidthExpressionSchedule" )]
    public double ImageWidth
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( ImageWidthPropertyKey ) )
          return ( double )this.PropertyTable[ ImageWidthPropertyKey ];
        else
          return this.Image.ImageWidth;
      }
      set
      {
        this.PropertyTable[ ImageWidthPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "ImageHeightExpression", "ImageHeightExpressionSchedule" )]
    public double ImageHeight
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( ImageHeightPropertyKey ) )
          return ( double )this.PropertyTable[ ImageHeightPropertyKey ];
        else
          return this.Image.ImageHeight;
      }
      set
      {
        this.PropertyTable[ ImageHeightPropertyKey ] = value;
      }
    }

    /// <summary>
    /// Write-only; it writes both dimension overrides at once.
    /// </summary>
    [BindToElementExpression( "ImageSizeExpression", "ImageSizeExpressionSchedule" )]
    public SizeD ImageSize
    {
      set
      {
        this.ImageWidth = value.Width;
        this.ImageHeight = value.Height;
      }
    }

    /// <summary>
    /// Write-only; it sets the same sizing on both axes.
    /// </summary>
    [BindToElementExpression( "ImageSizingExpression", "ImageSizingExpressionSchedule" )]
    public ImageSizing Sizing
    {
      set
      {
        this.ImageWidthSizing = value;
        this.ImageHeightSizing = value;
      }
    }

    /// <summary>
    /// Render and Export call SetWrapMode on the object returned here before drawing.
    /// </summary>
    public ImageAttributes Attributes
    {
      get
      {
        return this.Image.Attributes;
      }
    }
    public WrapMode WrapMode
    {
      get
      {
        return this.Image.WrapMode;
      }
    }
    public ContentAlignment AutoOffset
    {
      get
      {
        return this.Image.AutoOffset;
      }
    }
    /// <summary>
    /// PrepareImageCoordinates treats (0,0) as "not set" and then derives the offset from
    /// AutoOffset.
    /// </summary>
    public PointF Offset
    {
      get
      {
        return this.Image.Offset;
      }
    }

    [BindToElementExpression( "AlignmentExpression", "AlignmentExpressionSchedule" )]
    public ContentAlignment Alignment
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( AlignmentPropertyKey ) )
          return ( ContentAlignment )this.PropertyTable[ AlignmentPropertyKey ];
        else
          return this.Image.Alignment;
      }
      set
      {
        this.PropertyTable[ AlignmentPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "PreserveAspectRatioExpression", "PreserveAspectRatioExpressionSchedule" )]
    public bool PreserveAspectRatio
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( PreserveAspectRatioPropertyKey ) )
          return ( bool )this.PropertyTable[ PreserveAspectRatioPropertyKey ];
        else
          return this.Image.PreserveAspectRatio;
      }
      set
      {
        this.PropertyTable[ PreserveAspectRatioPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "PreserveAspectRatioOnHorizontalAxisExpression", "PreserveAspectRatioOnHorizontalAxisExpressionSchedule" )]
    public bool PreserveAspectRatioOnHorizontalAxis
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( PreserveAspectRatioOnHorizontalAxisPropertyKey ) )
          return ( bool )this.PropertyTable[ PreserveAspectRatioOnHorizontalAxisPropertyKey ];
        else
          return this.Image.PreserveAspectRatioOnHorizontalAxis;
      }
      set
      {
        this.PropertyTable[ PreserveAspectRatioOnHorizontalAxisPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "PreserveAspectRatioOnVerticalAxisExpression", "PreserveAspectRatioOnVerticalAxisExpressionSchedule" )]
    public bool PreserveAspectRatioOnVerticalAxis
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( PreserveAspectRatioOnVerticalAxisPropertyKey ) )
          return ( bool )this.PropertyTable[ PreserveAspectRatioOnVerticalAxisPropertyKey ];
        else
          return this.Image.PreserveAspectRatioOnVerticalAxis;
      }
      set
      {
        this.PropertyTable[ PreserveAspectRatioOnVerticalAxisPropertyKey ] = value;
      }
    }

    /// <summary>
    /// When true, ComputeEffectiveImageWidth uses raw pixels instead of scaling by DPI.
    /// </summary>
    public bool IgnoreWidthPPI
    {
      get
      {
        return this.Image.IgnoreWidthPPI;
      }
    }
    public bool IgnoreHeightPPI
    {
      get
      {
        return this.Image.IgnoreHeightPPI;
      }
    }

    [BindToElementExpression( "FilenameExpression", "FilenameExpressionSchedule" )]
    public string Filename
    {
      get
      {
        Debug.Assert( Image != null, "The element has not been bound." );

        if( this.PropertyTable.Contains( FilenamePropertyKey ) )
          return ( string )this.PropertyTable[ FilenamePropertyKey ];
        else
          return this.Image.Filename;
      }
      set
      {
        this.PropertyTable[ FilenamePropertyKey ] = value;
      }
    }

    /// <summary>
    /// Casts the element given to the constructor; an element of another type makes this cast
    /// throw.
    /// </summary>
    public Xceed.Reporting.Paper.Image Image
    {
      get
      {
        return ( Xceed.Reporting.Paper.Image )this.ElementInternal;
      }
    }
    #endregion

    #region Member Variables

    /// <summary>
    /// Plain object instances compare by reference, so each key is distinct from every other key in
    /// PropertyTable.
    /// </summary>
    static readonly object ImageObjectPropertyKey = new object();
    static readonly object ImageWidthSizingPropertyKey = new object();
    static readonly object ImageHeightSizingPropertyKey = new object();
    static readonly object ImageWidthPropertyKey = new object();
    static readonly object ImageHeightPropertyKey = new object();
    static readonly object AlignmentPropertyKey = new object();
    static readonly object PreserveAspectRatioPropertyKey = new object();
    static readonly object PreserveAspectRatioOnHorizontalAxisPropertyKey = new object();
    static readonly object PreserveAspectRatioOnVerticalAxisPropertyKey = new object();
    static readonly object FilenamePropertyKey = new object();

    /// <summary>
    /// Written by GetMinMax, either as the ratio-scaled size or as the effective image size. Read
    /// by PrepareImageCoordinates when only an axis flag preserves the ratio.
    /// </summary>
    protected SizeD ImageSizeAfterAspectRatio;
    #endregion
  }
}
