// Stand-in for Crystal Reports' CrystalDecisions.CrystalReports.Engine: a report document is
// loaded from its .rpt file by path and keeps its tables' logon info; nothing is rendered.
// The report files this project ships are blank placeholders, so a loaded report has no tables,
// report objects or parameter definitions of its own.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class EngineException : Exception
	{
		public EngineException(string message, Exception inner) : base(message, inner) { }
	}

	/// <summary>Thrown, as by the renderer, when a report file cannot be loaded.</summary>
	public class LoadSaveReportException : EngineException
	{
		public LoadSaveReportException(string message, Exception inner) : base(message, inner) { }
	}

	public class ReportDocument : Component
	{
		private Database database = new Database();
		private ReportDefinition reportDefinition = new ReportDefinition();
		private DataDefinition dataDefinition = new DataDefinition();

		public string FileName { get; private set; }

		public bool IsLoaded { get; private set; }

		public Database Database
		{
			get { return database; }
		}

		public ReportDefinition ReportDefinition
		{
			get { return reportDefinition; }
		}

		public DataDefinition DataDefinition
		{
			get { return dataDefinition; }
		}

		/// <summary>Loads the report file; Windows paths (backslashes) are accepted.</summary>
		public void Load(string filename)
		{
			string path = filename ?? "";
			if (!File.Exists(path) && path.IndexOf('\\') >= 0)
			{
				path = path.Replace('\\', Path.DirectorySeparatorChar);
			}
			try
			{
				File.ReadAllBytes(path);
			}
			catch (Exception ex)
			{
				throw new LoadSaveReportException("Invalid report file path.", ex);
			}
			FileName = path;
			IsLoaded = true;
		}

		public ReportDocument OpenSubreport(string subreportName)
		{
			foreach (ReportObject ro in reportDefinition.ReportObjects)
			{
				SubreportObject so = ro as SubreportObject;
				if (so != null && so.SubreportName == subreportName)
				{
					return so.Subreport;
				}
			}
			throw new EngineException("Invalid subreport name: " + subreportName, null);
		}

		public void Close()
		{
			IsLoaded = false;
		}
	}

	/// <summary>Base of the strongly typed report classes; the layout is named by ResourceName.</summary>
	public class ReportClass : ReportDocument
	{
		public virtual string ResourceName { get; set; }
	}

	public class Database
	{
		private Tables tables = new Tables();

		public Tables Tables
		{
			get { return tables; }
		}
	}

	public class Tables : Collection<Table>
	{
	}

	/// <summary>A database table of a report with its logon info.</summary>
	public class Table
	{
		private TableLogOnInfo logOnInfo = new TableLogOnInfo();

		public string Name { get; set; }

		public string Location { get; set; }

		public TableLogOnInfo LogOnInfo
		{
			get { return logOnInfo; }
		}

		public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
		{
			this.logOnInfo = logOnInfo;
		}

		/// <summary>Opens a connection with the applied logon info.</summary>
		public bool TestConnectivity()
		{
			ConnectionInfo ci = logOnInfo.ConnectionInfo;
			SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
			csb.DataSource = ci.ServerName ?? "";
			csb.InitialCatalog = ci.DatabaseName ?? "";
			csb.UserID = ci.UserID ?? "";
			csb.Password = ci.Password ?? "";
			csb.ConnectTimeout = 5;
			try
			{
				using (SqlConnection connection = new SqlConnection(csb.ConnectionString))
				{
					connection.Open();
				}
				return true;
			}
			catch (SqlException)
			{
				return false;
			}
		}
	}

	public class ReportDefinition
	{
		private Sections sections = new Sections();
		private ReportObjects reportObjects = new ReportObjects();

		public Sections Sections
		{
			get { return sections; }
		}

		public ReportObjects ReportObjects
		{
			get { return reportObjects; }
		}
	}

	public class Sections : Collection<Section>
	{
	}

	public class Section
	{
		public string Name { get; set; }
	}

	public class ReportObjects : Collection<ReportObject>
	{
	}

	public abstract class ReportObject
	{
		public string Name { get; set; }

		public abstract ReportObjectKind Kind { get; }
	}

	public class SubreportObject : ReportObject
	{
		public string SubreportName { get; set; }

		public ReportDocument Subreport { get; set; }

		public override ReportObjectKind Kind
		{
			get { return ReportObjectKind.SubreportObject; }
		}
	}

	public class DataDefinition
	{
		private ParameterFieldDefinitions parameterFields = new ParameterFieldDefinitions();

		public ParameterFieldDefinitions ParameterFields
		{
			get { return parameterFields; }
		}
	}

	public class ParameterFieldDefinitions : Collection<ParameterFieldDefinition>
	{
	}

	public class ParameterFieldDefinition
	{
		public string Name { get; set; }
	}
}
