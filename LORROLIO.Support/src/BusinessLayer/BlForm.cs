/*
 * Represents a form record looked up either by id or by name and subname through DlForm. Each load
 * copies all three values back from DlForm on success and resets them to -1 and null on failure,
 * so after a failed lookup the key that was searched for is gone. The DlForm is disposed after
 * each load.
 */
using System;
using LORROLIO.Support.DataLayer;

namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Summary description for BlForm.
	/// </summary>
	public class BlForm  : BusinessObjectBase
  {

		public BlForm()
		{
      nFormId = -1;
      sFormName = null;
      sFormSubName = null;
		}
    //Gets a FormId 
    public int FormId
    {
      get{return nFormId;}
      set{nFormId= value;}
    }

    //Gets a FormName 
    public string FormName
    {
      get{return sFormName;}
      set{sFormName= value;}
    }

    //Gets a FormSubName 
    public string FormSubName
    {
      get{return sFormSubName;}
      set{sFormSubName= value;}
    }
    //Set Member Variables
    private int nFormId;
    private string sFormName;
    private string sFormSubName;

    #region Methods return Form Object

    /// <summary>
    /// Gets a Form by formId.
    /// </summary>
    /// <returns>true/false</returns>
    public bool LoadById()
    {
      // The initial true is always replaced by one of the two branches below.
      bool result = true;
      DlForm objDl = new DlForm();

      objDl.FormId =  nFormId;

      if (objDl.LoadById())
      {
        this.nFormId = objDl.FormId;
        this.sFormName = objDl.FormName;
        this.sFormSubName = objDl.FormSubName;
        result=true;
      }
      else
      {
        this.nFormId = -1;
        this.sFormName = null;
        this.sFormSubName = null;
        result=false;
      }
      objDl.Dispose();
      return result;
    }

    /// <summary>
    /// Load a Form by formId.
    /// </summary>
    /// <returns>true/false</returns>
    public bool LoadById(int nFormId)
    {
      // Sets the key through the property, then reuses the parameterless load.
      this.FormId = nFormId;
      return LoadById();
    }

    public bool LoadByName()
    {
      bool result=true;
      DlForm objDl = new DlForm();

      // Name and subname are passed exactly as stored; both must be set before this call.
      if (objDl.LoadByName(this.sFormName, this.sFormSubName))
      {
        this.nFormId = objDl.FormId;
        this.sFormName = objDl.FormName;
        this.sFormSubName = objDl.FormSubName;
        result=true;
      }
      else
      {
        this.nFormId = -1;
        this.sFormName = null;
        this.sFormSubName = null;
        result=false;
      }
      objDl.Dispose();
      return result;
    }

    public bool LoadByName(string formName, string formSubname)
    {
      // Stores the lookup key, then reuses the parameterless load, which overwrites these values
      // with the stored record or clears them.
      this.FormName = formName;
      this.FormSubName = formSubname;
      return LoadByName(); 
    }
    #endregion
  }
}
