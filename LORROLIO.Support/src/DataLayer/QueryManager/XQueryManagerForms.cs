using System;

namespace LORROLIO.Support.DataLayer.QueryManager
{
	/// <summary>
	/// This Version of the XQueryManager only know how to access
	/// the database configured in the embedded credentials
	/// </summary>
	public class XQueryManagerForms : XQueryManager
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected internal XQueryManagerForms() : base()
		{
			this.ConnectionString = LORROLIO.Support.Tools.Licensing.EmbeddedCredentials.DSN;
			if (this.ConnectionString == null) 
			{
				throw new XQueryManagerException("Application Config File not found or contains no DSN.");
			}
		}
	}
}
