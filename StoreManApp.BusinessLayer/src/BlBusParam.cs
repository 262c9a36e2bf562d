/*
 * Business-layer wrapper for one business parameter row, loaded through DlBusParam by numeric id
 * or by system code. Each load copies every column from the data object into the fields on
 * success, or resets them to the constructor defaults on failure, and disposes the data object
 * before returning. LoadAll and LoadAllWithDescr hand back the raw DataSet, while BusParams turns
 * the same data into a collection of new instances keyed by system code.
 */
using System.Data;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	public class BlBusParam : BusinessObjectBase
	{
		//--- data
		private	int		nBusParamId;
		private	string	sParamSystemCode;
		private	string	sParamValue;
		private	string	sParamCheck;
		private	string	sIsDeleted;

		/// <summary>
		/// -1 and null mark an unloaded instance; the failed-load branches restore exactly these
		/// values.
		/// </summary>
		public BlBusParam()
		{
			nBusParamId			= -1;
			sParamSystemCode	= null;
			sParamValue			= null;
			sParamCheck			= null;
			sIsDeleted			= null;
		}

		#region Properties



		public int BusParamId
		{
			get { return this.nBusParamId; }
			set { this.nBusParamId = value; }
		}

		public string ParamSystemCode
		{
			get { return this.sParamSystemCode; }
			set { this.sParamSystemCode = value; }
		}

		public string ParamValue
		{
			get { return this.sParamValue; }
			set { this.sParamValue = value; }
		}

		public string ParamCheck
		{
			get { return this.sParamCheck; }
			set { this.sParamCheck = value; }
		}

		public string IsDeleted
		{
			get { return this.sIsDeleted; }
			set { this.sIsDeleted = value; }
		}




		#endregion


		//---------------------------------

		public bool LoadById()
		{
			bool fSuccess = true;

			DlBusParam dl = new DlBusParam();

			dl.BusParamId = this.nBusParamId;
			
			// Only BusParamId is sent to the data layer. On failure the id is reset to -1 as well,
			// so the requested id cannot be read back afterwards.
			if (dl.LoadById())
			{
				this.nBusParamId		= dl.BusParamId;
				this.sParamSystemCode	= dl.ParamSystemCode;
				this.sParamValue		= dl.ParamValue;
				this.sParamCheck		= dl.ParamCheck;
				this.sIsDeleted			= dl.IsDeleted;
						
				fSuccess = true;
			}
			else
			{
				this.nBusParamId		= -1;
				this.sParamSystemCode	= null;
				this.sParamValue		= null;
				this.sParamCheck		= null;
				this.sIsDeleted			= null;

				fSuccess = false;
			}
			
			dl.Dispose();

			return fSuccess;
		}

		public bool LoadById(int nBusParamId)
		{
			this.BusParamId = nBusParamId;
			return LoadById();
		}


		/// <summary>
		/// Sets the code and delegates to LoadBySystemCode(); every other field is overwritten by
		/// the result.
		/// </summary>
		public bool LoadBySystemCode(string sSystemCode)
		{
			this.ParamSystemCode = sSystemCode;
			return LoadBySystemCode();
		}

		public bool LoadBySystemCode()
		{
			bool fSuccess = true;

			DlBusParam dl = new DlBusParam();

			dl.ParamSystemCode = this.ParamSystemCode;
			
			if (dl.LoadBySystemCode())
			{
				this.nBusParamId		= dl.BusParamId;
				this.sParamSystemCode	= dl.ParamSystemCode;
				this.sParamValue		= dl.ParamValue;
				this.sParamCheck		= dl.ParamCheck;
				this.sIsDeleted			= dl.IsDeleted;
						
				fSuccess = true;
			}
			else
			{
				this.nBusParamId		= -1;
				this.sParamSystemCode	= null;
				this.sParamValue		= null;
				this.sParamCheck		= null;
				this.sIsDeleted			= null;

				fSuccess = false;
			}
			
			dl.Dispose();


			return fSuccess;
		}

		

		public DataSet LoadAll()
		{
			DlBusParam dl = new DlBusParam();

			DataSet ds = dl.LoadAll();

			dl.Dispose();

			return ds;
		}

		/// <summary>
		/// Like LoadAll, but passes languageId through to the data layer.
		/// </summary>
		public DataSet LoadAllWithDescr(int languageId)
		{
			DlBusParam dl = new DlBusParam();
			DataSet ds = dl.LoadAllWithDescr(languageId);
			dl.Dispose();
			return ds;
		}


		//==============================


		public BusParamCollection BusParams
		{
			// Queries the database on every read, with nothing cached; rows are taken from the
			// DataSet table named "BusParam".
			get
			{
				DlBusParam dl;
				BlBusParam bl;

				BusParamCollection	bos = new BusParamCollection();

				dl = new DlBusParam();

				DataSet ds = dl.LoadAll();
				dl.Dispose();

				foreach (DataRow dr in ds.Tables[ "BusParam" ].Rows)
				{
					bl = new BlBusParam();

					// BusParamId must hold an int or the cast throws; the string columns go
					// through ToString, so DBNull becomes an empty string.
					bl.BusParamId	= (int)	dr["BusParamId"];

					bl.ParamSystemCode	= dr[ "ParamSystemCode" ].ToString();
					bl.ParamValue		= dr[ "ParamValue" ].ToString();
					bl.ParamCheck		= dr[ "ParamCheck" ].ToString();
					bl.IsDeleted		= dr[ "IsDeleted" ].ToString();


					// Entries are keyed by ParamSystemCode, so lookups in the returned collection
					// use the system code.
					bos.Add( bl.ParamSystemCode, bl);

				}					
				return bos;
			}
		}
}



}
