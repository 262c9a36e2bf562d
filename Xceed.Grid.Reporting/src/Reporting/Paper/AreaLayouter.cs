/*
 * Computes size limits and final bounds for a layoutable from its Area settings. AskMinMax and
 * Layout each loop, handing every pass's outcome to the layoutable's AreaResults and repeating
 * while PostSizeLimitsResults or PostLayoutResults return true. Both return the Fit stored in
 * those results rather than their own locals, and AskMinMax takes NeededSpace from them too. Size
 * limits come from the layoutable's GetMinMax, with invalid parts made infinite and the Area's
 * overrides applied on top. Layout then either uses the Area's fixed bounds or, under automatic
 * layout, sizes the element inside the offered rectangle from its min, max and default sizes, and
 * the IsAutoLayout overloads decide which path applies.
 */
using System.Drawing;
using System.Threading;

namespace Xceed.Reporting.Paper
{
	internal class AreaLayouter : Layouter
	{
		/// <summary>
		/// This layouter places a single area rather than children along an axis, hence no axis.
		/// </summary>
		public override Axis ToAxis()
		{
			return Axis.None;
		}

		protected override bool AskMinMax(object context, ILayoutable layoutable, Paper.SizeLimits sizeLimits, Paper.SizeLimits constraints, LayoutableCollection parentList, out Paper.SizeD neededSpace)
		{
			bool fit;
			AreaResults results;
			bool isAutoLayout;

			SizeLimits effectiveSizeLimits = new SizeLimits();
			Axis aspectAxis;

			do
			{
				// Yields the rest of the time slice on each pass of the loop.
				Thread.Sleep(0);
				// Results and aspect axis are reread each pass, so a value changed during the
				// previous post is picked up.
				results          = layoutable.Results;
				aspectAxis       = results.AspectAxis;
				isAutoLayout     = AreaLayouter.IsAutoLayout(layoutable);

				// With fixed constraints and no aspect axis, the limits already stored in the
				// results are tested first; if they fit with no needed space, continue skips
				// recomputation and goes straight to the while condition, which posts these stored
				// limits.
				if (constraints.IsFixed() && (aspectAxis == Axis.None))
				{
					sizeLimits  = results.SizeLimits;
					fit         = sizeLimits.DoesFit(constraints, out neededSpace);
					if (fit && (neededSpace.Width <= 0) && (neededSpace.Height <= 0))
						continue;
				}

				// Otherwise the limits are cleared and rebuilt from scratch by AskMinMaxCore.
				sizeLimits.Clear();
				fit = this.AskMinMaxCore
				(
					context,
					layoutable,
					sizeLimits,
					effectiveSizeLimits,
					constraints,
					parentList,
					out aspectAxis,
					out neededSpace
				);
			}
			while (results.PostSizeLimitsResults(layoutable, sizeLimits, fit, constraints, aspectAxis, neededSpace, isAutoLayout, parentList, context));

			// The results object, not the last pass, supplies the returned fit and needed space.
			fit         = results.Fit;
			neededSpace = results.NeededSpace;
			return fit;
		}

		protected virtual bool AskMinMaxCore(object context, ILayoutable layoutable, SizeLimits minmax, SizeLimits effectiveMinmax, SizeLimits constraints, LayoutableCollection parentList, out Axis aspectAxis, out SizeD neededSpace)
		{
			bool fit;
			Area area = layoutable.Area;
			minmax.Clone();
			// The layoutable fills minmax with its own limits under the given constraints.
			layoutable.GetMinMax(minmax, constraints, parentList, context);
			// The aspect axis is trimmed both before and after the overrides, since an override
			// can fix a dimension that GetMinMax left free.
			aspectAxis = ApplySizeLimitsToAspectAxis(area.AspectAxis, minmax);
			ApplyAreaConstraintsOnMinMax(layoutable, area, minmax, effectiveMinmax, constraints);
			// Fit is judged against the constraints only after the overrides are applied, so an
			// override changes the outcome.
			fit = minmax.DoesFit(constraints, out neededSpace);
			aspectAxis = ApplySizeLimitsToAspectAxis(aspectAxis, minmax);
			return fit;
		}

		/// <summary>
		/// An axis kept for aspect ratio is dropped when the other dimension is fixed; for example
		/// Horizontal | Vertical with a fixed height leaves only Vertical.
		/// </summary>
		protected Axis ApplySizeLimitsToAspectAxis(Axis aspectAxis, MinMax sizeLimits)
		{
			if (((aspectAxis & Axis.Horizontal) != 0) && sizeLimits.IsHeightFixed())
				aspectAxis &= ~(Axis.Horizontal);
			if (((aspectAxis & Axis.Vertical) != 0) && sizeLimits.IsWidthFixed())
				aspectAxis &= ~(Axis.Vertical);

			return aspectAxis;
		}

		protected void ApplyAreaConstraintsOnMinMax(ILayoutable layoutable, Area area, MinMax areaMinmax, MinMax effectiveMinmax, MinMax constraints)
		{
			// Invalid parts become infinite limits first, so the overrides and ValidateIntegrity
			// work on concrete numbers.
			areaMinmax.ReplaceInvalidData(Limits.InfiniteSizeLimits);
			SizeLimits sizeLimitOverrides = area.SizeLimitOverrides;
			ApplySizeLimitsOverrides(layoutable, areaMinmax, sizeLimitOverrides);
			areaMinmax.ValidateIntegrity();
		}

		/// <summary>
		/// Each valid override part replaces the matching computed part of the minimum, maximum and
		/// default sizes.
		/// </summary>
		protected virtual void ApplySizeLimitsOverrides(ILayoutable layoutable, MinMax minmax, SizeLimits overrides)
		{
			minmax.MinSize  = ApplySizeLimitsOverrides(minmax.MinSize, overrides.MinSize);
			minmax.MaxSize  = ApplySizeLimitsOverrides(minmax.MaxSize, overrides.MaxSize);
			minmax.DefaultSize = ApplySizeLimitsOverrides(minmax.DefaultSize, overrides.DefaultSize);
			// When only a maximum is overridden and it is below the computed minimum, the minimum
			// is lowered to it: computed min width 300 with max override 200 gives min 200,
			// keeping min no larger than max.
			if (Limits.IsSizeValid(overrides.MaxSize.Width) && Limits.IsSizeInvalid(overrides.MinSize.Width) && (overrides.MaxSize.Width < minmax.MinSize.Width))
				minmax.MinSize.Width = overrides.MaxSize.Width;
			if (Limits.IsSizeValid(overrides.MaxSize.Height) && Limits.IsSizeInvalid(overrides.MinSize.Height) && (overrides.MaxSize.Height < minmax.MinSize.Height))
				minmax.MinSize.Height = overrides.MaxSize.Height;
		}

		/// <summary>
		/// Invalid override parts leave the size unchanged, so an override of the width only keeps
		/// the computed height.
		/// </summary>
		protected SizeD ApplySizeLimitsOverrides(SizeD size, SizeD overrides)
		{
			if (Limits.IsSizeValid(overrides.Width))
				size.Width = overrides.Width;
			if (Limits.IsSizeValid(overrides.Height))
				size.Height = overrides.Height;
			return size;
		}

		public override bool Layout(object context, ILayoutable layoutable, Area area, MinMax minmax, LayoutableCollection parentList, RectangleD physicalBounds, out RectangleD bounds)
		{
			bool fit;
			SizeD neededSpace;
			AreaResults results = layoutable.Results;
			Axis aspectAxis = layoutable.Area.AspectAxis;
			
			do
			{
				Thread.Sleep(0);
				// Favor flags are read again on each pass, so a change made to the area while
				// posting takes effect on the retry.
				bool favorPhysicalWidth  = area.FavorPhysicalWidth;
				bool favorPhysicalHeight = area.FavorPhysicalHeight;
				// physicalBounds is passed by ref; in the fixed-bounds path it is replaced by the
				// chosen bounds and the next pass starts from that rectangle.
				fit = LayoutIntoArea(area, results, minmax, favorPhysicalWidth, favorPhysicalHeight, ref physicalBounds, out bounds, out neededSpace);
			}
			while (results.PostLayoutResults(layoutable, bounds, fit, neededSpace, parentList, context));
			fit = results.Fit;
			return fit;
		}

		protected bool LayoutIntoArea(Area area, AreaResults results, MinMax minmax, bool favorPhysicalWidth, bool favorPhysicalHeight, ref RectangleD layoutArea, out RectangleD bounds, out SizeD neededSpace)
		{
			bool fit = true;
			PointD usableLocation;
			SizeD  usableSize;
            bool isAutoLayout;
			// The out value, stored as isAutoLayout, is true whenever any FixedBounds part is set;
			// the return value alone picks the path.
			if (!IsAutoLayout(area, results, out isAutoLayout))
			{
				// Fixed-bounds path: each unset part falls back to the layout area's position or
				// the default size, and a set part flagged in RelativeBounds is an offset added to
				// the layout area, e.g. X 50 relative in an area at X 100 gives 150, and width -20
				// relative in a 500-wide area gives 480.
				bounds = area.FixedBounds;
                RectangleFlags relativeBounds = area.RelativeBounds;
                if (Limits.IsPositionInvalid(bounds.X))
                    bounds.X = layoutArea.X;
                else if((relativeBounds & RectangleFlags.X) != 0)
                    bounds.X = layoutArea.X + bounds.X;
                if (Limits.IsPositionInvalid(bounds.Y))
                    bounds.Y = layoutArea.Y;
                else if ((relativeBounds & RectangleFlags.Y) != 0)
                    bounds.Y = layoutArea.Y + bounds.Y;
                if (Limits.IsSizeInvalid(bounds.Width))
                    bounds.Width = minmax.DefaultSize.Width;
                else if ((relativeBounds & RectangleFlags.Width) != 0)
                    bounds.Width = layoutArea.Width + bounds.Width;
                if (Limits.IsSizeInvalid(bounds.Height))
                    bounds.Height = minmax.DefaultSize.Height;
                else if((relativeBounds & RectangleFlags.Height) != 0)
                    bounds.Height = layoutArea.Height + bounds.Height;
				// The caller's layout area becomes the fixed bounds, and the fit is reported as
				// complete with nothing needed.
				layoutArea = bounds;
				neededSpace = (SizeD)SizeF.Empty;
				return true;
			}
			else
			{
				usableLocation = layoutArea.Location;
				usableSize = (SizeD)SizeF.Empty;
				
				if ((layoutArea.Width < minmax.MinSize.Width) || (layoutArea.Height < minmax.MinSize.Height))
				{
					// we cannot give enough space to the layout of the component, so return a bogus rectangle...
					// (after readjusting to the minimum users can check the result knowing it's flagged as incorrect)
					usableSize = layoutArea.Size;
					fit = false;
				}
				else
				{
					// Per dimension: the default size if requested and it fits, else the full area
					// when favoring physical size, else the area capped at the maximum; in a
					// 600-wide area, default width 400 gives 400, otherwise max 500 gives 500.
					if (area.UseDefaultWidth && (minmax.DefaultSize.Width <= layoutArea.Width))
						usableSize.Width = minmax.DefaultSize.Width;
					else if (favorPhysicalWidth)
						usableSize.Width = layoutArea.Width;
					else
						usableSize.Width = System.Math.Min(layoutArea.Width, minmax.MaxSize.Width);
	
					if (area.UseDefaultHeight && (minmax.DefaultSize.Height <= layoutArea.Height))
						usableSize.Height = minmax.DefaultSize.Height;
					else if (favorPhysicalHeight)
						usableSize.Height = layoutArea.Height;
					else
						usableSize.Height = System.Math.Min(layoutArea.Height, minmax.MaxSize.Height);
				}
					
				bounds = new RectangleD(usableLocation, usableSize);
				// Positive parts give the shortfall against the minimum, e.g. min height 300 in a
				// 250-high area gives 50, while negative parts mean spare room.
				neededSpace = minmax.MinSize - layoutArea.Size;

                
                // Reached only when KeepUnderAutoLayoutControl keeps the area automatic while some
                // FixedBounds part is set; those set parts, made relative where flagged, override
                // the computed rectangle.
                if (isAutoLayout)
                {
                    RectangleFlags relativeBounds = area.RelativeBounds;
                    RectangleD fixedBounds = area.FixedBounds;
                    if (Limits.IsPositionValid(fixedBounds.X))
                    {
                        bounds.X = fixedBounds.X;
                        if ((relativeBounds & RectangleFlags.X) != 0)
                            bounds.X = bounds.X + layoutArea.X;
                    }
                    if (Limits.IsPositionValid(fixedBounds.Y))
                    {
                        bounds.Y = fixedBounds.Y;
                        if ((relativeBounds & RectangleFlags.Y) != 0)
                            bounds.Y = bounds.Y + layoutArea.Y;
                    }
                    if (Limits.IsSizeValid(fixedBounds.Width))
                    {
                        bounds.Width = fixedBounds.Width;
                        if ((relativeBounds & RectangleFlags.Width) != 0)
                            bounds.Width = bounds.Width + layoutArea.Width;
                    }
                    if (Limits.IsSizeValid(fixedBounds.Height))
                    {
                        bounds.Height = fixedBounds.Height;
                        if ((relativeBounds & RectangleFlags.Height) != 0)
                            bounds.Height = bounds.Height + layoutArea.Height;
                    }
                }
				return fit;
			}
		}

		#region IsAutoLayout

		public static bool IsAutoLayout(ILayoutable layoutable)
		{
			Area area = layoutable.Area;
			
			return IsAutoLayout(area);
		}

		public static bool IsAutoLayout(Area area)
		{
			bool autoLayout;
			RectangleD fixedBounds = area.FixedBounds;

            // Auto layout when KeepUnderAutoLayoutControl is set or when all four FixedBounds
            // parts are unset; setting any one part takes the area out of auto layout.
            autoLayout = area.KeepUnderAutoLayoutControl || 
                         ((Limits.IsPositionInvalid(fixedBounds.X) && Limits.IsPositionInvalid(fixedBounds.Y)) &&
                         (Limits.IsSizeInvalid(fixedBounds.Width)) && (Limits.IsSizeInvalid(fixedBounds.Height)));
			return autoLayout;
		}

		public static bool IsAutoLayout(Area area, out bool boundsOutsideAutoLayoutControl)
		{
			bool autoLayout;
			RectangleD fixedBounds = area.FixedBounds;

			// Reports through the out parameter whether any FixedBounds part is set, even when
			// KeepUnderAutoLayoutControl keeps the area automatic.
			boundsOutsideAutoLayoutControl = !((Limits.IsPositionInvalid(fixedBounds.X)) && 
				(Limits.IsPositionInvalid(fixedBounds.Y)) && 
				(Limits.IsSizeInvalid(fixedBounds.Width)) && (Limits.IsSizeInvalid(fixedBounds.Height)));
			autoLayout = area.KeepUnderAutoLayoutControl ||
                         (!boundsOutsideAutoLayoutControl);
			return autoLayout;
		}
		
		public static bool IsAutoLayout(Area area, AreaResults results, out bool boundsOutsideAutoLayoutControl)
		{
			bool autoLayout;
			RectangleD fixedBounds = area.FixedBounds;

			boundsOutsideAutoLayoutControl = !((Limits.IsPositionInvalid(fixedBounds.X)) && 
				(Limits.IsPositionInvalid(fixedBounds.Y)) && 
				(Limits.IsSizeInvalid(fixedBounds.Width)) && (Limits.IsSizeInvalid(fixedBounds.Height)));
			// Same test as above, but it also requires the results to report auto layout control;
			// if they do not, LayoutIntoArea takes the fixed-bounds path even with all bounds
			// unset.
			autoLayout = results.IsUnderAutoLayoutControl &&
				(area.KeepUnderAutoLayoutControl ||
				 (!boundsOutsideAutoLayoutControl));
			return autoLayout;
		}
		#endregion
	}
}
