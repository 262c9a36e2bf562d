namespace StoreManApp.BusinessLayer
{
	using System;
	using System.Data;
	using LORROLIO.Support.BusinessLayer;

	/// <summary>
	///		Wrapper object for the DlPrintSequence.
	/// </summary>
	public class BlPrintSequence:LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		
		private int nPrintSequenceId;
		private string sFieldName;
		private int nSequence;
		private string sIsIncluded;
		private string sSortDirection;
		private string sIsDeleted;


		/// <summary>
		///		Constructor of the class.
		///	</summary>
		///	<remarks>Defaults all values.</remarks>
		public BlPrintSequence()
		{
			nPrintSequenceId=-1;
			sFieldName=null;
			nSequence=-1;
			sIsIncluded=null;
			sSortDirection=null;
			sIsDeleted=null;
		}
		#region object properties
		/// <summary>
		///		Property for nPrintSequenceId.
		///	</summary>
		public int PrintSequenceId
		{
			get
			{
				return nPrintSequenceId;
			}
			set
			{
				nPrintSequenceId=value;
			}
		}
		/// <summary>
		///		Property for sFieldName.
		///	</summary>
		public string FieldName
		{
			get
			{
				return sFieldName;
			}
			set
			{
				sFieldName=value;
			}
		}
		/// <summary>
		///		Property for nSequence.
		///	</summary>
		public int Sequence
		{
			get
			{
				return nSequence;
			}
			set
			{
				nSequence=value;
			}
		}
		/// <summary>
		///		Property for sIsIncluded.
		///	</summary>
		public string IsIncluded
		{
			get
			{
				return sIsIncluded;
			}
			set
			{
				sIsIncluded=value;
			}
		}
		/// <summary>
		///		Property for sSortDirection.
		///	</summary>
		public string SortDirection
		{
			get
			{
				return sSortDirection;
			}
			set
			{
				if (value!=null && value!="A" && value!="D")
				{
					throw new System.ArgumentException("SortDirection must be A or D");
				}
				sSortDirection=value;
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

			StoreManApp.DataLayer.DlPrintSequence dlPrintSequence=new StoreManApp.DataLayer.DlPrintSequence();
			dlPrintSequence.PrintSequenceId=nPrintSequenceId;
			if(  dlPrintSequence.LoadById() )
			{
				nPrintSequenceId=dlPrintSequence.PrintSequenceId;
				sFieldName=dlPrintSequence.FieldName;
				nSequence=dlPrintSequence.Sequence;
				sIsIncluded=dlPrintSequence.IsIncluded;
				sSortDirection=dlPrintSequence.SortDirection;
				sIsDeleted=dlPrintSequence.IsDeleted;
				bResult=true;
			}
			else
			{
				nPrintSequenceId=-1;
				sFieldName=null;
				nSequence=-1;
				sIsIncluded=null;
				sSortDirection=null;
				sIsDeleted=null;
				bResult=false;
			}
			dlPrintSequence.Dispose();
			return bResult;
		}

		/// <summary>
		///		Loads the instance from the database by its primary key.
		///	</summary>
		///	<param name="nPrintSequenceId">An id</param>
		public bool LoadById( int nPrintSequenceId )
		{
			PrintSequenceId=nPrintSequenceId;
			return this.LoadById();
		}

		/// <summary>
		///		Returns a dataset of all posiible Fieldnames that can be sorted on. Take out all blob
		///     fields. Return this fieldname and the caption of this field is it exists.
		///</summary>
		public DataSet GetSortableFieldNames( int nLanguageId, string EntityType )
		{
			StoreManApp.DataLayer.DlPrintSequence dlPrintSeq=new  StoreManApp.DataLayer.DlPrintSequence();
			return dlPrintSeq.GetSortableFieldNames(nLanguageId,EntityType);
		}

		/// <summary>
		///		Returns a dataset of all Fieldnames that are already defined for sorting print sequence.
		///     ALso return the captions.
		///</summary>
		public DataSet GetPrintSequenceSet( int nLanguageId, string EntityType )
		{
			StoreManApp.DataLayer.DlPrintSequence dlPrintSeq=new  StoreManApp.DataLayer.DlPrintSequence();
			return dlPrintSeq.GetPrintSequenceSet(nLanguageId,EntityType);

		}

		/// <summary>
		///		Static method to Adds or updates a field to PrintSequence table.
		///	</summary>
		public static bool AddOrUpdate(string sField, int nSeq, string sSort,string EntityType)
		{
			if (sSort==null)
			{
				throw new System.ArgumentException("SortDirection must be A or D");
			}
			if (sSort!="A" && sSort!="D")
			{
				throw new System.ArgumentException("SortDirection must be A or D");
			}
			StoreManApp.DataLayer.DlPrintSequence dlPrintSequence=new StoreManApp.DataLayer.DlPrintSequence();
			dlPrintSequence.FieldName=sField;
			dlPrintSequence.Sequence=nSeq;
			dlPrintSequence.SortDirection=sSort;
			return dlPrintSequence.AddOrUpdate(EntityType);
		}

		/// <summary>
		///		Instance method to Adds or updates a field to PrintSequence table.
		///	</summary>
		public bool AddOrUpdate(string EntityType)
		{
			StoreManApp.DataLayer.DlPrintSequence dlPrintSequence=new StoreManApp.DataLayer.DlPrintSequence();
			dlPrintSequence.FieldName=this.FieldName;
			dlPrintSequence.Sequence=this.Sequence;
			dlPrintSequence.SortDirection=this.SortDirection;
			return dlPrintSequence.AddOrUpdate(EntityType);
		}
		
		/// <summary>
		///		Static method to remove a field from the PrintSequence table.
		///	</summary>
		public static bool Remove(string sField, string EntityType)
		{
			StoreManApp.DataLayer.DlPrintSequence dlPrintSequence=new StoreManApp.DataLayer.DlPrintSequence();
			dlPrintSequence.FieldName=sField;
			return dlPrintSequence.Remove(EntityType);
		}

		/// <summary>
		///		Instance method to remove a field from the PrintSequence table.
		///	</summary>
		public bool Remove(string EntityType)
		{
			StoreManApp.DataLayer.DlPrintSequence dlPrintSequence=new StoreManApp.DataLayer.DlPrintSequence();
			dlPrintSequence.FieldName=this.FieldName;
			return dlPrintSequence.Remove(EntityType);
		}

		/// <summary>
		///		Static method to flip the sort direction.
		///	</summary>
		public static void FlipSortSequence(string sField, string EntityType)
		{
			StoreManApp.DataLayer.DlPrintSequence dlPrintSeq=new StoreManApp.DataLayer.DlPrintSequence();
			dlPrintSeq.FieldName=sField;
			dlPrintSeq.FlipSortSequence(EntityType);
			return;
		}

		/// <summary>
		///		Instance method to flip the sort direction.
		///	</summary>
		public void FlipSortSequence(string EntityType)
		{
			StoreManApp.DataLayer.DlPrintSequence dlPrintSeq=new StoreManApp.DataLayer.DlPrintSequence();
			dlPrintSeq.FieldName=this.sFieldName;
			dlPrintSeq.FlipSortSequence(EntityType);
			return;
		}
		#endregion


	}
}
