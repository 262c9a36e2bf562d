/*
 * Collects a receipt number and turns it into a report selection formula. On load it replaces the
 * designer label texts with strings looked up by key. IsValid rejects a blank or whitespace-only
 * number and sets StatusText. PrepareValid moves focus to the text box. GetSelectionFormula fills
 * whichever of the report's LanguageId and ReceiptNr criteria exist and joins their expanded
 * forms.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Sel_Crit_Receipt_Ext 的摘要说明。
	/// </summary>
	public class SelCritExtReceipt : StoreManApp.PresentationLayer.SelCritUIBase
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textReceiptNr;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SelCritExtReceipt()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}


		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textReceiptNr = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Ontvangst Nr.";
			// 
			// textReceiptNr
			// 
			this.textReceiptNr.Location = new System.Drawing.Point(88, 80);
			this.textReceiptNr.Name = "textReceiptNr";
			this.textReceiptNr.TabIndex = 1;
			this.textReceiptNr.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(184, 32);
			this.label2.TabIndex = 2;
			this.label2.Text = "Geef het nummer van de ontvangst die u wenst af te drukken";
			// 
			// SelCritExtReceipt
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textReceiptNr);
			this.Controls.Add(this.label1);
			this.Name="SelCritExtReceipt";

			this.Load += new System.EventHandler(SelCritExtReceipt_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs on Load, so the label texts set in InitializeComponent are overwritten by the keyed
		/// strings.
		/// </summary>
		private void SelCritExtReceipt_Load(object sender, System.EventArgs e)
		{
			label1.Text=GetString("ONTVANGSTNR1");
			label2.Text=GetString("GEEFHETNUMMERVANDEONTVANGSTDIEUWENSTAFTEDRUKKEN");
		}

        public override bool IsValid()
		{
			bool returnValue = true;

			// Trim makes input such as "  " count as empty, but GetSelectionFormula uses the
			// untrimmed text.
			if (this.textReceiptNr.Text.Trim().Length == 0)
			{
                this.StatusText = GetString("ONTVANGSTNRMAGNIETLEEGZIJN");
				returnValue = false;
			}
			else
			{
				returnValue = true;
			}
			return returnValue;
		}

        public override void PrepareValid()
		{
			this.textReceiptNr.Focus();			
		}

        public override string GetSelectionFormula()
		{
            StoreManApp.BusinessLayer.BlRepSelCrits slReport;
			System.Text.StringBuilder sb;
            StoreManApp.BusinessLayer.BlRepSelCrit slReportItem;
			
            // Supplies the LanguageId written into the first criterion.
            LORROLIO.Support.BusinessLayer.SecurityCache sc = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			sb = new System.Text.StringBuilder();

			// get all the selection criteria for the report
			slReport = this.Report.GetSelCrits();

			// first language id
			if (slReport.Contains(NC("LanguageId")))
			{
				slReportItem = slReport["LanguageId"];
				slReportItem.Value = sc.LanguageId.ToString();
				string strFormula = slReportItem.GetExpanded();
				sb.Append(strFormula);
			}

			// then for the receipt nr
			if (slReport.Contains(NC("ReceiptNr")))
			{
				slReportItem = slReport["ReceiptNr"];
				slReportItem.Value = this.textReceiptNr.Text;
				string strFormula = slReportItem.GetExpanded();
				// Adds " and " only when the language criterion was appended first; if the report
				// has neither criterion, the result is an empty string.
				if (sb.Length > 0)
				{
					sb.Append(NC(" and "));
				}
				sb.Append(strFormula);
			}

			return sb.ToString();
		}
	}
}
