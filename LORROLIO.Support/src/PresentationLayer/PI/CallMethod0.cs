namespace LORROLIO.Support.PresentationLayer.PI
{
	/// <summary>
	/// Definition of a method call without parameters.
	/// </summary>
	internal delegate void CallMethod0();
}
