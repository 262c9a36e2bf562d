/*
 * Represents one function group and forwards database work to a new DlFuncGrp on every call.
 * Callers set FunctionGroupId and LanguageId before LoadFuncGrpById, which fills the read-only
 * parent id and description. The static methods return DataSets of the child groups of one parent,
 * or of all groups, for one language.
 */
using System.Data;
using LORROLIO.Support.DataLayer;

namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Summary description for BlFuncGrp.
	/// </summary>
  public class BlFuncGrp : BusinessObjectBase
	{
    private int nFunctionGroupId;
    private string sFunctionGroupDescr;
    private int nFunctionGroupParentId;
    private int nLanguageId;

		public BlFuncGrp()
		{
      // -1 marks an unset id; the parent id stays -1 until a load succeeds.
      nFunctionGroupId       = -1;
      sFunctionGroupDescr    = "";
      nFunctionGroupParentId = -1;
      nLanguageId            = -1;


		}
    //Gets/Sets a FunctionGroupId 
    public int FunctionGroupId
    {
      get{return nFunctionGroupId;}
      set{nFunctionGroupId=value;}
    }

    //Gets a FunctionGroupParentId 
    public int FunctionGroupParentId
    {
      get{return nFunctionGroupParentId;}
    }
    
    //Gets a FunctionGroupDescr 
    public string FunctionGroupDescr
    {
      get{return sFunctionGroupDescr;}
    }
    ///<summary>
    /// Gets the LanguageId
    ///</summary>
    public int LanguageId
    {
      get{return nLanguageId;}
      set{nLanguageId= value;}
    }


    /// <summary>
    /// Get Function Group by Group Id
    /// </summary>
    /// <returns>true/false</returns>
    public bool LoadFuncGrpById() 
    {
      bool result= false;
      DlFuncGrp objDl = new DlFuncGrp();

      objDl.FunctionGroupId = nFunctionGroupId;
      objDl.LanguageId = nLanguageId;

      // On failure the parent id and description keep their previous values, so only a true result
      // means they belong to the requested group.
      if (objDl.LoadFuncGroupById())
      {
        nFunctionGroupParentId = objDl.FunctionGroupParentId;
        sFunctionGroupDescr =  objDl.FunctionGroupDescr;
        result = true;
      }
      return result;
    }

    /// <summary>
    /// Gets a List of Function Groups for ParentId 
    /// </summary>
    /// <param name="ParentId">The requested ParentId</param>
    /// <returns> A recordset of 
    ///  'FunctionGroupId', 'FunctionGroupDescr', 'FunctionGroupParentId'</returns>
    public static DataSet GetChildFunctGroups(int ParentId, int LanguageId) 
    {
      DlFuncGrp objDl = new DlFuncGrp();
      // Uses no instance state; parent and language are passed in directly.
      return objDl.GetChildFunctGroups(ParentId, LanguageId) ;

    }

    ///<summary>
    /// Gets a Dataset with the complete function group list in the languageId specified
    ///</summary>
    ///<param name="LanguageId">The language to retrieve records for</param>
    ///<returns>'FunctionGroupId', 'FunctionGroupDescr', 'FunctionGroupParentId' for the specified languageId</returns>
    public static DataSet GetFuncGroupDataSet( int LanguageId) 
    {
      DlFuncGrp objDl = new DlFuncGrp();
      return objDl.GetFuncGroupDataSet(LanguageId) ;

    }
  }
}
