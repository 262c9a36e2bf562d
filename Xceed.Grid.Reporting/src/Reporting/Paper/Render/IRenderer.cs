/*
 * Staged rendering contract: setup, reset, prepare, render or export, end and cleanup, each given
 * the shared Environment. EndRender can also mark its result inconclusive through a ref argument.
 */
using System;

namespace Xceed.Reporting.Paper.Render
{
    internal interface IRenderer
    {
        bool SetupRender( Environment environment );
        void ResetRender( Environment environment );
        bool PrepareRender( Environment environment );
        bool Render( Environment environment );
        bool Export( Exporter exporter, Environment environment );
        bool EndRender( Environment environment, ref bool inconclusive );
		void CleanupRender( Environment environment );
	}
}
