/*
 * Holds one item-to-characteristic-type row in memory and moves it to and from the database
 * through a new StoreManApp.DataLayer.DlItemCharType object on each call. Instance methods copy
 * this object's fields onto the data object and run the data call. The load methods then copy the
 * results back. The static methods only forward their arguments and return the DataSet they get.
 * LoadById finds a row by ItemId with CharTypeId, and GetCharTypeOfSequence finds one by ItemId
 * with Sequence.
 */
namespace StoreManApp.BusinessLayer
{
	using System.Data;
	using LORROLIO.Support.BusinessLayer;

	/// <summary>
	///		Wrapper object for the DlItemCharType.
	/// </summary>
	public class BlItemCharType:LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		
		/// <summary>
		/// -1 in the int fields and null in sIsDeleted mark a value that is unset or was not found;
		/// the constructor and a failed LoadById both put them there.
		/// </summary>
		private int nItemId;
		private int nCharTypeId;
		private int nSequence;
		private string sIsDeleted;


		/// <summary>
		///		Constructor of the class.
		///	</summary>
		///	<remarks>Defaults all values.</remarks>
		public BlItemCharType()
		{
			nItemId=-1;
			nCharTypeId=-1;
			nSequence=-1;
			sIsDeleted=null;
		}
		#region object properties
		/// <summary>
		///		Property for nItemId.
		///	</summary>
		public int ItemId
		{
			get
			{
				return nItemId;
			}
			set
			{
				nItemId=value;
			}
		}
		/// <summary>
		///		Property for nCharTypeId.
		///	</summary>
		public int CharTypeId
		{
			get
			{
				return nCharTypeId;
			}
			set
			{
				nCharTypeId=value;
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

			// Only ItemId and CharTypeId are set before the lookup, so Sequence and IsDeleted on
			// this object play no part in which row is found.
			StoreManApp.DataLayer.DlItemCharType dlItemCharType=new StoreManApp.DataLayer.DlItemCharType();
			dlItemCharType.ItemId=nItemId;
			dlItemCharType.CharTypeId=nCharTypeId;
			if(  dlItemCharType.LoadById() )
			{
				nItemId=dlItemCharType.ItemId;
				nCharTypeId=dlItemCharType.CharTypeId;
				nSequence=dlItemCharType.Sequence;
				sIsDeleted=dlItemCharType.IsDeleted;
				bResult=true;
			}
			else
			{
				// On a miss every field goes back to its default, the key included, so after a
				// false result ItemId reads -1 rather than the id that was asked for.
				nItemId=-1;
				nCharTypeId=-1;
				nSequence=-1;
				sIsDeleted=null;
				bResult=false;
			}
			dlItemCharType.Dispose();
			return bResult;
		}

		/// <summary>
		///		Loads the instance from the database by its primary key.
		///	</summary>
		///	<param name="nItemId">An id</param>
		public bool LoadById( int nItemId, int nCharTypeId )
		{
			ItemId=nItemId;
			CharTypeId=nCharTypeId;
			return LoadById();
		}

		public bool GetCharTypeOfSequence(int nnItem, int nSeq)
		{
			// Sets the lookup values through the properties and delegates, so the fields end up as
			// the parameterless overload leaves them.
			ItemId=nnItem;
			Sequence=nSeq;
			return GetCharTypeOfSequence();
		}

		public bool GetCharTypeOfSequence()
		{
			StoreManApp.DataLayer.DlItemCharType dlItemCharType=new StoreManApp.DataLayer.DlItemCharType();
			dlItemCharType.ItemId=ItemId;
			dlItemCharType.Sequence=Sequence;
			bool bReturn=dlItemCharType.GetCharTypeOfSequence();
			// The fields are copied back whatever bReturn is, so on a false result they hold what
			// the data object has rather than the defaults LoadById sets.
			nItemId=dlItemCharType.ItemId;
			nCharTypeId=dlItemCharType.CharTypeId;
			nSequence=dlItemCharType.Sequence;
			sIsDeleted=dlItemCharType.IsDeleted;
			return bReturn;
		}

		public static DataSet GetItemCharTypesBySkuLanguage(int SkuId, int LanguageId)
		{
			// Each static helper builds its own data object and returns its DataSet unchanged; no
			// state of an instance is read or written.
			StoreManApp.DataLayer.DlItemCharType dlItemCharType=new StoreManApp.DataLayer.DlItemCharType();
			return dlItemCharType.GetItemCharTypesBySkuLanguage(SkuId,LanguageId);
		}

		public static DataSet GetItemCharTypesByItemLanguage(int ItemId, int LanguageId)
		{
			StoreManApp.DataLayer.DlItemCharType dlItemCharType=new StoreManApp.DataLayer.DlItemCharType();
			return dlItemCharType.GetItemCharTypesByItemLanguage(ItemId,LanguageId);
		}

		public static  DataSet GetCharValuesOfItemByItemCharType(int nnItemId, int nnCharTypeId)
		{
			StoreManApp.DataLayer.DlItemCharType dlItemCharType = new StoreManApp.DataLayer.DlItemCharType();
			return dlItemCharType.GetCharValuesOfItemByItemCharType(nnItemId, nnCharTypeId);
		}

		public static DataSet GetCharValuesByCharType(int nnCharTypeId)
		{
			StoreManApp.DataLayer.DlItemCharType dlItemCharType = new StoreManApp.DataLayer.DlItemCharType();
			return dlItemCharType.GetCharValuesByCharType(nnCharTypeId);
		}

		public bool UpdateByKey()
		{
			StoreManApp.DataLayer.DlItemCharType dlItemCharType = new StoreManApp.DataLayer.DlItemCharType();
			// Only ItemId, Sequence and CharTypeId are passed; IsDeleted on this object is not
			// sent with the update.
			dlItemCharType.ItemId = ItemId;
			dlItemCharType.Sequence = Sequence;
			dlItemCharType.CharTypeId = CharTypeId;
			return dlItemCharType.UpdateByKey();
		}
		#endregion


	}
}
