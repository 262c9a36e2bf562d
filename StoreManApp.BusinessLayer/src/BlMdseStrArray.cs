/*
 * Loads the merchandise groups of one model in its constructor and keeps them as BlMdseStructure
 * objects, read through Count and the indexer. Nothing reloads the list after construction.
 */
using System.Collections;
using System.Data;

using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// The merchandise groups of a model (DlMdseStructure.GetMdseOfModel), one BlMdseStructure per row:
	/// columns MdseId, MdseNumber, MdseDesc, ParentId, ItemId.
	/// </summary>
	public class BlMdseStrArray
	{
		private ArrayList theList = new ArrayList();

		public BlMdseStrArray(int nModelId, int nLanguageId)
		{
			DataSet ds = new DlMdseStructure().GetMdseOfModel(nModelId, nLanguageId);
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				BlMdseStructure bl = new BlMdseStructure();
				bl.LanguageId	= nLanguageId;
				// MdseId is cast directly and must not be DBNull. A null MdseNumber stays null, a
				// null MdseDesc becomes empty text, and a null ParentId or ItemId becomes -1.
				bl.MdseId		= (int)row["MdseId"];
				bl.MdseNumber	= row["MdseNumber"] is System.DBNull ? null : (string)row["MdseNumber"];
				bl.MdseDesc		= row["MdseDesc"] is System.DBNull ? string.Empty : (string)row["MdseDesc"];
				bl.ParentId		= row["ParentId"] is System.DBNull ? -1 : (int)row["ParentId"];
				bl.ItemId		= row["ItemId"] is System.DBNull ? -1 : (int)row["ItemId"];
				theList.Add(bl);
			}
		}

		public int Count
		{
			get { return theList.Count; }
		}

		public BlMdseStructure this[int index]
		{
			get { return (BlMdseStructure)theList[index]; }
		}
	}
}
