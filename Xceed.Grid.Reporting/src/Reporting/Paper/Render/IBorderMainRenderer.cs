/*
 * A renderer that owns a list of border element renderers and a settable root border renderer, and
 * is notified when keeping a border together failed.
 */
namespace Xceed.Reporting.Paper.Render
{
    using System.Collections;

    internal interface IBorderMainRenderer
    {
        IList BorderElementRenderers
        {
            get;
        }

        BorderRootRenderer BorderRootRenderer
        {
            get;
            set;
        }

		void OnBorderKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs );
    }
}
