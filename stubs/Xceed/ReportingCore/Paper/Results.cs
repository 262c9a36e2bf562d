/*
 * Stand-in for the Xceed reporting core's layout areas and results (Xceed.Reporting.Paper
 * GroupArea, AreaResults, GroupAreaResults and their callback interfaces): the values a layouter
 * reads and writes while it places an element. Posting results stores them and, where they did
 * not fit, calls the layoutable back through the matching interface; a callback that asks for a
 * restart makes the layouter try again, as many times as the callbacks want.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	internal class AreaResults
	{
		public interface IInadequateSizeLimitsPosted { void OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs ); }
		public interface ICutOff { void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs ); }
		public interface ILayoutCompleted { }

		public RectangleD Bounds = Limits.InvalidBounds;
		public MinMax MinMax = new MinMax();
		public SizeLimits SizeLimits = new SizeLimits();
		public SizeLimits Constraints = new SizeLimits();
		public SizeD NeededSpace;
		public double RemainingSpace;
		public double Adjustment;
		public double NegativeDelta;
		public double PositiveDelta;
		public Axis AspectAxis;
		public bool Fit = true;
		public bool IsUnderAutoLayoutControl = true;
		protected int SizeLimitsFailureCountInternal;

		public AreaResults() { }

		public int SizeLimitsFailureCount { get { return this.SizeLimitsFailureCountInternal; } }

		public void ResetSizeLimitsFailureCount() { this.SizeLimitsFailureCountInternal = 0; }

		/// <summary>Stores the size limits found; returns whether the layouter must ask again.</summary>
		public bool PostSizeLimitsResults( ILayoutable layoutable, SizeLimits sizeLimits, bool fit, SizeLimits constraints, Axis aspectAxis, SizeD neededSpace,
			bool isAutoLayout, LayoutableCollection parentList, object context )
		{
			if( !object.ReferenceEquals( sizeLimits, this.SizeLimits ) )
				this.SizeLimits.CopyFrom( sizeLimits );
			this.MinMax.CopyFrom( sizeLimits );
			if( constraints != null ) this.Constraints.CopyFrom( constraints );
			this.AspectAxis = aspectAxis;
			this.Fit = fit;
			this.NeededSpace = neededSpace;
			if( fit )
				return false;

			this.SizeLimitsFailureCountInternal++;
			IInadequateSizeLimitsPosted handler = layoutable as IInadequateSizeLimitsPosted;
			if( handler == null )
				return false;
			SizeLimitsPostedEventArgs eventArgs = new SizeLimitsPostedEventArgs( layoutable, sizeLimits, fit, neededSpace, this.SizeLimitsFailureCountInternal, parentList, context );
			handler.OnInadequateSizeLimitsPosted( this, eventArgs );
			this.Fit = eventArgs.Fit;
			this.NeededSpace = eventArgs.NeededSpace;
			return eventArgs.Restart;
		}

		/// <summary>Stores the bounds assigned; returns whether the layouter must lay out again.</summary>
		public bool PostLayoutResults( ILayoutable layoutable, RectangleD bounds, bool fit, SizeD neededSpace, LayoutableCollection parentList, object context )
		{
			this.Bounds = bounds;
			this.Fit = fit;
			this.NeededSpace = neededSpace;
			return false;
		}

		/// <summary>Tells the layoutable it was cut off the current page.</summary>
		public void TriggerCutOff( LayoutEventArgs eventArgs )
		{
			ICutOff handler = eventArgs.Layoutable as ICutOff;
			if( handler != null )
				handler.OnCutOff( this, eventArgs );
		}

		public void TriggerCutOff( ILayoutable layoutable, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
		{
			this.TriggerCutOff( new LayoutEventArgs( layoutable, layoutPhase, parentList, context ) );
		}
	}

	internal class GroupAreaResults : AreaResults
	{
		public interface IPartialChildrenSizeLimitsPosted { void OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs ); }
		public interface IKeepTogetherFailed { void OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs ); }
		public interface IAllChildrenCutOff { void OnAllChildrenCutOff( GroupAreaResults sender, LayoutEventArgs eventArgs ); }
		public interface INewIntermediateLayoutablePosted { void OnNewIntermediateLayoutablePosted( GroupAreaResults sender, IntermediateLayoutableEventArgs eventArgs ); }

		public bool KeepTogether;
		public bool AreaUsedAsConstraints;
		public bool RemovedChildrenSizeLimitsUsed;
		public ILayoutable CutoffLayoutable;
		public IListPosition SpacingPosition;
		public IListPosition MaxPrimaryAxisItemsPosition;
		public IList Layoutables = new LayoutableCollection();
		protected int KeepTogetherFailureCount;

		public GroupAreaResults() { }

		/// <summary>
		/// Tells the group its children did not fit together; returns whether the failure stands
		/// (the group was not kept together).
		/// </summary>
		public bool PostKeepTogetherResults( ILayoutable layoutable, bool keepTogether, KeepTogetherData data, System.Drawing.SizeF neededSpace,
			LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
		{
			this.KeepTogetherFailureCount++;
			IKeepTogetherFailed handler = layoutable as IKeepTogetherFailed;
			KeepTogetherEventArgs eventArgs = new KeepTogetherEventArgs( layoutable, false, this.KeepTogetherFailureCount, neededSpace, layoutPhase, parentList, context );
			eventArgs.KeepTogether = keepTogether;
			if( handler != null )
				handler.OnKeepTogetherFailed( this, eventArgs );
			return !eventArgs.KeptTogether;
		}

		/// <summary>Asks the group for an intermediate layoutable to hold part of its children.</summary>
		public ILayoutable PostNewIntermediateLayoutable( ILayoutable layoutable, GenericGroupLayoutable groupLayoutable, IList containingList,
			LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
		{
			IntermediateLayoutableEventArgs eventArgs = new IntermediateLayoutableEventArgs( layoutable, groupLayoutable, containingList, layoutPhase, parentList, context );
			INewIntermediateLayoutablePosted handler = layoutable as INewIntermediateLayoutablePosted;
			if( handler != null )
				handler.OnNewIntermediateLayoutablePosted( this, eventArgs );
			return eventArgs.IntermediateLayoutable ?? groupLayoutable;
		}
	}

	/// <summary>Group results whose layoutable list is shared with the group's area, not copied.</summary>
	internal class GroupAreaResultsNonCopying : GroupAreaResults
	{
		public GroupAreaResultsNonCopying() { }
	}

	/// <summary>A group's area: its children, header, footer and arrangement settings.</summary>
	internal class GroupArea : Area
	{
		public IList Layoutables = new LayoutableCollection();
		public ILayoutable Header;
		public ILayoutable Footer;
		public bool KeepTogether;
		public bool UseRemovedChildrenSizeLimits;
		public bool RightToLeft;
		public bool BottomToTop;
		public bool MinMaxIsBox = true;
		public bool ZeroMinMaxIsBox;
		public SpacingList HorizontalSpacing = ( SpacingList )Limits.DefaultHorizontalSpacing;
		public SpacingList VerticalSpacing = ( SpacingList )Limits.DefaultVerticalSpacing;
		public float HeaderHorizontalSpacing;
		public float FooterHorizontalSpacing;
		public float HeaderVerticalSpacing;
		public float FooterVerticalSpacing;
		public MaxItemsList MaxPrimaryAxisItemsList = Limits.DefaultMaxItems;
		public int MaxPrimaryAxisItems = Limits.UnlimitedItems;
		public int MaxSecondaryAxisItems = Limits.UnlimitedItems;
		public IListPosition MaxPrimaryAxisItemsPosition;
		public SizeLimitsInterpretation HorizontalSizeLimitsInterpretation;
		public SizeLimitsInterpretation VerticalSizeLimitsInterpretation;

		public GroupArea() { }
		public GroupArea( Layouter layouter ) : base( layouter ) { }

		public SpacingList Spacing
		{
			set { this.HorizontalSpacing = value; this.VerticalSpacing = value; }
		}

		public bool IsSizeLimitsInterpretation( SizeLimitsInterpretation interpretation )
		{
			return this.IsSizeLimitsInterpretation( Axis.Both, interpretation );
		}

		public SizeLimitsInterpretation SizeLimitsInterpretation
		{
			set { this.HorizontalSizeLimitsInterpretation = value; this.VerticalSizeLimitsInterpretation = value; }
		}

		public bool IsSizeLimitsInterpretation( Axis axis, SizeLimitsInterpretation interpretation )
		{
			if( ( axis & Axis.Horizontal ) != 0 && this.HorizontalSizeLimitsInterpretation != interpretation ) return false;
			if( ( axis & Axis.Vertical ) != 0 && this.VerticalSizeLimitsInterpretation != interpretation ) return false;
			return true;
		}
	}
}
