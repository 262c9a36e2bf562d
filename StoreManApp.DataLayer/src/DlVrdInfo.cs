#region Using directives

using System;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer;
#endregion

namespace StoreManApp.DataLayer
{
	#region DlVrdInfoList

	public class DlVrdInfo : DataObjectBaseForms
	{
        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="DlVrdInfo"/> class.
        /// </summary>
        public DlVrdInfo()
        {
            isLoaded = false;
            isVrdInfoAllowed = false;
        }

        #endregion

        /// <summary>
        /// Indicates if data has already been loaded from data base.
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// Indicates if the user may see stock information.
        /// </summary>
        private bool isVrdInfoAllowed;

        /// <summary>
        /// Gets or sets value that indicates if the user may see stock information.
        /// The value is loaded from data base on first access.
        /// </summary>
        /// <value>True if the user may see stock information.</value>
        public bool IsVrdInfoAllowed
        {
            get
            {
                if (!isLoaded)
                {
                    isVrdInfoAllowed = this.GetIsVrdInfoAllowed();
                    isLoaded = true;
                }

                return isVrdInfoAllowed;
            }

            set
            {
                isVrdInfoAllowed = value;
                isLoaded = true;
            }
        }


        /// <summary>
        /// Reads from database whether showing stock is allowed.
        /// </summary>
        /// <returns>True if showing stock is allowed.</returns>
        public bool GetIsVrdInfoAllowed()
        {
            bool ret = false;
            
            SqlDataReader oReader = QueryManager.ExecuteReader(1156);


            if (oReader.Read())
            {
                string  sShowStockAllowed = oReader["ShowStockAllowed"].ToString();

                if (sShowStockAllowed.ToUpper().Equals("T"))
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                ret = false;
            }

            oReader.Close();

            QueryManager.Dispose();

            return ret;
        }
	}

	#endregion
}
