/*
 * Lays out a group's children side by side, so their widths add up along the row while their
 * heights are merged as the secondary axis. AskChildrenSizeLimits walks the header, the children
 * and the footer, measures each one with its own layouter and sums the width limits plus spacing
 * into the group's limits. It either stops at the first child that does not fit or keeps measuring
 * in a removed-children mode. LayoutAreas runs PreLayout and then LayoutAssignBounds; triage
 * reserves each child's minimum width and sorts stretchable children into default-width or
 * weighted lists, which the distribution overrides then resolve. A GroupLayouter.Control object
 * carries the running totals, lists and rectangles shared by these steps.
 */
using System;
using Xceed.Utils.Collections;

#pragma warning disable 1591

namespace Xceed.Reporting.Paper
{
  internal class HorizontalLayouter : GroupLayouter, IHorizontalLayouter
  {
    /// <summary>
    /// Shared comparer used by both distribution methods to order children before the passes that
    /// walk the list from its end.
    /// </summary>
    protected static readonly HorizontalLayouter.MinMaxAscendingComparer MinMaxAscendingOrder = new HorizontalLayouter.MinMaxAscendingComparer();

    public override Axis ToAxis()
    {
      return Axis.Horizontal;
    }

    /// <summary>
    /// Runs only when the requested axis includes Horizontal. Triage and distribution run inside a
    /// rectangle at the origin sized to the constraints' maximum, and both the needed space and the
    /// success flag are discarded. Only the widths they write into each child's results are kept.
    /// </summary>
    protected override void ApplyAspect(object context, Axis axis, ILayoutable groupLayoutable, GroupArea groupArea, GroupAreaResults groupAreaResults, SizeLimits constraints, LayoutableCollection parentList)
    {
      if ((axis & Axis.Horizontal) == Axis.None)
        return;
      GroupLayouter.Control control = new GroupLayouter.Control();
      SizeD neededSpace;
      RectangleD bounds = new RectangleD(PointD.Empty, constraints.MaxSize);
      this.PreLayout(control, groupLayoutable, groupArea, groupAreaResults, bounds, out neededSpace, parentList, context);
    }

    /// <summary>
    /// Returns the first auto-laid child that did not fit, or null if all fit. In removed-children
    /// mode, the state at the first failure is saved in the real* variables and the constraints are
    /// reset, so later children still contribute their heights. At the end the saved width limits
    /// are restored. count includes every enumerated item, including header, footer and non-auto
    /// children.
    /// </summary>
    protected override ILayoutable AskChildrenSizeLimits(object context, ILayoutable groupLayoutable, GroupArea groupArea, System.Collections.IEnumerable layoutables, GroupAreaResults groupAreaResults, SizeLimits childrenSizeLimits, SizeLimits constraints, IPositionedEnumerator maxItemsEnumerator, LayoutableCollection parentList, ref Axis aspectAxis, out int count, out SizeD spaceNeeded)
    {
      bool inRemovedChildren = false;
      SizeD realSpaceNeeded = Limits.EmptySize;
      ILayoutable realCutoffPoint = null;
      SizeLimits realInnerSizeLimits = null;
      ILayoutable cutoffPoint = null;
      ILayoutable firstLayoutable = null;
      bool afterRemoval = false;
      spaceNeeded = Limits.EmptySize;
      // Kept apart because constraints is consumed as children are measured: its maximum width
      // shrinks by each spacing and each child's minimum width.
      SizeLimits originalConstraints = new SizeLimits((MinMax)constraints);
      IPositionedEnumerator enumerator = null;
      SizeD spacingSize = Limits.EmptySize;
      float spacing = 0.0f;
      float lastSpacing = 0.0f;
      int maxItems;
      // Only the first value of the enumerator is read. It caps how many items are measured before
      // a cut-off.
      if (maxItemsEnumerator != null)
      {
        maxItemsEnumerator.MoveNext();
        maxItems = (int)maxItemsEnumerator.Current;
      }
      else
        maxItems = Limits.UnlimitedItems;
      this.SetupMergeableSizeLimits(childrenSizeLimits, spacing);
      SizeLimits childConstraints = new SizeLimits();
      bool merged = false;
      bool fixedWidth = true;
      constraints.MaxSize += spacingSize;
      bool horizontalAspect = (aspectAxis & Axis.Horizontal) != Axis.None;
      Axis resultAxis = Axis.None;
      // Removed-children mode is used only when the group area asks for it and the width is not
      // fixed under a horizontal aspect.
      bool useRemovedChildren = groupArea.UseRemovedChildrenSizeLimits && (!horizontalAspect || !constraints.IsWidthFixed());
      count = 0;
      GroupLayouter.LayoutableEnumerator layoutableEnumerator = new GroupLayouter.LayoutableEnumerator(layoutables, groupArea.Header, groupArea.Footer);
      layoutableEnumerator.Reset();
      while (layoutableEnumerator.MoveNext())
      {
        ILayoutable current = (ILayoutable)layoutableEnumerator.Current;
        ++count;
        Area area = current.Area;
        AreaResults results = current.Results;
        Layouter layouter = area.Layouter;
        // Children that are not auto-laid are measured against the untouched original constraints.
        // They use no row width and are never merged into childrenSizeLimits, but the call
        // overwrites spaceNeeded.
        if (!AreaLayouter.IsAutoLayout(area))
        {
          layouter.AskMinMax(context, current, originalConstraints, parentList, out spaceNeeded);
        }
        else
        {
          if (firstLayoutable == null)
            firstLayoutable = current;
          // A negative maxItems disables the cap. Because count also includes header, footer and
          // non-auto items, they count toward the cap too.
          if (maxItems >= 0 && count > maxItems)
          {
            cutoffPoint = current;
            if (!useRemovedChildren)
              break;
            this.AskChildrenSizeLimitsResetControlVariables(ref inRemovedChildren, ref realSpaceNeeded, ref spaceNeeded, ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints);
          }
          // Set after a child reported needed space in removed mode. The next child becomes the
          // cut-off, and the first such child is kept as the real cut-off.
          if (afterRemoval)
          {
            cutoffPoint = current;
            if (realCutoffPoint == null)
              realCutoffPoint = current;
            afterRemoval = false;
          }
          spacing = this.GetSpacingValue(ref enumerator, ref lastSpacing, groupArea, groupAreaResults, layoutableEnumerator.HeaderFooter, current, layoutableEnumerator.Header, layoutableEnumerator.Footer);
          // The remaining space was already exhausted before this child, so the overdraft,
          // negated, becomes the needed space.
          if (constraints.MaxSize.Width < 0.0 || constraints.MaxSize.Height < 0.0)
          {
            spaceNeeded.Width = -constraints.MaxSize.Width;
            spaceNeeded.Height = -constraints.MaxSize.Height;
            cutoffPoint = current;
            if (!useRemovedChildren)
              break;
            this.AskChildrenSizeLimitsResetControlVariables(ref inRemovedChildren, ref realSpaceNeeded, ref spaceNeeded, ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints);
          }
          // Spacing is taken from the remaining width, and the minimum is clamped so it never
          // exceeds the maximum. Example: max 100 with spacing 8 leaves 92, and a min of 95 drops
          // to 92.
          spacingSize.Width = spacing;
          constraints.MaxSize.Width -= spacingSize.Width;
          if (constraints.MinSize.Width > constraints.MaxSize.Width)
            constraints.MinSize.Width = constraints.MaxSize.Width;
          if (constraints.MaxSize.Width < 0.0)
          {
            spaceNeeded.Width = -constraints.MaxSize.Width;
            spaceNeeded.Height = -constraints.MaxSize.Height;
            cutoffPoint = current;
            if (!useRemovedChildren)
              break;
            this.AskChildrenSizeLimitsResetControlVariables(ref inRemovedChildren, ref realSpaceNeeded, ref spaceNeeded, ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints);
          }
          if (!inRemovedChildren && area.HorizontalWeight > 0.0)
            fixedWidth = false;
          childConstraints.CopyFrom(constraints);
          // When the group's width is fixed under a horizontal aspect, the child is measured at
          // its current bounds width rather than the shared range.
          if (horizontalAspect && constraints.IsWidthFixed())
            childConstraints.FixedWidth = results.Bounds.Width;
          bool fits = layouter.AskMinMax(context, current, childConstraints, parentList, out spaceNeeded);
          MinMax minMax = results.MinMax;
          // The child's minimum width is consumed from the remaining width whether or not it fit.
          this.ApplySizeLimitsOnConstraints(constraints, minMax);
          // Both branches merge the spacing and the child's limits into the group's limits. Only
          // the failure branch records the cut-off. Without removed mode it breaks; with removed
          // mode it snapshots and resets the constraints before merging.
          if (fits)
          {
            childrenSizeLimits.Add(spacingSize);
            this.MergeSizeLimits(childrenSizeLimits, minMax);
            merged = true;
            resultAxis |= results.AspectAxis;
          }
          else
          {
            cutoffPoint = current;
            if (!useRemovedChildren)
              break;
            this.AskChildrenSizeLimitsResetControlVariables(ref inRemovedChildren, ref realSpaceNeeded, ref spaceNeeded, ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints);
            childrenSizeLimits.Add(spacingSize);
            this.MergeSizeLimits(childrenSizeLimits, minMax);
            merged = true;
            resultAxis |= results.AspectAxis;
          }
          // Needed space can be reported even when the child fit. In removed mode the state is
          // snapshotted and measuring goes on; otherwise the loop stops unless the child is the
          // header or the footer.
          if (spaceNeeded.Width > 0.0 || spaceNeeded.Height > 0.0)
          {
            if (useRemovedChildren)
            {
              afterRemoval = true;
              this.AskChildrenSizeLimitsResetControlVariables(ref inRemovedChildren, ref realSpaceNeeded, ref spaceNeeded, ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints);
            }
            else if (current != layoutableEnumerator.Header && current != layoutableEnumerator.Footer)
              break;
          }
        }
      }
      // If no child merged before removed mode has a positive horizontal weight, nothing can
      // stretch, so the group width is pinned to the summed minimum.
      if (merged && fixedWidth)
        childrenSizeLimits.FixedWidth = childrenSizeLimits.MinSize.Width;
      groupAreaResults.RemovedChildrenSizeLimitsUsed = inRemovedChildren;
      // The heights merged over the full pass are folded into the saved limits, which then replace
      // the current ones. If the saved limits do not fit the original constraints, the cut-off
      // falls back to the first auto-laid child. The needed height is the larger of the two
      // values.
      if (inRemovedChildren)
      {
        this.MergeSecondaryAxisSizeLimits(realInnerSizeLimits, childrenSizeLimits);
        childrenSizeLimits.CopyFrom(realInnerSizeLimits);
        spaceNeeded = realSpaceNeeded;
        cutoffPoint = realCutoffPoint;
        bool doesFit = childrenSizeLimits.DoesFit(originalConstraints, out realSpaceNeeded);
        if (!doesFit)
          cutoffPoint = firstLayoutable;
        spaceNeeded.Height = realSpaceNeeded.Height > spaceNeeded.Height ? realSpaceNeeded.Height : spaceNeeded.Height;
      }
      // Reports the union of the aspect axes of every child that was merged.
      aspectAxis = resultAxis;
      return cutoffPoint;
    }

    /// <summary>
    /// The first call enters removed-children mode and snapshots the needed space, the cut-off and
    /// a copy of the inner limits. Later calls leave the snapshot alone. Every call clears the
    /// needed space and the cut-off and restores the full constraints, so the next child is
    /// measured against the whole width again.
    /// </summary>
    private void AskChildrenSizeLimitsResetControlVariables(ref bool inRemovedChildren, ref SizeD realSpaceNeeded, ref SizeD spaceNeeded, ref ILayoutable realCutoffPoint, ref ILayoutable cutoffPoint, ref SizeLimits realInnerSizeLimits, SizeLimits innerSizeLimits, SizeLimits constraints, SizeLimits originalConstraints)
    {
      if (!inRemovedChildren)
      {
        if (realInnerSizeLimits == null)
          realInnerSizeLimits = new SizeLimits();
        realSpaceNeeded = spaceNeeded;
        realCutoffPoint = cutoffPoint;
        realInnerSizeLimits.CopyFrom(innerSizeLimits);
        inRemovedChildren = true;
      }
      spaceNeeded = Limits.EmptySize;
      cutoffPoint = null;
      constraints.CopyFrom(originalConstraints);
    }

    /// <summary>
    /// Consumes a child's minimum width from the remaining maximum and keeps min ≤ max. Example:
    /// max 200 and min 50, with a child min of 180, give max 20 and min 20.
    /// </summary>
    protected override void ApplySizeLimitsOnConstraints(SizeLimits constraints, MinMax minmax)
    {
      constraints.MaxSize.Width -= minmax.MinSize.Width;
      if (constraints.MinSize.Width <= constraints.MaxSize.Width)
        return;
      constraints.MinSize.Width = constraints.MaxSize.Width;
    }

    /// <summary>
    /// Prepares an accumulator before children are merged. It is shifted by the negative initial
    /// spacing through Add, and its min and default heights are reset to zero before child heights
    /// are merged in.
    /// </summary>
    protected void SetupMergeableSizeLimits(SizeLimits sizeLimits, float initialSpacing)
    {
      sizeLimits.Add((double)-initialSpacing, 0.0, (double)-initialSpacing, double.PositiveInfinity, (double)-initialSpacing, 0.0);
      sizeLimits.MinSize.Height = 0.0;
      sizeLimits.DefaultSize.Height = 0.0;
    }

    /// <summary>
    /// Widths add up because children sit side by side (mins 30 and 50 give 80). Heights are
    /// combined with the base merge helpers because all children share one row.
    /// </summary>
    protected override void MergeSizeLimits(MinMax target, MinMax source)
    {
      target.MinSize.Width += source.MinSize.Width;
      target.DefaultSize.Width += source.DefaultSize.Width;
      target.MaxSize.Width += source.MaxSize.Width;
      target.MinSize.Height = MergeMin(target.MinSize.Height, source.MinSize.Height);
      target.MaxSize.Height = MergeMax(target.MaxSize.Height, source.MaxSize.Height);
      target.DefaultSize.Height = MergeDefault(target.DefaultSize.Height, source.DefaultSize.Height);
    }

    /// <summary>
    /// Merges only the heights and leaves the summed widths untouched. It is used where widths are
    /// tracked separately, such as during triage and when restoring removed-children limits.
    /// </summary>
    protected void MergeSecondaryAxisSizeLimits(MinMax target, MinMax source)
    {
      target.MinSize.Height = MergeMin(target.MinSize.Height, source.MinSize.Height);
      target.MaxSize.Height = MergeMax(target.MaxSize.Height, source.MaxSize.Height);
      target.DefaultSize.Height = MergeDefault(target.DefaultSize.Height, source.DefaultSize.Height);
    }

    protected override IPositionedEnumerator GetPositionedSpacing(GroupArea groupArea, GroupAreaResults groupAreaResults)
    {
      return this.GetPositionedSpacing(groupArea.HorizontalSpacing, groupAreaResults.SpacingPosition);
    }

    /// <summary>
    /// A null spacing list falls back to a list made from 8, the same value as the default spacing.
    /// </summary>
    protected override IPositionedEnumerator GetPositionedSpacing(SpacingList spacing, IListPosition position)
    {
      if (spacing == null)
        spacing = (SpacingList)8f;
      return spacing.GetEnumerator(position);
    }

    protected override float GetHeaderSpacingValue(GroupArea groupArea)
    {
      return groupArea.HeaderHorizontalSpacing;
    }

    protected override float GetFooterSpacingValue(GroupArea groupArea)
    {
      return groupArea.FooterHorizontalSpacing;
    }

    protected override float GetDefaultSpacingValue()
    {
      return 8f;
    }

    /// <summary>
    /// Each pass triages, distributes and then assigns bounds. The loop repeats only when
    /// assignment succeeded and reported a cut-off. Before repeating, the accumulated layout limits
    /// are validated and copied into the group's results, unless the area is used as constraints.
    /// </summary>
    protected override bool LayoutAreas(object context, ILayoutable groupLayoutable, GroupArea groupArea, GroupAreaResults groupAreaResults, LayoutableCollection parentList, RectangleD physicalBounds, RectangleD bounds, out SizeD neededSpace)
    {
      GroupLayouter.Control control = new GroupLayouter.Control();
      bool flag;
      bool repeat;
      do
      {
        repeat = false;
        if (!(flag = this.PreLayout(control, groupLayoutable, groupArea, groupAreaResults, bounds, out neededSpace, parentList, context)))
          break;
        bool cutOff = false;
        flag = this.LayoutAssignBounds(control, groupLayoutable, groupArea, ref cutOff, ref neededSpace, parentList, context);
        repeat = flag && cutOff;
        if (repeat && !groupAreaResults.AreaUsedAsConstraints)
        {
          control.LayoutSizeLimits.ValidateIntegrity();
          groupAreaResults.SizeLimits.CopyFrom(control.LayoutSizeLimits);
        }
      }
      while (repeat);
      // With keep-together set and space still missing, the outcome is the negation of what
      // PostKeepTogetherResults returns.
      if (groupAreaResults.KeepTogether && (neededSpace.Width > 0.0 || neededSpace.Height > 0.0))
        flag = !groupAreaResults.PostKeepTogetherResults(groupLayoutable, groupAreaResults.KeepTogether, null, (System.Drawing.SizeF)neededSpace, LayoutPhase.Layout, parentList, context);
      return flag;
    }

    /// <summary>
    /// neededSpace starts empty so triage can only raise it. Space is distributed only when triage
    /// accepted the layout.
    /// </summary>
    protected bool PreLayout(GroupLayouter.Control control, ILayoutable layoutable, GroupArea groupArea, GroupAreaResults groupAreaResults, RectangleD bounds, out SizeD neededSpace, LayoutableCollection parentList, object context)
    {
      neededSpace = Limits.EmptySize;
      bool flag = this.LayoutTriage(control, layoutable, bounds, false, false, ref neededSpace, parentList, context);
      if (flag)
        flag = this.LayoutDistributeSpace(control, layoutable, groupArea, groupAreaResults);
      return flag;
    }

    /// <summary>
    /// Selects the horizontal distributable space. It then copies the group's limits into the
    /// layout accumulator and prepares them for merging with zero initial spacing.
    /// </summary>
    protected override void InitializeLayoutControlVariables(GroupLayouter.Control control)
    {
      control.DistributableSpace = control.HorizontalDistributableSpace;
      control.LayoutSizeLimits.CopyFrom(control.GroupResults.SizeLimits);
      this.SetupMergeableSizeLimits(control.LayoutSizeLimits, 0.0f);
    }

    /// <summary>
    /// Accepts a child only if the remaining width covers its minimum and the remaining height is
    /// unbounded or covers its minimum height. Spacing is taken from the distributable space first,
    /// even for a rejected child. An accepted child uses its min width plus spacing. Its height is
    /// set to NaN so LayoutAssignBounds fills it in later.
    /// </summary>
    protected override bool LayoutTriageCore(ILayoutable layoutable, float spacing, bool useMin, ref SizeD remainingSpace, GroupLayouter.Control c, ref SizeD neededSpace, LayoutableCollection parentList, object context)
    {
      bool flag = true;
      Area area = layoutable.Area;
      AreaResults results = layoutable.Results;
      MinMax minMax = results.MinMax;
      SizeD size = results.Bounds.Size;
      size.Width = 0.0;
      c.DistributableSpace -= spacing;
      if (FloatingPoint.Compare(remainingSpace.Width, minMax.MinSize.Width) >= 0 && (Limits.IsSizeInvalid(remainingSpace.Height) || FloatingPoint.Compare(remainingSpace.Height, minMax.MinSize.Height) >= 0))
      {
        flag = true;
        remainingSpace.Width -= minMax.MinSize.Width + (double)spacing;
        // Fixed-width, unweighted or minimum-only children get their minimum right away and are
        // removed from the distributable space.
        if (minMax.IsWidthFixed() || area.HorizontalWeight <= 0.0 || useMin)
        {
          size.Width += minMax.MinSize.Width;
          c.DistributableSpace -= size.Width;
        }
        else if (area.UseDefaultWidth)
        {
          size.Width = double.NaN;
          results.Adjustment = 0.0;
          results.RemainingSpace = double.NaN;
          c.DefaultDistributableSpace += minMax.DefaultSize.Width;
          c.DefaultMinWeight = Math.Min(c.DefaultMinWeight, area.HorizontalWeight);
          c.DefaultMaxWeight = Math.Max(c.DefaultMaxWeight, area.HorizontalWeight);
          c.DefaultTotalWeight += area.HorizontalWeight;
          c.DefaultTotalMin += results.MinMax.MinSize.Width;
          c.DefaultsToDistribute.Add(layoutable);
        }
        else
        {
          // Other weighted children are queued for LayoutDistributeWeightedSpace, with their
          // weight range, total weight and summed minimums recorded.
          results.RemainingSpace = double.NaN;
          c.MinWeight = Math.Min(c.MinWeight, area.HorizontalWeight);
          c.MaxWeight = Math.Max(c.MaxWeight, area.HorizontalWeight);
          c.TotalWeight += area.HorizontalWeight;
          c.TotalMin += results.MinMax.MinSize.Width;
          c.LayoutablesToDistribute.Add(layoutable);
        }
        size.Height = double.NaN;
        results.Bounds.Size = size;
        this.MergeSecondaryAxisSizeLimits(c.LayoutSizeLimits, minMax);
      }
      else
        flag = false;
      // The shortfall is folded into neededSpace as a maximum. Example: remaining width 50 with a
      // child minimum of 70 needs 20. Height counts only if the remaining height is a valid size.
      if (!flag)
      {
        neededSpace.Width = Math.Max(minMax.MinSize.Width - remainingSpace.Width, neededSpace.Width);
        if (Limits.IsSizeValid(remainingSpace.Height))
          neededSpace.Height = Math.Max(minMax.MinSize.Height - remainingSpace.Height, neededSpace.Height);
      }
      return flag;
    }

    /// <summary>
    /// Shrinks default-width children toward their minimums by spaceToClip. Each child's shrinking
    /// weight is the total weight minus its own, or the full weight when that difference is zero.
    /// Children whose snapped width hits their min or max leave the pool, and the pass restarts.
    /// Returns the total adjustment negated, and unassignedSpace is that minus spaceToClip.
    /// </summary>
    protected override double LayoutDistributeDefaultSpace(LayoutableCollection layoutables, double space, double spaceToClip, double weight, double inverseWeight, out double unassignedSpace)
    {
      LayoutableCollection clippedToMin = new LayoutableCollection();
      LayoutableCollection clippedToMax = new LayoutableCollection();
      // Passes walk from the end of the sorted list, so children with larger minimums are visited
      // first.
      InsertionSort.Sort(layoutables, HorizontalLayouter.MinMaxAscendingOrder);
      double remainingSpace = -spaceToClip;
      double remainingWeight = inverseWeight;
      double clippedSpace = 0.0;
      double previousSpace;
      double assignedSpace;
      do
      {
        previousSpace = remainingSpace;
        double currentWeight = remainingWeight;
        assignedSpace = 0.0;
        int layoutableCount = layoutables.Count;
        for (int index = layoutableCount - 1; index >= 0; --index)
        {
          ILayoutable layoutable = layoutables[index];
          Area area = layoutable.Area;
          AreaResults results = layoutable.Results;
          MinMax minMax = results.MinMax;
          double minWidth = minMax.MinSize.Width;
          double maxWidth = minMax.MaxSize.Width;
          double defaultWidth = minMax.DefaultSize.Width;
          double itemWeight = weight - area.HorizontalWeight;
          if (itemWeight == 0.0)
            itemWeight = weight;
          double adjustment = this.ApplyWeightOnSpace(itemWeight, currentWeight, previousSpace);
          double desiredWidth = defaultWidth + adjustment;
          double width = defaultWidth;
          double NegativeDelta;
          double PositiveDelta;
          double RemainingSpace = area.HorizontalStepRules.Snap(ref width, adjustment, out NegativeDelta, out PositiveDelta, minWidth, maxWidth);
          double snappedAdjustment = width - defaultWidth;
          results.RemainingSpace = RemainingSpace;
          results.NegativeDelta = NegativeDelta;
          results.PositiveDelta = PositiveDelta;
          // The child clipped to its minimum leaves the pool and its adjustment moves to
          // clippedSpace. Setting index to -1 ends this pass, so the shares are recomputed for the
          // smaller pool.
          if (desiredWidth < minWidth && width == minWidth)
          {
            clippedSpace += snappedAdjustment;
            results.RemainingSpace = desiredWidth - width;
            layoutables.RemoveAt(index);
            clippedToMin.Add(layoutable);
            remainingSpace -= snappedAdjustment;
            remainingWeight -= itemWeight;
            index = -1;
          }
          else if (desiredWidth > maxWidth && width == maxWidth)
          {
            clippedSpace -= snappedAdjustment;
            results.RemainingSpace = desiredWidth - width;
            layoutables.RemoveAt(index);
            --layoutableCount;
            clippedToMax.Add(layoutable);
            for (int clippedIndex = clippedToMin.Count - 1; clippedIndex >= 0; --clippedIndex)
            {
              ILayoutable ilayoutable = clippedToMin[clippedIndex];
              remainingSpace -= ilayoutable.Results.Adjustment;
              clippedSpace += ilayoutable.Results.Adjustment;
              remainingWeight += ilayoutable.Area.HorizontalWeight;
              layoutables.Insert(layoutableCount, ilayoutable);
            }
            clippedToMin.Clear();
            remainingSpace -= snappedAdjustment;
            remainingWeight -= itemWeight;
            index = -1;
          }
          results.Bounds.Width = width;
          results.Adjustment = snappedAdjustment;
          assignedSpace += snappedAdjustment;
        }
        // Once nothing is left to shrink, max-clipped children rejoin the pool for a final pass.
        if (remainingSpace > -GroupLayouter.Zero)
        {
          for (int index = clippedToMax.Count - 1; index >= 0; --index)
          {
            ILayoutable ilayoutable = clippedToMax[index];
            remainingSpace -= ilayoutable.Results.Adjustment;
            clippedSpace += ilayoutable.Results.Adjustment;
            remainingWeight += ilayoutable.Area.HorizontalWeight;
            layoutables.Add(ilayoutable);
          }
          clippedToMax.Clear();
        }
      }
      while (remainingSpace <= -GroupLayouter.Zero && previousSpace != remainingSpace);
      double result = -(clippedSpace + assignedSpace);
      unassignedSpace = result - spaceToClip;
      return result;
    }

    /// <summary>
    /// Splits space among weighted children by weight, snapping each width to its step rules within
    /// its min and max. Example: with 300 and total weight 3, a child of weight 1 clipped to max 50
    /// leaves 250 and weight 2, and the pass restarts. Returns true when the remaining space is not
    /// below zero, and reports what was not assigned.
    /// </summary>
    protected override bool LayoutDistributeWeightedSpace(LayoutableCollection layoutables, double space, double weight, bool distributeClippedSpace, out double unassignedSpace)
    {
      LayoutableCollection clippedToMin = new LayoutableCollection();
      LayoutableCollection clippedToMax = new LayoutableCollection();
      InsertionSort.Sort(layoutables, HorizontalLayouter.MinMaxAscendingOrder);
      double remainingSpace = space;
      double remainingWeight = weight;
      double clippedSpace = 0.0;
      double previousSpace;
      double assignedSpace;
      do
      {
        previousSpace = remainingSpace;
        double currentWeight = remainingWeight;
        assignedSpace = 0.0;
        int layoutableCount = layoutables.Count;
        for (int index = layoutableCount - 1; index >= 0; --index)
        {
          ILayoutable layoutable = layoutables[index];
          Area area = layoutable.Area;
          AreaResults results = layoutable.Results;
          MinMax minMax = results.MinMax;
          double minWidth = minMax.MinSize.Width;
          double maxWidth = minMax.MaxSize.Width;
          double horizontalWeight = area.HorizontalWeight;
          double desiredWidth = this.ApplyWeightOnSpace(horizontalWeight, currentWeight, previousSpace);
          double width = desiredWidth;
          double NegativeDelta;
          double PositiveDelta;
          int SnapIndex;
          double RemainingSpace = area.HorizontalStepRules.Snap(ref width, out NegativeDelta, out PositiveDelta, out SnapIndex, minWidth, maxWidth);
          results.RemainingSpace = RemainingSpace;
          results.NegativeDelta = NegativeDelta;
          results.PositiveDelta = PositiveDelta;
          // A min-clipped child keeps its minimum outside the pool. Its width and weight are taken
          // out of the running totals.
          if (desiredWidth < minWidth && width == minWidth)
          {
            clippedSpace += width;
            results.RemainingSpace = desiredWidth - width;
            layoutables.RemoveAt(index);
            clippedToMin.Add(layoutable);
            remainingSpace -= width;
            remainingWeight -= horizontalWeight;
            index = -1;
          }
          else if (desiredWidth > maxWidth && width == maxWidth)
          {
            clippedSpace += width;
            results.RemainingSpace = desiredWidth - width;
            layoutables.RemoveAt(index);
            --layoutableCount;
            clippedToMax.Add(layoutable);
            for (int clippedIndex = clippedToMin.Count - 1; clippedIndex >= 0; --clippedIndex)
            {
              ILayoutable ilayoutable = clippedToMin[clippedIndex];
              remainingSpace += ilayoutable.Results.Bounds.Width;
              clippedSpace -= ilayoutable.Results.Bounds.Width;
              remainingWeight += ilayoutable.Area.HorizontalWeight;
              layoutables.Insert(layoutableCount, ilayoutable);
            }
            clippedToMin.Clear();
            remainingSpace -= width;
            remainingWeight -= horizontalWeight;
            index = -1;
          }
          results.Bounds.Width = width;
          assignedSpace += width;
        }
        // If the pool is overcommitted, the max-clipped children are returned so the next pass can
        // rebalance.
        if (remainingSpace < GroupLayouter.Zero)
        {
          for (int index = clippedToMax.Count - 1; index >= 0; --index)
          {
            ILayoutable ilayoutable = clippedToMax[index];
            remainingSpace += ilayoutable.Results.Bounds.Width;
            clippedSpace -= ilayoutable.Results.Bounds.Width;
            remainingWeight += ilayoutable.Area.HorizontalWeight;
            layoutables.Add(ilayoutable);
          }
          clippedToMax.Clear();
        }
      }
      while (remainingSpace >= GroupLayouter.Zero && previousSpace != remainingSpace);
      bool flag = remainingSpace >= GroupLayouter.Zero;
      double totalSpace = clippedSpace + assignedSpace;
      unassignedSpace = space - totalSpace;
      return flag;
    }

    /// <summary>
    /// Spends leftover space one step at a time, growing children when space is positive and
    /// shrinking them when negative. Example: with 10 left and steps of 4, two children grow and 2
    /// remains; the third step would overshoot, so distribution stops unless all space must be
    /// distributed. Returns what is left.
    /// </summary>
    protected override double LayoutDistributeRemainingSpace(LayoutableCollection layoutables, double space, bool distributeAllSpace)
    {
      if (space == 0.0)
        return space;
      int layoutableCount = layoutables.Count;
      double remaining = space;
      bool changed;
      do
      {
        changed = false;
        // Sorting by remainder delta picks which children receive or lose a step first.
        if (space < 0.0)
          InsertionSort.Sort(layoutables, GroupLayouter.RemainderDeltaAscendingOrder);
        else
          InsertionSort.Sort(layoutables, GroupLayouter.RemainderDeltaDescendingOrder);
        for (int index = 0; index < layoutableCount; ++index)
        {
          ILayoutable layoutable = layoutables[index];
          Area area = layoutable.Area;
          AreaResults results = layoutable.Results;
          MinMax minMax = results.MinMax;
          double negativeDelta = results.NegativeDelta;
          double positiveDelta = results.PositiveDelta;
          double width = results.Bounds.Width;
          if (space < 0.0 && width > minMax.MinSize.Width || space > 0.0 && width < minMax.MaxSize.Width)
          {
            double delta;
            bool flag;
            if (space < 0.0)
            {
              // When the remainder reaches zero or changes sign, the outer loop also ends.
              if (remaining >= 0.0)
              {
                distributeAllSpace = false;
                break;
              }
              delta = negativeDelta;
              flag = remaining <= delta;
            }
            else
            {
              if (remaining <= 0.0)
              {
                distributeAllSpace = false;
                break;
              }
              delta = positiveDelta;
              flag = remaining >= delta;
            }
            if (!flag && !distributeAllSpace)
              break;
            width += delta;
            remaining -= delta;
            // When all space must be distributed, the new width is re-snapped. It has to land
            // exactly on a step, otherwise this throws.
            if (distributeAllSpace)
            {
              int SnapIndex;
              double remainingSpace = area.HorizontalStepRules.Snap(ref width, out negativeDelta, out positiveDelta, out SnapIndex, minMax.MinSize.Width, minMax.MaxSize.Width);
              if (remainingSpace != 0.0)
                throw new InvalidOperationException();
              results.RemainingSpace = remainingSpace;
              results.NegativeDelta = negativeDelta;
              results.PositiveDelta = positiveDelta;
            }
            // Widths are stored as float; the outer loop repeats while any stored width still
            // changes.
            changed |= results.Bounds.Width != (float)width;
            results.Bounds.Width = (float)width;
          }
        }
      }
      while (distributeAllSpace && changed);
      return remaining;
    }

    /// <summary>
    /// Places children along the row from the left inner edge, or from the right inner edge when
    /// laying out right to left, all at the top margin. The footer is pinned to the opposite edge.
    /// Limits are accumulated as children are placed. A failing child stops the loop: it is removed
    /// from the group only when canRemove is set, otherwise the method reports failure.
    /// </summary>
    protected virtual bool LayoutAssignBounds(GroupLayouter.Control control, ILayoutable groupLayoutable, GroupArea groupArea, ref bool cutOff, ref SizeD neededSpace, LayoutableCollection parentList, object context)
    {
      bool canRemove = cutOff;
      cutOff = false;
      bool leftToRight = !groupArea.RightToLeft;
      PointD point = PointD.Empty;
      RectangleD Rectangle = Limits.EmptyBounds;
      Rectangle.Y = control.Rectangle.Top + control.Margins.Top;
      IPositionedEnumerator enumerator = null;
      float spacing = 0.0f;
      float lastSpacing = 0.0f;
      if (leftToRight)
      {
        Rectangle.X = control.Rectangle.Left + control.Margins.Left - spacing;
        point.X = control.Rectangle.Left + control.Margins.Left - spacing;
        point.Y = control.Rectangle.Top + control.Margins.Top;
      }
      else
      {
        Rectangle.X = control.Rectangle.Right - control.Margins.Right + spacing;
        point.X = control.Rectangle.Right - control.Margins.Right + spacing;
        point.Y = control.Rectangle.Top + control.Margins.Top;
      }
      SizeD size = new SizeD(control.Rectangle.Width - (control.Margins.Left + control.Margins.Right), control.Rectangle.Height - (control.Margins.Top + control.Margins.Bottom));
      double height = size.Height;
      bool result = true;
      GroupLayouter.LayoutableEnumerator layoutableEnumerator = new GroupLayouter.LayoutableEnumerator(control.Layoutables, control.Header, control.Footer);
      layoutableEnumerator.Reset();
      while (layoutableEnumerator.MoveNext())
      {
        ILayoutable current = (ILayoutable)layoutableEnumerator.Current;
        Area area = current.Area;
        AreaResults results = current.Results;
        MinMax sizeLimits = results.SizeLimits;
        Layouter layouter = area.Layouter;
        RectangleD bounds = results.Bounds;
        bool userProvidedBounds;
        // Children that are not auto-laid get the whole control rectangle and do not move the
        // insertion point.
        if (!AreaLayouter.IsAutoLayout(area, results, out userProvidedBounds))
        {
          Rectangle = control.Rectangle;
          layouter.Layout(context, current, parentList, Rectangle);
        }
        else
        {
          spacing = this.GetSpacingValue(ref enumerator, ref lastSpacing, groupArea, control.GroupResults, layoutableEnumerator.HeaderFooter, current, layoutableEnumerator.Header, layoutableEnumerator.Footer);
          // When the enumerator flags HeaderFooter, the footer gets no spacing because it is
          // pinned to the far edge.
          if (layoutableEnumerator.HeaderFooter && current == layoutableEnumerator.Footer)
            spacing = 0.0f;
          // Spacing is negated for right to left so that adding it to point.X moves leftward.
          if (!leftToRight)
            spacing = -spacing;
          // Heights left as NaN by triage take the full inner height, snapped by vertical step
          // rules only when the area opts in.
          if (Limits.IsSizeInvalid(bounds.Height))
          {
            double num = height;
            StepRuleCollection verticalStepRules = area.VerticalStepRules;
            if (area.UseStepRuleOnSecondaryAxis && verticalStepRules.Count > 0)
              verticalStepRules.Snap(ref num, sizeLimits.MinSize.Height, sizeLimits.MaxSize.Height);
            bounds.Height = num;
          }
          Rectangle.Width = bounds.Width;
          Rectangle.Height = bounds.Height;
          point.X += spacing;
          // Ordinary children start at the insertion point, and right to left they extend leftward
          // from it. Left to right, the footer is right-aligned to the inner edge; example: right
          // 500, margin 10 and width 60 give X 430.
          if (current != layoutableEnumerator.Footer)
          {
            Rectangle.Location = point;
            if (!leftToRight)
              Rectangle.X -= Rectangle.Width;
          }
          else if (leftToRight)
          {
            Rectangle.X = control.Rectangle.Right - control.Margins.Right + (double)spacing;
            Rectangle.X -= Rectangle.Width;
          }
          else
            Rectangle.X = control.Rectangle.Left + control.Margins.Left - (double)spacing;
          // Areas with user-provided bounds are handed the control rectangle instead of the
          // computed one.
          if (userProvidedBounds)
            Rectangle = control.Rectangle;
          if (!layouter.Layout(context, current, area, sizeLimits, parentList, Rectangle, out bounds))
          {
            if (canRemove)
            {
              result = this.RemoveLayoutablesFromGroup(groupLayoutable, current, -1, control.GroupResults.KeepTogether, control.GroupResults.AreaUsedAsConstraints, ref control.NeededSpace, control.GroupArea, control.GroupResults, ref control.Header, ref control.Footer, control.GroupResults.MinMax, LayoutPhase.Layout, parentList, context);
              cutOff = true;
            }
            else
              result = false;
            neededSpace.Width = Math.Max(results.NeededSpace.Width, neededSpace.Width);
            neededSpace.Height = Math.Max(results.NeededSpace.Height, neededSpace.Height);
            break;
          }
          if (results.NeededSpace.Width > 0.0 || results.NeededSpace.Height > 0.0)
          {
            neededSpace.Width = Math.Max(results.NeededSpace.Width, neededSpace.Width);
            neededSpace.Height = Math.Max(results.NeededSpace.Height, neededSpace.Height);
          }
          // Undoes the right-to-left negation, so the accumulated width grows by the same spacing
          // in either direction.
          control.LayoutSizeLimits.Add(leftToRight ? (double)spacing : -(double)spacing, 0.0);
          this.MergeSizeLimits(control.LayoutSizeLimits, sizeLimits);
          // The footer never advances the insertion point because it sits at the far edge.
          if (leftToRight)
          {
            if (current != layoutableEnumerator.Footer)
              point.X += Rectangle.Width;
          }
          else if (current != layoutableEnumerator.Footer)
            point.X -= Rectangle.Width;
        }
      }
      return result;
    }

    /// <summary>
    /// Orders children by ascending minimum width. Ties put the larger maximum width first, so
    /// among equal minimums the tighter maximum sits later and is visited first by the reverse
    /// passes.
    /// </summary>
    protected class MinMaxAscendingComparer : System.Collections.IComparer
    {
      public int Compare(object x, object y)
      {
        ILayoutable layoutable1 = (ILayoutable)x;
        ILayoutable layoutable2 = (ILayoutable)y;
        AreaResults results1 = layoutable1.Results;
        AreaResults results2 = layoutable2.Results;
        MinMax minMax1 = results1.MinMax;
        MinMax minMax2 = results2.MinMax;
        int num = FloatingPoint.Compare(minMax1.MinSize.Width, minMax2.MinSize.Width);
        if (num == 0)
          num = FloatingPoint.Compare(minMax2.MaxSize.Width, minMax1.MaxSize.Width);
        return num;
      }
    }
  }
}
