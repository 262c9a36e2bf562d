/*
 * Names when an expression is evaluated, ranging from once at load time to every page.
 */
namespace Xceed.Reporting.Paper
{
    /// <summary>
    /// DontCare through OnSetup take values 0 to 3, Once repeats 3, and EveryPage gets 4, because
    /// an implicit value follows the member before it. Once and OnSetup therefore compare equal,
    /// and ToString of 3 may give either name.
    /// </summary>
    internal enum ExpressionSchedule
    {
		/// <summary>
		/// The evaluation of the expression doesn't depend on the context in which it is assigned.
		/// The expression is converted to its constant value at load time.
		/// It is never re-evaluated.
		/// </summary>
		DontCare,

        /// <summary>
        /// The evaluation of the ExpressionHandler is only done once and never at setup time.
        /// </summary>
		Never,

		/// <summary>
		/// The evaluation of the expression depends contextually on the creation of
		/// the element which is assigned the expression.
		/// </summary>
		OnCreation,

        /// <summary>
        /// The evaluation of the ExpressionHandler depends contextually on the evaluation of the Setup phase.
        /// </summary>
		OnSetup,

        /// <summary>
        /// The evaluation of the expression is only done once at setup time.
        /// </summary>
		Once = OnSetup,

        /// <summary>
        /// The evaluation of the ExpressionHandler depends contextually on the PrepareRender phase.
        /// </summary>
		EveryPage,
		Default = DontCare, Unspecified = DontCare, Automatic = DontCare,
		RecordRendering = OnSetup,
    }
}//end namespace;
