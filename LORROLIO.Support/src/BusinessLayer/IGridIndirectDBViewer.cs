namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Interface providing dictionary based load by id functionality.
	/// </summary>
	public interface IGridIndirectDBViewer
	{
		/// <summary>
		/// Load by id method.
		/// </summary>
		/// <returns></returns>
		bool LoadById ();
	}
}
