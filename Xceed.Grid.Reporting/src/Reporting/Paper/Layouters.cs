/*
 * Maps an Axis to one of a set of shared, statically created layouter instances, so FromAxis hands
 * every caller the same object for the same axis.
 */
using System.Xml.Serialization;


namespace Xceed.Reporting.Paper
{	
	/// <summary>
	/// Has only static members; the private constructor prevents instances.
	/// </summary>
	internal class Layouters
	{
		#region Constructors (private)

		private Layouters()
        {
		}

		#endregion Constructors (private)


		#region Class Members

		public static Layouter FromAxis( Axis axis )
		{
			Layouter layouter = null;

			// Vertical, Horizontal, Both and Undefined each map to a layouter; any other value
			// yields null.
			if( axis == Axis.Vertical )
				layouter = Layouters.VerticalLayouter;
			else if( axis == Axis.Horizontal )
				layouter = Layouters.HorizontalLayouter;
			else if( axis == Axis.Both )
				layouter = Layouters.LayeredLayouter;
			else if( axis == Axis.Undefined )
				layouter = Layouters.AreaLayouter;

			return ( layouter );
		}

		public static AreaLayouter AreaLayouter = new AreaLayouter();
		public static LayeredLayouter LayeredLayouter = new LayeredLayouter();
		public static HorizontalLayouter HorizontalLayouter = new HorizontalLayouter();
		public static VerticalLayouter VerticalLayouter = new VerticalLayouter();
		/// <summary>
		/// FromAxis never returns this instance; it is reachable only through this field.
		/// </summary>
		public static Horizontal2DLayouter Horizontal2DLayouter = new Horizontal2DLayouter();
		#endregion
	}
}
