/*
 * Business object for one named system parameter, loaded through DlSI_Param with the name as the
 * only key sent. On success all columns are copied in. On failure every field, the name included,
 * goes back to its constructor value. Oesi_Param_UpdValue writes a value by name without touching
 * this instance.
 */
using System;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;


namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlSI_Param.
	/// </summary>
	public class BlSI_Param : BusinessObjectBase
	{
		#region Data

		/// <summary>
		/// Name and value are protected so subclasses can fix the name and read the raw value.
		/// </summary>
		protected string	sParamName;
		private string		sDataType;
		private string		sIsSystem;
		private string		sDefaultValue;
		protected string	sParamValue;
		private string		sPossibleValues;
		private string		sOesiParamDesc;
		private DateTime	dLastChanged;
		#endregion

		#region Constructor
		//---------------------------------

		public BlSI_Param()
		{
			sParamName		= null;
			sDataType		= null;
			sIsSystem		= null;
			sDefaultValue	= null;
			sParamValue		= null;
			sPossibleValues = null;
			sOesiParamDesc	= null;
			dLastChanged	= DateTime.MinValue;
		}
		#endregion

		#region Properties

		public string ParamName
		{
			get { return (sParamName); }
			set { sParamName = value;  }
		}

		public string DataType
		{
			get { return (sDataType); }
			set { sDataType = value;  }
		}

		public string IsSystem
		{
			get { return (sIsSystem); }
			set { sIsSystem = value;  }
		}

		public string DefaultValue
		{
			get { return (sDefaultValue); }
			set { sDefaultValue = value;  }
		}

		public string ParamValue
		{
			get { return (sParamValue); }
			set { sParamValue = value;  }
		}

		public string PossibleValues
		{
			get { return (sPossibleValues); }
			set { sPossibleValues = value;  }
		}

		public string OesiParamDesc
		{
			get { return (sOesiParamDesc); }
			set { sOesiParamDesc = value;  }
		}

		public DateTime LastChanged
		{
			get { return (dLastChanged); }
			set { dLastChanged = value;  }
		}

		#endregion

		/// <summary>
		/// Virtual so that a subclass can force its own name before loading.
		/// </summary>
		public virtual bool LoadById()
		{
			bool fSuccess = true;

			DataLayer.DlSI_Param dl = new DataLayer.DlSI_Param();


			dl.ParamName		= this.sParamName;
			

			if (dl.LoadById())
			{
				this.ParamName			= dl.ParamName;
				this.DataType			= dl.DataType;
				this.IsSystem			= dl.IsSystem;
				this.DefaultValue		= dl.DefaultValue;
				this.ParamValue			= dl.ParamValue;
				this.PossibleValues		= dl.PossibleValues;
				this.OesiParamDesc		= dl.OesiParamDesc;
				this.LastChanged		= dl.LastChanged;

						
				fSuccess = true;
			}
			else
			{
				// The name is cleared as well, so ParamName must be set again before a retry.
				sParamName		= null;
				sDataType		= null;
				sIsSystem		= null;
				sDefaultValue	= null;
				sParamValue		= null;
				sPossibleValues = null;
				sOesiParamDesc	= null;
				dLastChanged	= DateTime.MinValue;

				fSuccess = false;
			}
			
			dl.Dispose();

			return fSuccess;
		}

		/// <summary>
		/// Sets the name, then loads it.
		/// </summary>
		public bool LoadById(string sParamName)
		{
			ParamName = sParamName;

			return LoadById();
		}

		
		/// <summary>
		/// Works only on its arguments. The fields, ParamValue included, are not changed, so
		/// LoadById must be called again to see the new value.
		/// </summary>
		public bool  Oesi_Param_UpdValue(string pParamName, string pParamValue)
		{
			DataLayer.DlSI_Param dl = new DataLayer.DlSI_Param();
			
			bool fSucces	= dl.Oesi_Param_UpdValue(pParamName, pParamValue);

			dl.Dispose();

			return fSucces;
		}

	}
}
