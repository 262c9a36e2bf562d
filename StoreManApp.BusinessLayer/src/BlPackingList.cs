/*
 * Static pass-throughs that create a DlPackingList and return its DataSet of packing list numbers
 * or of external packing numbers; the class itself holds no state.
 */
using System.Data;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
    public class BlPackingList : BusinessObjectBase
    {
        public BlPackingList()
        {
        }

        public static DataSet GetPackingListNrs()
        {
            DlPackingList dl = new DlPackingList();

            return dl.GetPackingListNrs();
        }
        public static DataSet GetExternalPackingNrs()
        {
            DlPackingList dl = new DlPackingList();

            return dl.GetExternalPackingNrs();
        }
    }
}
