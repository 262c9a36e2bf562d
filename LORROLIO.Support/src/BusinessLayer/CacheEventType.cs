using System;


namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Member definition of dependency modes for dependent objects.
	/// </summary>
	public enum CacheEventType
	{
		/// <summary>
		/// Object has been filled.
		/// </summary>
		Filled = 0,

		/// <summary>
		/// Object has timed out in cache.
		/// </summary>
		TimedOut = 1,

		/// <summary>
		/// Object has been invalidated in cache.
		/// </summary>
		Invalidated = 2,

		/// <summary>
		/// Account has changed, reevaluate all.
		/// </summary>
		AccountChanged = 3,

		/// <summary>
		/// Issued when object leaves cache.
		/// </summary>
		Disposed = 4
	}
}
