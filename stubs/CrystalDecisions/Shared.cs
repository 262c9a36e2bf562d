// Stand-in for Crystal Reports' CrystalDecisions.Shared (parameters and database logon info),
// built into the single stand-in assembly CrystalDecisions.CrystalReports.Engine.
using System.Collections.ObjectModel;

namespace CrystalDecisions.Shared
{
	/// <summary>The parameter values handed to a report.</summary>
	public class ParameterFields : Collection<ParameterField>
	{
	}

	/// <summary>One named report parameter with its current values.</summary>
	public class ParameterField
	{
		private ParameterValues currentValues = new ParameterValues();

		public string ParameterFieldName { get; set; }

		public string Name
		{
			get { return ParameterFieldName; }
		}

		public ParameterValues CurrentValues
		{
			get { return currentValues; }
			set { currentValues = value ?? new ParameterValues(); }
		}
	}

	public class ParameterValues : Collection<ParameterValue>
	{
	}

	public abstract class ParameterValue
	{
	}

	public class ParameterDiscreteValue : ParameterValue
	{
		public object Value { get; set; }

		public override string ToString()
		{
			return Value == null ? "" : Value.ToString();
		}
	}

	/// <summary>Database logon of a report table.</summary>
	public class ConnectionInfo
	{
		public string ServerName { get; set; }
		public string DatabaseName { get; set; }
		public string UserID { get; set; }
		public string Password { get; set; }
	}

	public class TableLogOnInfo
	{
		private ConnectionInfo connectionInfo = new ConnectionInfo();

		public ConnectionInfo ConnectionInfo
		{
			get { return connectionInfo; }
			set { connectionInfo = value ?? new ConnectionInfo(); }
		}
	}

	public enum ReportObjectKind
	{
		SubreportObject
	}

	public class RequestContext
	{
	}

	public class ExportOptions
	{
	}
}
