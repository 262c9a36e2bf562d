/*
 * Holds one report group: id, screen code, function id, parent group id, language id and
 * description. LoadById takes the key from GroupId, loads the row through DlRepGroup, copies the
 * values back through the public properties and disposes the data-layer object. On a miss every
 * field except GroupId is reset to the constructor defaults.
 */
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// BlRepGroup business layer Report group object.
	/// </summary>
	public class BlRepGroup : LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
        #region Members
        /// <summary>
        /// The key LoadById sends to the data layer; it starts at 0.
        /// </summary>
        private int nGroupId;
        private int nScreenCode;
        private int nFunctionId;
        /// <summary>
        /// -1 is the default here and after a failed load.
        /// </summary>
        private int nParentGroupId;
        private int nMsgLangId;
        /// <summary>
        /// Backing field for Description; starts as an empty string rather than null.
        /// </summary>
        private string sStrValue;
        #endregion

        #region Public properties


        /// <summary>
		/// Gets/sets Description
		/// </summary>
        public string Description 
        { 
            get
            {
                // Description and sStrValue are the same value under two names; LoadById fills it
                // from the data layer's Description.
                return sStrValue;
            }  
            set
            {
                sStrValue=value;
            } 
        }
        /// <summary>
        /// Language
        /// </summary>
        public int Language
        {
            get
            {
                return nMsgLangId;
            }
            set
            {
                nMsgLangId = value;
            }
        }
        /// <summary>
        /// GroupId
        /// </summary>
        public int GroupId
        {
            get
            {
                return nGroupId;
            }
            set
            {
                nGroupId = value;
            }
        }
        /// <summary>
        /// ParentGroupId
        /// </summary>
        public int ParentGroupId
        {
            get
            {
                return nParentGroupId;
            }
            set
            {
                nParentGroupId = value;
            }
        }
        /// <summary>
        /// ScreenCode
        /// </summary>
        public int ScreenCode
        {
            get
            {
                return nScreenCode;
            }
            set
            {
                nScreenCode = value;
            }
        }
        /// <summary>
        /// FunctionId
        /// </summary>
        public int FunctionId
        {
            get
            {
                return nFunctionId;
            }
            set
            {
                nFunctionId = value;
            }
        }
        #endregion

        /// <summary>
        /// Load data from database
        /// </summary>
        public bool LoadById()
        {
            // The key has to be copied into the data-layer object before its LoadById, because
            // that object receives no argument.
            DlRepGroup oDlGroup = new DlRepGroup();
            oDlGroup.GroupId = GroupId;
            bool lSuccess=true;
            if (oDlGroup.LoadById())
            {
                // Values are copied through the property setters, which only assign the backing
                // fields.
                GroupId = oDlGroup.GroupId;
                FunctionId = oDlGroup.FunctionId;
                ScreenCode = oDlGroup.ScreenCode;
                ParentGroupId = oDlGroup.ParentGroupId;
                Language = oDlGroup.Language;
                Description = oDlGroup.Description;
                lSuccess = true;
            }
            else
            {
                // GroupId keeps the requested key while the other fields go back to the
                // constructor defaults, so a failed load of id 7 leaves GroupId 7 and
                // ParentGroupId -1.
                nScreenCode = 0;
                nFunctionId = 0;
                nParentGroupId = -1;
                nMsgLangId = -1;
                sStrValue = string.Empty;
                lSuccess = false;
            }
            // Disposed only after every value has been copied out; an exception thrown by the load
            // call skips this step.
            oDlGroup.Dispose();
            return lSuccess;
        }//LoadById
        /// <summary>
        /// Load a report group by its key
        /// </summary>
        public bool LoadById(int nGroupId)
        {
            // Goes through the GroupId setter so the parameterless LoadById finds the key where it
            // expects it.
            GroupId = nGroupId;
            return LoadById();
        }//LoadById
        /// <summary>
        /// constructor
        /// </summary>
        public BlRepGroup() { //Constr()
            // Unlike the -1 ids in the other business objects, the group key defaults to 0.
            nGroupId = 0;
            nScreenCode = 0;
            nFunctionId = 0;
            nParentGroupId = -1;
            nMsgLangId = -1;
            sStrValue = string.Empty;
        }//Constr()
    }//class 
}//
