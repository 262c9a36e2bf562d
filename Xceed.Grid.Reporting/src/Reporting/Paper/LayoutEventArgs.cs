/*
 * Defines the argument objects passed with layout events, each carrying the layoutable, its parent
 * list, a caller context and the layout phase. RestartLayoutEventArgs adds a Restart switch that
 * the more specific arguments inherit. The size-limit, bounds and results arguments hold fit,
 * needed space and a failure count. Their Use methods copy these values, the restart switch and
 * the shared base fields from one argument type to another, so an outcome set on one event can be
 * carried into the next. The needed-space arguments also derive which axes are short of space.
 */
using System;
using System.Collections;


namespace Xceed.Reporting.Paper
{
	internal class LayoutEventArgs : EventArgs
	{
		public LayoutPhase     LayoutPhase;
		public ILayoutable     Layoutable;
		public LayoutableCollection ParentList;
		public object          Context;

		/// <summary>
		/// The caller supplies the phase; derived classes fix it where the event belongs to one
		/// phase.
		/// </summary>
		public LayoutEventArgs(ILayoutable layoutable, LayoutPhase layoutPhase, LayoutableCollection parentList, object context)
		{
			Layoutable  = layoutable;
			ParentList  = parentList;
			Context     = context;
            LayoutPhase = layoutPhase;
		}
	}


	internal class RestartLayoutEventArgs : LayoutEventArgs
	{
		public bool Restart;

		/// <summary>
		/// Restart starts out false unless the other constructor is used.
		/// </summary>
		public RestartLayoutEventArgs(ILayoutable layoutable, LayoutPhase layoutPhase, LayoutableCollection parentList, object context) : this(layoutable, false, layoutPhase, parentList, context)
		{
		}

		public RestartLayoutEventArgs(ILayoutable layoutable, bool restart, LayoutPhase layoutPhase, LayoutableCollection parentList, object context) : base(layoutable, layoutPhase, parentList, context)
		{
			Restart = restart;
		}
	}


	/// <summary>
	/// Created in the Layout phase.
	/// </summary>
	internal class BoundsAssignedEventArgs : RestartLayoutEventArgs
	{
		public RectangleD Bounds;
		public bool 	  Fit;
		public SizeD      NeededSpace;
		public int        FailureCount;

		public BoundsAssignedEventArgs(ILayoutable layoutable, RectangleD bounds, bool fit, SizeD neededSpace, int failureCount, 
			LayoutableCollection parentList, object context) : base(layoutable, LayoutPhase.Layout, parentList, context)
		{
			Bounds       = bounds;
			Fit          = fit;
			NeededSpace  = neededSpace;
			FailureCount = failureCount;
		}

		/// <summary>
		/// Copies the bounds outcome, the restart switch and the shared fields from a results
		/// argument; LayoutPhase is not copied and keeps its current value.
		/// </summary>
		public void Use(LayoutResultsEventArgs eventArgs)
		{
			Bounds       = eventArgs.Bounds;
			Fit          = eventArgs.Fit;
			NeededSpace  = eventArgs.NeededSpace;
			FailureCount = eventArgs.FailureCount;

			Layoutable   = eventArgs.Layoutable;
			Restart      = eventArgs.Restart;
			ParentList   = eventArgs.ParentList;
			Context      = eventArgs.Context;
		}
	}


	/// <summary>
	/// Created in the AskSizeLimits phase with Restart false.
	/// </summary>
	internal class ChildrenSizeLimitsPostedEventArgs : RestartLayoutEventArgs
	{
		public ILayoutable CutOffPoint;
		public SizeD NeededSpace;

		public ChildrenSizeLimitsPostedEventArgs(ILayoutable layoutable, ILayoutable cutOffPoint, SizeD neededSpace, 
			LayoutableCollection parentList, object context) : base(layoutable, false, LayoutPhase.AskSizeLimits, parentList, context)
		{
			CutOffPoint = cutOffPoint;
			NeededSpace = neededSpace;
		}

		/// <summary>
		/// Sets Horizontal for a positive needed width and Vertical for a positive needed height;
		/// zero or negative parts add nothing, so needed space (0, 12.5) yields Vertical alone.
		/// </summary>
		public Axis NeededSpaceAxes
		{
			get
			{
				Axis axes = Axis.None;
				if (NeededSpace.Width > 0)
					axes |= Axis.Horizontal;
				if (NeededSpace.Height > 0)
					axes |= Axis.Vertical;

				return axes;
			}
		}
	}


	internal class GetMinMaxEventArgs : LayoutEventArgs
	{
		public MinMax SizeLimits;
		public MinMax Constraints;

        public GetMinMaxEventArgs(ILayoutable layoutable, MinMax sizeLimits, MinMax constraints, LayoutPhase layoutPhase, LayoutableCollection parentList, object context) : base(layoutable, layoutPhase, parentList, context)
		{
			this.SizeLimits = sizeLimits;
			Constraints = constraints;
		}
	}


	internal class IntermediateLayoutableEventArgs : LayoutEventArgs
	{
		public IList ContainingList;
		/// <summary>
		/// The constructor stores the same group in both intermediate fields;
		/// IntermediateLayoutable is typed as any layoutable and can be reassigned on its own.
		/// </summary>
		public GenericGroupLayoutable IntermediateGroupLayoutable;
		public ILayoutable  IntermediateLayoutable;

		public IntermediateLayoutableEventArgs(ILayoutable layoutable, GenericGroupLayoutable groupLayoutable, IList containingList, LayoutPhase layoutPhase, LayoutableCollection parentList, object context) : base(layoutable, layoutPhase, parentList, context)
		{
			IntermediateGroupLayoutable = groupLayoutable;
			IntermediateLayoutable      = groupLayoutable;
			ContainingList              = containingList;
		}
	}


	internal class KeepTogetherEventArgs : LayoutEventArgs
	{
		public bool KeepTogether;
		public bool KeptTogether;
		public int FailureCount;
		public SizeD NeededSpace;

		public KeepTogetherEventArgs(ILayoutable layoutable, bool keptTogether, int failureCount, SizeD neededSpace, LayoutPhase layoutPhase, LayoutableCollection parentList, object context) 
			: base(layoutable, layoutPhase, parentList, context)
		{
			// KeepTogether always starts true, independent of the keptTogether argument.
			KeepTogether = true;
			KeptTogether = keptTogether;
			FailureCount = failureCount;
			NeededSpace  = neededSpace;
		}

		/// <summary>
		/// Same rule as ChildrenSizeLimitsPostedEventArgs: one axis per positive part of
		/// NeededSpace.
		/// </summary>
		public Axis NeededSpaceAxes
		{
			get
			{
				Axis axes = Axis.None;
				if (NeededSpace.Width > 0)
					axes |= Axis.Horizontal;
				if (NeededSpace.Height > 0)
					axes |= Axis.Vertical;

				return axes;
			}
		}
	}


	internal class LayoutResultsEventArgs : RestartLayoutEventArgs
	{
		public SizeLimits SizeLimits;
		public RectangleD Bounds;
		public bool Fit;
		public SizeD NeededSpace;
		public int   FailureCount;

        /// <summary>
        /// Combines the size-limit outcome of a posting event with bounds given separately; phase
        /// and restart also come from that event.
        /// </summary>
        public LayoutResultsEventArgs(SizeLimitsPostedEventArgs eventArgs, RectangleD bounds) : base(eventArgs.Layoutable, eventArgs.Restart, eventArgs.LayoutPhase, eventArgs.ParentList, eventArgs.Context)
		{
			SizeLimits = eventArgs.SizeLimits;
			Bounds = bounds;
			Fit = eventArgs.Fit;
			NeededSpace = eventArgs.NeededSpace;
			FailureCount = eventArgs.FailureCount;
		}

        /// <summary>
        /// Takes the bounds outcome and phase from a bounds event and the size limits from the
        /// caller.
        /// </summary>
        public LayoutResultsEventArgs(BoundsAssignedEventArgs eventArgs, SizeLimits sizeLimits) : base(eventArgs.Layoutable, eventArgs.Restart, eventArgs.LayoutPhase, eventArgs.ParentList, eventArgs.Context)
		{
			SizeLimits = sizeLimits;
            Bounds = eventArgs.Bounds;
			Fit = eventArgs.Fit;
			NeededSpace = eventArgs.NeededSpace;
			FailureCount = eventArgs.FailureCount;
		}

		/// <summary>
		/// Restart defaults to false here; the next overload sets it explicitly.
		/// </summary>
		public LayoutResultsEventArgs(ILayoutable layoutable, SizeLimits sizeLimits, RectangleD bounds, bool fit, SizeD neededSpace, int failureCount, LayoutPhase layoutPhase, LayoutableCollection parentList, object context) : base(layoutable, layoutPhase, parentList, context)
		{
			SizeLimits = sizeLimits;
			Bounds = bounds;
			Fit = fit;
			NeededSpace = neededSpace;
			FailureCount = failureCount;
		}

		public LayoutResultsEventArgs(ILayoutable layoutable, SizeLimits sizeLimits, RectangleD bounds, bool fit, SizeD neededSpace, int failureCount, bool restart, LayoutPhase layoutPhase, LayoutableCollection parentList, object context) : base(layoutable, restart, layoutPhase, parentList, context)
		{
			SizeLimits = sizeLimits;
			Bounds = bounds;
			Fit = fit;
			NeededSpace = neededSpace;
			FailureCount = failureCount;
		}

		/// <summary>
		/// Copies the limits into the existing SizeLimits object through CopyFrom rather than
		/// replacing the reference; Bounds and LayoutPhase keep their values.
		/// </summary>
		public void Use(SizeLimitsPostedEventArgs eventArgs)
		{
			SizeLimits.CopyFrom(eventArgs.SizeLimits);
			Fit          = eventArgs.Fit;
			NeededSpace  = eventArgs.NeededSpace;
			FailureCount = eventArgs.FailureCount;

			Layoutable   = eventArgs.Layoutable;
			Restart      = eventArgs.Restart;
			ParentList   = eventArgs.ParentList;
			Context      = eventArgs.Context;
		}

		/// <summary>
		/// Counterpart of the method above for a bounds event: SizeLimits and LayoutPhase keep
		/// their values.
		/// </summary>
		public void Use(BoundsAssignedEventArgs eventArgs)
		{
			Bounds       = eventArgs.Bounds;
			Fit          = eventArgs.Fit;
			NeededSpace  = eventArgs.NeededSpace;
			FailureCount = eventArgs.FailureCount;

			Layoutable   = eventArgs.Layoutable;
			Restart      = eventArgs.Restart;
			ParentList   = eventArgs.ParentList;
			Context      = eventArgs.Context;
		}
	}


	internal class SizeLimitsPostedEventArgs : RestartLayoutEventArgs
	{
		public SizeLimits SizeLimits;
		public bool Fit;
		public SizeD NeededSpace;
		public int   FailureCount;

        /// <summary>
        /// Always created in the AskSizeLimits phase with Restart false; the limits are held in a
        /// new SizeLimits built from the given MinMax.
        /// </summary>
        public SizeLimitsPostedEventArgs(ILayoutable layoutable, MinMax sizeLimits, bool fit, SizeD neededSpace, int failureCount, LayoutableCollection parentList, object context) : base(layoutable, false, LayoutPhase.AskSizeLimits, parentList, context)
		{
			SizeLimits = new SizeLimits(sizeLimits);
			Fit = fit;
			NeededSpace = neededSpace;
			FailureCount = failureCount;
		}

		/// <summary>
		/// Fills the SizeLimits object created by the constructor through CopyFrom; the results
		/// argument's Bounds has no counterpart here and is not taken.
		/// </summary>
		public void Use(LayoutResultsEventArgs eventArgs)
		{
			SizeLimits.CopyFrom(eventArgs.SizeLimits);
			Fit          = eventArgs.Fit;
			NeededSpace  = eventArgs.NeededSpace;
			FailureCount = eventArgs.FailureCount;

			Layoutable   = eventArgs.Layoutable;
			Restart      = eventArgs.Restart;
			ParentList   = eventArgs.ParentList;
			Context      = eventArgs.Context;
		}

		/// <summary>
		/// Same axis rule as the other needed-space arguments.
		/// </summary>
		public Axis NeededSpaceAxes
		{
			get
			{
				Axis axes = Axis.None;
				if (NeededSpace.Width > 0)
					axes |= Axis.Horizontal;
				if (NeededSpace.Height > 0)
					axes |= Axis.Vertical;

				return axes;
			}
		}
	}
}
