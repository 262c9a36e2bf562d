/*
 * A Group whose children are arranged by Layouters.LayeredLayouter; both constructors pass that
 * layouter to Group, the second together with the starting elements.
 */
using System.Drawing.Printing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	#region · Class LayeredGroup ·
	[
	DefaultRenderer( typeof( Xceed.Reporting.Paper.Render.GroupRenderer ) ),
	]
	internal class LayeredGroup : Group
	{
		public LayeredGroup( ) : base( Layouters.LayeredLayouter )
		{
		}

		public LayeredGroup( params Element[] elements ) :
		  base( Layouters.LayeredLayouter, elements )
		{
		}
	}//fin de la classe LayeredGroup
	#endregion·Class LayeredGroup·
}//fin du namespace Xceed.Reporting.Paper
