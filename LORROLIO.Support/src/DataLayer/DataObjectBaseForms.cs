/*
 * Objects derived from this class get an XQueryManagerForms instead of the plain XQueryManager,
 * because the base constructor calls the overridden CreateQMInstance. The protected constructor
 * means only subclasses can be instantiated.
 */
namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// DataObjectBaseForms lets you add your generic Query Manager 
  /// strinstancing methods and supports transactions and instancing base methods
	/// </summary>
	public abstract class DataObjectBaseForms : LORROLIO.Support.DataLayer.DataObjectBase
	{
    /// <summary>
    /// Creates an single instance of the XQeuryManager object
    /// Since DataObjectBaseForms is is anabled to running in a 
    /// winform environment ideal for MULTITHREAD data accessing
    /// </summary>
    /// <returns>instance of XQuerymanager</returns>
    public override LORROLIO.Support.DataLayer.QueryManager.XQueryManager CreateQMInstance(){
      // Returned as an XQueryManager, so the base class uses it like any other manager.
      return new LORROLIO.Support.DataLayer.QueryManager.XQueryManagerForms();
    }

    ///Constructor (Protected)
    protected DataObjectBaseForms(){}
  }
}
