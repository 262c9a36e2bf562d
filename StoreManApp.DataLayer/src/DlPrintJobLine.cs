/*
 * Represents one line of a print job and reads or inserts such lines through statements fetched
 * from the shared QueryManager. LoadById filters on four fields at once (PrintJobId, LineSequence,
 * IsPrinted and IsDeleted) and, on a match, copies the row, including a PrintAmt column, into the
 * fields. AddNew sends PrintJobId, SkuSerialId and PrintAmt for insertion, does not pass
 * LineSequence and reads nothing back. Both methods release the QueryManager's SQL objects when
 * done.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
  /// <summary>
  /// Summary description for DlPrintJobLine.
  /// </summary>
  public class DlPrintJobLine : DataObjectBaseForms
  {
    // used for SELECT, DELETE, UPDATE
    private int nPrintJobId;
    private int nLineSequence;
    private int nSkuSerialId;
    private string sIsPrinted;
 
    // used for DELETE and UPDATE
    private string sIsDeleted;
    private int    nPrintAmt;
    // Printamt is not a database field, only used for addnew.

    public DlPrintJobLine()
    {
      // All fields start at -1 or null, the same markers that a LoadById finding no row leaves
      // behind.
      nPrintJobId = -1;
      nLineSequence = -1;
      nSkuSerialId = -1;
      sIsPrinted = null;
 
      sIsDeleted = null;
      nPrintAmt=-1;
    }

    #region Properties		
    // For fields without descriptions	
    public int PrintAmt
    {
      get { return nPrintAmt;	}
      set	{ nPrintAmt = value; }
    }
    public int PrintJobId
    {
      get { return nPrintJobId;	}
      set	{ nPrintJobId = value; }
    }
    public int LineSequence
    {
      get { return nLineSequence;	}
      set	{ nLineSequence = value; }
    }
    public int SkuSerialId
    {
      get { return nSkuSerialId;	}
      set	{ nSkuSerialId = value; }
    }
    public string IsPrinted
    {
      get { return sIsPrinted; }
      set	{ sIsPrinted = value; }
    }

    public string IsDeleted
    {
      get { return sIsDeleted; }
      set	{ sIsDeleted = value; }
    }

    #endregion

    /// <summary>
    /// Load a PrintJobLine by the PrintJobId, LineSequence, IsPrinted and IsDeleted.
    /// </summary>
    /// <returns>bool. True if found, False if not found</returns>
    /// <class>DlPrintJobLine</class>
    /// <method>LoadById</method>
    /// <stereotype>service</stereotype>
    public bool LoadById()
    {
      // The two ids and both flag strings act as the lookup filter, so IsPrinted and IsDeleted
      // must hold the wanted flag values before the call, not only the ids.
      bool bFound = true;
      // Get statement.Custom_Type
      XQueryStatement objStmt = QueryManager.GetStatement(6706);

      // Fill the CommandParameter.
      SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
      sqlparam.ParameterName = "@PrintJobId";
      sqlparam.SqlDbType = System.Data.SqlDbType.Int;
      sqlparam.Value = nPrintJobId;
      objStmt.m_XQueryCommand.Parameters.Add( sqlparam );
      sqlparam = objStmt.m_XQueryCommand.CreateParameter();
      sqlparam.ParameterName = "@LineSequence";
      sqlparam.SqlDbType = System.Data.SqlDbType.Int;
      sqlparam.Value = nLineSequence;
      objStmt.m_XQueryCommand.Parameters.Add( sqlparam );
      sqlparam = objStmt.m_XQueryCommand.CreateParameter();
      sqlparam.ParameterName = "@IsPrinted";
      sqlparam.SqlDbType = System.Data.SqlDbType.VarChar;
      sqlparam.Value = sIsPrinted;
      objStmt.m_XQueryCommand.Parameters.Add( sqlparam );
      sqlparam = objStmt.m_XQueryCommand.CreateParameter();
      sqlparam.ParameterName = "@IsDeleted";
      sqlparam.SqlDbType = System.Data.SqlDbType.VarChar;
      sqlparam.Value = sIsDeleted;
      objStmt.m_XQueryCommand.Parameters.Add( sqlparam );


      // Execute Reader
      SqlDataReader reader = objStmt.m_XQueryCommand.ExecuteReader();
      // The finally block closes the reader and releases the SQL objects whether or not a column
      // read throws.
      try
      {
			
      // Read one result.
      if( reader.Read() ) // Found
      {
        if( reader.IsDBNull( reader.GetOrdinal("PrintJobId")) == true )
        {
          nPrintJobId = -1;
        }
        else
        {
          nPrintJobId = (int) reader["PrintJobId"];
        }
        if( reader.IsDBNull( reader.GetOrdinal("LineSequence")) == true )
        {
          nLineSequence = -1;
        }
        else
        {
          nLineSequence = (int) reader["LineSequence"];
        }
        if( reader.IsDBNull( reader.GetOrdinal("SkuSerialId")) == true )
        {
          nSkuSerialId = -1;
        }
        else
        {
          nSkuSerialId = (int) reader["SkuSerialId"];
        }
        if( reader.IsDBNull( reader.GetOrdinal("IsPrinted")) == true )
        {
          sIsPrinted = null;
        }
        else
        {
          sIsPrinted = (string) reader["IsPrinted"];
        }
        if( reader.IsDBNull( reader.GetOrdinal("IsDeleted")) == true )
        {
          sIsDeleted = null;
        }
        else
        {
          sIsDeleted = (string) reader["IsDeleted"];
        }
        // PrintAmt is read like the other columns, so the load statement's result must include it.
        // A NULL there becomes -1.
        if( reader.IsDBNull( reader.GetOrdinal("PrintAmt")) == true )
        {
          nPrintAmt = -1;
        }
        else
        {
          nPrintAmt = (int) reader["PrintAmt"];
        }
        bFound = true;
      }
      else
      {
        // When nothing is found, all six fields are reset, including the four filter values. A
        // retry therefore needs them set again.
        nPrintJobId = -1;
        nLineSequence = -1;
        nSkuSerialId = -1;
        sIsPrinted = null;
 
        sIsDeleted = null;
        nPrintAmt = -1;

        bFound = false;
      }

      }
      finally
      {
      // close reader
      reader.Close();

      // Close SqlObjects
      QueryManager.Dispose();
      }
      return bFound;
    }

    /// <summary>
    /// Inserts a line from PrintJobId, SkuSerialId and PrintAmt. All three should be set first,
    /// since unset ones are sent as -1. Nothing is returned and the affected-row count is not
    /// checked, so the caller gets no sign of whether a row was added.
    /// </summary>
    public void AddNew()
    {
      // Get statement.
      XQueryStatement objStmt = QueryManager.GetStatement(1712);

      // Fill query command parameters.
      SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
      sqlparam.ParameterName = "@PrintJobId";
      sqlparam.SqlDbType = System.Data.SqlDbType.Int;
      sqlparam.Value = this.PrintJobId;
      objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

      sqlparam = objStmt.m_XQueryCommand.CreateParameter();
      sqlparam.ParameterName = "@SkuSerialId";
      sqlparam.SqlDbType = System.Data.SqlDbType.Int;
      sqlparam.Value = this.SkuSerialId;
      objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

      sqlparam = objStmt.m_XQueryCommand.CreateParameter();
      // PrintAmt goes out under the parameter name @NumCopies, read straight from the field, while
      // the two ids go through their properties onto the same backing fields.
      sqlparam.ParameterName = "@NumCopies";
      sqlparam.SqlDbType = System.Data.SqlDbType.Int;
      sqlparam.Value = this.nPrintAmt;
      objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

      objStmt.m_XQueryCommand.ExecuteNonQuery();

      // Close SqlObjects
      QueryManager.Dispose();
    }
  }
}
