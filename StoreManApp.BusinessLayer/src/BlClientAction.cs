/*
 * Looks up client actions for one language, where each row links a ClientActionId to a SystemCode,
 * an option text, a status text and a group code. GetClientActions only returns a fresh DataSet,
 * while LoadClientActions keeps the result in this object. Every Get... lookup reads that kept
 * copy, so LoadClientActions must run first. Lookups scan the first table row by row and return
 * the first match.
 */
using System.Data;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;


namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlClientAction.
	/// </summary>
    public class BlClientAction : BusinessObjectBase
    {
        // attributes:
        private DataSet gClientActionDs;

        public BlClientAction()
        {
            // constructor
        }

        public DataSet GetClientActions(int nLanguageId)
        {
            DlClientAction dlClientAction = new DlClientAction();

            return dlClientAction.LoadClientActions(nLanguageId);
        }

        public void LoadClientActions(int nLanguageId)
        {
            gClientActionDs = new DataSet();
            DlClientAction dlClientAction = new DlClientAction();
            gClientActionDs = dlClientAction.LoadClientActions(nLanguageId);
        }

        /// <summary>
        /// Returns -1 both before LoadClientActions has run and when no row has this SystemCode.
        /// The comparison is an exact, case-sensitive string match.
        /// </summary>
        public int GetClientActionId(string systemCode)
        {
            if (this.gClientActionDs == null)
                return -1;
            foreach (DataRow dr in this.gClientActionDs.Tables[0].Rows)
            {
                if ((string)dr["SystemCode"] == systemCode)
                    return (int)dr["ClientActionId"];
            }
            return -1;
            
        }
        /// <summary>
        /// All string lookups here follow one rule: an empty string means the cache is not loaded
        /// yet, while "?" means it is loaded but no row matched. For example, GetSystemCode(7)
        /// gives "" before loading and "?" if no row has ClientActionId 7.
        /// </summary>
        public string GetSystemCode(int ClientActionId)
        {
            if (this.gClientActionDs == null)
                return "";
            foreach (DataRow dr in this.gClientActionDs.Tables[0].Rows)
            {
                if ((int)dr["ClientActionId"] == ClientActionId)
                    return (string)dr["SystemCode"];
            }
            return "?";
        }

        /// <summary>
        /// Same scan as GetClientActionId, but it returns the OptionDesc column of the first row
        /// whose SystemCode matches.
        /// </summary>
        public string GetOptionDesc(string systemCode)
        {
            if (this.gClientActionDs == null)
                return "";
            foreach (DataRow dr in this.gClientActionDs.Tables[0].Rows)
            {
                if ((string)dr["SystemCode"] == systemCode)
                    return (string)dr["OptionDesc"];
            }
            return "?";
 
        }
        public string GetOptionDesc(int ClientActionId)
        {
            if (this.gClientActionDs == null)
                return "";
            foreach (DataRow dr in this.gClientActionDs.Tables[0].Rows)
            {
                if ((int)dr["ClientActionId"] == ClientActionId)
                    return (string)dr["OptionDesc"];
            }
            return "?";
        }

        public string GetStatusDesc(string systemCode)
        {
            if (this.gClientActionDs == null)
                return "";
            foreach (DataRow dr in this.gClientActionDs.Tables[0].Rows)
            {
                if ((string)dr["SystemCode"] == systemCode)
                    return (string)dr["StatusDesc"];
            }
            return "?";

        }
        public string GetStatusDesc(int ClientActionId)
        {
            if (this.gClientActionDs == null)
                return "";
            foreach (DataRow dr in this.gClientActionDs.Tables[0].Rows)
            {
                if ((int)dr["ClientActionId"] == ClientActionId)
                    return (string)dr["StatusDesc"];
            }
            return "?";
        }

        /// <summary>
        /// Returns the GroupSystemCode column of the first matching row, with "" and "?" meaning
        /// the same as in GetSystemCode.
        /// </summary>
        public string GetGroupSystemCode(string systemCode)
        {
            if (this.gClientActionDs == null)
                return "";
            foreach (DataRow dr in this.gClientActionDs.Tables[0].Rows)
            {
                if ((string)dr["SystemCode"] == systemCode)
                    return (string)dr["GroupSystemCode"];
            }
            return "?";
 
        }
        public string GetGroupSystemCode(int ClientActionId)
        {
            if (this.gClientActionDs == null)
                return "";
            foreach (DataRow dr in this.gClientActionDs.Tables[0].Rows)
            {
                if ((int)dr["ClientActionId"] == ClientActionId)
                    return (string)dr["GroupSystemCode"];
            }
            return "?";
        }
    }
}
