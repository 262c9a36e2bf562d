/*
 * Empty sealed class whose private constructor prevents any instances.
 */
using LORROLIO.Support;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;

namespace StoreManBusiness.plaatjes
{
	internal  sealed  class ResourceLocator
	{
		private ResourceLocator()
		{
		}
	}
}
