/*
 * Base for business objects. Name gives the runtime class name with a leading "Bl" turned into
 * "Bo", so a BlFunc reports "BoFunc" and other names pass unchanged. RecId throws unless a derived
 * class overrides it.
 */
using System;

namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Summary description for BusinessObjectBase.
	/// </summary>
	public abstract class BusinessObjectBase
	{
    public BusinessObjectBase()
    {
    }

    //This property always asummes the class name of the
    // source class
    public string Name 
    {
      get
      {
        string strClassName = this.GetType().Name;
        
        if (strClassName.StartsWith("Bl"))
        {
          strClassName = "Bo" + strClassName.Substring(2);
        }
        return strClassName;
      }
    }

    public virtual int RecId {
      get 
      { 
        throw new ApplicationException("The derived class should override this Property");
      }
    }
  }
}
