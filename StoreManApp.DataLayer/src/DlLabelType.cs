/*
 * Reads one label type row into this object's fields by id, and returns the label types for a
 * language as a DataSet. Both methods fetch a statement from the inherited QueryManager by a
 * QueryManagerDefaultType value and add SqlParameters to its command. They finish by calling
 * base.QueryManager.Dispose. LoadById takes its key from LabelTypeId and overwrites all five
 * fields on every call, with either the first row or the constructor defaults.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer 
{
	public class DlLabelType : DataObjectBaseForms 
	{
        #region Properties
	
		
		private int	nLabelTypeId;

        public int LabelTypeId
		{
			get {return nLabelTypeId;}
			set { nLabelTypeId = value; }
		}

		private string	sSystemCode;

        public string SystemCode
		{
			get {return sSystemCode;}
			set { sSystemCode = value; }
		}

		private string	sExternalCode;

        public string ExternalCode
		{
			get {return sExternalCode;}
			set { sExternalCode = value; }
		}

		/// <summary>
		/// Kept as the raw string from the column, with no conversion to a Boolean in this class.
		/// </summary>
		private string	sIsPromotionLabel;

        public string IsPromotionLabel
		{
			get {return sIsPromotionLabel;}
			set { sIsPromotionLabel = value; }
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
        /// These defaults are the same values LoadById writes back when nothing matches, so a
        /// failed load looks like a new object.
        /// </summary>
        public DlLabelType()
		{
   			nLabelTypeId = -1;
			sSystemCode = null;
			sExternalCode = null;
			sIsPromotionLabel = null;
			sIsDeleted = null;
		}
		#endregion

        #region LoadById Method
        /// <summary>
        /// Fills the five fields from the first row and returns true, turning a NULL column into -1
        /// or null. Example: LabelTypeId 3 with a row whose ExternalCode is NULL leaves
        /// ExternalCode null and returns true.
        /// </summary>
        public Boolean LoadById()
		{
			Boolean blnRetval = true;

            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.LabelTypeGet);
			
			// Set Up the value for the Parameters being passed to this query
			SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
			
			parameter.ParameterName = "@LabelTypeId";
			parameter.SqlDbType = SqlDbType.Int;
			parameter.Value = nLabelTypeId;
			myStatement.m_XQueryCommand.Parameters.Add(parameter);

                       
			SqlDataReader myReader;
			myReader = myStatement.m_XQueryCommand.ExecuteReader();
			// The try begins after the reader is opened, so an exception from a cast in either
			// branch still closes the reader and disposes the manager.
			try
			{
			if (myReader.Read())
			{
				// PROCEDURE TO FILL THE COMPLETE DATA OBJECT
                // ------------------------------------------

				
				if ( myReader.IsDBNull(myReader.GetOrdinal("LabelTypeId")) )
                    nLabelTypeId = -1;
                else
                    nLabelTypeId = (int)myReader["LabelTypeId"];

				if ( myReader.IsDBNull(myReader.GetOrdinal("SystemCode")) )
                    sSystemCode = null;
                else
                    sSystemCode = (string)myReader["SystemCode"];

				if ( myReader.IsDBNull(myReader.GetOrdinal("ExternalCode")) )
                    sExternalCode = null;
                else
                    sExternalCode = (string)myReader["ExternalCode"];

				if ( myReader.IsDBNull(myReader.GetOrdinal("IsPromotionLabel")) )
                    sIsPromotionLabel = null;
                else
                    sIsPromotionLabel = (string)myReader["IsPromotionLabel"];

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

				nLabelTypeId = -1;
				sSystemCode = null;
				sExternalCode = null;
				sIsPromotionLabel = null;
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

		#region GetLabelTypes Method
        public DataSet GetLabelTypes(int languageId)
		{
			XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.GetLabelTypes);
			// Set Up Data Adapter For The Query Statement
			SqlDataAdapter objDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			
			SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
			parameter.ParameterName = "@languageId";
			parameter.SqlDbType = SqlDbType.Int;
			parameter.Value = languageId;
			myStatement.m_XQueryCommand.Parameters.Add(parameter);

            // Create DataSet And Fill With DataAdapter
			DataSet objDataSet = new DataSet();
			objDataSet.DataSetName = "LabelTypes";

			objDataAdapter.Fill(objDataSet, "LabelTypes");
			
			//Clean Up
			objDataAdapter.Dispose();
			base.QueryManager.Dispose();

			return objDataSet;
		}
        #endregion
    }
}
