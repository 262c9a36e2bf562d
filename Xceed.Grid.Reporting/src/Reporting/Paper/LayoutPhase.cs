/*
 * Flag set of layout phases; All is -1, which sets every bit.
 */
using System;

namespace Xceed.Reporting.Paper 
{

	[Flags]
    internal enum LayoutPhase
	{
		None = 0,
		AskSizeLimits = 0x20,
		Layout = 0x40,
		All = -1
	}
}
