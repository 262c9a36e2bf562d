/*
 * Declares two int-backed enums of print choices: which amount figure to print, and whether to
 * print all items or only the selected lines.
 */
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime;
using CrystalDecisions.Windows.Forms;

using StoreManApp.BusinessLayer;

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
        /// <summary>
        /// Being first, this member is 0, so it is the default value of PrintSelections.
        /// </summary>
        PrintAllItems,
        PrintSelectedLines
    }
}
