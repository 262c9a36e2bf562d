namespace StoreManApp.DataLayer
{
	/// <summary>
	/// XQueryMap ids of the store, store address, merchandise level and business option statements.
	/// </summary>
	public enum GlobalQueries : int
	{
		XQueryStoreById						= 6101,
		XQueryStoreByNumber					= 6102,
		XQueryFilialen						= 6103,
		XModGetCurrentStoreIdFromParam		= 6104,
		XQueryAreaName						= 6105,
		XQueryPhoneNumber					= 6106,
		XQueryStoreAddressById				= 6107,
		XQueryStoreAddressByStoreId			= 6108,
		XQueryMdseLevelMaxLevel				= 6109,
		XQueryMdseLevelCharsPerLevelArray	= 6110,
		XqueryFilterLevel					= 6111,
		XQueryBusOptionDescrById			= 6112
	}
}
