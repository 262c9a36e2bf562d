using System.Data;
using System.Drawing;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Status (New, Changed, Completed, ...), wrapper of DlStatus.
	/// </summary>
	public class BlStatus : BusinessObjectBase
	{
		private int		nStatusId;
		private string	sStatusSystemCode;
		private string	sStatusDesc;
		private DataSet	dsStatusDescs;

		public BlStatus()
		{
			nStatusId			= -1;
			sStatusSystemCode	= null;
			sStatusDesc			= null;
			dsStatusDescs		= null;
		}

		#region Properties
		public int StatusId { get { return nStatusId; } set { nStatusId = value; } }
		public string StatusSystemCode { get { return sStatusSystemCode; } set { sStatusSystemCode = value; } }
		public string StatusDesc { get { return sStatusDesc; } set { sStatusDesc = value; } }
		/// <summary>The statuses loaded by LoadStatusDescs (StatusId, StatusSystemCode, StatusDesc).</summary>
		public DataSet StatusDescs { get { return dsStatusDescs; } }
		#endregion

		public bool LoadById()
		{
			DlStatus dl = new DlStatus();
			dl.StatusId = nStatusId;
			bool fSuccess = dl.LoadById();
			nStatusId			= dl.StatusId;
			sStatusSystemCode	= dl.StatusSystemCode;
			sStatusDesc			= dl.StatusDesc;
			dl.Dispose();
			return fSuccess;
		}

		/// <summary>
		/// The id of the condition status with this system code, -1 when there is none.
		/// </summary>
		public int GetConditionStatusId(string StatusSystemCode)
		{
			DlStatus dl = new DlStatus();
			dl.GetConditionStatusId(StatusSystemCode);
			int nId = dl.StatusId;
			dl.Dispose();
			return nId;
		}

		/// <summary>
		/// Loads the statuses of a UI group (StatusSystemCode, StatusDesc) for StatusLongText.
		/// </summary>
		public void LoadStatusDescs(int LanguageId, string GroupCode)
		{
			dsStatusDescs = new DlStatus().GetStatusOfGroup(LanguageId, GroupCode, true);
		}

		/// <summary>
		/// The description of a status code of the group loaded by LoadStatusDescs; the code itself when not found.
		/// </summary>
		public string StatusLongText(string StatusSystemCode)
		{
			if (dsStatusDescs != null)
			{
				foreach (DataRow row in dsStatusDescs.Tables[0].Rows)
				{
					if (row["StatusSystemCode"].ToString().Trim() == StatusSystemCode && !(row["StatusDesc"] is System.DBNull))
					{
						return (string)row["StatusDesc"];
					}
				}
			}
			return StatusSystemCode;
		}

		/// <summary>
		/// The icon of a status (or sort) code: resource StoreManBusiness.plaatjes.&lt;code&gt;.bmp, null when there is none.
		/// </summary>
		public static Bitmap StatusBitmap(string StatusSystemCode)
		{
			if (StatusSystemCode == null)
			{
				return null;
			}
			System.IO.Stream stream = typeof(StoreManBusiness.plaatjes.ResourceLocator).Assembly.GetManifestResourceStream(
				typeof(StoreManBusiness.plaatjes.ResourceLocator).Namespace + "." + StatusSystemCode.Trim() + ".bmp");
			if (stream == null)
			{
				return null;
			}
			return new Bitmap(stream);
		}
	}
}
