/*
 * Reads one label row into this object's fields by id, and returns the labels for a language as a
 * DataSet. Both methods fetch a statement from the inherited QueryManager and add SqlParameters to
 * its command. They then close their reader or adapter and call base.QueryManager.Dispose in a
 * finally block. LoadById takes its key from LabelId, so the caller sets that property first.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer 
{
	public class DlLabel : DataObjectBaseForms
	{
        #region Properties
	
		
		private int	nLabelId;

        public int LabelId
		{
			get {return nLabelId;}
			set { nLabelId = value; }
		}

		private string	sLabelCode;

        public string LabelCode
		{
			get {return sLabelCode;}
			set { sLabelCode = value; }
		}

		private string	sLabelDesc;

        public string LabelDesc
		{
			get {return sLabelDesc;}
			set { sLabelDesc = value; }
		}

		private string	sIsDeleted;

        public string IsDeleted
		{
			get {return sIsDeleted;}
			set { sIsDeleted = value; }
		}
		#endregion


		#region Constructor
        /// <summary>
        /// These defaults mark an empty object, and LoadById restores exactly these values when no
        /// row matches.
        /// </summary>
        public DlLabel()
		{
   			nLabelId = -1;
			sLabelCode = null;
			sLabelDesc = null;
			sIsDeleted = null;
		}
		#endregion

        #region LoadById Method
        /// <summary>
        /// Copies the first returned row into the fields and returns true. A NULL column becomes -1
        /// or null. Example: with LabelId 7 and no matching row, LabelId becomes -1 and the result
        /// is false.
        /// </summary>
        public Boolean LoadById()
		{
			Boolean blnRetval = true;

            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.LabelGet);
			
			// Set Up the value for the Parameters being passed to this query
			SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
			
			parameter.ParameterName = "@LabelId";
			parameter.SqlDbType = SqlDbType.Int;
			parameter.Value = nLabelId;
			myStatement.m_XQueryCommand.Parameters.Add(parameter);

                       
			SqlDataReader myReader;
			myReader = myStatement.m_XQueryCommand.ExecuteReader();
			// The try starts after ExecuteReader, so a failing cast while a column is read still
			// reaches the finally that closes the reader and disposes the manager.
			try
			{
			if (myReader.Read())
			{
				// PROCEDURE TO FILL THE COMPLETE DATA OBJECT
                // ------------------------------------------

				
				if ( myReader.IsDBNull(myReader.GetOrdinal("LabelId")) )
                    nLabelId = -1;
                else
                    nLabelId = (int)myReader["LabelId"];

				if ( myReader.IsDBNull(myReader.GetOrdinal("LabelCode")) )
                    sLabelCode = null;
                else
                    sLabelCode = (string)myReader["LabelCode"];

				if ( myReader.IsDBNull(myReader.GetOrdinal("LabelDesc")) )
                    sLabelDesc = null;
                else
                    sLabelDesc = (string)myReader["LabelDesc"];

				if ( myReader.IsDBNull(myReader.GetOrdinal("IsDeleted")) )
                    sIsDeleted = null;
                else
                    sIsDeleted = (string)myReader["IsDeleted"];

	
				blnRetval = true;
			}
			else
			{
				// ITEM NOT FOUND !!!!
                // -------------------

				nLabelId = -1;
				sLabelCode = null;
				sLabelDesc = null;
				sIsDeleted = null;

				blnRetval = false;
			}
	
			}
			finally
			{
			myReader.Close();
			
			//Clean Up
			base.QueryManager.Dispose();
			
			}
			return blnRetval;
		}
        #endregion

		#region GetLabelsDefinedAndUsed Method
		public System.Data.DataSet GetLabelsDefinedAndUsed(int nLanguageId)
		{
			XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.GetLabelsDefinedAndUsed);
			// Set Up Data Adapter For The Query Statement
			SqlDataAdapter objDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			
			SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
			parameter.ParameterName = "@LanguageId";
			parameter.SqlDbType = SqlDbType.Int;
			parameter.Value = nLanguageId;
			myStatement.m_XQueryCommand.Parameters.Add(parameter);

            // Create DataSet And Fill With DataAdapter
			DataSet objDataSet = new DataSet();
			objDataSet.DataSetName = "Labels";

			try
			{
			objDataAdapter.Fill(objDataSet, "Labels");
			}
			finally
			{
			
			//Clean Up
			objDataAdapter.Dispose();
			base.QueryManager.Dispose();

			}
			return objDataSet;
		}
		#endregion
	}
}
