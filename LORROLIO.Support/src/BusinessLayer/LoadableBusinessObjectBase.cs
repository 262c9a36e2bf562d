/*
 * Declares the abstract base for business objects that can load themselves, and the business-layer
 * exception type, which puts its own class name in front of every message.
 */
using System;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Summary description for LoadableBusinessObjectBase.
	/// </summary>
	public abstract class LoadableBusinessObjectBase : BusinessObjectBase, IGridIndirectDBViewer
	{
		/// <summary>
		/// Returns whether the load succeeded; it takes no arguments, so the key must already be
		/// set on the object.
		/// </summary>
		public abstract bool LoadById();

		public LoadableBusinessObjectBase()
		{
		}
	}

    public class LORROLIOBusinessLogicException : System.ApplicationException
    {
        public LORROLIOBusinessLogicException(string sBericht)
            : base("LORROLIOBusinessLogicException: " + sBericht)
        {
        }

        public LORROLIOBusinessLogicException(string sBericht, System.Exception innerException)
            : base("LORROLIOBusinessLogicException: " + sBericht, innerException)
        {
        }
    }
}
