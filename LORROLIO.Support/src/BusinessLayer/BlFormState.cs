/*
 * Holds one saved window setting for an employee (employee id, form id, property name and value)
 * and moves it to and from a DlFormState data object. LoadById copies the three key fields into a
 * new DlFormState and calls its LoadById. On success it copies all four fields back; otherwise it
 * resets them to -1 and null. Store copies all four fields over and calls DlFormState.Store;
 * static overloads do the same from arguments, or identify the form by name and subname instead of
 * id. The Reset methods pass an employee id, a form id or nothing to DlFormState's matching reset
 * methods.
 */
using LORROLIO.Support.DataLayer;

namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>Summary description for BlFormState.
	/// </summary>
	public class BlFormState : BusinessObjectBase
	{
		// Non-data fields
		private int nFormEmployeeId;
		private int nFormId;
		private string sFormPropertyName;
		private string sFormPropertyValue;
		
		public BlFormState()
		{
			// -1 and null mark an empty object; LoadById writes the same values back when nothing
			// is found.
			this.nFormEmployeeId			= -1;
            this.nFormId					= -1;
			this.sFormPropertyName			= null;
			this.sFormPropertyValue			= null;
		} // end constructor

		// Public Properties                   
		public int FormEmployeeId
		{
			get {return this.nFormEmployeeId;}
			set {this.nFormEmployeeId		= value;}
		}
		public int FormId
		{
			get {return this.nFormId;}
			set {this.nFormId				= value;}
		}
		public string FormPropertyName
		{
			get {return this.sFormPropertyName;}
			set {this.sFormPropertyName		= value;}
		}
		public string FormPropertyValue
		{
			get {return this.sFormPropertyValue;}
			set {this.sFormPropertyValue	= value;}
		}
		
		// *** Common Persistence Interface ***
		public bool LoadById()
		{
			// local return value
			bool result;

			// Create a new data store
			LORROLIO.Support.DataLayer.DlFormState DsForm = new DlFormState();

			// Move Values into DsForm
			DsForm.FormEmployeeId			= this.nFormEmployeeId;
            // Only the three key fields are copied in; the property value is what the load
            // returns.
            DsForm.FormId					= this.nFormId;
			DsForm.FormPropertyName			= this.sFormPropertyName;

			// On failure all four fields are reset, including the keys just used, so callers must
			// set them again before retrying. The DlFormState is disposed in both branches.
			if (DsForm.LoadById())
			{
				// Move Values from DsForm
                this.nFormEmployeeId					= DsForm.FormEmployeeId;
				this.nFormId							= DsForm.FormId;
				this.sFormPropertyName					= DsForm.FormPropertyName;
				this.sFormPropertyValue					= DsForm.FormPropertyValue;

				// set result
				result									= true;
			}
			else
			{
				// local values
				this.nFormEmployeeId					= -1;
                this.nFormId							= -1;
				this.sFormPropertyName					= null;
				this.sFormPropertyValue					= null;

				// set result
				result									= false;
			} // end if

			// clean up
			DsForm.Dispose();

			// return result
			return result;
		} // end LoadById
		/// <summary>
		/// Sets the three keys through the properties and delegates to the parameterless LoadById,
		/// so its reset-on-failure rule applies here too.
		/// </summary>
		public bool LoadById(int nFormEmployeeId, int nFormId, string sFormPropertyName)
		{
			FormEmployeeId = nFormEmployeeId;
			FormId = nFormId;
			FormPropertyName = sFormPropertyName;
			return LoadById();
		} //end function Loadbyid

		public void Store()
		{
			LORROLIO.Support.DataLayer.DlFormState DsForm = new DlFormState();

			DsForm.FormId	= this.FormId;
			DsForm.FormEmployeeId = this.FormEmployeeId;
			DsForm.FormPropertyName = this.FormPropertyName;
			DsForm.FormPropertyValue = this.FormPropertyValue;
			DsForm.Store();
		} //end function Store


		public static void Store(int formEmployeeId,int formId,string formPropertyName, string formPropertyValue)
		{
			LORROLIO.Support.DataLayer.DlFormState DsForm = new DlFormState();

			DsForm.FormId	= formId;
			DsForm.FormEmployeeId = formEmployeeId;
			DsForm.FormPropertyName = formPropertyName;
			DsForm.FormPropertyValue = formPropertyValue;
			DsForm.Store();
		} //end function Store

		/// <summary>
		/// Identifies the form by name and subname instead of FormId and passes everything straight
		/// to DlFormState.Store.
		/// </summary>
		public static void Store(string formName, string formSubname, int formEmployeeId, 
			string formPropertyName, string formPropertyValue)
		{
			LORROLIO.Support.DataLayer.DlFormState DsForm = new DlFormState();
			DsForm.Store(formName, formSubname, formEmployeeId, 
				formPropertyName, formPropertyValue);
		} //end function Store

		/// <summary>
		/// Sets only the employee id on the data object; DlFormState.ResetAllFormsForEmployee works
		/// from that id.
		/// </summary>
		public static void ResetAllForms(int formEmployeeId)
		{
			LORROLIO.Support.DataLayer.DlFormState DsForm = new DlFormState();
			DsForm.FormEmployeeId = formEmployeeId;
			DsForm.ResetAllFormsForEmployee();
		} //end function ResetAllForms

		/// <summary>
		/// Sets both form id and employee id, so only that one form's settings for that employee
		/// are passed to the reset.
		/// </summary>
		public static void ResetForm(int formId, int formEmployeeId)
		{
			LORROLIO.Support.DataLayer.DlFormState DsForm = new DlFormState();
			DsForm.FormId = formId;
			DsForm.FormEmployeeId = formEmployeeId;
			DsForm.ResetFormForEmployee();
		} //end function ResetForm

		/// <summary>
		/// Takes no key at all and calls DlFormState.ResetAll.
		/// </summary>
		public static void ResetAll()
		{
			LORROLIO.Support.DataLayer.DlFormState DsForm = new DlFormState();

			DsForm.ResetAll();
		} //end function ResetAll

	} //end  of class BlFormState
}
