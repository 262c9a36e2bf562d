/*
 * Raised by the data layer (query manager, data objects) for faults in its own logic, as
 * LORROLIOBusinessLogicException is for the business layer.
 */
namespace LORROLIO.Support
{
	public class LORROLIODataLogicException : System.ApplicationException
	{
		public LORROLIODataLogicException(string sBericht)
			: base("LORROLIODataLogicException: " + sBericht)
		{
		}

		public LORROLIODataLogicException(string sBericht, System.Exception innerException)
			: base("LORROLIODataLogicException: " + sBericht, innerException)
		{
		}
	}
}
