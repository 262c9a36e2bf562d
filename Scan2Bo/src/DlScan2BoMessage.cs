/*
 * Looks up Scan2Bo messages: MessageNo turns a message system code into its number, and
 * Scan2BoMessageText turns a number and language id into text. Both read an output parameter after
 * the reader is closed.
 */
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using System.Data.SqlClient;

namespace Scan2Bo
{
	public class DlScan2BoMessage : DataObjectBaseForms
	{
        public DlScan2BoMessage()
		{
		}

		public string Scan2BoMessageText(int MessageNo, int nLanguageId)
		{
			XQueryManager.XQueryStatement x =
				QueryManager.GetStatement((int)(Scan2BoQueryDefinitions.EnumQueryID.Scan2BoMessage_ScanTxtByNr));
			SqlParameter p = null;
			p = x.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@MessageNo";
			p.SqlDbType = System.Data.SqlDbType.Int;
			p.Value = MessageNo;
			x.m_XQueryCommand.Parameters.Add(p);

			p = x.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@LanguageId";
			p.SqlDbType = System.Data.SqlDbType.Int;
			p.Value = nLanguageId;
			x.m_XQueryCommand.Parameters.Add(p);

			p = x.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@MessageText";
			p.SqlDbType = System.Data.SqlDbType.VarChar;
			// A varchar output parameter needs a size; 255 is the most text this call can return.
			p.Size = 255;
			p.Direction = System.Data.ParameterDirection.Output;
				x.m_XQueryCommand.Parameters.Add(p);

			SqlDataReader Reader = x.m_XQueryCommand.ExecuteReader();

			Reader.Read();
			Reader.Close();

			QueryManager.Dispose();

			return p.Value.ToString();
		}
		public int MessageNo(string msgSystemCode)
		{
			XQueryManager.XQueryStatement x =
				QueryManager.GetStatement((int)(Scan2BoQueryDefinitions.EnumQueryID.Scan2BoMessage_GetMsgNo));
			SqlParameter p = null;
			p = x.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@msgSystemCode";
			p.SqlDbType = System.Data.SqlDbType.VarChar;
			p.Value = msgSystemCode;
			x.m_XQueryCommand.Parameters.Add(p);

			p = x.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@MessageNo";
			p.SqlDbType = System.Data.SqlDbType.Int;
			p.Direction = System.Data.ParameterDirection.Output;
			x.m_XQueryCommand.Parameters.Add(p);

			SqlDataReader Reader = x.m_XQueryCommand.ExecuteReader();

			Reader.Read();
			Reader.Close();
			QueryManager.Dispose();

			// The number comes back as an output parameter and is parsed from its string form.
			return int.Parse(p.Value.ToString());
		}
    }
}
