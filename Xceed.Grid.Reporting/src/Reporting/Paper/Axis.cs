/*
 * Flag set of axes; Both and All combine the Horizontal and Vertical bits.
 */
using System;

namespace Xceed.Reporting.Paper
{
	[Flags]
    internal enum Axis
    {
		Horizontal       = 1,
		Vertical         = 2,
		Both             = Horizontal + Vertical,
        None             = 0,
        Undefined        = None,

        All = Both
    }
}
