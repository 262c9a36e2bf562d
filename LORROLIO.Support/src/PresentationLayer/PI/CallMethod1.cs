namespace LORROLIO.Support.PresentationLayer.PI
{
	/// <summary>
	/// Definition of a method call with a single object parameter.
	/// </summary>
	internal delegate void CallMethod1(object data);
}
