/*
 * Flag set naming renderer stages, one bit each from Setup 0x1 to Cleanup 0x10.
 */
using System;

namespace Xceed.Reporting.Paper.Render
{
	[Flags]
    internal enum RendererStage
    {
		Setup			= 0x00000001,
		Prepare		    = 0x00000002,
		Render          = 0x00000004,
		End				= 0x00000008,
		Cleanup			= 0x00000010,

		None			= 0x00000000,
		All			    = 0x0000001F
    }
}
