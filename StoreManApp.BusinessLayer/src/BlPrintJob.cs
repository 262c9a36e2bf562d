/*
 * Wraps one print job: it loads the job header through DlPrintJob, creates or fills jobs through
 * the data layer, and writes the job's labels as XML files into a spool directory. GenerateXml
 * reads the job, its employee, its print group, the default field values and the label rows, then
 * writes one file per run of rows sharing a LabelCode. Each file is built in a fixed order:
 * header, then one label element per row, then footer. The header leaves the printjob and labels
 * elements open, and the footer closes them. The label counter is shared by the loop and the
 * footer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;
using System.Data;
using System.Xml;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlPrintJob.
	/// </summary>
	public class BlPrintJob: BusinessObjectBase, IDisposable
	{
		// Properties:
		private int			nPrintJobId;
		private Guid		gPrintJobGuid;
		private int			nPrintJobEmployee;
		private DateTime		dPrintJobCreateTime;
		private string		sPrintJobDesc;
		private string		sPrintJobAutorelease;
		private int			nPrintGroupId;
		/// <summary>
		/// Sets how often OnGenerateXmlProgress fires: 1 means every written label, n &gt; 1 means
		/// every n-th row, and 0 or less means never. It defaults to 1.
		/// </summary>
		private int			nXmlCallbackCount;
		private string		sIsDeleted;
		private string		sDescription;
		/// <summary>
		/// Sum of PrintAmt over the labels written to the current file. The footer writes it and
		/// resets it to 0.
		/// </summary>
		private int			nLabelsInJob;
		public int XmlCallbackCount { get { return nXmlCallbackCount; } set { nXmlCallbackCount = value; } }

		public delegate void GenerateXmlProgress(long nCurrentCount, long nMaxCount);
		public event GenerateXmlProgress OnGenerateXmlProgress;
		/// <summary>
		/// Optional filter called for each label row with its LabelTypeId (-1 when null) and
		/// LabelCode (empty when null). Rows for which it returns false are left out of the XML;
		/// when it is unset, every row is written.
		/// </summary>
		public delegate bool LabelTypeFilterDelegate(int LabelTypeId, string sLabelCode);
		public LabelTypeFilterDelegate LabelTypeFilter;

		public BlPrintJob()
		{
			// consructor
			this.nPrintJobId = -1;
			this.gPrintJobGuid = Guid.Empty;
			this.nPrintJobEmployee = -1;
			this.dPrintJobCreateTime = DateTime.MinValue;
			this.sPrintJobDesc = null;
			this.sPrintJobAutorelease = null;
			this.nPrintGroupId = -1;
			this.nXmlCallbackCount = 1;
			this.sIsDeleted = null;
			this.sDescription = string.Empty;
			this.nLabelsInJob = 0;
		}
		public string Description
		{ get { return sDescription; }
			set { sDescription = value; } }
		public int PrintJobId
		{ get { return this.nPrintJobId; }
			set { this.nPrintJobId = value; } }
		public Guid PrintJobGuid
		{ get { return this.gPrintJobGuid; }
			set { this.gPrintJobGuid = value; } }
		public int PrintJobEmployee
		{ get { return this.nPrintJobEmployee; }
			set { this.nPrintJobEmployee = value; } }
		public DateTime PrintJobCreateTime
		{ get { return this.dPrintJobCreateTime; }
			set { this.dPrintJobCreateTime = value; } }
		public string PrintJobDesc
		{ get { return this.sPrintJobDesc; }
			set { this.sPrintJobDesc = value; } }
		public string PrintJobAutorelease
		{ get { return this.sPrintJobAutorelease; }
			set { this.sPrintJobAutorelease = value; } }
		public int PrintGroupId
		{ get { return this.nPrintGroupId; }
			set { this.nPrintGroupId = value; } }
		public string IsDeleted
		{ get { return this.sIsDeleted; }
			set { this.sIsDeleted = value; } }

		/// <summary>
		/// Loads the header by PrintJobId. On failure every header field, the id included, returns
		/// to its constructor default and false is returned. Description, XmlCallbackCount and the
		/// label counter are not touched.
		/// </summary>
		public bool LoadById()
		{
			bool success = true; // initialize

			DlPrintJob dlPrintJob = new DlPrintJob();
			dlPrintJob.PrintJobId = this.nPrintJobId;

			if (dlPrintJob.LoadById())
			{
				// populate the business object:
				this.nPrintJobId = dlPrintJob.PrintJobId;
				this.gPrintJobGuid = dlPrintJob.PrintJobGuid;
				this.nPrintJobEmployee = dlPrintJob.PrintJobEmployee;
				this.dPrintJobCreateTime = dlPrintJob.PrintJobCreateTime;
				this.sPrintJobDesc = dlPrintJob.PrintJobDesc;
				this.sPrintJobAutorelease = dlPrintJob.PrintJobAutorelease;
				this.nPrintGroupId = dlPrintJob.PrintGroupId;
				this.sIsDeleted = dlPrintJob.IsDeleted;
				success = true;
			}
			else
			{
				// reset the business object
				this.nPrintJobId = -1;
				this.gPrintJobGuid = Guid.Empty;
				this.nPrintJobEmployee = -1;
				this.dPrintJobCreateTime = DateTime.MinValue;
				this.sPrintJobDesc = null;
				this.sPrintJobAutorelease = null;
				this.nPrintGroupId = -1;
				this.sIsDeleted = null;
				success = false;
			}
			dlPrintJob.Dispose();
			return success;
		}

		public bool LoadById(int nPrintJobId)
		{
			this.PrintJobId = nPrintJobId;
			return this.LoadById();
		}

		/// <summary>
		/// Returns false if the job cannot be loaded or has no label rows, and true otherwise, even
		/// when the filter rejected every row and no file was written. An exception while writing
		/// closes the open writer and is rethrown.
		/// </summary>
		public bool GenerateXml(string OutputFilePath)
		{
			SecurityCache sc = SecurityCache.GetInstance();
			XmlWriter xw = null;
			XmlWriterSettings xws;
			string sFileName;
			long nCurrentCount;
			string sLabelCode;
			int nLabelType;
			// Sentinel that makes the first accepted row differ from the "previous" code, so that
			// row opens the first file.
			string sLastLabelCode = "ThisShouldNeverExistAsALabelType";
			bool bIsFirstJobInRun;

			nLabelsInJob = 0;
			bIsFirstJobInRun = true;
			if (LoadById())
			{
				xws = new XmlWriterSettings();
				xws.Indent = true;
				xws.Encoding = System.Text.Encoding.Unicode;
				xws.CheckCharacters = true;

				BlEmployee theEmp = new BlEmployee();
				theEmp.EmployeeId = this.PrintJobEmployee;
				theEmp.LoadById();

				BlPrintGroup theGroup = new BlPrintGroup();
				theGroup.PrintGroupId = this.nPrintGroupId;
				theGroup.LoadById();

				// get the fields:
				DataSet dsFields;
				BlField blField = new BlField();
				dsFields = blField.GetFields();

				// Labels are read in the language from SecurityCache, and the header writes that
				// same language.
				DataSet labelsDs; // dataset with all details of labels in job

				// call with translated language id
				labelsDs = GetLabelsOfJob(sc.LanguageId);
				// check if data is valid
				if (labelsDs.Tables[0].Columns.Count == 2)
				{
					// error message returned
					string errmsgResult = labelsDs.Tables[0].Rows[0]["ErrorMessage"].ToString();
					// A result of exactly two columns is treated as an error reply, and the
					// ErrorMessage of its first row is thrown.
					throw new Exception(errmsgResult);
				}

				if (labelsDs.Tables[0].Rows.Count == 0) { return false; }
				nCurrentCount = labelsDs.Tables[0].Rows.Count;
				int i = 0;
				bool bDoLabel;
				try
				{
				foreach (DataRow dr in labelsDs.Tables[0].Rows)
				{
					i++;
					// the label code:
					sLabelCode = String.Empty;
					if (dr["LabelCode"] != DBNull.Value)
						sLabelCode = dr["LabelCode"].ToString();

					// the labeltype Id
					if (dr["LabelTypeId"] != DBNull.Value)
						nLabelType = (int)dr["LabelTypeId"];
					else
						nLabelType = -1;

					if (LabelTypeFilter != null)
						bDoLabel = LabelTypeFilter(nLabelType, sLabelCode);  // call the delegate
					else
						bDoLabel = true;

					if (bDoLabel)
					{
						// A new file starts whenever the code differs from that of the previous
						// accepted row. Codes A, A, B, A therefore give three files holding two,
						// one and one labels. Before the next file opens, the previous one gets
						// its footer and is closed.
						if (!sLabelCode.Equals(sLastLabelCode))
						{
							if (!bIsFirstJobInRun)
							{
								GenerateXMLPrintJobFooter(xw);
								xw.Flush();
								xw.Close();
							}
							bIsFirstJobInRun = false;

							Guid uniqueId = Guid.NewGuid();

							// The same new GUID names the file and becomes the printjob id
							// attribute in its header.
							sFileName = OutputFilePath + "\\" + uniqueId.ToString() + ".xml";
							xw = XmlWriter.Create(sFileName, xws);
							xw.WriteStartDocument();
							xw.WriteComment("Generated by " + System.Windows.Forms.Application.ProductName + " version " + System.Windows.Forms.Application.ProductVersion);
							GenerateXMLPrintJobHeader(xw, theEmp, theGroup, dsFields, sLabelCode, uniqueId);
							sLastLabelCode = sLabelCode;

						} // LabelCode is different -> new printjob
						// Example: with XmlCallbackCount 10, callbacks come when i is 10, 20, 30
						// and so on. Here i counts every row read, rejected ones included, and the
						// maximum passed is the total row count.
						if (this.OnGenerateXmlProgress != null && this.nXmlCallbackCount > 0)
							if (this.nXmlCallbackCount == 1)
								this.OnGenerateXmlProgress(i, nCurrentCount);
							else
								if (i % this.nXmlCallbackCount == 0)
									this.OnGenerateXmlProgress(i, nCurrentCount);

						// label entry:
						xw.WriteStartElement("label");
						xw.WriteAttributeString("type", "print");
						// the optional quantity:
						if (labelsDs.Tables[0].Columns.Contains("PrintAmt"))
						{
							// Quantity is written, and added to the file's label count, only when
							// the query returned a PrintAmt column. For example, amounts 2 and 3
							// give numberoflabels 5.
							xw.WriteStartElement("options");
							xw.WriteStartElement("quantity");
							this.nLabelsInJob += (int)dr["PrintAmt"];
							xw.WriteValue((int)dr["PrintAmt"]);
							xw.WriteEndElement();
							xw.WriteEndElement();
						}
						GenerateOneLabelValues(xw, dr);

						xw.WriteEndElement();
					}
				} // foreach in dataset

				// write final element:
				if (!bIsFirstJobInRun)
					GenerateXMLPrintJobFooter(xw);
				// The last open file gets its footer and end of document here. When every row was
				// filtered out, no writer exists and nothing is written.
				if (xw != null)
				{
					xw.WriteEndDocument();
					xw.Flush();
					xw.Close();
				}
				}
				catch
				{
					if (xw != null)
						xw.Close();
					throw;
				}
				dsFields.Dispose();
				dsFields = null;
				return true;
			} // if loadbyid
			return false;
		}

		/// <summary>
		/// Loads the job to find its print group, then writes into that group's PrintSpoolDir. It
		/// returns false if either the job or the group cannot be loaded, and GenerateXml(string)
		/// loads the job again.
		/// </summary>
		public bool GenerateXml(int nPrintJobId)
		{
			this.PrintJobId = nPrintJobId;
			if (this.LoadById())
			{
				string sPrintGroupPath;
				BlPrintGroup blPg = new BlPrintGroup();
				blPg.PrintGroupId = this.nPrintGroupId;
				if (blPg.LoadById())
				{
					sPrintGroupPath = blPg.PrintSpoolDir;
					return this.GenerateXml(sPrintGroupPath);
				}
				return false;
			}
			return false;
		}

		public bool GenerateXml()
		{
			// overloaded, if this function is used, the PrintJobId property must be set.
			return this.GenerateXml(this.nPrintJobId);
		}

		

		/// <summary>
		/// Writes the printjob element with its destination, description, creation time,
		/// autorelease flag and a single language. It then writes a default label whose values are
		/// the field rows for the current language. It leaves printjob and labels open for the
		/// label entries and footer, and it disposes the fields DataSet passed in.
		/// </summary>
		private void GenerateXMLPrintJobHeader(XmlWriter xw, BlEmployee theEmp, BlPrintGroup theGroup, DataSet theFields, string strLabelType, Guid uniqueGuid)
		{
			SecurityCache sc = SecurityCache.GetInstance();
			string sLanguageId = sc.LanguageId.ToString();

			xw.WriteStartElement("printjob");
			xw.WriteAttributeString("id", uniqueGuid.ToString());
			xw.WriteAttributeString("group", this.gPrintJobGuid.ToString());
			xw.WriteAttributeString("from", Environment.MachineName.ToString());
			xw.WriteAttributeString("user", theEmp.LogName);

			// destination
			xw.WriteStartElement("destination");
			xw.WriteStartElement("printqueue"); xw.WriteValue(theGroup.PrintQueue); xw.WriteEndElement();
			xw.WriteStartElement("printgroup"); xw.WriteValue(theGroup.SystemCode); xw.WriteEndElement();
			xw.WriteStartElement("labeltype"); xw.WriteValue(strLabelType); xw.WriteEndElement();
			xw.WriteEndElement();

			xw.WriteStartElement("description");
			// Null and empty descriptions are both written as "Unknown".
			if (this.Description == null)
				xw.WriteValue("Unknown");
			else
			{
				if (this.Description == string.Empty)
					xw.WriteValue("Unknown");
				else
					xw.WriteValue(this.Description);
			}
			xw.WriteEndElement();
			xw.WriteStartElement("createtime"); xw.WriteValue(this.PrintJobCreateTime); xw.WriteEndElement();
			// Only the exact string "T" gives true; any other value, null included, gives false.
			xw.WriteStartElement("autorelease"); xw.WriteValue(this.sPrintJobAutorelease == "T" ? true : false); xw.WriteEndElement();

			// languages:
			xw.WriteStartElement("languages");
			xw.WriteStartElement("language");
			xw.WriteAttributeString("id", sLanguageId);
			xw.WriteEndElement();
			xw.WriteEndElement();

			// defaults for language:
			xw.WriteStartElement("labels");
			xw.WriteStartElement("label");
			xw.WriteAttributeString("type", "default");
			xw.WriteStartElement("options");
			xw.WriteElementString("quantity", "1");
			xw.WriteEndElement();

			// write default valued
			xw.WriteStartElement("values");
			foreach (DataRow dr in theFields.Tables[0].Rows)
			{
				// Only field rows for the current language become defaults. Their keys are
				// lower-cased in the same way as the column-name keys of each label.
				if ((int)dr["LanguageId"] == sc.LanguageId)
				{
					xw.WriteStartElement("value");
					xw.WriteStartAttribute("key"); xw.WriteValue(dr["KeyStr"].ToString().ToLower()); xw.WriteEndAttribute();
					xw.WriteStartAttribute("type"); xw.WriteValue("xs:string"); xw.WriteEndAttribute();
					xw.WriteStartAttribute("language"); xw.WriteValue((int)dr["LanguageId"]); xw.WriteEndAttribute();
					xw.WriteValue(dr["ValueStr"].ToString());
					xw.WriteEndElement();
				}
			}
			theFields.Dispose();
			theFields = null;
			xw.WriteEndElement(); // values
			xw.WriteEndElement(); // label
		}

		/// <summary>
		/// Writes numberoflabels inside labels and resets the counter for the next file. It then
		/// closes the labels and printjob elements opened by the header.
		/// </summary>
		private void GenerateXMLPrintJobFooter(XmlWriter xw)
		{
			xw.WriteStartElement("numberoflabels");
			xw.WriteValue(this.nLabelsInJob);
			xw.WriteEndElement();
			this.nLabelsInJob = 0;
			xw.WriteEndElement();
			xw.WriteEndElement();
		}

		/// <summary>
		/// Writes every column of the row as a value keyed by its lower-cased column name and typed
		/// by mapping the column's .NET type to an XML Schema type. Sellingprice and discountprice
		/// from BlSku follow. The row must contain SkuSkuId and SkuNumber columns.
		/// </summary>
		private void GenerateOneLabelValues(XmlWriter xw, DataRow dr)
		{
			xw.WriteStartElement("values");
			for (int i = 0; i < dr.Table.Columns.Count; i++)
			{
				xw.WriteStartElement("value");
				DataColumn dc = dr.Table.Columns[i];
				xw.WriteStartAttribute("key"); xw.WriteValue(dc.ColumnName.ToLower()); xw.WriteEndAttribute();
				xw.WriteStartAttribute("type"); xw.WriteValue(LORROLIO.Support.Tools.Xml.XmlConversionHelper.ToXmlXSType(dc.DataType)); xw.WriteEndAttribute();
                
                // hidden skus: empty value
                if (dr[i] == DBNull.Value)
                {
                    // Null columns are written as an empty string rather than left out, so each
                    // label carries the same keys.
                    xw.WriteValue(string.Empty);
                }
                else
                    xw.WriteValue(dr[i]);
				xw.WriteEndElement();
			}
			// now add the SKU prices
			BlSku theSku;
			Decimal cDecSellingPrice = 0.0M;
			Decimal cDecDiscountPrice = 0.0M;

			theSku = new BlSku();
			theSku.SkuId = (int)dr["SkuSkuId"];
			// Prices are added only when the lookup by SkuNumber succeeds; otherwise the label has
			// no price values.
			if (theSku.GetPricesBySkuNumber(dr["SkuNumber"].ToString(), out cDecSellingPrice, out cDecDiscountPrice))
			{
				//SELLINGPRICE:
				xw.WriteStartElement("value");
				xw.WriteStartAttribute("key"); xw.WriteValue("sellingprice"); xw.WriteEndAttribute();
				xw.WriteStartAttribute("type"); xw.WriteValue(LORROLIO.Support.Tools.Xml.XmlConversionHelper.ToXmlXSType(cDecSellingPrice.GetType())); xw.WriteEndAttribute();
				xw.WriteValue(cDecSellingPrice);
				xw.WriteEndElement();

				xw.WriteStartElement("value");
				xw.WriteStartAttribute("key"); xw.WriteValue("discountprice"); xw.WriteEndAttribute();
				xw.WriteStartAttribute("type"); xw.WriteValue(LORROLIO.Support.Tools.Xml.XmlConversionHelper.ToXmlXSType(cDecDiscountPrice.GetType())); xw.WriteEndAttribute();
				xw.WriteValue(cDecDiscountPrice);
				xw.WriteEndElement();
			}

			xw.WriteEndElement();
		}

		
		public DataSet GetLabelsOfJob(int nLanguageId)
		{
			DlPrintJob dl = new DlPrintJob();
			dl.PrintJobId = this.PrintJobId;
			return dl.GetLabelsOfJob(nLanguageId);
		}

		/// <summary>
		/// A null autorelease defaults to "T", which the data layer receives as a bool. On success
		/// the new id is kept and the full header is reloaded, so values stored by the data layer
		/// show in the properties.
		/// </summary>
		public bool CreateNew()
		{
			if (this.PrintJobAutorelease == null)
				this.PrintJobAutorelease = "T"; // default to true

			DlPrintJob dl = new DlPrintJob();
			
			if (dl.CreateNew(this.PrintJobEmployee, this.PrintJobDesc, this.PrintJobAutorelease.Equals("T"), this.PrintGroupId))
			{
				// retrieve ID
				this.PrintJobId = dl.PrintJobId;
				// load whole header for defaults
				this.LoadById();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Works on the current PrintJobId and returns the data layer's result.
		/// </summary>
		public bool AddSkuSerial(int SkuSerialId, int NumberOfCopies)
		{
			DlPrintJob dl = new DlPrintJob();
			dl.PrintJobId = this.PrintJobId;
			return dl.AddSkuSerial(SkuSerialId, NumberOfCopies);
		}

		public bool Remove()
		{
			DlPrintJob dl = new DlPrintJob();
			dl.PrintJobId = this.PrintJobId;
			return dl.Remove();
		}

		public static bool Remove(int nId)
		{
			DlPrintJob dl = new DlPrintJob();
			dl.PrintJobId = nId;
			return dl.Remove();
		}

		/// <summary>
		/// Passes this job's header fields to the data layer, which builds the job from the
		/// receipt. The data layer's PrintJobId is copied back whatever the result.
		/// </summary>
		public bool GenerateFromReceipt(int receiptId, int nNumPrintsPerLabel, string sWhat, string sSelectedItems)
		{
			// generates a printjob based on reception print labels of item(s) passed in the sSelectedItems parameter.
			bool bSuccess;
			DlPrintJob pj = new DlPrintJob();
			pj.PrintGroupId = this.PrintGroupId;
			pj.PrintJobAutorelease = this.PrintJobAutorelease;
			pj.PrintJobDesc = this.PrintJobDesc;
			pj.PrintJobEmployee = this.PrintJobEmployee;
			pj.PrintJobId = this.PrintJobId;
			pj.PrintJobGuid = this.PrintJobGuid;
			pj.PrintJobCreateTime = this.PrintJobCreateTime;
			bSuccess = pj.GenerateFromReceipt(receiptId, nNumPrintsPerLabel, sWhat, sSelectedItems);
			this.PrintJobId = pj.PrintJobId;
			return bSuccess;
		}

		/// <summary>
		/// Same pattern as GenerateFromReceipt, but for a receipt notice.
		/// </summary>
		public bool GenerateFromReceiptNotice(int receiptNoticeId, int nNumPrintsPerLabel, string sWhat, string sSelectedItems)
		{
			// generates a printjob based on reception print labels of item(s) passed in the sSelectedItems parameter.
			bool bSuccess;
			DlPrintJob pj = new DlPrintJob();
			pj.PrintGroupId = this.PrintGroupId;
			pj.PrintJobAutorelease = this.PrintJobAutorelease;
			pj.PrintJobDesc = this.PrintJobDesc;
			pj.PrintJobEmployee = this.PrintJobEmployee;
			pj.PrintJobId = this.PrintJobId;
			pj.PrintJobGuid = this.PrintJobGuid;
			pj.PrintJobCreateTime = this.PrintJobCreateTime;
			bSuccess = pj.GenerateFromReceiptNotice(receiptNoticeId, nNumPrintsPerLabel, sWhat, sSelectedItems);
			this.PrintJobId = pj.PrintJobId;
			return bSuccess;
		}

		/// <summary>
		/// Same pattern again, for the given item, store and sku list.
		/// </summary>
		public bool GenerateFromStockInfo(int nItemId, int nStoreId, int nNumPrintsPerLabel, string sWhat, string sSkus)
		{
			bool bSuccess;
			DlPrintJob pj = new DlPrintJob();
			pj.PrintGroupId = this.PrintGroupId;
			pj.PrintJobAutorelease = this.PrintJobAutorelease;
			pj.PrintJobDesc = this.PrintJobDesc;
			pj.PrintJobEmployee = this.PrintJobEmployee;
			pj.PrintJobId = this.PrintJobId;
			pj.PrintJobGuid = this.PrintJobGuid;
			pj.PrintJobCreateTime = this.PrintJobCreateTime;
			bSuccess = pj.GenerateFromStockInfo(nItemId, nStoreId, nNumPrintsPerLabel, sWhat, sSkus);
			this.PrintJobId = pj.PrintJobId;
			return bSuccess;
		}

		/// <summary>
		/// Only drops the progress subscribers; LabelTypeFilter and the loaded data stay as they
		/// are.
		/// </summary>
		public void Dispose()
		{
			// unhook events on dispose
			this.OnGenerateXmlProgress = null;
		}
	}
}
