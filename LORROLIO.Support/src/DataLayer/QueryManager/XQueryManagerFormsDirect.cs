namespace LORROLIO.Support.DataLayer.QueryManager
{			   
    /// <summary>
	/// XQueryManagerFormsDirect. Publicly creatable variant of the
	/// XQueryManagerForms.
	/// </summary>
	public class XQueryManagerFormsDirect : XQueryManagerForms
	{
		public XQueryManagerFormsDirect() : base()
		{
		}
	}
}
