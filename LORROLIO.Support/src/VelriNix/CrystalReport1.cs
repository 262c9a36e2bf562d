/*
 * Wraps one Crystal Reports report. CrystalReport1 loads its layout from the embedded resource
 * named by ResourceName and exposes the report sections by index. CachedCrystalReport1 is a
 * component that serves as a cacheable report source. Each CreateReport call builds a fresh
 * CrystalReport1 and gives it the component's Site.
 */
namespace VelriNix {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using CrystalDecisions.Shared;
  using CrystalDecisions.CrystalReports.Engine;

	public class CrystalReport1 : CrystalDecisions.CrystalReports.Engine.ReportClass {
		public CrystalReport1() : base() { }
		public override string ResourceName {
			// The setter discards any value, so the resource name is fixed.
			get { return "CrystalReport1.rpt"; } set { } }
		[Browsable(false)][DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]public CrystalDecisions.CrystalReports.Engine.Section Section1 {
			get { return ((CrystalDecisions.CrystalReports.Engine.ReportDocument)(this)).ReportDefinition.Sections[0]; } }
		[Browsable(false)][DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]public CrystalDecisions.CrystalReports.Engine.Section Section2 {
			get { return ((CrystalDecisions.CrystalReports.Engine.ReportDocument)(this)).ReportDefinition.Sections[1]; } }
		[Browsable(false)][DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]public CrystalDecisions.CrystalReports.Engine.Section Section3 {
			get { return ((CrystalDecisions.CrystalReports.Engine.ReportDocument)(this)).ReportDefinition.Sections[2]; } }
		/// <summary>
		/// The section properties map names to indexes 0 to 5 out of numeric order: Section6 is
		/// index 3, Section4 index 4 and Section5 index 5.
		/// </summary>
		[Browsable(false)][DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]public CrystalDecisions.CrystalReports.Engine.Section Section6 {
			get { return ((CrystalDecisions.CrystalReports.Engine.ReportDocument)(this)).ReportDefinition.Sections[3]; } }
		[Browsable(false)][DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]public CrystalDecisions.CrystalReports.Engine.Section Section4 {
			get { return ((CrystalDecisions.CrystalReports.Engine.ReportDocument)(this)).ReportDefinition.Sections[4]; } }
		[Browsable(false)][DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]public CrystalDecisions.CrystalReports.Engine.Section Section5 {
			get { return ((CrystalDecisions.CrystalReports.Engine.ReportDocument)(this)).ReportDefinition.Sections[5]; } 
    }
	}

  [global::System.Drawing.ToolboxBitmap(typeof(ExportOptions), @"report.bmp")]
  public class CachedCrystalReport1 : Component, CrystalDecisions.ReportSource.ICachedReport {
    public CachedCrystalReport1() {
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IsCacheable{
      // These three properties return fixed values, and their setters discard whatever is
      // assigned.
      get{return true;}
      set{}
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool ShareDBLogonInfo{
      // Database logon info is not shared between cached reports.
      get{return false;}
      set{}
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual TimeSpan CacheTimeOut{
      get{ return CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;}
      set{}
    }

    public virtual ReportDocument CreateReport() {
      CrystalReport1 rpt = new CrystalReport1();
      // Copies this component's Site onto the new report, so the report is sited in the same
      // container.
      rpt.Site=base.Site;
      return rpt;
    }

    public virtual string GetCustomizedCacheKey(RequestContext request) {
      // Returning null supplies no customized cache key.
      string key=null;
      return key;
    }
  }
}
