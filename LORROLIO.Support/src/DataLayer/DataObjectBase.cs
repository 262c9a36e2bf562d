/*
 * Base for data-access objects, each owning an XQueryManager created at construction through the
 * overridable CreateQMInstance. By default Dispose disposes that manager. BeginTransaction
 * switches the object to transactional mode. Other transactional objects can then be handed the
 * same manager through the QueryManager setter, so their statements go through the one manager
 * that began the transaction. Commit or Rollback ends the transaction. Dispose leaves a
 * transactional object's manager undisposed, so whoever owns the shared manager must dispose it.
 */
using System;

using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// Summary description for DataObjectBase.
	/// </summary>
	public abstract class DataObjectBase : IDisposable
	{
		
    public DataObjectBase()
    {
      this.qm = null;
      this.bIsTransactional=false;
      // CreateQMInstance is virtual and called from here, so a subclass override runs before the
      // subclass constructor body and must not rely on fields that body sets.
      GetQueryManager();
    }


    private LORROLIO.Support.DataLayer.QueryManager.XQueryManager qm;
    protected bool bIsTransactional;
    #region Querymanager instancing
    /// <summary>
    /// Get or Set the QueryManager instance.
    /// If you are setting querymanager, then only transactional dataobjects allows
    /// you to set
    /// </summary>
    public XQueryManager QueryManager
    {
      get
      {
        return GetQueryManager();
      }
      //Set allows you to change querymanager when execuing in transactional mode
      set
      {
        if (this.IsTransactional)
        {
          // The current manager is disposed before being replaced; assigning the instance already
          // held therefore disposes it and keeps the disposed object.
          if (qm!=null) qm.Dispose();
          qm = value;
        }
        else
        {
          throw new LORROLIODataLogicException("Only Transactional DataObjects may change the querymanager instance.");
        }
      }
    }
    /// <summary>
    /// Instance the querymanager object if needed and return there instance
    /// </summary>
    /// <returns>The instanced querymanager allowing you to set Querystatements and so on</returns>
    public XQueryManager GetQueryManager()
    {
      // Both branches do the same thing: create a manager only when none exists, so repeated calls
      // return the same instance.
      if (this.IsTransactional)
      {
        //We are doing transactions. Then querymanager insatance to be on-line mode for Transactional class objects
        if (qm == null) qm = CreateQMInstance();        
      }
      else
      {
        //We are not doing transaction
        if ( qm == null )
          qm = CreateQMInstance();
        
      }
      
      return qm;
    }
    /// <summary>
    /// Creates an single instance of the querymanager object
    /// override this method if you need to change the querymanager object used
    /// </summary>
    /// <returns>instance of querymanager</returns>
    public virtual XQueryManager CreateQMInstance(){
      return new XQueryManager();
    }
    #endregion

    #region Transactioning
    /// <summary>
    /// Indicator if the situation is transactional.
    /// If you call the BeginTransaction() followd by this method
    /// you will get a querymanager instance with an open connection and ready to
    /// start executing as a transaction.
    /// On the other hand you get an environment where every statement is executed
    /// without transaction.
    /// </summary>
    public bool IsTransactional{
      get{return this.bIsTransactional;}
      set{this.bIsTransactional=value;}
    }
    /// <summary>
    /// Starts a database transaction. See IsTransactional property
    /// </summary>
    /// <returns>True=transaction started false=something went wrong</returns>
    public bool BeginTransaction()
    {
      // The flag is set first; from here on the QueryManager setter accepts a shared manager.
      this.IsTransactional=true;
      return this.QueryManager.BeginTransaction();
    }
    /// <summary>
    /// Commit the current transaction
    /// </summary>
    /// <returns></returns>
    public bool Commit()
    {
     // IsTransactional is not cleared after Commit or Rollback. The object stays transactional,
     // and Dispose will not dispose its manager unless IsTransactional is set back to false.
     if (this.IsTransactional){
      return this.QueryManager.Commit();
     }else{
      throw new LORROLIODataLogicException("Not in transactional mode. BeginTransaction never called");
     }
    }
    /// <summary>
    /// Rollback the current transaction
    /// </summary>
    /// <returns></returns>
    public bool Rollback()
    {
      if (this.IsTransactional){
         return this.QueryManager.Rollback();
      }else{
        throw new LORROLIODataLogicException("Not in transactional mode. BeginTransaction never called");
      }
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      //Only dispose te querymanager if we are not in transactional mode
      if (! this.IsTransactional){
        // Only a non-transactional object disposes the manager here.
        qm.Dispose();
      }
    }

    #endregion
  }
}
