/*
 * Pairs an Invoked and a Completed event with each IRenderer stage, and declares an On method for
 * each of them.
 */
namespace Xceed.Reporting.Paper.Render
{
	internal interface IRendererEvents
    {
		/// <summary>
		/// Setup and Prepare report completion with result arguments; Render and Export use render
		/// arguments in both events, with results on completion.
		/// </summary>
		event RendererEventHandler         SetupRenderInvoked;
		event ResultRendererEventHandler   SetupRenderCompleted;
		event RendererEventHandler         ResetRenderInvoked;
		event RendererEventHandler         ResetRenderCompleted;
		event RendererEventHandler         PrepareRenderInvoked;
		event ResultRendererEventHandler   PrepareRenderCompleted;
		event RendererRenderEventHandler   RenderInvoked;
		event ResultRendererRenderEventHandler RenderCompleted;
		event RendererRenderEventHandler   ExportInvoked;
		event ResultRendererRenderEventHandler ExportCompleted;
		/// <summary>
		/// EndRenderCompleted takes ResultResetRendererEventArgs, while Reset and Cleanup use plain
		/// arguments for both events and carry no result.
		/// </summary>
		event RendererEventHandler         EndRenderInvoked;
		event ResultResetRendererEventHandler  EndRenderCompleted;
		event RendererEventHandler         CleanupRenderInvoked;
		event RendererEventHandler         CleanupRenderCompleted;

		/// <summary>
		/// Each On method takes the same argument type as the event with the matching name.
		/// </summary>
		void OnSetupRenderInvoked(RendererEventArgs eventArgs);
		void OnSetupRenderCompleted(ResultRendererEventArgs eventArgs);
		void OnResetRenderInvoked(RendererEventArgs eventArgs);
		void OnResetRenderCompleted(RendererEventArgs eventArgs);
		void OnPrepareRenderInvoked(RendererEventArgs eventArgs);
		void OnPrepareRenderCompleted(ResultRendererEventArgs eventArgs);
		void OnRenderInvoked(RendererRenderEventArgs eventArgs);
		void OnRenderCompleted(ResultRendererRenderEventArgs eventArgs);
		void OnExportInvoked(RendererRenderEventArgs eventArgs);
		void OnExportCompleted(ResultRendererRenderEventArgs eventArgs);
		void OnEndRenderInvoked(RendererEventArgs eventArgs);
		void OnEndRenderCompleted(ResultResetRendererEventArgs eventArgs);
		void OnCleanupRenderInvoked(RendererEventArgs eventArgs);
		void OnCleanupRenderCompleted(RendererEventArgs eventArgs);
	}
}
