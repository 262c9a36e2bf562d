/*
 * Flags selecting rectangle parts; Location, Size and All combine X, Y, Width and Height.
 */
using System;

namespace Xceed.Reporting.Paper
{
	[Flags]
    internal enum RectangleFlags
	{
		X      = 1,
		Y      = 2,
		Width  = 4,
		Height = 8,

		Location = X | Y,
		Size     = Width | Height,
		All      = Location | Size,
		None     = 0
	}
}
