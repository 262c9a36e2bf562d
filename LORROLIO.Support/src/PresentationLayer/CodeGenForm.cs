/*
 * Generates a pair of C# source files from a database table's column list: a data-layer class
 * written to "Dl<suffix>.cs" and a business-layer class written to "Bl<suffix>.cs". The click
 * handler derives the suffix and file paths, then calls the header, constructor, properties,
 * LoadById and close-class writers in that order on one StreamWriter per file. Each writer except
 * the header and close writers re-runs query statement 1114 with the table name. Each reads the
 * COLUMN_NAME, DATA_TYPE and PRIMKEY columns of the result, skipping the BoRowVersion column. The
 * Convert* helpers map DATA_TYPE text to field prefixes, C# types, SqlDbType names and default
 * literals, so every writer produces matching field names.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using System.IO;

namespace LORROLIO.Support.PresentationLayer
{
	/// <summary>
	/// Summary description for CodeGenForm.
	/// </summary>
	public class CodeGenForm : LORROLIOFormBase
	{
		/// <summary>
		/// Raw table name; its first two characters are dropped to form the generated class and
		/// file suffix, but the full name is what gets sent to the column query.
		/// </summary>
		private System.Windows.Forms.TextBox txtTableName;
		private System.Windows.Forms.Button butGenerate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Directory prefix for both output files; a backslash is inserted before the file name, so
		/// no trailing backslash is expected.
		/// </summary>
		private System.Windows.Forms.TextBox txtOutputDir;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CodeGenForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when called from Dispose(); the base class is
			// always given the chance to clean up.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtTableName = new System.Windows.Forms.TextBox();
			this.butGenerate = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtOutputDir = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtTableName
			// 
			this.txtTableName.Location = new System.Drawing.Point(80, 8);
			this.txtTableName.Name = "txtTableName";
			this.txtTableName.Size = new System.Drawing.Size(240, 20);
			this.txtTableName.TabIndex = 0;
			this.txtTableName.Text = "";
			// 
			// butGenerate
			// 
			this.butGenerate.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.butGenerate.Location = new System.Drawing.Point(248, 80);
			this.butGenerate.Name = "butGenerate";
			this.butGenerate.TabIndex = 1;
			this.butGenerate.Text = "Generate";
			this.butGenerate.Click += new System.EventHandler(this.butGenerate_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Table Name";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Output Dir.";
			// 
			// txtOutputDir
			// 
			this.txtOutputDir.Location = new System.Drawing.Point(80, 40);
			this.txtOutputDir.Name = "txtOutputDir";
			this.txtOutputDir.Size = new System.Drawing.Size(240, 20);
			this.txtOutputDir.TabIndex = 4;
			this.txtOutputDir.Text = "c:\\temp";
			// 
			// CodeGenForm
			// 
			this.AcceptButton = this.butGenerate;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(336, 110);
			this.Controls.Add(this.txtOutputDir);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.butGenerate);
			this.Controls.Add(this.txtTableName);
			this.Name = "CodeGenForm";
			this.Text = "CodeGenForm";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Validates the input and builds the output paths. It then writes the data-layer file
		/// completely before creating the business-layer file.
		/// </summary>
		private void butGenerate_Click(object sender, System.EventArgs e)
		{
			string sTable = txtTableName.Text;
			string sTableNormalized;
			// Names shorter than two characters would make Substring(2) throw, so they are
			// rejected here with a message.
			if (sTable.Length < 2)
			{
				MessageBox.Show("Table name is too short.");
				return;
			}
			// For "tbCustomer" this yields "Customer". A two-character name yields an empty
			// suffix, giving "Dl.cs" and "Bl.cs".
			sTableNormalized = sTable.Substring(2);
			// With output dir "d:\out" and suffix "Customer" this becomes "d:\out\DlCustomer.cs".
			string sDlTargetName = txtOutputDir.Text + @"\Dl" + sTableNormalized + ".cs";
			string sBlTargetName = txtOutputDir.Text + @"\Bl" + sTableNormalized + ".cs";
			// Both targets are checked before either is created, so an existing file of either
			// kind stops generation without writing anything.
			if (File.Exists(sDlTargetName))
			{
				MessageBox.Show(string.Format("{0} already exists.", sDlTargetName));
				return;
			}
			if (File.Exists(sBlTargetName))
			{
				MessageBox.Show(string.Format("{0} already exists.", sBlTargetName));
				return;
			}
			// If any generator throws, the finally block still closes the writer. The partly
			// written DL file stays on disk and the BL file is never started.
			StreamWriter sr = File.CreateText(sDlTargetName);
			try
			{
				//Generate DL
				GenDlHeader(sr, sTable, sTableNormalized);
				// Order is significant: the header opens the namespace and class, the constructor
				// emits the private fields the properties and LoadById refer to, and the close
				// call emits the two closing braces.
				GenDlConstructor(sr, sTable, sTableNormalized);
				GenDlProperties(sr, sTable, sTableNormalized);
				GenDlLoadById(sr, sTable, sTableNormalized);
				GenDlCloseClass(sr);
			}
			finally
			{
				sr.Close();
			}

			//Generate BL

			sr = File.CreateText(sBlTargetName);
			try
			{
				// Same sequence as the DL file. The BL LoadById emitted here instantiates the Dl
				// class, so both files are meant to be compiled together.
				GenBlHeader(sr, sTable, sTableNormalized);
				GenBlConstructor(sr, sTable, sTableNormalized);
				GenBlProperties(sr, sTable, sTableNormalized);
				GenBlLoadById(sr, sTable, sTableNormalized);
				GenBlCloseClass(sr);
			}
			finally
			{
				sr.Close();
			}
		}

		//Generate Close the Class
		private void GenDlCloseClass(System.IO.StreamWriter sr)
		{
			// First brace closes the generated class, second closes the namespace opened by the
			// header.
			sr.WriteLine("\n\t}");
			sr.WriteLine("\n}\n");
		}

		//Generate Header
		private void GenDlHeader(System.IO.StreamWriter sr, string sTableName, string sTableNameNormalized)
		{
			// Stamp line recording the generator label and the local time of generation.
			sr.WriteLine("//Gen:1.0:" + DateTime.Now.ToString());
			sr.WriteLine("using System;");
			sr.WriteLine("using System.Data;");
			sr.WriteLine("using System.Data.SqlClient;");
			sr.WriteLine("using System.Data.SqlTypes;");
			sr.WriteLine("using LORROLIO.Support.DataLayer.QueryManager;");
			sr.WriteLine("using LORROLIO.Support.DataLayer;");
			sr.WriteLine("using System.Windows.Forms;");
			sr.WriteLine("");
			sr.WriteLine("namespace StoreManApp.DataLayer");
			sr.WriteLine("{");
			sr.WriteLine("\t/// <summary>");
			sr.WriteLine("\t/// Data Access Routines For " + sTableName);
			sr.WriteLine("\t/// </summary>");
			// Class name is "Dl" plus the stripped suffix, deriving from DataObjectBaseForms.
			sr.WriteLine("\tpublic class Dl" + sTableNameNormalized + ": LORROLIO.Support.DataLayer.DataObjectBaseForms");
			sr.WriteLine("\t{");

		}

		//Generate LoadById
		private void GenDlLoadById(System.IO.StreamWriter sr, string sTableName, string sTableNameNormalized)
		{
			// Emits a parameterless LoadById. Key columns become command parameters, every column
			// is read from the result row, and all fields are reset to defaults when no row is
			// found.
			System.Data.SqlClient.SqlParameter param;

			XQueryManagerFormsDirect	QueryManager;

			XQueryManager.XQueryStatement	MyStatement;

			SqlDataReader myReader;
			string sReadFields;
			string sResetFields;

			string sLoadOptionalParams;
			QueryManager	= new XQueryManagerFormsDirect();
			myReader = null;
			try
			{
			// The column list is fetched first and accumulated into three strings. The method body
			// is only written after the reader and query manager are released.
			MyStatement		= QueryManager.GetStatement(1114);
			param = MyStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@tablename";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = sTableName;
			MyStatement.m_XQueryCommand.Parameters.Add(param);
			// Each row describes one column of the table named in @tablename.
			myReader = MyStatement.m_XQueryCommand.ExecuteReader(CommandBehavior.Default);
			//Method Routines																						  
			sr.WriteLine("\n\t\tpublic bool LoadById()");
			// Method opening and declarations are written inside the try, before the column loop;
			// the remainder follows after the finally.
			sr.WriteLine("\t\t{");
			sr.WriteLine("\t\t\tbool bRet = true;");
			sr.WriteLine("\t\t\tXQueryManager.XQueryStatement myStatement;");
			sr.WriteLine("\t\t\tSqlParameter\tparam;");
			sr.WriteLine("\t\t\tSqlDataReader\tmyReader;");
			sr.WriteLine("");
			sr.WriteLine("\t\t\tmyStatement = QueryManager.GetStatement(<XQueryMap Number Here>);");
			sr.WriteLine("");

			
			
			
			//Load variables routines
			sReadFields = string.Empty;
			sResetFields = string.Empty;
			sLoadOptionalParams = string.Empty;
			
			// Each included column contributes to the read and reset blocks. Only key columns also
			// contribute a parameter block.
			while(myReader.Read())
			{
				if (IsNotExcluded((string)myReader["COLUMN_NAME"]))
				{
					// A column counts as a key only when PRIMKEY is exactly "KEY". For int column
					// "Id" this emits a parameter "@Id" of SqlDbType.Int valued from field nId.
					if ((string)myReader["PRIMKEY"] == "KEY")
					{
						sLoadOptionalParams	+="\n\t\t\tparam = myStatement.m_XQueryCommand.CreateParameter();";
						sLoadOptionalParams+="\n\t\t\tparam.ParameterName = \"@" + (string)myReader["COLUMN_NAME"] + "\";";
						sLoadOptionalParams+="\n\t\t\tparam.SqlDbType = SqlDbType." + ConvertSqlDbType((string)myReader["DATA_TYPE"])+ ";";
						sLoadOptionalParams+="\n\t\t\tparam.Value = " + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + ";";
						sLoadOptionalParams+="\n\t\t\tmyStatement.m_XQueryCommand.Parameters.Add(param);";
						sLoadOptionalParams+="\n";
					}
					// Emitted code assigns the type default on DBNull, else casts the value. For
					// money column "Price" that gives "sPrice = 0" or "sPrice =
					// (decimal)myReader[\"Price\"]".
					sReadFields +="\n\t\t\tif (myReader.IsDBNull(myReader.GetOrdinal(\"" + (string)myReader["COLUMN_NAME"] + "\")))";
					sReadFields +="\n\t\t\t{";
					sReadFields +="\n\t\t\t\t"+ ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + " = " + ConvertColumnDefault((string)myReader["DATA_TYPE"]) + ";";
					sReadFields +="\n\t\t\t}";
					sReadFields +="\n\t\t\telse";
					sReadFields +="\n\t\t\t{";
					sReadFields +="\n\t\t\t\t"+ ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + " = (" + ConvertType((string)myReader["DATA_TYPE"]) + ")myReader[\"" + (string)myReader["COLUMN_NAME"] + "\"];";
					sReadFields +="\n\t\t\t}";

					
					// Same default literals as the constructor, so a failed load leaves the object
					// as freshly constructed.
					sResetFields += "\n\t\t\t\t" + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + " = " + ConvertColumnDefault((string)myReader["DATA_TYPE"]) + ";";
				}

			}
			}
			finally
			{
				// The reader may still be null if GetStatement or ExecuteReader threw, hence the
				// check before closing.
				if (myReader != null)
				{
					myReader.Close();
				}
				QueryManager.Dispose();
			}

			// With no key columns, this writes an empty line and the generated query gets no
			// parameters.
			sr.WriteLine(sLoadOptionalParams);
			sr.WriteLine("\n\t\t\tmyReader = myStatement.m_XQueryCommand.ExecuteReader();");
			sr.WriteLine("");
			sr.WriteLine("\t\t\tif (myReader.Read())");
			sr.WriteLine("\t\t\t{");
			sr.WriteLine(sReadFields);
			sr.WriteLine("\t\t\tbRet = true;");
			sr.WriteLine("\t\t\t}");
			sr.WriteLine("\t\t\telse");
			sr.WriteLine("\t\t\t{");
			// Reset block runs in the generated code when Read() finds no row, and the method
			// returns false.
			sr.WriteLine(sResetFields);
			sr.WriteLine("\t\t\t\tbRet = false;");
			sr.WriteLine("\t\t\t}");
			sr.WriteLine("\t\t\tmyReader.Close();");
			sr.WriteLine("\t\t\tQueryManager.Dispose();");
			sr.WriteLine("\t\t\treturn bRet;");
			sr.WriteLine("\t\t}\n");
		}

		//Generate Properties
		private void GenDlProperties(System.IO.StreamWriter sr, string sTableName, string sTableNameNormalized)
		{
			// Emits one public read/write property per included column, named exactly as the
			// column and backed by the prefixed field the constructor declared.
			XQueryManagerFormsDirect	QueryManager;

			XQueryManager.XQueryStatement	MyStatement;

			SqlDataReader myReader;
			string sResult;

			QueryManager	= new XQueryManagerFormsDirect();
			myReader = null;
			try
			{
			MyStatement		= QueryManager.GetStatement(1114);
			System.Data.SqlClient.SqlParameter param = MyStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@tablename";
			param.SqlDbType = System.Data.SqlDbType.VarChar;
			param.Value = sTableName;
			MyStatement.m_XQueryCommand.Parameters.Add(param);
			myReader = MyStatement.m_XQueryCommand.ExecuteReader(CommandBehavior.Default);

			//Create properties
			sResult = string.Empty;
			
			while(myReader.Read())
			{
				if (IsNotExcluded((string)myReader["COLUMN_NAME"]))
				{
					// The property type comes from ConvertType and the backing field name from
					// ConvertColumnName; the two must agree with GenDlConstructor's field
					// declaration for the output to compile.
					sResult +="\n\n\t\tpublic " + ConvertType((string)myReader["DATA_TYPE"]) + " " + (string)myReader["COLUMN_NAME"];
					sResult +="\n\t\t{";
					sResult +="\n\t\t\tget";
					sResult +="\n\t\t\t{";
					sResult +="\n\t\t\t\treturn " + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + ";";
					sResult +="\n\t\t\t}";
					sResult +="\n\t\t\tset";
					sResult +="\n\t\t\t{";
					sResult +="\n\t\t\t\t" + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + " = value;";
					sResult +="\n\t\t\t}";
					sResult +="\n\t\t}";
				}
			}
			sr.WriteLine(sResult);
			}
			finally
			{
				if (myReader != null)
				{
					myReader.Close();
				}
				QueryManager.Dispose();
			}
		}

		//Generate Constructor
		private void GenDlConstructor(System.IO.StreamWriter sr, string sTableName, string sTableNameNormalized)
		{
			// Emits the private field declarations followed by a parameterless constructor that
			// sets each field to its type default.
			XQueryManagerFormsDirect	QueryManager;

			XQueryManager.XQueryStatement	MyStatement;

			SqlDataReader myReader;
			string sFields;
			string sConstructor;

			QueryManager	= new XQueryManagerFormsDirect();
			myReader = null;
			try
			{
			MyStatement		= QueryManager.GetStatement(1114);
			System.Data.SqlClient.SqlParameter param = MyStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@tablename";
			param.SqlDbType = System.Data.SqlDbType.VarChar;
			param.Value = sTableName;
			MyStatement.m_XQueryCommand.Parameters.Add(param);
			myReader = MyStatement.m_XQueryCommand.ExecuteReader(CommandBehavior.Default);

			//Create fields and constructor
			sFields = string.Empty;
			// Constructor text is built alongside the fields in one pass, so both list columns in
			// the reader's row order.
			sConstructor = "\n\t\tpublic Dl" + sTableNameNormalized + "()";
			sConstructor += "\n\t\t{";
			while(myReader.Read())
			{
				if (IsNotExcluded((string)myReader["COLUMN_NAME"]))
				{
					sFields +="\n\t\tprivate " + ConvertType((string)myReader["DATA_TYPE"]) + " " + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + ";";
					sConstructor += "\n\t\t\t" + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + " = " + ConvertColumnDefault((string)myReader["DATA_TYPE"]) + ";";
				}
			}
			sConstructor += "\n\t\t}\n";
			// Fields are written before the constructor. With zero matching columns both the field
			// list and constructor body are empty.
			sr.WriteLine(sFields);
			sr.WriteLine(sConstructor);
			}
			finally
			{
				if (myReader != null)
				{
					myReader.Close();
				}
				QueryManager.Dispose();
			}
		}

		/// <summary>
		/// Default literal emitted for a field of the given SQL type: integers get -1, bit false,
		/// floating and numeric types 0, datetime DateTime.MinValue. Every other type, including
		/// char and varchar, gets "null".
		/// </summary>
		private string ConvertColumnDefault(string sSqlType)
		{
			string sRet = string.Empty;
			switch (sSqlType)
			{
				case ("int"):
				case ("bigint"):
					sRet = "-1";
					break;
				case ("bit"):
					sRet = "false";
					break;
				case ("float"):
				case ("double"):
				case ("decimal"):
				case ("money"):
					sRet = "0";
					break;
				case ("datetime"):
					sRet = "DateTime.MinValue";
					break;
				default:
					sRet = "null";
					break;
			}
			return sRet;
		}

		/// <summary>
		/// SqlDbType member name for the generated parameter code. Unlisted types fall through
		/// unchanged, so "nvarchar" becomes "SqlDbType.nvarchar" in the output.
		/// </summary>
		private string ConvertSqlDbType(string sSqlType)
		{
			string sRet = string.Empty;

			switch (sSqlType)
			{
				case ("int"):
					sRet = "Int";
					break;
				case ("bigint"):
					sRet = "BigInt";
					break;
				case ("bit"):
					sRet = "Bit";
					break;
				case ("char"):
					sRet = "Char";
					break;
				case ("varchar"):
					sRet = "VarChar";
					break;
				case ("text"):
					sRet = "Text";
					break;
				case ("datetime"):
					sRet = "DateTime";
					break;
				case ("float"):
					sRet = "Float";
					break;
				case ("decimal"):
					sRet = "Decimal";
					break;
				case ("money"):
					sRet = "Money";
					break;
				case ("timestamp"):
					sRet = "TimeStamp";
					break;
				default:
					sRet = sSqlType;
					break;
			}
			return sRet;

		}

		//Helper funtions
		private string ConvertColumnName(string sColName, string sSqlType)
		{
			// Field name is the column name with a type prefix: "n" for int/bigint, "b" for bit,
			// "f" for float/double. Every other type, including decimal, money and datetime, gets
			// "s", so datetime "Created" becomes "sCreated".
			string sRet = string.Empty;
			switch (sSqlType)
			{
				case ("int"):
				case ("bigint"):
					sRet =	"n" + sColName;
					break;
				case ("bit"):
					sRet = "b" + sColName;
					break;
				case ("float"):
				case ("double"):
					sRet = "f" + sColName;
					break;
				default:
				sRet = "s" + sColName;
					break;
			}
			return sRet;
		}
	
		private string ConvertType(string sSqlType)
		{
			// C# type for a SQL type name; any type not listed maps to string.
			string sRet = string.Empty;

			switch (sSqlType)
			{
				case ("int"):
					sRet = "int";
					break;
				case ("bigint"):
					sRet = "long";
					break;
				case ("bit"):
					sRet = "bool";
					break;
				case ("float"):
				case ("double"):
					sRet = "double";
					break;
				case ("decimal"):
				case ("money"):
					sRet = "decimal";
					break;
				case ("datetime"):
					sRet = "DateTime";
					break;
				default:
					sRet = "string";
					break;
			}
			return sRet;
		}
		


		//Generate Close the Class
		private void GenBlCloseClass(System.IO.StreamWriter sr)
		{
			// Matches GenBlHeader: closes the generated class, then the namespace.
			sr.WriteLine("\n\t}");
			sr.WriteLine("\n}\n");
		}

	//BL//////////////


		//Generate Header
		private void GenBlHeader(System.IO.StreamWriter sr, string sTableName, string sTableNameNormalized)
		{
			// The BL file imports the StoreManApp.DataLayer namespace in which the Dl class is
			// generated.
			sr.WriteLine("//Gen:1.0:" + DateTime.Now.ToString());
			sr.WriteLine("using System;");
			sr.WriteLine("using System.Data;");
			sr.WriteLine("using System.Windows.Forms;");
			sr.WriteLine("using LORROLIO.Support.DataLayer;");
			sr.WriteLine("using StoreManApp.DataLayer;");
			sr.WriteLine("");
			sr.WriteLine("namespace StoreManApp.BusinessLayer");
			sr.WriteLine("{");
			sr.WriteLine("\t/// <summary>");
			sr.WriteLine("\t/// BusinessLayer Data Access Routines For " + sTableName);
			sr.WriteLine("\t/// </summary>");
			// Class name is "Bl" plus the same suffix used for the Dl class, deriving from
			// BusinessObjectBase.
			sr.WriteLine("\tpublic class Bl" + sTableNameNormalized + ": LORROLIO.Support.BusinessLayer.BusinessObjectBase");
			sr.WriteLine("\t{");

		}

		//Generate LoadById
		private void GenBlLoadById(System.IO.StreamWriter sr, string sTableName, string sTableNameNormalized)
		{
			// Emits two LoadById methods for the Bl class. The parameterless one copies key fields
			// into a new Dl object, loads it, and copies every property back or resets on failure.
			// The overload takes the keys as arguments.
			XQueryManagerFormsDirect	QueryManager;

			XQueryManager.XQueryStatement	MyStatement;

			SqlDataReader myReader;
			string sSetDlKeys;
			string sCopyFromDl;
			string sResetFields;
			string sKeyParams;
			string sSetKeys;

			//Get columns
			QueryManager	= new XQueryManagerFormsDirect();
			myReader = null;
			try
			{
			MyStatement		= QueryManager.GetStatement(1114);
			System.Data.SqlClient.SqlParameter param = MyStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@tablename";
			param.SqlDbType = System.Data.SqlDbType.VarChar;
			param.Value = sTableName;
			MyStatement.m_XQueryCommand.Parameters.Add(param);
			myReader = MyStatement.m_XQueryCommand.ExecuteReader(CommandBehavior.Default);

			//External method
			sSetDlKeys = string.Empty;
			sCopyFromDl = string.Empty;
			sResetFields = string.Empty;
			sKeyParams = string.Empty;
			sSetKeys = string.Empty;
			while(myReader.Read())
			{
				if (IsNotExcluded((string)myReader["COLUMN_NAME"]))
				{
					// Key columns feed three strings: assignments into DlObject, assignments into
					// this object's properties, and the overload's parameter list.
					if ((string)myReader["PRIMKEY"] == "KEY")
					{
						sSetDlKeys += "\n\t\t\tDlObject." + (string)myReader["COLUMN_NAME"] + " = " + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + ";";
						sSetKeys += "\n\t\t\t" + (string)myReader["COLUMN_NAME"] + " = " + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + ";";
						// A comma goes before every key parameter except the first. Int "Id" and
						// varchar "Code" give " int nId, string sCode".
						if (sKeyParams != string.Empty)
						{
							sKeyParams +=",";
						}
						sKeyParams += " " + ConvertType((string)myReader["DATA_TYPE"])+ " " + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]);

					}
					//Load main method variables
					sCopyFromDl += "\n\t\t\t\t" + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + " = DlObject." + (string)myReader["COLUMN_NAME"] + ";";
					// Copy and reset lines are built for every included column, keys included.
					sResetFields += "\n\t\t\t\t" + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + " = " + ConvertColumnDefault((string)myReader["DATA_TYPE"]) + ";";

				}
			}
			}
			finally
			{
				if (myReader != null)
				{
					myReader.Close();
				}
				QueryManager.Dispose();
			}
			//External method
			sr.WriteLine("\n\t\tpublic bool LoadById()");
			sr.WriteLine("\t\t{");
			sr.WriteLine("\t\t\tbool bRet = true;");
			// Generated code creates its own Dl instance and disposes it before returning, whether
			// or not the load succeeded.
			sr.WriteLine("\t\t\tStoreManApp.DataLayer.Dl" + sTableNameNormalized + " DlObject;");
			sr.WriteLine("\t\t\tDlObject = new StoreManApp.DataLayer.Dl" + sTableNameNormalized + "();");
			sr.WriteLine(sSetDlKeys);
			sr.WriteLine("\t\t\tif (DlObject.LoadById())");
			sr.WriteLine("\t\t\t{");
			sr.WriteLine(sCopyFromDl);
			sr.WriteLine("\t\t\t\tbRet = true;");
			sr.WriteLine("\t\t\t}");
			sr.WriteLine("\t\t\telse");
			sr.WriteLine("\t\t\t{");
			sr.WriteLine(sResetFields);
			sr.WriteLine("\t\t\t\tbRet = false;");
			sr.WriteLine("\t\t\t}");
			sr.WriteLine("\t\t\tDlObject.Dispose();");
			sr.WriteLine("\t\t\treturn bRet;");
			sr.WriteLine("\t\t}\n");


			//Overloaded external methof
			sr.WriteLine("\n\t\tpublic bool LoadById(" + sKeyParams + ")");
			// The overload assigns its arguments to the key properties, then delegates to the
			// parameterless LoadById. With no key columns it has an empty parameter list, the same
			// signature as the first method.
			sr.WriteLine("\t\t{");
			sr.WriteLine(sSetKeys);
			sr.WriteLine("\t\t\treturn LoadById();");
			sr.WriteLine("\t\t}\n");
			
		}

		//Generate Properties
		private void GenBlProperties(System.IO.StreamWriter sr, string sTableName, string sTableNameNormalized)
		{
			// Identical output to GenDlProperties: one property per included column backed by the
			// prefixed field, so the Bl object exposes the same property names as the Dl object.
			XQueryManagerFormsDirect	QueryManager;

			XQueryManager.XQueryStatement	MyStatement;

			SqlDataReader myReader;
			string sResult;

			QueryManager	= new XQueryManagerFormsDirect();
			myReader = null;
			try
			{
			MyStatement		= QueryManager.GetStatement(1114);
			System.Data.SqlClient.SqlParameter param = MyStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@tablename";
			param.SqlDbType = System.Data.SqlDbType.VarChar;
			param.Value = sTableName;
			MyStatement.m_XQueryCommand.Parameters.Add(param);
			myReader = MyStatement.m_XQueryCommand.ExecuteReader(CommandBehavior.Default);

			//Create properties
			sResult = string.Empty;
			
			while(myReader.Read())
			{
				if (IsNotExcluded((string)myReader["COLUMN_NAME"]))
				{
					sResult +="\n\n\t\tpublic " + ConvertType((string)myReader["DATA_TYPE"]) + " " + (string)myReader["COLUMN_NAME"];
					sResult +="\n\t\t{";
					sResult +="\n\t\t\tget";
					sResult +="\n\t\t\t{";
					sResult +="\n\t\t\t\treturn " + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + ";";
					sResult +="\n\t\t\t}";
					sResult +="\n\t\t\tset";
					sResult +="\n\t\t\t{";
					sResult +="\n\t\t\t\t" + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + " = value;";
					sResult +="\n\t\t\t}";
					sResult +="\n\t\t}";
				}
			}
			sr.WriteLine(sResult);
			}
			finally
			{
				if (myReader != null)
				{
					myReader.Close();
				}
				QueryManager.Dispose();
			}
		}

		//Generate Constructor
		private void GenBlConstructor(System.IO.StreamWriter sr, string sTableName, string sTableNameNormalized)
		{
			// Same field and constructor output as GenDlConstructor, but the constructor is named
			// for the Bl class.
			XQueryManagerFormsDirect	QueryManager;

			XQueryManager.XQueryStatement	MyStatement;

			SqlDataReader myReader;
			string sFields;
			string sConstructor;

			QueryManager	= new XQueryManagerFormsDirect();
			myReader = null;
			try
			{
			MyStatement		= QueryManager.GetStatement(1114);
			System.Data.SqlClient.SqlParameter param = MyStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@tablename";
			param.SqlDbType = System.Data.SqlDbType.VarChar;
			param.Value = sTableName;
			MyStatement.m_XQueryCommand.Parameters.Add(param);
			myReader = MyStatement.m_XQueryCommand.ExecuteReader(CommandBehavior.Default);

			//Create fields and constructor
			sConstructor = "\n\t\tpublic Bl" + sTableNameNormalized + "()";
			sConstructor += "\n\t\t{";
			// Fields are gathered here after the constructor header is started. Both strings still
			// follow the reader's column order.
			sFields = string.Empty;
			while(myReader.Read())
			{
				if (IsNotExcluded((string)myReader["COLUMN_NAME"]))
				{
					sFields +="\n\t\tprivate " + ConvertType((string)myReader["DATA_TYPE"]) + " " + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + ";";
					sConstructor += "\n\t\t\t" + ConvertColumnName((string)myReader["COLUMN_NAME"], (string)myReader["DATA_TYPE"]) + " = " + ConvertColumnDefault((string)myReader["DATA_TYPE"]) + ";";
				}
			}
			sConstructor += "\n\t\t}\n";
			sr.WriteLine(sFields);
			sr.WriteLine(sConstructor);
			}
			finally
			{
				if (myReader != null)
				{
					myReader.Close();
				}
				QueryManager.Dispose();
			}
		}


		/// <summary>
		/// Filters columns out of every generator. The comparison upper-cases both sides, so
		/// "borowversion" is excluded too. A null column name would throw NullReferenceException.
		/// </summary>
		public bool IsNotExcluded(string sColName)
		{
			bool bRet = true;

			// Only this single name is excluded; every other column, including other version or
			// audit columns, is generated.
			if (sColName.ToUpper() == "BoRowVersion".ToUpper())
			{
				bRet = false;
			}
			return bRet;
		}


	}
}
