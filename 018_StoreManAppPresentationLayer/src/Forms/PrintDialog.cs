using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime;
using CrystalDecisions.Windows.Forms;

using CommonModule;
using StoreManApp.BusinessLayer;
using StoreManApp.BusinessLayer.BOs;
using StoreManApp.BusinessLayer.Routines;
using StoreManApp.BusinessLayer.Security;
using StoreManApp.DataAccessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
    public enum PrintAmountSelections : int
    {
        PrintStillToReceive,
        PrintReceivedOnThisReceipt,
        PrintTotalReceivedOnNotice,
        PrintTotalReceiptNotice
    }
    
    public enum PrintSelections : int
    {
        PrintAllItems,
        PrintSelectedLines
    }
}
