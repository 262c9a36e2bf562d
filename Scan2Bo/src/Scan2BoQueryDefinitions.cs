namespace Scan2Bo
{
	/// <summary>
	/// XQueryMap ids of the statements that Scan2Bo runs itself (export sessions and messages).
	/// </summary>
	public class Scan2BoQueryDefinitions
	{
		public enum EnumQueryID
		{
			ExportSession_AddExportSessionByWinForms = 7100,
			ExportSession_AddTxtLine = 7101,
			ExportSession_ChgStatus = 7102,
			ExportSession_FillSerialNr = 7103,
			ExportSession_DeleteSession = 7104,
			ExportSessionLog_AddLogLine = 7105,
			Scan2BoMessage_ScanTxtByNr = 7106,
			Scan2BoMessage_GetMsgNo = 7107
		}
	}
}
