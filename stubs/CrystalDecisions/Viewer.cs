// Stand-in for Crystal Reports' CrystalDecisions.Windows.Forms viewer, built into the single
// stand-in assembly CrystalDecisions.CrystalReports.Engine. The viewer renders no report: it shows
// which report it would render, with its selection formula, parameter values and database logon.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : UserControl
	{
		private object reportSource;
		private ParameterFields parameterFieldInfo;
		private string selectionFormula;

		public event ExceptionEventHandler HandleException;
#pragma warning disable 67 // the stand-in has no pages to navigate and no refresh button
		public event NavigateEventHandler Navigate;
		public event RefreshEventHandler ReportRefresh;
#pragma warning restore 67

		public CrystalReportViewer()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = SystemColors.Window;
		}

		public object ReportSource
		{
			get { return reportSource; }
			set
			{
				reportSource = value;
				ReportDocument doc = value as ReportDocument;
				if (doc != null && !doc.IsLoaded)
				{
					OnHandleException(new ExceptionEventArgs(new LoadSaveReportException("Load report failed.", null)));
				}
				Invalidate();
			}
		}

		public ParameterFields ParameterFieldInfo
		{
			get { return parameterFieldInfo; }
			set { parameterFieldInfo = value; Invalidate(); }
		}

		public string SelectionFormula
		{
			get { return selectionFormula; }
			set { selectionFormula = value; Invalidate(); }
		}

		/// <summary>
		/// These settings are only stored: this viewer draws no toolbar, group tree or drill-down,
		/// whereas the Crystal Reports viewer shows or hides those parts according to them.
		/// </summary>
		public bool EnableDrillDown { get; set; }
		public int ActiveViewIndex { get; set; }
		public bool DisplayGroupTree { get; set; }
		public bool DisplayToolbar { get; set; }
		public bool DisplayBackgroundEdge { get; set; }
		public bool ShowCloseButton { get; set; }
		public bool ShowExportButton { get; set; }
		public bool ShowGotoPageButton { get; set; }
		public bool ShowGroupTreeButton { get; set; }
		public bool ShowPageNavigateButtons { get; set; }
		public bool ShowPrintButton { get; set; }
		public bool ShowRefreshButton { get; set; }
		public bool ShowTextSearchButton { get; set; }
		public bool ShowZoomButton { get; set; }

		/// <summary>Describes the report this viewer would render.</summary>
		private string Describe()
		{
			ReportDocument doc = reportSource as ReportDocument;
			if (doc == null)
			{
				return "No report";
			}
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Report: " + doc.FileName);
			sb.AppendLine("Selection: " + selectionFormula);
			sb.AppendLine("Parameters:");
			if (parameterFieldInfo != null)
			{
				foreach (ParameterField parameter in parameterFieldInfo)
				{
					StringBuilder values = new StringBuilder();
					foreach (ParameterValue value in parameter.CurrentValues)
					{
						values.Append(values.Length == 0 ? "" : ", ").Append(value);
					}
					sb.AppendLine("  " + parameter.ParameterFieldName + " = " + values);
				}
			}
			foreach (Table table in doc.Database.Tables)
			{
				ConnectionInfo ci = table.LogOnInfo.ConnectionInfo;
				sb.AppendLine("Table " + table.Location + ": " + ci.ServerName + "/" + ci.DatabaseName + " as " + ci.UserID);
			}
			return sb.ToString();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			TextRenderer.DrawText(e.Graphics, Describe(), Font, ClientRectangle, ForeColor,
				TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak);
			base.OnPaint(e);
		}

		protected virtual void OnHandleException(ExceptionEventArgs e)
		{
			if (HandleException == null)
			{
				throw e.Exception;
			}
			HandleException(this, e);
			if (!e.Handled)
			{
				throw e.Exception;
			}
		}
	}

	public delegate void ExceptionEventHandler(object source, ExceptionEventArgs e);
	public delegate void NavigateEventHandler(object source, NavigateEventArgs e);
	public delegate void RefreshEventHandler(object source, ViewerEventArgs e);

	public class ViewerEventArgs : EventArgs
	{
		public bool Handled { get; set; }
	}

	public class NavigateEventArgs : ViewerEventArgs
	{
	}

	public class ExceptionEventArgs : ViewerEventArgs
	{
		public ExceptionEventArgs(Exception exception, object userData)
		{
			Exception = exception;
			UserData = userData;
		}

		public ExceptionEventArgs(Exception exception) : this(exception, null) { }

		public Exception Exception { get; private set; }
		public object UserData { get; private set; }
	}
}
