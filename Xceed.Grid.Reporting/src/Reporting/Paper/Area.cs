/*
 * Holds the layout settings of one layoutable element and packs most of its switches, plus two
 * small enumerated values, into the single Flags integer. Each flag property reads and writes
 * Flags through a mask; the two multi-bit values also use a shift, and the FlagBits and FlagMasks
 * enums supply both. Initialize sets every field for both constructors and marks the size-limit
 * overrides and fixed bounds invalid, meaning unset. AreaLayouter reads these settings to choose
 * between automatic layout and fixed bounds.
 */
using System;

namespace Xceed.Reporting.Paper
{
	internal class Area : ICloneable
	{
		#region enum FlagBits

		/// <summary>
		/// Bits 0 to 12 are taken by the masks below, so 13 is the first bit a subclass can use for
		/// its own values in Flags.
		/// </summary>
		protected const int FirstUnusedFlagBit = 13;

		/// <summary>
		/// Position of the lowest bit of each setting inside Flags; only AspectAxis and
		/// RelativeBounds, which span several bits, are shifted by it.
		/// </summary>
		enum FlagBits
		{
			AspectAxis						=  0,
			UseDefaultWidth					=  2,
			UseDefaultHeight				=  3,
			UseStepRuleOnSecondaryAxis		=  4,
			RelativeBounds					=  5,
			Visible							=  9,
			FavorPhysicalWidth				= 10,
			FavorPhysicalHeight				= 11,
			KeepUnderAutoLayoutControl      = 12
		}

		#endregion
		#region enum FlagMasks

		[Flags] 
		enum FlagMasks
		{
			AspectAxis						=  3,
			UseDefaultWidth					=  4,
			UseDefaultHeight				=  8,
			UseStepRuleOnSecondaryAxis		= 16,
			/// <summary>
			/// 480 covers bits 5 to 8, four bits holding a RectangleFlags value, while AspectAxis
			/// takes bits 0 and 1 under mask 3.
			/// </summary>
			RelativeBounds					= 480,
			Visible							= 512,
			FavorPhysicalWidth				= 1024,
			FavorPhysicalHeight				= 2048,
			KeepUnderAutoLayoutControl      = 4096
		}			

		#endregion
		
		#region Private Fields			

		protected double m_horizontalWeight;
		protected double m_verticalWeight;

		public Area()
		{
			Initialize(null);
		}

		public Area(Layouter layouter)
		{
			Initialize(layouter);
		}		

		/// <summary>
		/// Shared by both constructors; a null layouter falls back to Layouters.AreaLayouter.
		/// </summary>
		private void Initialize(Layouter layouter)
		{
			if(layouter == null)
				layouter = Layouters.AreaLayouter;

			// Flags is cleared before the flag properties below are set, so
			// UseStepRuleOnSecondaryAxis and Visible start true and every other flag starts false.
			this.Flags      = 0;
			this.Layouter   = layouter;
			
			m_horizontalWeight = Limits.DefaultWeight;
			m_verticalWeight   = Limits.DefaultWeight;
			
			HorizontalStepRules = new StepRuleCollection();
			VerticalStepRules   = new StepRuleCollection();
			UseStepRuleOnSecondaryAxis = true;
			
			// Invalid markers mean no override and no fixed bounds; AreaLayouter.IsAutoLayout
			// treats an area whose four FixedBounds parts are all invalid as automatically laid
			// out.
			m_sizeLimitOverrides = (SizeLimits)Limits.InvalidMinMax;
			FixedBounds = Limits.InvalidBounds;
			
			Visible = true;
		}
		#endregion
		#region ICloneable Members

        /// <summary>
        /// MemberwiseClone gives a shallow copy, so any reference-type member stays shared between
        /// the original and the clone.
        /// </summary>
        object ICloneable.Clone()
		{
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Typed wrapper that goes through the explicit interface implementation.
		/// </summary>
		public Area Clone()
		{
			ICloneable clone = this;
            Area result = (Area)clone.Clone();
			return result;
		}
		#endregion


		// general parameters
		#region HorizontalWeight/VerticalWeight/Weight

		public double  HorizontalWeight
		{
			get
			{
				return m_horizontalWeight;
			}
			set
			{
				if (Limits.IsWeightValid(value))
					m_horizontalWeight = value;
				else
					throw new ArgumentException("HorizontalWeight must be greater or equal to 0.");
			}
		}

		public double  VerticalWeight
		{
			get
			{
				return m_verticalWeight;
			}
			set
			{
				if (Limits.IsWeightValid(value))
					m_verticalWeight = value;
				else
					throw new ArgumentException("VerticalWeight must be greater or equal to 0.");
			}
		}

		/// <summary>
		/// Write-only shortcut that validates once and sets both weights; an invalid value leaves
		/// both unchanged and throws.
		/// </summary>
		public double  Weight
		{
			set
			{
				if (Limits.IsWeightValid(value))
				{
					m_horizontalWeight = value;
					m_verticalWeight   = value;
				}
				else
					throw new ArgumentException("Weight must be greater or equal to 0.");
			}
		}
		
		#endregion
		#region UseDefaultWidth/UseDefaultHeight/UseDefaultSize

		public bool UseDefaultWidth
		{
			get
			{
				return (Flags & (int)FlagMasks.UseDefaultWidth) != 0;
			}
			set
			{
				if (value)
					Flags |= (int)FlagMasks.UseDefaultWidth;
				else
					Flags &= ~(int)FlagMasks.UseDefaultWidth;
			}
		}

		public bool UseDefaultHeight
		{
			get
			{
				return (Flags & (int)FlagMasks.UseDefaultHeight) != 0;
			}
			set
			{
				if (value)
					Flags |= (int)FlagMasks.UseDefaultHeight;
				else
					Flags &= ~(int)FlagMasks.UseDefaultHeight;
			}
		}

		/// <summary>
		/// Write-only; sets both default-size flags together.
		/// </summary>
		public bool UseDefaultSize
		{
			set
			{
				UseDefaultWidth  = value;
				UseDefaultHeight = value;
			}
		}

		#endregion
		#region HorizontalStepRules/VerticalStepRules/StepRules/UseStepRuleOnSecondaryAxis
		public StepRuleCollection HorizontalStepRules;
		public StepRuleCollection VerticalStepRules;
		/// <summary>
		/// Write-only; assigns the same collection to both axes, so a later change to it affects
		/// both.
		/// </summary>
		public StepRuleCollection StepRules
		{
			set
			{
				HorizontalStepRules = value;
				VerticalStepRules   = value;
			}
		}

		public bool UseStepRuleOnSecondaryAxis
		{
			get
			{
				return (Flags & (int)FlagMasks.UseStepRuleOnSecondaryAxis) != 0;
			}
			set
			{
				if (value)
					Flags |= (int)FlagMasks.UseStepRuleOnSecondaryAxis;
				else
					Flags &= ~(int)FlagMasks.UseStepRuleOnSecondaryAxis;
			}
		}
		#endregion
		
		protected MarginFrame m_marginFrame = new MarginFrame();
		public MarginFrame MarginFrame
		{
			get
			{
				return m_marginFrame;
			}
			set
			{
				m_marginFrame = value;
			}
		}	

		protected SizeLimits m_sizeLimitOverrides;
		public SizeLimits SizeLimitOverrides
		{
			get
			{
				return m_sizeLimitOverrides;
			}
			set
			{
				m_sizeLimitOverrides = value;
			}
		}

		#region layout parameters
		/// <summary>
		/// An invalid part means unset; LayoutIntoArea falls back to the layout area or the default
		/// size for it, and the RelativeBounds flags decide whether a set part is an offset from
		/// the layout area.
		/// </summary>
		public RectangleD FixedBounds;
		public PointD       FixedBoundsLocation
		{
			get
			{
				return FixedBounds.Location;
			}
			set
			{
				FixedBounds.Location = value;
			}
		}
		public double       FixedBoundsLocationX
		{
			get
			{
				return FixedBounds.X;
			}
			set
			{
				FixedBounds.X = value;
            }
		}
		public double       FixedBoundsLocationY
		{
			get
			{
				return FixedBounds.Y;
			}
			set
			{
				FixedBounds.Y = value;
			}
		}
		public RectangleFlags RelativeBounds
		{
			get
			{
				// Masks bits 5 to 8 and shifts them down to bit 0; for example stored bits 96
				// (bits 5 and 6) read back as 3.
				return (RectangleFlags)((Flags & (int)FlagMasks.RelativeBounds) >> (int)FlagBits.RelativeBounds);
			}
			set
			{
				// The old field is cleared before OR-ing so no stale bits remain, and the mask
				// drops any bits of value above the fourth.
				Flags &= ~(int)FlagMasks.RelativeBounds;
				Flags |= (((int)value << (int)FlagBits.RelativeBounds) & (int)FlagMasks.RelativeBounds);
			}
		}
		public bool KeepUnderAutoLayoutControl
		{
			get
			{
				return (Flags & (int)FlagMasks.KeepUnderAutoLayoutControl) != 0;
			}
			set
			{
				if (value)
					Flags |= (int)FlagMasks.KeepUnderAutoLayoutControl;
				else
					Flags &= ~(int)FlagMasks.KeepUnderAutoLayoutControl;
			}
		}
	
		public Layouter Layouter;
		#endregion

		public Axis AspectAxis
		{
			get
			{
				// Two bits at bit 0, so only values 0 to 3 survive; AreaLayouter tests Horizontal
				// and Vertical as separate bits of it.
				return (Axis)((Flags & (int)FlagMasks.AspectAxis) >> (int)FlagBits.AspectAxis);
			}
			set
			{
				Flags &= ~(int)FlagMasks.AspectAxis;
				Flags |= (((int)value << (int)FlagBits.AspectAxis) & (int)FlagMasks.AspectAxis);
			}
		}

		public bool Visible
		{
			get
			{
				return (Flags & (int)FlagMasks.Visible) != 0;
			}
			set
			{
				if (value)
					Flags |= (int)FlagMasks.Visible;
				else
					Flags &= ~(int)FlagMasks.Visible;
			}
		}

		public bool FavorPhysicalWidth
		{
			get
			{
				return (Flags & (int)FlagMasks.FavorPhysicalWidth) != 0;
			}
			set
			{
				if (value)
					Flags |= (int)FlagMasks.FavorPhysicalWidth;
				else
					Flags &= ~(int)FlagMasks.FavorPhysicalWidth;
			}
		}
		public bool FavorPhysicalHeight
		{
			get
			{
				return (Flags & (int)FlagMasks.FavorPhysicalHeight) != 0;
			}
			set
			{
				if (value)
					Flags |= (int)FlagMasks.FavorPhysicalHeight;
				else
					Flags &= ~(int)FlagMasks.FavorPhysicalHeight;
			}
		}
		public bool FavorPhysicalSize
		{
			set
			{
				// Sets or clears both favor bits in one operation on Flags.
				if (value)
					Flags |= (int)FlagMasks.FavorPhysicalWidth  | 
							 (int)FlagMasks.FavorPhysicalHeight;
				else
					Flags &= ~((int)FlagMasks.FavorPhysicalWidth | 
							  (int)FlagMasks.FavorPhysicalHeight);
			}
		}
		
		/// <summary>
		/// Packed storage for every flag-backed property; protected so subclasses can add bits from
		/// FirstUnusedFlagBit on.
		/// </summary>
		protected int Flags;
		
	}
}
