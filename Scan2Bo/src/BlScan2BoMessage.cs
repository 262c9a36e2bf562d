/*
 * Exposes two static lookups that each build a new DlScan2BoMessage and return its result
 * unchanged: message number plus language id to a string, and system code to an int.
 */
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using Scan2Bo;

namespace Scan2Bo
{
    public class BlScan2BoMessage : BusinessObjectBase
    {
        public BlScan2BoMessage() { }
       
        /// <summary>
        /// No instance state is kept, so consecutive calls share nothing.
        /// </summary>
        public static string Scan2BoMessageText(int MessageNo, int nLanguageId)
        {
            
            DlScan2BoMessage myMessage = new DlScan2BoMessage();                      
            return myMessage.Scan2BoMessageText(MessageNo, nLanguageId);
        }
        public static int MessageNo(string msgSystemCode)
        {
            DlScan2BoMessage myMessage = new DlScan2BoMessage();
            return myMessage.MessageNo(msgSystemCode);
        }
        

    }
}
