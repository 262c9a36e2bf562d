using System;


namespace LORROLIO.Support.PresentationLayer.PI
{
	/// <summary>
	/// Delegate type definition required for event handling methods.
	/// </summary>
	public delegate void PIDelegate(object data);
}
