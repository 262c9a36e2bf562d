/*
 * Stacks a group's child layoutables along the vertical axis, top to bottom or bottom to top, and
 * also works out the size limits that the whole stack needs. AskChildrenSizeLimits measures the
 * children one at a time. It takes the spacing and each child's minimum height out of a shrinking
 * copy of the constraints, and it returns the first child that did not fit. LayoutAreas runs
 * PreLayout, which triages the children and distributes the height, and then LayoutAssignBounds,
 * which places each child. The distribution overrides share a Control object that carries the
 * distributable space, the weight totals and the lists of layoutables still waiting for a height.
 * Throughout, heights are summed while widths are merged.
 */
using System;
using System.Collections;
using Xceed.Utils.Collections;



namespace Xceed.Reporting.Paper
{
  /// <summary>
  /// Vertical implementation of the GroupLayouter hooks. Every size calculation here treats Height
  /// as the stacking axis and Width as the secondary axis.
  /// </summary>
  internal class VerticalLayouter : GroupLayouter, IVerticalLayouter
  {
    /// <summary>
    /// Reports the primary axis this layouter stacks along.
    /// </summary>
    public override Axis ToAxis()
    {
      return Axis.Vertical;
    }

    /// <summary>
    /// Only acts when the requested axis includes the Vertical flag. It runs a throwaway PreLayout
    /// in a fresh Control over a rectangle at the origin sized to the maximum constraints, and the
    /// needed space it computes is discarded.
    /// </summary>
    protected override void ApplyAspect( object context, Axis axis, ILayoutable groupLayoutable,
      GroupArea groupArea, GroupAreaResults groupAreaResults, SizeLimits constraints,
      LayoutableCollection parentList )
    {
      if( ( axis & Axis.Vertical ) != 0 )
      {
        SizeD neededSpace;
        RectangleD rectangle;

        // A new Control keeps this pre-layout's distribution state apart from any real layout
        // pass.
        Control control = new Control();
        rectangle = new RectangleD( PointD.Empty, constraints.MaxSize );
        PreLayout( control, groupLayoutable, groupArea, groupAreaResults, rectangle, out neededSpace, parentList, context );
      }
    }

    /// <summary>
    /// Measures the auto-layout children in enumeration order, using constraints as a running
    /// budget, and accumulates their merged limits into childrenSizeLimits. It returns the cutoff
    /// child, the first one that exceeded the item limit or did not fit, or null when all of them
    /// fit. count is the number of items enumerated before stopping. spaceNeeded is the shortfall.
    /// On entry aspectAxis tells whether the vertical aspect applies, and on exit it holds the
    /// union of the measured children's aspect axes.
    /// </summary>
    protected override ILayoutable AskChildrenSizeLimits( object context, ILayoutable groupLayoutable, GroupArea groupArea,
      System.Collections.IEnumerable layoutables, GroupAreaResults groupAreaResults, SizeLimits childrenSizeLimits,
      SizeLimits constraints, IPositionedEnumerator maxItemsEnumerator, LayoutableCollection parentList, ref Axis aspectAxis,
      out int count, out SizeD spaceNeeded )
    {
      ILayoutable cutoffPoint = null;
      // Becomes true the first time a child overflows while useRemovedChildrenSizeLimits is on.
      // From then on the real* variables hold the snapshot taken at that first overflow.
      var removedChildrenSizeLimitsUsed = false;
      var realSpaceNeeded = Limits.EmptySize;
      ILayoutable realCutoffPoint = null;
      SizeLimits realInnerSizeLimits = null;
      cutoffPoint = null;
      // Used as the cutoff if the full merged limits later turn out not to fit the original
      // constraints.
      ILayoutable firstAutoLayoutItem = null;
      // Set when a child fitted but reported needed space in removed-limits mode, so that the next
      // auto-layout child becomes the cutoff.
      bool layoutablesAdded = false;
      spaceNeeded = Limits.EmptySize;
      MinMax minmax;
      count = 0;
      ILayoutable layoutable;
      Area area;
      AreaResults areaResults;
      Layouter layouter;
      SizeLimits originalConstraints;
      bool obeyedConstraints;
      IPositionedEnumerator positionedSpacing = null;
      SizeD spacing = Limits.EmptySize;
      var spacingValue = 0.0f;
      var initialSpacing = 0.0f;
      int currentMaxItems;
      // The enumerator is advanced once and its current value is read as the maximum item count
      // for this group.
      if( maxItemsEnumerator != null )
      {
        maxItemsEnumerator.MoveNext();
        currentMaxItems = ( int )maxItemsEnumerator.Current;
      }
      else
      {
        currentMaxItems = Limits.UnlimitedItems;
      }

      // Prepares childrenSizeLimits for accumulation. spacingValue is still 0 at this point.
      SetupMergeableSizeLimits( childrenSizeLimits, spacingValue );

      SizeLimits innerSizeLimits = new SizeLimits();
      bool sizeLimitsSet = false;

      bool calculateFixedHeight = true;

      // This untouched copy is used to measure non-auto children and to restore the budget
      // whenever measuring restarts in removed-limits mode.
      originalConstraints = new SizeLimits( constraints );

      constraints.MaxSize += spacing;
      Axis lastAspectAxis = aspectAxis;
      // The incoming aspect axis is read here, and lastAspectAxis is then cleared so it can
      // collect the children's axes instead.
      bool applyAspectAxis = ( !( ( lastAspectAxis & Axis.Vertical ) == 0 ) );

      lastAspectAxis = Axis.None;

      // We only use the removedChildrenSizeLimits when the children will not be the same size as the group.
      var useRemovedChildrenSizeLimits = ( groupArea.UseRemovedChildrenSizeLimits && ( !applyAspectAxis || !constraints.IsHeightFixed() ) );

      // Enumerates the given layoutables together with the group's header and footer.
      LayoutableEnumerator enumerator = new LayoutableEnumerator( layoutables, groupArea.Header, groupArea.Footer );
      enumerator.Reset();
      while( enumerator.MoveNext() )
      {
        layoutable = ( ILayoutable )enumerator.Current;
        count++;
        area = layoutable.Area;
        areaResults = layoutable.Results;
        layouter = area.Layouter;
        // Non-auto-layout children are measured against the original constraints and neither
        // consume budget nor merge into childrenSizeLimits.
        if( !AreaLayouter.IsAutoLayout( area ) )
        {
          layouter.AskMinMax( context, layoutable, originalConstraints, parentList, out spaceNeeded );
        }
        else
        {
          if( firstAutoLayoutItem == null )
          {
            firstAutoLayoutItem = layoutable;
          }

          // count includes every enumerated item, non-auto ones too. With a limit of 3, the fourth
          // item reached here becomes the cutoff.
          if( currentMaxItems >= 0 && count > currentMaxItems )
          {
            cutoffPoint = layoutable;

            // Without removed-limits mode, measuring stops at the cutoff. Otherwise the budget is
            // reset so the remaining children still contribute to the limits.
            if( !useRemovedChildrenSizeLimits )
              break;

            AskChildrenSizeLimitsResetControlVariables( ref removedChildrenSizeLimitsUsed, ref realSpaceNeeded, ref spaceNeeded,
              ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints );
          }

          // The previous child needed more space in removed-limits mode, so this child is the
          // cutoff. realCutoffPoint keeps only the first such child.
          if( layoutablesAdded )
          {
            cutoffPoint = layoutable;
            if( realCutoffPoint == null )
              realCutoffPoint = layoutable;
            layoutablesAdded = false;
          }

          // Spacing to place before this child. The base helper advances positionedSpacing and
          // takes the header and footer into account.
          spacingValue = GetSpacingValue( ref positionedSpacing, ref initialSpacing, groupArea, groupAreaResults, enumerator.HeaderFooter, layoutable, enumerator.Header, enumerator.Footer );

          // An earlier subtraction drove the budget negative. The shortfall is the negated value,
          // so a MaxSize.Height of -12 gives a needed height of 12.
          if( ( constraints.MaxSize.Height < 0d ) || ( constraints.MaxSize.Width < 0d ) )
          {
            spaceNeeded.Width = -constraints.MaxSize.Width;
            spaceNeeded.Height = -constraints.MaxSize.Height;
            cutoffPoint = layoutable;

            if( !useRemovedChildrenSizeLimits )
              break;

            AskChildrenSizeLimitsResetControlVariables( ref removedChildrenSizeLimitsUsed, ref realSpaceNeeded, ref spaceNeeded,
              ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints );
          }

          // Spacing is charged against the height budget before the child is measured, and the
          // minimum is clamped so it never exceeds the maximum.
          spacing.Height = spacingValue;
          constraints.MaxSize.Height -= spacing.Height;

          if( constraints.MinSize.Height > constraints.MaxSize.Height )
            constraints.MinSize.Height = constraints.MaxSize.Height;

          // Spacing alone used up the remaining height, which is handled like any other overflow.
          if( constraints.MaxSize.Height < 0d )
          {
            spaceNeeded.Width = -constraints.MaxSize.Width;
            spaceNeeded.Height = -constraints.MaxSize.Height;
            cutoffPoint = layoutable;

            if( !useRemovedChildrenSizeLimits )
              break;

            AskChildrenSizeLimitsResetControlVariables( ref removedChildrenSizeLimitsUsed, ref realSpaceNeeded, ref spaceNeeded,
              ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints );
          }

          // A child with vertical weight can grow, so the final limits must not be fixed to the
          // summed minimum. Only children measured before removed-limits mode count here.
          if( !removedChildrenSizeLimitsUsed && area.VerticalWeight > 0d )
            calculateFixedHeight = false;

          innerSizeLimits.CopyFrom( constraints );
          // When the vertical aspect applies and the group height is fixed, the child is measured
          // at its current bounds height instead of the open budget.
          if( applyAspectAxis && constraints.IsHeightFixed() )
          {
            innerSizeLimits.FixedHeight = areaResults.Bounds.Height;
          }
          // AskMinMax reports whether the child obeyed innerSizeLimits and leaves the child's
          // min/max in areaResults.MinMax.
          obeyedConstraints = layouter.AskMinMax( context, layoutable, innerSizeLimits, parentList, out spaceNeeded );
          minmax = areaResults.MinMax;
          // Takes the child's minimum height out of the remaining budget.
          ApplySizeLimitsOnConstraints( constraints, minmax );


          // The spacing and the child's limits are merged only once the child is accepted: heights
          // add up and widths are merged.
          if( obeyedConstraints )
          {
            childrenSizeLimits.Add( spacing );
            MergeSizeLimits( childrenSizeLimits, minmax );
            sizeLimitsSet = true;
            lastAspectAxis |= areaResults.AspectAxis;
          }
          else
          {
            // A child that broke the constraints is the cutoff. In removed-limits mode its limits
            // are still merged so that the full content size is known.
            cutoffPoint = layoutable;

            if( !useRemovedChildrenSizeLimits )
              break;

            AskChildrenSizeLimitsResetControlVariables( ref removedChildrenSizeLimitsUsed, ref realSpaceNeeded, ref spaceNeeded,
              ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints );

            childrenSizeLimits.Add( spacing );
            MergeSizeLimits( childrenSizeLimits, minmax );
            sizeLimitsSet = true;
            lastAspectAxis |= areaResults.AspectAxis;
          }

          // The child was accepted but still reports needed space. Outside removed-limits mode,
          // measuring stops there unless the child is the header or the footer.
          if( spaceNeeded.Width > 0d || spaceNeeded.Height > 0d )
          {
            if( useRemovedChildrenSizeLimits )
            {
              layoutablesAdded = true;
              AskChildrenSizeLimitsResetControlVariables( ref removedChildrenSizeLimitsUsed, ref realSpaceNeeded, ref spaceNeeded,
                ref realCutoffPoint, ref cutoffPoint, ref realInnerSizeLimits, childrenSizeLimits, constraints, originalConstraints );
            }
            else
            {
              if( ( layoutable != enumerator.Header ) && ( layoutable != enumerator.Footer ) )
              {
                break;
              }
            }
          }
        }
      }

      // With no weighted child, the stack's height is fixed at the sum of the minimum heights.
      if( sizeLimitsSet )
      {
        if( calculateFixedHeight )
          childrenSizeLimits.FixedHeight = childrenSizeLimits.MinSize.Height;
      }

      // The assignment inside the condition also publishes the flag on the group results.
      if( ( groupAreaResults.RemovedChildrenSizeLimitsUsed = removedChildrenSizeLimitsUsed ) )
      {
        // Restores the state from the first overflow. Its limits take the widths of all measured
        // children, then spaceNeeded and cutoff revert to the snapshot. If even those limits do
        // not fit the original constraints, the cutoff falls back to the first auto-layout child,
        // and the needed width is the larger of the two figures.
        MergeSecondaryAxisSizeLimits( realInnerSizeLimits, childrenSizeLimits );
        childrenSizeLimits.CopyFrom( realInnerSizeLimits );
        spaceNeeded = realSpaceNeeded;
        cutoffPoint = realCutoffPoint;

        bool doesFit = childrenSizeLimits.DoesFit( originalConstraints, out realSpaceNeeded );
        if( !doesFit )
          cutoffPoint = firstAutoLayoutItem;

        spaceNeeded.Width = ( realSpaceNeeded.Width > spaceNeeded.Width ) ? realSpaceNeeded.Width : spaceNeeded.Width;
      }

      aspectAxis = lastAspectAxis;

      return cutoffPoint;
    }

    /// <summary>
    /// On its first call only, it snapshots spaceNeeded, cutoffPoint and the accumulated limits
    /// (innerSizeLimits) into the real* variables, allocating realInnerSizeLimits if needed. On
    /// every call it clears spaceNeeded and the cutoff and restores constraints from
    /// originalConstraints, so the following children are measured against a fresh budget.
    /// </summary>
    private void AskChildrenSizeLimitsResetControlVariables( ref bool inRemovedChildren, ref SizeD realSpaceNeeded, ref SizeD spaceNeeded, ref ILayoutable realCutoffPoint,
      ref ILayoutable cutoffPoint, ref SizeLimits realInnerSizeLimits, SizeLimits innerSizeLimits, SizeLimits constraints,
      SizeLimits originalConstraints )
    {
      if( !inRemovedChildren )
      {
        if( realInnerSizeLimits == null )
        {
          realInnerSizeLimits = new SizeLimits();
        }

        realSpaceNeeded = spaceNeeded;
        realCutoffPoint = cutoffPoint;
        realInnerSizeLimits.CopyFrom( innerSizeLimits );
        inRemovedChildren = true;
      }

      spaceNeeded = Limits.EmptySize;
      cutoffPoint = null;

      constraints.CopyFrom( originalConstraints );
    }

    /// <summary>
    /// Consumes a child's minimum height. For example, with max 100 and min 80, a child with min 30
    /// leaves max 70, and min is clamped to 70 so the limits stay consistent.
    /// </summary>
    protected override void ApplySizeLimitsOnConstraints( SizeLimits constraints, MinMax minmax )
    {
      constraints.MaxSize.Height -= minmax.MinSize.Height;

      if( constraints.MinSize.Height > constraints.MaxSize.Height )
        constraints.MinSize.Height = constraints.MaxSize.Height;
    }

    /// <summary>
    /// Readies limits for summing: Add shifts them by the given values, initialSpacing being
    /// subtracted in three of them. The minimum and default widths are then forced to 0 so the
    /// width merges start from zero.
    /// </summary>
    protected void SetupMergeableSizeLimits( SizeLimits sizeLimits, float initialSpacing )
    {
      sizeLimits.Add( 0d, 0d - initialSpacing, double.PositiveInfinity, 0d - initialSpacing, 0d, 0d - initialSpacing );
      sizeLimits.MinSize.Width = 0d;
      sizeLimits.DefaultSize.Width = 0d;
    }

    /// <summary>
    /// Heights stack by addition, so children of minimum height 20 and 30 give 50. Widths are
    /// combined with the base MergeMin, MergeMax and MergeDefault rules.
    /// </summary>
    protected override void MergeSizeLimits( MinMax target, MinMax source )
    {
      target.MinSize.Height += source.MinSize.Height;
      target.DefaultSize.Height += source.DefaultSize.Height;
      target.MaxSize.Height += source.MaxSize.Height;

      target.MinSize.Width = MergeMin( target.MinSize.Width, source.MinSize.Width );
      target.MaxSize.Width = MergeMax( target.MaxSize.Width, source.MaxSize.Width );
      target.DefaultSize.Width = MergeDefault( target.DefaultSize.Width, source.DefaultSize.Width );
    }

    /// <summary>
    /// Merges only the secondary-axis widths and leaves the target's heights untouched.
    /// </summary>
    protected void MergeSecondaryAxisSizeLimits( MinMax target, MinMax source )
    {
      target.MinSize.Width = MergeMin( target.MinSize.Width, source.MinSize.Width );
      target.MaxSize.Width = MergeMax( target.MaxSize.Width, source.MaxSize.Width );
      target.DefaultSize.Width = MergeDefault( target.DefaultSize.Width, source.DefaultSize.Width );
    }

    /// <summary>
    /// Starts a spacing enumerator over the group's vertical spacing at the position stored in the
    /// results.
    /// </summary>
    protected override IPositionedEnumerator GetPositionedSpacing( GroupArea groupArea, GroupAreaResults groupAreaResults )
    {
      return ( GetPositionedSpacing( groupArea.VerticalSpacing, groupAreaResults.SpacingPosition ) );
    }

    protected override IPositionedEnumerator GetPositionedSpacing( SpacingList spacing, IListPosition position )
    {
      // A missing spacing list falls back to a list built from 4, the same value
      // GetDefaultSpacingValue returns.
      if( spacing == null )
        spacing = ( SpacingList )4f;

      IPositionedEnumerator positionedSpacing = spacing.GetEnumerator( position );
      return ( positionedSpacing );
    }

    protected override float GetHeaderSpacingValue( GroupArea groupArea )
    {
      return groupArea.HeaderVerticalSpacing;
    }

    protected override float GetFooterSpacingValue( GroupArea groupArea )
    {
      return groupArea.FooterVerticalSpacing;
    }

    protected override float GetDefaultSpacingValue()
    {
      return 4f;
    }

    /// <summary>
    /// Repeats PreLayout followed by LayoutAssignBounds while LayoutAssignBounds succeeds and
    /// reports that it cut off children, so the remaining children are laid out again. After a
    /// repeat pass the group's size limits take the layout limits unless the area is used as
    /// constraints. A keep-together group that still needs space is then handed to
    /// PostKeepTogetherResults, and the success flag is the negation of what that call returns.
    /// </summary>
    protected override bool LayoutAreas( object context, ILayoutable groupLayoutable, GroupArea groupArea,
      GroupAreaResults groupAreaResults, LayoutableCollection parentList, RectangleD physicalBounds, RectangleD bounds,
      out SizeD neededSpace )
    {
      bool areaLayedOut;
      bool shouldLayout;
      bool cutOff;
      // One Control carries the distribution state across every pass of the loop.
      Control control = new Control();
      SizeLimits sizelimits = groupAreaResults.SizeLimits;

      do
      {
        shouldLayout = false;
        areaLayedOut = PreLayout( control, groupLayoutable, groupArea, groupAreaResults, bounds, out neededSpace, parentList, context );
        // A failed pre-layout ends the loop with areaLayedOut false.
        if( !areaLayedOut )
          break;

        cutOff = false;
        areaLayedOut = LayoutAssignBounds( control, groupLayoutable, groupArea, ref cutOff, ref neededSpace, parentList, context );
        shouldLayout = ( areaLayedOut && cutOff );

        if( ( shouldLayout ) && ( !groupAreaResults.AreaUsedAsConstraints ) )
        {
          // The layout limits are validated before they replace the group's stored limits.
          control.LayoutSizeLimits.ValidateIntegrity();
          groupAreaResults.SizeLimits.CopyFrom( control.LayoutSizeLimits );
        }
      }
      while( shouldLayout );

      if( groupAreaResults.KeepTogether )
      {
        if( ( neededSpace.Width > 0d ) || ( neededSpace.Height > 0d ) )
        {
          areaLayedOut = !groupAreaResults.PostKeepTogetherResults( groupLayoutable, groupAreaResults.KeepTogether, null, ( System.Drawing.SizeF )neededSpace,
            LayoutPhase.Layout, parentList, context );
        }
      }

      return ( areaLayedOut );
    }

    /// <summary>
    /// Resets neededSpace, triages the children against bounds, and distributes space only if the
    /// triage succeeded. It returns false at the first failing step.
    /// </summary>
    protected bool PreLayout( Control control, ILayoutable layoutable, GroupArea groupArea,
      GroupAreaResults groupAreaResults, RectangleD bounds, out SizeD neededSpace,
      LayoutableCollection parentList, object context )
    {
      neededSpace = Limits.EmptySize;
      var preLayoutOk = LayoutTriage( control, layoutable, bounds, false, false, ref neededSpace, parentList, context );
      if( preLayoutOk )
        preLayoutOk = LayoutDistributeSpace( control, layoutable, groupArea, groupAreaResults );

      return ( preLayoutOk );
    }

    /// <summary>
    /// Seeds the control for a vertical pass: the distributable space is the vertical one, and the
    /// layout limits start from the group's limits, prepared for merging with no initial spacing.
    /// </summary>
    protected override void InitializeLayoutControlVariables( Control control )
    {
      control.DistributableSpace = control.VerticalDistributableSpace;
      control.LayoutSizeLimits.CopyFrom( control.GroupResults.SizeLimits );
      SetupMergeableSizeLimits( control.LayoutSizeLimits, 0f );
    }

    /// <summary>
    /// Admits a child only if the remaining height and width cover its minimum. An admitted child
    /// uses up its minimum height plus spacing. A child that is fixed-height, unweighted, or
    /// triaged with useMin gets its minimum height at once. Other weighted children are queued with
    /// their weight statistics, in DefaultsToDistribute when they use their default height and in
    /// LayoutablesToDistribute otherwise. A rejected child raises neededSpace to its shortfall.
    /// </summary>
    protected override bool LayoutTriageCore( ILayoutable layoutable, float spacing, bool useMin, ref SizeD remainingSpace, Control c,
      ref SizeD neededSpace, LayoutableCollection parentList, object context )
    {
      bool layoutableAdded = true;

      GroupAreaResults groupAreaResults = c.GroupResults;
      Area area = layoutable.Area;
      Layouter layouter = area.Layouter;
      AreaResults areaResults = layoutable.Results;
      MinMax minmax = areaResults.MinMax;
      // Adjustment keeps the current width and starts with a height of 0.
      SizeD adjustment = areaResults.Bounds.Size;
      adjustment.Height = 0d;

      // Spacing is charged to the distributable space whether or not the child fits.
      c.DistributableSpace -= spacing;

      if( FloatingPoint.Compare( remainingSpace.Height, minmax.MinSize.Height ) >= 0 )
      {
        // An invalid remaining width means the width is unconstrained, so only the height decides.
        if( ( Limits.IsSizeInvalid( remainingSpace.Width ) ) || ( FloatingPoint.Compare( remainingSpace.Width, minmax.MinSize.Width ) >= 0 ) )
        {
          layoutableAdded = true;
          // For example, 100 remaining with a minimum of 30 and spacing of 4 leaves 66.
          remainingSpace.Height -= ( minmax.MinSize.Height + spacing );
          if( minmax.IsHeightFixed() || ( area.VerticalWeight <= 0d ) || useMin )
          {
            adjustment.Height += minmax.MinSize.Height;
            c.DistributableSpace -= adjustment.Height;
          }
          else
          {
            if( area.UseDefaultHeight )
            {
              // A NaN height marks the child as pending; its height is set later by the
              // default-height distribution.
              adjustment.Height = double.NaN;
              areaResults.Adjustment = 0d;
              areaResults.RemainingSpace = double.NaN;

              c.DefaultDistributableSpace += minmax.DefaultSize.Height;
              c.DefaultMinWeight = System.Math.Min( c.DefaultMinWeight, area.VerticalWeight );
              c.DefaultMaxWeight = System.Math.Max( c.DefaultMaxWeight, area.VerticalWeight );
              c.DefaultTotalWeight += area.VerticalWeight;
              c.DefaultTotalMin += areaResults.MinMax.MinSize.Height;
              c.DefaultsToDistribute.Add( layoutable );
            }
            else
            {
              areaResults.RemainingSpace = double.NaN;

              c.MinWeight = System.Math.Min( c.MinWeight, area.VerticalWeight );
              c.MaxWeight = System.Math.Max( c.MaxWeight, area.VerticalWeight );
              c.TotalWeight += area.VerticalWeight;
              c.TotalMin += areaResults.MinMax.MinSize.Height;
              c.LayoutablesToDistribute.Add( layoutable );
            }
          }
          // The width stays NaN until LayoutAssignBounds resolves it to the available inner width.
          adjustment.Width = double.NaN;
          areaResults.Bounds.Size = adjustment;
          MergeSecondaryAxisSizeLimits( c.LayoutSizeLimits, minmax );
        }
        else
          layoutableAdded = false;
      }
      else
        layoutableAdded = false;

      if( !layoutableAdded )
      {
        // For example, a minimum of 30 against 10 remaining gives a needed height of 20, and the
        // larger of this and any earlier shortfall is kept.
        neededSpace.Height = System.Math.Max( minmax.MinSize.Height - remainingSpace.Height, neededSpace.Height );
        if( Limits.IsSizeValid( remainingSpace.Width ) )
          neededSpace.Width = System.Math.Max( minmax.MinSize.Width - remainingSpace.Width, neededSpace.Width );
      }

      return ( layoutableAdded );
    }

    /// <summary>
    /// Shrinks default-height children to absorb spaceToClip. Each child's share comes from
    /// ApplyWeightOnSpace, with the child's own weight subtracted from the total weight. That share
    /// is applied to the child's default height and snapped by the step rules. Children clamped at
    /// their minimum leave the pass, and children clamped at their maximum are set aside. Passes
    /// repeat while removal is still owed and the amount changed. The result is the negated total
    /// adjustment, and unassignedSpace is that result minus spaceToClip.
    /// </summary>
    protected override double LayoutDistributeDefaultSpace( LayoutableCollection layoutables, double space, double spaceToClip,
      double weight, double inverseWeight,
      out double unassignedSpace )
    {
      int i;
      int count;
      double prevAmountToAssignOrRemove;
      double amountToAssignOrRemove;
      double amountToRemove = 0d;
      double proportionalWeight;
      double itemWeight;
      double min;
      double max;
      double defaultDistributableSpace;
      double dist;
      double clip;
      double posDelta;
      double negDelta;
      double remainder;
      double newAmount;
      ILayoutable layoutable;
      Area area;
      MinMax minmax;
      AreaResults areaResults;

      // Because some items may be clipped, they are kept in this collection to be
      // added back to the distribution collection if the amount to remove becomes externally valid.
      LayoutableCollection substractedLayoutables = new LayoutableCollection();

      // Because some items may not be clipped during this distribution, they are kept in this collection.
      // If the amount to remove for the layout becomes valid to remove this value, these items are 
      // added back to the distribution collection.
      LayoutableCollection excludedLayoutables = new LayoutableCollection();

      // Sorts by ascending minimum height, and by descending maximum height on ties. Children are
      // then visited from the end of the list.
      InsertionSort.Sort( layoutables, MinMaxAscendingOrder );

      // The amount still to remove is held as a negative number.
      amountToAssignOrRemove = -spaceToClip;
      proportionalWeight = inverseWeight;
      defaultDistributableSpace = 0;
      do
      {
        prevAmountToAssignOrRemove = amountToAssignOrRemove;
        space = proportionalWeight;
        amountToRemove = 0;
        count = layoutables.Count;
        for( i = count - 1; i >= 0; i-- )
        {
          layoutable = layoutables[ i ];
          area = layoutable.Area;
          areaResults = layoutable.Results;
          minmax = areaResults.MinMax;
          min = minmax.MinSize.Height;
          max = minmax.MaxSize.Height;
          dist = minmax.DefaultSize.Height;
          itemWeight = weight - area.VerticalWeight;
          remainder = areaResults.Bounds.Height;
          clip = areaResults.Adjustment;

          // A child carrying the entire weight would get a zero item weight, so it uses the total
          // weight instead.
          if( itemWeight == 0 )
          {
            itemWeight = weight;
          }

          // The clip is the change from the default height. After snapping, it becomes the
          // difference between the snapped height and the default.
          clip = this.ApplyWeightOnSpace( itemWeight, space, amountToAssignOrRemove );

          newAmount = ( dist + clip );
          remainder = dist;
          double snappedBy = area.VerticalStepRules.Snap( ref remainder, clip, out negDelta, out posDelta, min, max );
          clip = remainder - dist;

          areaResults.RemainingSpace = snappedBy;
          areaResults.NegativeDelta = negDelta;
          areaResults.PositiveDelta = posDelta;

          // The child hit its minimum: its clip is booked, it moves to the subtracted list, its
          // share leaves the pending amount and weight, and i = -1 ends the pass once this child's
          // results are stored.
          if( ( ( newAmount < min ) && ( remainder == min ) ) )
          {
            // Amount was clipped, and is removed from the remaining layout.
            defaultDistributableSpace += clip;

            // Remove the size of the area from the remaining size.
            areaResults.RemainingSpace = ( newAmount - remainder );

            layoutables.RemoveAt( i );
            substractedLayoutables.Add( layoutable );

            amountToAssignOrRemove -= clip;
            proportionalWeight -= itemWeight;

            // The child hit its maximum: it is set aside, and every subtracted child rejoins with
            // its adjustment and weight restored, because the shares for the others have changed.
            i = -1;
          }
          else if( ( newAmount > max ) && ( remainder == max ) )
          {
            // We want to avoid extra space unsigned in the total amount to be 
            // removed from the remaining layout default areas.
            defaultDistributableSpace -= clip;

            // Remove the size of the area from the remaining size.
            areaResults.RemainingSpace = ( newAmount - remainder );

            layoutables.RemoveAt( i );
            count--;
            excludedLayoutables.Add( layoutable );

            // Since the amount required to distribute or take away from the 
            // remaining items has changed, all items must be redistributed.
            i = substractedLayoutables.Count - 1;
            for( ; i >= 0; i-- )
            {
              layoutable = substractedLayoutables[ i ];
              amountToAssignOrRemove -= layoutable.Results.Adjustment;
              defaultDistributableSpace += layoutable.Results.Adjustment;
              proportionalWeight += layoutable.Area.VerticalWeight;
              layoutables.Insert( count, layoutable );
            }

            substractedLayoutables.Clear();

            amountToAssignOrRemove -= clip;
            proportionalWeight -= itemWeight;

            i = -1;
          }

          // These lines run for every child visited, including one that just left the list, so its
          // final height and clip are always recorded.
          areaResults.Bounds.Height = remainder; ;
          areaResults.Adjustment = clip;
          amountToRemove += clip;
        }

        // Remove the remainingSpace from the total to proceed to the layout.
        if( amountToAssignOrRemove > -GroupLayouter.Zero )
        {
          i = excludedLayoutables.Count - 1;
          for( ; i >= 0; i-- )
          {
            layoutable = excludedLayoutables[ i ];
            amountToAssignOrRemove -= layoutable.Results.Adjustment;
            defaultDistributableSpace += layoutable.Results.Adjustment;
            proportionalWeight += layoutable.Area.VerticalWeight;
            layoutables.Add( layoutable );
          }

          excludedLayoutables.Clear();
        }
      }
      while( ( amountToAssignOrRemove <= -GroupLayouter.Zero ) && ( prevAmountToAssignOrRemove != amountToAssignOrRemove ) );

      // Sums the clips booked for removed children and those of the last pass, then flips the sign
      // to report the total height change.
      defaultDistributableSpace = -( defaultDistributableSpace + amountToRemove );
      unassignedSpace = defaultDistributableSpace - ( spaceToClip );

      return ( defaultDistributableSpace );
    }

    /// <summary>
    /// Shares space among weighted children in proportion to weight through ApplyWeightOnSpace,
    /// snapping each share with the step rules. Children clamped at their minimum take that height
    /// out of the pool and weight, and the pass restarts. Children clamped at their maximum are set
    /// aside, and the clamped-at-minimum children rejoin. It returns true while the pool stays at
    /// or above Zero, and unassignedSpace is what the clamped heights and the last pass's heights
    /// leave unspent.
    /// </summary>
    protected override bool LayoutDistributeWeightedSpace( LayoutableCollection layoutables, double space, double weight,
      bool distributeClippedSpace, out double unassignedSpace )
    {
      bool totalDistributed;
      int i;
      int count;
      double prevSpace;
      double proportionalWeight;
      double verticalWeight;
      double amountRequired;
      double amountToSpend;
      double min;
      double max;
      double spendingRequired;
      double spentAmount;
      double clip;
      double posDelta;
      double negDelta;
      double newAmount;
      int stepIndex;
      ILayoutable layoutable;
      Area area;
      MinMax minmax;
      AreaResults areaResults;

      // Because some items may be clipped, they are kept in this collection to be
      // added back to the distribution collection if the amount to remove becomes externally valid.
      LayoutableCollection substractedLayoutables = new LayoutableCollection();

      // Because some items may not be clipped during this distribution, they are kept in this collection.
      // If the amount to remove for the layout becomes valid to remove this value, these items are 
      // added back to the distribution collection.
      LayoutableCollection excludedLayoutables = new LayoutableCollection();

      InsertionSort.Sort( layoutables, MinMaxAscendingOrder );

      prevSpace = space;
      proportionalWeight = weight;
      amountToSpend = 0d;
      do
      {
        amountRequired = prevSpace;
        weight = proportionalWeight;
        spentAmount = 0;
        count = layoutables.Count;
        for( i = count - 1; i >= 0; i-- )
        {
          layoutable = layoutables[ i ];
          area = layoutable.Area;
          areaResults = layoutable.Results;
          minmax = areaResults.MinMax;
          min = minmax.MinSize.Height;
          max = minmax.MaxSize.Height;
          verticalWeight = area.VerticalWeight;
          spendingRequired = areaResults.Bounds.Height;
          // The weighted share is kept in newAmount, so it can be compared with the snapped height
          // in spendingRequired.
          spendingRequired = newAmount = this.ApplyWeightOnSpace( verticalWeight, weight, amountRequired );

          double snappedBy = area.VerticalStepRules.Snap( ref spendingRequired, out negDelta, out posDelta, out stepIndex, min, max );

          areaResults.RemainingSpace = snappedBy;
          areaResults.NegativeDelta = negDelta;
          areaResults.PositiveDelta = posDelta;

          // For example, a share of 20 snapped up to a minimum of 30 means the child is given 30,
          // and 30 leaves the pool.
          if( newAmount < min && spendingRequired == min )
          {
            //Amount was clipped, and is removed from the remaining layout.
            amountToSpend += spendingRequired;

            //Remove the size of the area from the remaining size.
            areaResults.RemainingSpace = ( newAmount - spendingRequired );

            layoutables.RemoveAt( i );
            substractedLayoutables.Add( layoutable );

            prevSpace -= spendingRequired;
            proportionalWeight -= verticalWeight;

            i = -1;
          }
          else if( newAmount > max && spendingRequired == max )
          {
            //We want to avoid extra space unsigned in the total amount to be removed from the remaining layout default areas.
            amountToSpend += spendingRequired;

            //Remove the size of the area from the remaining size.
            areaResults.RemainingSpace = ( newAmount - spendingRequired );

            layoutables.RemoveAt( i );
            count--;
            excludedLayoutables.Add( layoutable );

            //Since the amount required to distribute or take away from the remaining items has changed, all items must be redistributed.
            i = substractedLayoutables.Count - 1;
            for( ; i >= 0; i-- )
            {
              layoutable = substractedLayoutables[ i ];
              prevSpace += layoutable.Results.Bounds.Height;
              amountToSpend -= layoutable.Results.Bounds.Height;
              proportionalWeight += layoutable.Area.VerticalWeight;
              layoutables.Insert( count, layoutable );
            }

            substractedLayoutables.Clear();

            prevSpace -= spendingRequired;
            proportionalWeight -= verticalWeight;

            i = -1;
          }

          // Runs for every child visited, so the child that ended the pass also gets its snapped
          // height and is counted in spentAmount.
          areaResults.Bounds.Height = spendingRequired;
          spentAmount += spendingRequired;
        }

        //Remove the remainingSpace from the total to proceed to the layout.
        if( prevSpace < GroupLayouter.Zero )
        {
          i = excludedLayoutables.Count - 1;
          for( ; i >= 0; i-- )
          {
            layoutable = excludedLayoutables[ i ];
            prevSpace += layoutable.Results.Bounds.Height;
            amountToSpend -= layoutable.Results.Bounds.Height;
            proportionalWeight += layoutable.Area.VerticalWeight;
            layoutables.Add( layoutable );
          }

          excludedLayoutables.Clear();
        }
      }
      while( ( prevSpace >= GroupLayouter.Zero ) && ( amountRequired != prevSpace ) );

      // amountToSpend now includes the last pass's heights, so the unassigned value is the space
      // left over after every assigned height.
      totalDistributed = prevSpace >= GroupLayouter.Zero;
      amountToSpend = ( amountToSpend + spentAmount );
      unassignedSpace = space - ( amountToSpend );

      return ( totalDistributed );
    }

    /// <summary>
    /// Hands leftover space to children one step at a time, growing them when the space is positive
    /// and shrinking them when it is negative. Each step is the delta stored by the last snap.
    /// Children are ordered with the base remainder-delta comparers. When distributeAllSpace is
    /// set, a changed height is re-snapped, must land exactly on a step, and gets fresh deltas, and
    /// passes repeat while any height changes. It returns the space still unassigned.
    /// </summary>
    protected override double LayoutDistributeRemainingSpace( LayoutableCollection layoutables, double space,
      bool distributeAllSpace )
    {
      // Nothing to distribute, so no child is touched.
      if( space == 0 )
        return ( space );

      int i;
      int count = layoutables.Count;
      ILayoutable layoutable;
      Area area;
      AreaResults areaResults;
      MinMax minmax;
      double oldSpace;
      bool changed;

      oldSpace = space;
      do
      {
        changed = false;
        if( space < 0 )
          InsertionSort.Sort( layoutables, GroupLayouter.RemainderDeltaAscendingOrder );
        else
          InsertionSort.Sort( layoutables, GroupLayouter.RemainderDeltaDescendingOrder );

        for( i = 0; i < count; i++ )
        {
          layoutable = layoutables[ i ];
          area = layoutable.Area;
          areaResults = layoutable.Results;
          minmax = areaResults.MinMax;
          var negativeDelta = areaResults.NegativeDelta;
          var positiveDelta = areaResults.PositiveDelta;
          var delta = double.NaN;
          var height = areaResults.Bounds.Height;

          // Only children that can still move in the needed direction, above their minimum or
          // below their maximum, are stepped.
          if(
            ( space < 0 && height > minmax.MinSize.Height ) ||
            ( space > 0 && height < minmax.MaxSize.Height )
            )
          {
            bool spaceOk;
            if( space < 0 )
            {
              // The remainder has crossed zero, so any further step would overshoot. Clearing
              // distributeAllSpace also ends the outer loop.
              if( oldSpace >= 0 )
              {
                distributeAllSpace = false;
                break;
              }
              delta = negativeDelta;
              // For example, with oldSpace -5 and a step of -3, the step fits: the height shrinks
              // by 3 and -2 is left.
              spaceOk = ( oldSpace <= delta );
            }
            else
            {
              if( oldSpace <= 0 )
              {
                distributeAllSpace = false;
                break;
              }
              delta = positiveDelta;
              spaceOk = ( oldSpace >= delta );
            }

            // A step that would overshoot stops the distribution unless all space must be given
            // out.
            if( !spaceOk && !distributeAllSpace )
              break;

            height += delta;
            oldSpace -= delta;

            if( distributeAllSpace )
            {
              double remainder;

              int stepIndex;
              remainder = area.VerticalStepRules.Snap( ref height, out negativeDelta, out positiveDelta, out stepIndex, minmax.MinSize.Height, minmax.MaxSize.Height );

              // After a whole step the height must sit exactly on a step rule. Anything else
              // throws an InvalidOperationException.
              if( remainder != 0 )
                throw new InvalidOperationException();

              areaResults.RemainingSpace = remainder;
              areaResults.NegativeDelta = negativeDelta;
              areaResults.PositiveDelta = positiveDelta;
            }

            changed |= ( areaResults.Bounds.Height != height );
            areaResults.Bounds.Height = height;
          }
        }
      }
      while( distributeAllSpace && changed );
      return ( oldSpace );
    }

    /// <summary>
    /// Places the children along a cursor that starts at the inner top edge, or at the inner bottom
    /// edge when the group is bottom-to-top. Non-auto-layout children get the whole control
    /// rectangle. When a child's layout fails, the result depends on whether cutOff was set on
    /// entry: if it was, the child is removed from the group and cutOff is reported, otherwise the
    /// group fails. In both cases the child's needed space is merged and placement stops.
    /// Successful children add their spacing and limits to control.LayoutSizeLimits.
    /// </summary>
    protected virtual bool LayoutAssignBounds( Control control, ILayoutable groupLayoutable, GroupArea groupArea, ref bool cutOff,
      ref SizeD neededSpace, LayoutableCollection parentList, object context )
    {
      bool groupLayedOut = true;
      bool cutOffLastLayedOut = cutOff;
      Layouter layouter;
      Area area;
      AreaResults areaResults;
      SizeLimits sizelimits;
      PointD childOffset;
      RectangleD offset;
      RectangleD childBounds;
      IPositionedEnumerator positionedSpacing = null;
      float spacing = 0;
      var headerfooterSpacingValue = 0.0f;
      cutOff = false;
      // Stacking runs downward unless the group area asks for bottom-to-top.
      bool topToBottom = ( !groupArea.BottomToTop );
      childOffset = new PointD();
      offset = Limits.EmptyBounds;
      offset.X = ( control.Rectangle.Left + control.Margins.Left );

      if( topToBottom )
      {
        offset.Y = ( control.Rectangle.Top + control.Margins.Top ) - spacing;

        childOffset.X = ( control.Rectangle.Left + control.Margins.Left );
        childOffset.Y = ( control.Rectangle.Top + control.Margins.Top ) - spacing;
      }
      else
      {
        offset.Y = ( control.Rectangle.Bottom - control.Margins.Bottom ) + spacing;

        childOffset.X = ( control.Rectangle.Left + control.Margins.Left );
        childOffset.Y = ( control.Rectangle.Bottom - control.Margins.Bottom ) + spacing;
      }

      // Inner size inside the margins. For example, a width of 200 with margins of 10 and 10
      // leaves 180 for children whose width is still unresolved.
      SizeD maxSize = new SizeD(
        control.Rectangle.Width - ( control.Margins.Left + control.Margins.Right ),
        control.Rectangle.Height - ( control.Margins.Top + control.Margins.Bottom ) );
      double finalMaxWidth = maxSize.Width;

      groupLayedOut = true;

      LayoutableEnumerator enumerator = new LayoutableEnumerator( control.Layoutables, control.Header, control.Footer );
      enumerator.Reset();

      ILayoutable layoutable;

      bool manualLayout;
      while( enumerator.MoveNext() )
      {
        layoutable = ( ILayoutable )enumerator.Current;
        area = layoutable.Area;
        areaResults = layoutable.Results;
        sizelimits = areaResults.SizeLimits;
        layouter = area.Layouter;
        childBounds = areaResults.Bounds;

        if( !AreaLayouter.IsAutoLayout( area, areaResults, out manualLayout ) )
        {
          offset = control.Rectangle;
          layouter.Layout( context, layoutable, parentList, offset );
        }
        else
        {
          spacing = GetSpacingValue( ref positionedSpacing, ref headerfooterSpacingValue, groupArea, control.GroupResults, enumerator.HeaderFooter,
                                     layoutable, enumerator.Header, enumerator.Footer );

          // The footer gets no spacing before it when the enumerator is at the header or footer.
          if( enumerator.HeaderFooter && ( layoutable == enumerator.Footer ) )
          {
            spacing = 0f;
          }

          // Negative spacing moves the cursor upward in bottom-to-top layouts.
          if( !topToBottom )
            spacing = -spacing;

          // A width left NaN by triage becomes the full inner width, snapped to the horizontal
          // step rules when the area asks for it.
          if( Limits.IsSizeInvalid( childBounds.Width ) )
          {
            double finalWidth = finalMaxWidth;

            StepRuleCollection hRules = area.HorizontalStepRules;
            if( ( area.UseStepRuleOnSecondaryAxis ) && ( hRules.Count > 0 ) )
            {
              hRules.Snap( ref finalWidth, sizelimits.MinSize.Width, sizelimits.MaxSize.Width );
            }
            childBounds.Width = finalWidth;
          }

          offset.Width = childBounds.Width;
          offset.Height = childBounds.Height;

          childOffset.Y = childOffset.Y + spacing;

          if( layoutable != enumerator.Footer )
          {
            offset.Location = childOffset;

            // Going upward, the cursor marks the child's bottom edge, so the child's height is
            // subtracted to get its top.
            if( !topToBottom )
              offset.Y = offset.Y - offset.Height;
          }
          else
          {
            if( topToBottom )
            {
              // The footer is pinned to the far inner edge instead of following the cursor. For
              // example, with a bottom of 500, a margin of 20, a height of 30 and no spacing, Y is
              // 450.
              offset.Y = ( control.Rectangle.Bottom - control.Margins.Bottom ) + spacing;
              offset.Y = offset.Y - offset.Height;
            }
            else
            {
              offset.Y = ( control.Rectangle.Top + control.Margins.Top ) - spacing;
            }
          }

          // A manually laid-out child receives the whole control rectangle as its offset.
          if( manualLayout )
          {
            offset = control.Rectangle;
          }

          if( !layouter.Layout( context, layoutable, area, sizelimits, parentList, offset, out childBounds ) )
          {
            if( cutOffLastLayedOut )
            {
              groupLayedOut = RemoveLayoutablesFromGroup( groupLayoutable, layoutable, -1, control.GroupResults.KeepTogether, control.GroupResults.AreaUsedAsConstraints,
                ref control.NeededSpace, control.GroupArea, control.GroupResults, ref control.Header, ref control.Footer, control.GroupResults.MinMax,
                  LayoutPhase.Layout, parentList, context );
              cutOff = true;
            }
            else
              groupLayedOut = false;

            neededSpace.Width = System.Math.Max( areaResults.NeededSpace.Width, neededSpace.Width );
            neededSpace.Height = System.Math.Max( areaResults.NeededSpace.Height, neededSpace.Height );

            break;
          }
          else if( ( areaResults.NeededSpace.Width > 0d ) || ( areaResults.NeededSpace.Height > 0d ) )
          {
            neededSpace.Width = System.Math.Max( areaResults.NeededSpace.Width, neededSpace.Width );
            neededSpace.Height = System.Math.Max( areaResults.NeededSpace.Height, neededSpace.Height );
          }

          // The spacing is added back with a positive sign in both directions before the child's
          // limits are merged.
          control.LayoutSizeLimits.Add( 0d, topToBottom ? spacing : -spacing );
          MergeSizeLimits( control.LayoutSizeLimits, sizelimits );

          // The cursor advances by the child's height, except after the footer, which is not
          // placed at the cursor.
          if( topToBottom )
          {
            if( layoutable != enumerator.Footer )
              childOffset.Y = childOffset.Y + offset.Height;
          }
          else
          {
            if( layoutable != enumerator.Footer )
              childOffset.Y = childOffset.Y - offset.Height;
          }
        }
      }

      return ( groupLayedOut );

    }

    /// <summary>
    /// Shared comparer instance used to sort before both weighted distributions.
    /// </summary>
    protected static MinMaxAscendingComparer MinMaxAscendingOrder = new MinMaxAscendingComparer();

    /// <summary>
    /// Orders children by ascending minimum height, and breaks ties by descending maximum height.
    /// For example, (min 10, max 50) comes before (min 10, max 20), which comes before (min 20, max
    /// 30).
    /// </summary>
    protected class MinMaxAscendingComparer : IComparer
    {
      public int Compare( Object x, Object y )
      {
        int order;
        ILayoutable layoutable1 = ( ILayoutable )x;
        ILayoutable layoutable2 = ( ILayoutable )y;
        AreaResults areaResults1 = layoutable1.Results;
        AreaResults areaResults2 = layoutable2.Results;
        MinMax minmax1 = areaResults1.MinMax;
        MinMax minmax2 = areaResults2.MinMax;

        order = FloatingPoint.Compare( minmax1.MinSize.Height, minmax2.MinSize.Height );

        if( order == 0 )
          order = FloatingPoint.Compare( minmax2.MaxSize.Height, minmax1.MaxSize.Height );

        return ( order );
      }
    }
  }
}
