/*
 * Loads one merchandise group by id in a language through a DlMdseStructure and offers lookups of
 * groups by level, parent, code part or search criteria. The language starts as the current
 * user's, taken from SecurityCache, and LoadById passes it to the data object. The lookup methods
 * take their own language argument instead. The lookups return data sets and leave this object's
 * fields unchanged.
 */
using System.Data;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Merchandise structure (article group) node, wrapper of DlMdseStructure.
	/// </summary>
	public class BlMdseStructure : BusinessObjectBase
	{
		private int		nMdseId;
		private string	sMdseNumber;
		private int		nMdseLevelId;
		private int		nParentId;
		private string	sIsDeleted;
		private int		nLanguageId;
		private string	sMdseDesc;
		private int		nItemId;

		public BlMdseStructure()
		{
			nMdseId			= -1;
			sMdseNumber		= null;
			nMdseLevelId	= -1;
			nParentId		= -1;
			sIsDeleted		= null;
			// The language is read once, at construction, and stored as a copy, so later language
			// changes in SecurityCache do not reach an existing object.
			nLanguageId		= SecurityCache.GetInstance().LanguageId;
			sMdseDesc		= string.Empty;
			nItemId			= -1;
		}

		#region Properties
		public int MdseId { get { return nMdseId; } set { nMdseId = value; } }
		public string MdseNumber { get { return sMdseNumber; } set { sMdseNumber = value; } }
		public int MdseLevelId { get { return nMdseLevelId; } set { nMdseLevelId = value; } }
		public int ParentId { get { return nParentId; } set { nParentId = value; } }
		public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }
		public int LanguageId { get { return nLanguageId; } set { nLanguageId = value; } }
		public string MdseDesc { get { return sMdseDesc; } set { sMdseDesc = value; } }
		/// <summary>Item of the model that is in this group (BlMdseStrArray), -1 for the groups above it.</summary>
		public int ItemId { get { return nItemId; } set { nItemId = value; } }
		#endregion

		public bool LoadById()
		{
			DlMdseStructure dl = new DlMdseStructure();
			dl.MdseId = nMdseId;
			dl.LanguageId = nLanguageId;
			// LanguageId and ItemId are not copied back, so ItemId keeps its value. The other
			// fields are taken from the data object whether or not the load succeeded.
			bool fSuccess = dl.LoadById();
			nMdseId			= dl.MdseId;
			sMdseNumber		= dl.MdseNumber;
			nMdseLevelId	= dl.MdseLevelId;
			nParentId		= dl.ParentId;
			sIsDeleted		= dl.IsDeleted;
			sMdseDesc		= dl.MdseDesc;
			dl.Dispose();
			return fSuccess;
		}

		public bool LoadById(int nMdseId)
		{
			// The parameter shadows the field nMdseId, so the value goes in through the MdseId
			// property before LoadById reads it.
			this.MdseId = nMdseId;
			return LoadById();
		}

		public string GetMdseDesc(string MdseNumber, int pLanguageId)
		{
			return new DlMdseStructure().GetMdseDesc(MdseNumber, pLanguageId);
		}

		public DataSet GetMdseOfLevel(int nLevel, int pLanguageId)
		{
			return new DlMdseStructure().GetMdseOfLevel(nLevel, pLanguageId);
		}

		public DataSet LoadChildrenOf(int nMdseId, int pLanguageId)
		{
			return new DlMdseStructure().LoadChildrenOf(nMdseId, pLanguageId);
		}

		public DataSet LoadByCodePart(string sPart, int pLanguageId)
		{
			return new DlMdseStructure().LoadByCodePart(sPart, pLanguageId);
		}

		public static DataSet LoadByCriteria(string sBrand, string sModel, string sMDSENumber, string sCharValue, int nCharTypeId, int nLanguageId, bool IncludeDeleteds)
		{
			return new DlMdseStructure().LoadByCriteria(sBrand, sModel, sMDSENumber, sCharValue, nCharTypeId, nLanguageId, IncludeDeleteds);
		}
	}
}
