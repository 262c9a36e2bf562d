namespace StoreManApp.BusinessLayer
{
	using LORROLIO.Support.BusinessLayer;

	/// <summary>
	///		Wrapper object for the DlSource.
	/// </summary>
	public class BlSource:LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		
		private int nSourceId;
		private string sSourceSystemCode;
		private string sIsDeleted;


		/// <summary>
		///		Constructor of the class.
		///	</summary>
		///	<remarks>Defaults all values.</remarks>
		public BlSource()
		{
			nSourceId=-1;
			sSourceSystemCode=null;
			sIsDeleted=null;
		}

		#region object properties
		/// <summary>
		///		Property for nSourceId.
		///	</summary>
		public int SourceId
		{
			get
			{
				return nSourceId;
			}
			set
			{
				nSourceId=value;
			}
		}
		/// <summary>
		///		Property for sSourceSystemCode.
		///	</summary>
		public string SourceSystemCode
		{
			get
			{
				return sSourceSystemCode;
			}
			set
			{
				sSourceSystemCode=value;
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

			StoreManApp.DataLayer.DlSource dlSource=new StoreManApp.DataLayer.DlSource();
			dlSource.SourceId=nSourceId;
			if(  dlSource.LoadById() )
			{
				nSourceId=dlSource.SourceId;
				sSourceSystemCode=dlSource.SourceSystemCode;
				sIsDeleted=dlSource.IsDeleted;
				bResult=true;
			}
			else
			{
				nSourceId=-1;
				sSourceSystemCode=null;
				sIsDeleted=null;
				bResult=false;
			}
			dlSource.Dispose();
			return bResult;
		}

		/// <summary>
		///		Loads the instance from the database by its primary key.
		///	</summary>
		///	<param name="nSourceId">An id</param>
		public bool LoadById( int nSourceId )
		{
			SourceId=nSourceId;
			return LoadById();
		}

		/// <summary>
		///		Gets the SourceId by SourceSystemCode. This is usefull for SB
		///	</summary>
		public int GetSourceIdBySystemCode( string SourceSystemCode )
		{
			StoreManApp.DataLayer.DlSource dlSource=new StoreManApp.DataLayer.DlSource();
			nSourceId = dlSource.GetSourceIdBySystemCode(SourceSystemCode);
			return nSourceId;
		}

		#endregion


	}
}
