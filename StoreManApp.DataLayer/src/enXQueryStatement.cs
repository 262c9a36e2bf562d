/*
 * Statement numbers used as the argument of QueryManager.GetStatement, which picks the SQL by
 * number alone. The block runs without gaps from 6501 to 6528 and stays clear of the 6101–6112,
 * 6201–6215 and 6811–6836 numbers used elsewhere in the data layer.
 */
namespace StoreManApp.DataLayer
{
	/// <summary>
	/// XQueryMap ids of the transfer request statements (DlTransferRequest).
	/// DlTransferRequest hands these to GetStatement(int) without a cast, so they are int constants.
	/// </summary>
	public static class enXQueryStatement
	{
		/// <summary>
		/// A new statement takes the next free number, 6529; reusing a value would make two names
		/// fetch the same statement.
		/// </summary>
		public const int XDL_TransferRequestPerID			= 6501;
		public const int XDL_TransferReqNrs					= 6502;
		public const int XDL_TransferReqPage				= 6503;
		public const int XDL_StatusListPerEntity			= 6504;
		public const int XDL_ChgTransferRequest				= 6505;
		public const int XDL_ChgTransferRequestClient		= 6506;
		public const int XDL_ChgTransferReqStatus			= 6507;
		public const int XDL_AddTransferRequest				= 6508;
		public const int XDL_DelTransferRequestRow			= 6509;
		public const int XDL_DelTransferRequestItemRows		= 6510;
		public const int XDL_AddTransferRequestRow			= 6511;
		public const int XDL_UpdTransferRequestRow			= 6512;
		public const int XDL_UpdTransferRequestRowSkuNr		= 6513;
		public const int XDL_TransferRequestRowMerge		= 6514;
		public const int XDL_CancelTransferReq				= 6515;
		public const int XDL_CompleteTransferReq			= 6516;
		public const int XDL_MakeTransferRequestNr			= 6517;
		public const int XDL_TransferDetailIns				= 6518;
		public const int XDL_DeleteTransferRequest			= 6519;
		public const int XDL_TransferRequestRowsPerMatrix	= 6520;
		public const int XDL_TransferRequestRowsPerItem		= 6521;
		public const int XDL_TransferRequestRowsPerArticle	= 6522;
		public const int XDL_ItemMtxTabOrderSumAmtGet		= 6523;
		public const int XDL_CountOpenTransferReqs			= 6524;
		public const int XDL_ItemMtxTabOrderSkuDel			= 6525;
		public const int XDL_TransferRequestRowUpd			= 6526;
		public const int XDL_ClientPerNumberSearch			= 6527;
		public const int XDL_ClientPerId					= 6528;
	}
}
