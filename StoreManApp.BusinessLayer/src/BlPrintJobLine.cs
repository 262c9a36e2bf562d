namespace StoreManApp.BusinessLayer
{
	using LORROLIO.Support.BusinessLayer;

	/// <summary>
	///		Wrapper object for the DlPrintJobLine.
	/// </summary>
	public class BlPrintJobLine:LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		
		private int nPrintJobId;
		private int nLineSequence;
		private int nSkuSerialId;
		private string sIsPrinted;
		private string sIsDeleted;


		/// <summary>
		///		Constructor of the class.
		///	</summary>
		///	<remarks>Defaults all values.</remarks>
		public BlPrintJobLine()
		{
			nPrintJobId=-1;
			nLineSequence=-1;
			nSkuSerialId=-1;
			sIsPrinted=null;
			sIsDeleted=null;
		}
		#region object properties
		/// <summary>
		///		Property for nPrintJobId.
		///	</summary>
		public int PrintJobId
		{
			get
			{
				return nPrintJobId;
			}
			set
			{
				nPrintJobId=value;
			}
		}
		/// <summary>
		///		Property for nLineSequence.
		///	</summary>
		public int LineSequence
		{
			get
			{
				return nLineSequence;
			}
			set
			{
				nLineSequence=value;
			}
		}
		/// <summary>
		///		Property for nSkuSerialId.
		///	</summary>
		public int SkuSerialId
		{
			get
			{
				return nSkuSerialId;
			}
			set
			{
				nSkuSerialId=value;
			}
		}
		/// <summary>
		///		Property for sIsPrinted.
		///	</summary>
		public string IsPrinted
		{
			get
			{
				return sIsPrinted;
			}
			set
			{
				sIsPrinted=value;
			}
		}
		/// <summary>
		///		Property for sIsDeleted.
		///	</summary>
		public string IsDeleted
		{
			get
			{
				return sIsDeleted;
			}
			set
			{
				sIsDeleted=value;
			}
		}


		#endregion

		#region object methods


		#endregion

		#region object equality

		#endregion

		#region database methods
		/// <summary>
		///		Loads the instance from the database by its primary key.
		///	</summary>
		public bool LoadById()
		{
			bool bResult=true;

			StoreManApp.DataLayer.DlPrintJobLine dlPrintJobLine=new StoreManApp.DataLayer.DlPrintJobLine();
			try
			{
			dlPrintJobLine.PrintJobId=nPrintJobId;
			dlPrintJobLine.LineSequence=nLineSequence;
			dlPrintJobLine.IsPrinted=sIsPrinted;
			dlPrintJobLine.IsDeleted=sIsDeleted;
			if(  dlPrintJobLine.LoadById() )
			{
				nPrintJobId=dlPrintJobLine.PrintJobId;
				nLineSequence=dlPrintJobLine.LineSequence;
				nSkuSerialId=dlPrintJobLine.SkuSerialId;
				sIsPrinted=dlPrintJobLine.IsPrinted;
				sIsDeleted=dlPrintJobLine.IsDeleted;
				bResult=true;
			}
			else
			{
				nPrintJobId=-1;
				nLineSequence=-1;
				nSkuSerialId=-1;
				sIsPrinted=null;
				sIsDeleted=null;
				bResult=false;
			}
			}
			finally
			{
				dlPrintJobLine.Dispose();
			}
			return bResult;
		}

		/// <summary>
		///		Loads the instance from the database by its primary key.
		///	</summary>
		///	<param name="nPrintJobId">An id</param>
		public bool LoadById( int nPrintJobId, int nLineSequence, string sIsPrinted,string sIsDeleted )
		{
			PrintJobId=nPrintJobId;
			LineSequence=nLineSequence;
			IsPrinted=sIsPrinted;
			IsDeleted=sIsDeleted;
			return LoadById();
		}
	
		#endregion


	}
}
