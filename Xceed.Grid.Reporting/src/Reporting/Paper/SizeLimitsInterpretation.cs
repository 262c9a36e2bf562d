/*
 * Says whether size limits describe the content, the constraints, or the box.
 */
namespace Xceed.Reporting.Paper
{
    internal enum SizeLimitsInterpretation
    {
		Content,
		Constraints,
		Box
    }
}
