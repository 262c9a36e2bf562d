/*
 * Loads one label type description row, keyed by label type and language, into the fields of a
 * data object through a prepared statement taken from the query manager. The caller sets
 * LabelTypeId and LanguageId, calls LoadById, and then reads the properties the row filled in. The
 * value -1 marks an absent id and null an absent text.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
  public class DlLabelTypeDesc : DataObjectBaseForms
  {
    /// <summary>
    /// Each field starts at -1 or null, and LoadById writes these same values back when a column is
    /// NULL or no row matches.
    /// </summary>
    private int nLabelTypeId;
    private int nLanguageId;
    private String sLabelTypeDesc;
    private String sIsDeleted;

    public DlLabelTypeDesc()
    {
      nLabelTypeId = -1;
      nLanguageId = -1;
      sLabelTypeDesc = null;
      sIsDeleted = null;
    }
    public int LabelTypeId { get { return nLabelTypeId; } set { nLabelTypeId = value; } }
    public int LanguageId { get { return nLanguageId; } set { nLanguageId = value; } }
    public String LabelTypeDesc { get { return sLabelTypeDesc; } set { sLabelTypeDesc = value; } }
    public String IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }
    public bool LoadById()
    {
      bool retVal = true;
      XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.LABELTYPEDESC_BYKEY_FILL);

      SqlParameter param;

      param = dbStatement.m_XQueryCommand.CreateParameter();
      param.ParameterName = "@LabelTypeId";
      param.SqlDbType = SqlDbType.Int;
      param.Value = nLabelTypeId;
      dbStatement.m_XQueryCommand.Parameters.Add(param);

      param = dbStatement.m_XQueryCommand.CreateParameter();
      param.ParameterName = "@LanguageId";
      param.SqlDbType = SqlDbType.Int;
      param.Value = nLanguageId;
      dbStatement.m_XQueryCommand.Parameters.Add(param);

      SqlDataReader rd = dbStatement.m_XQueryCommand.ExecuteReader();
      try
      {
      if (rd.Read())
      {
        if (rd.IsDBNull(rd.GetOrdinal("LabelTypeId"))) nLabelTypeId = -1; else nLabelTypeId = (int)rd["LabelTypeId"];
        if (rd.IsDBNull(rd.GetOrdinal("LanguageId"))) nLanguageId = -1; else nLanguageId = (int)rd["LanguageId"];
        if (rd.IsDBNull(rd.GetOrdinal("LabelTypeDesc"))) sLabelTypeDesc = null; else sLabelTypeDesc = (string)rd["LabelTypeDesc"];
        if (rd.IsDBNull(rd.GetOrdinal("IsDeleted"))) sIsDeleted = null; else sIsDeleted = (string)rd["IsDeleted"];
        retVal = true;
      }
      else
      {
        nLabelTypeId = -1;
        nLanguageId = -1;
        sLabelTypeDesc = null;
        sIsDeleted = null;
        retVal = false;
      }
      }
      finally
      {
        // The finally block closes the reader and calls QueryManager.Dispose even when a cast of a
        // column value throws.
        rd.Close();

        QueryManager.Dispose();
      }

      return (retVal);
    }
  }
}
