/*
 * Represents one application function and forwards all database work to a new DlFunc on every
 * call. Callers set FunctionId and LanguageId, then call LoadFuncById to fill the read-only
 * FunctionGroupId and FunctionDescr. The static methods return whole DataSets for one language, or
 * for one parent, and pass an edited DataSet back for saving.
 */
using System.Data;
using LORROLIO.Support.DataLayer;

namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Summary description for BlFunc.
	/// </summary>
  public class BlFunc : BusinessObjectBase
	{
    private int nFunctionId;
    private string sFunctionDescr;
    private int nFunctionGroupId;
    private int nLanguageId;

		public BlFunc()
		{
      // -1 marks an id that is not yet set; nFunctionGroupId keeps its default of 0 until a load
      // succeeds.
      nFunctionId           = -1;
      sFunctionDescr        = "";
      nLanguageId           = -1;
		}

    //Gets/sets a FunctionId 
    public int FunctionId
    {
      get{return nFunctionId;}
      set{nFunctionId= value;}
    }

    //Get the LanguageId 
    public int LanguageId
    {
      get{return nLanguageId;}
      set{nLanguageId= value;}
    }
    //Gets a FunctionGroupId 
    public int FunctionGroupId
    {
      get{return nFunctionGroupId;}
    }
    //Gets a FunctionDescr
    public string FunctionDescr
    {
      get{return sFunctionDescr;}
    }

    /// <summary>
    /// Gets a Function by functionId.
    /// </summary>
    /// <returns>true/false depending on if a record found</returns>
    public bool LoadFuncById() 
    {
      bool result = false;
      DlFunc objDl = new DlFunc();

      // Both keys are needed: the description is read in the requested language.
      objDl.FunctionId =  nFunctionId;
      objDl.LanguageId = nLanguageId;

      // The group id and description are overwritten only on success; after a failure they keep
      // whatever an earlier load left, so check the return value before reading them.
      if (objDl.LoadFuncById())
      {
        nFunctionGroupId = objDl.FunctionGroupId;
        sFunctionDescr = objDl.FunctionDescr;
        
        result = true;
      }
      return result;
    }

    /// <summary>
    /// Gets a complete function list for the specified LanguageId
    /// </summary>
    /// <param name="pLanguageId">The languageId to retrieve records for</param>
    /// <returns>DataSet containing: FunctionId, FunctionDescr,FunctionGroupId, Translated, LanguageId </returns>
    public static DataSet GetFuncDataSet(int pLanguageId)
    {
      DlFunc objDl  = new DlFunc();
      // Each static call creates its own DlFunc; the static methods share no state with instances.
      return objDl.GetFuncDataSet(pLanguageId);
    }

    /// <summary>
    /// Gets a List of Functions for 'ParentId' 
    /// </summary>
    /// <param name="ParentId">The requested ParentId</param>
    /// <param name="pLanguageId">The languageId to retrieve records for</param>
    /// <returns> A Set with 'FunctionGroup','FunctionGroupParentId','FunctionGroupDescr','FunctionId', 'FunctionDescr','fnGroupFunc.displayOrder' for the specified languageId</returns>
    public static DataSet GetChildFunctions(int ParentId, int pLanguageId) 
    {
      DlFunc objDl = new DlFunc();
      return objDl.GetChildFunctions(ParentId,pLanguageId);
    }

    /// <summary>
    /// Updates the tables: sgGroup, sgFunc, sgFunctionL with the changes in the Dataset
    /// passed along with the available rowstate information. FunctionDescr &amp;
    /// Translated have to be saved in sgGroup &amp; sgFunctionL 
    /// </summary>
    /// <param name="theUpdatedDataset">Contains All the columns as described <see cref="GetFuncDataSet"/></param><returns></returns>
    public static bool UpdateFuncByDataset(DataSet theUpdatedDataset) 
    {
      DlFunc objDl = new DlFunc();
      return objDl.UpdateFuncByDataset(theUpdatedDataset);

    }
  }
}
