/*
 * Flag set for trace output. The low bits give severity, higher bits give categories, and the
 * named combinations join them with plus, which equals bitwise or because no two bits overlap.
 */
using System;

namespace Xceed.Reporting.Paper
{
	using System;

	// Using flags allow to change the settings of multiple
	// bits at a time.
	[Flags]
    internal enum TraceLevels
    {
		/// <summary>
		/// Off and None are both 0, the empty mask.
		/// </summary>
		Off             = 0,
		None            = 0,

		/// <summary>
		/// Severity bits run from 0x1 to 0x10; each category below takes its own higher bit, so one
		/// of each adds without carry.
		/// </summary>
		Error           = 0x00000001,
		Warning         = 0x00000002,
		Info            = 0x00000004,
		Verbose         = 0x00000008,
		Special         = 0x00000010,

        // Categories
		MinMax          = 0x00000020,
		Layout          = 0x00000040,
		Triage          = 0x00000080,
		SpaceDistribution = 0x00000100,
		Spanning        = 0x00000200,

        // Special Combinations
		MinMaxInfo      = MinMax + Info,
		MinMaxVerbose   = MinMax + Verbose,
		MinMaxWarning   = MinMax + Warning,
		MinMaxError     = MinMax + Error,
		MinMaxSpecial   = MinMax + Special,


		SpanningInfo    = Spanning + Info,

		TriageInfo      = Triage + Info,
		TriageVerbose   = Triage + Verbose,

		LayoutInfo      = Layout + Info,
		LayoutVerbose   = Layout + Verbose,
		LayoutWarning   = Layout + Warning,
		LayoutError     = Layout + Error,
		LayoutSpecial   = Layout + Special,

		/// <summary>
		/// All is -1, every bit set, so it matches any mask test.
		/// </summary>
		All             = -1,

		/// <summary>
		/// AllErrors also carries the Layout and MinMax category bits, giving 0x63, and AllInfos
		/// adds Info for 0x67.
		/// </summary>
		AllErrors       = Error + Warning + Layout + MinMax,
		AllInfos        = Info + AllErrors,
		AllMinMax       = MinMax + Special + Verbose + Info + Warning + Error,
		AllSpanning     = Spanning + Special + Verbose + Info + Warning + Error,
		AllBoundsAssignment = Layout + Verbose + Info + Warning + Error,
		AllLayout       = SpaceDistribution + Triage + Layout + Special + Verbose + Info + Warning + Error
    }
}
