/*
 * Three-valued setting with synonyms: No equals False (0), Yes equals True (1), and Maybe and
 * Default equal Auto (2).
 */
namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// This is a convenience type that allows
	/// variables to be assigned constants "Auto"
	/// or "Default" easily (versus expressing these
	/// as enum types).
	/// </summary>
    internal enum TriState
	{
		False   = 0,
		No      = False,

		True    = 1,
		Yes     = True,

		Auto    = 2,
		Maybe   = Auto,

		Default = Auto
	}
}
