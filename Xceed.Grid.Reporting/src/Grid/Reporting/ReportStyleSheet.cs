/*
 * Holds a report's style sheet: a page header, a page footer and a grid style, each raising its
 * own changed event when replaced. Sheets are read and written as XML with XmlSerializer, from
 * files or streams, and serialization failures are wrapped in a GridException. Built-in sheets
 * come from XML resources embedded in this assembly. Most are loaded once and cached in static
 * fields, while Default and Empty build a new sheet on every read.
 */
namespace Xceed.Grid.Reporting
{
  using System;
  using System.ComponentModel;
  using System.IO;
  using System.Xml.Serialization;

  public class ReportStyleSheet
  {
    public ReportStyleSheet()
    {
    }

    [Description( "The page header of the report." )]
    [Category( "Appearance" )]
    public HeaderFooter PageHeader
    {
      get
      {
        return m_pageHeader;
      }

      // Setting null stores a new empty HeaderFooter, so the property never reads as null. Setting
      // the same instance raises no event, but setting null always does, because the fresh object
      // differs from the current one.
      set
      {
        if ( m_pageHeader == value )
          return;

        m_pageHeader = ( value != null ) ? value : new HeaderFooter();
        this.OnPageHeaderChanged( EventArgs.Empty );
      }
    }
    [Description( "Raised when the value of the PageHeader property is changed" )]
    [Category( "Property Changed" )]
    public event EventHandler PageHeaderChanged; 
    protected virtual void OnPageHeaderChanged( EventArgs e )
    {
      if ( this.PageHeaderChanged != null )
        this.PageHeaderChanged( this, e );
    }

    public HeaderFooter PageFooter
    {
      get
    {
      return m_pageFooter;
    }

set
{
  if (m_pageFooter == value)
    return;

  m_pageFooter = (value != null)? value:new HeaderFooter();
  this.OnPageFooterChanged(EventArgs.Empty);
}
}

[Description( "Raised when the value of the PageFooter property is changed" )]
[Category("Property Changed")]
public event EventHandler PageFooterChanged;
protected virtual void OnPageFooterChanged( EventArgs e )
{
  if( this.PageFooterChanged != null )
  this.PageFooterChanged(this, e);
}

public GridControlReportStyle Grid
{
  get
  {
  return m_grid;
  }

set
{
  if (m_grid == value)
    return;

  m_grid = (value != null)? value:new GridControlReportStyle();
  this.OnGridChanged(EventArgs.Empty);
}
}

[Description( "Raised when the value of the Grid property is changed" )]
[Category("Property Changed")]
public event EventHandler GridChanged;
protected virtual void OnGridChanged( EventArgs e )
{
  if( this.GridChanged != null )
  this.GridChanged(this, e);
}

public static ReportStyleSheet Load( string fileName )
{
  // The file must already exist (FileMode.Open). It is opened read-only, other readers are
  // allowed, and it is closed when loading ends, even on failure.
  using(FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
  {
  return Load(stream);
}
}

public static ReportStyleSheet Load( Stream stream )
{
  if (stream == null)
    throw new ArgumentNullException("stream");

  // Any deserialization error, including malformed XML, is rethrown as a GridException with the
  // original as its inner exception. The null check sits outside the try, so ArgumentNullException
  // passes through unwrapped.
  try
  {
  XmlSerializer serializer = new XmlSerializer(typeof(ReportStyleSheet));
  return (ReportStyleSheet)serializer.Deserialize(stream);
}
catch(Exception e)
{
  throw new GridException("The report style sheet could not be loaded.", e);
}
}

public void Save( string fileName, bool replaceIfExists )
{
  // With replaceIfExists false, FileMode.CreateNew makes FileStream throw if the file exists; with
  // true, an existing file is truncated and overwritten. File errors arise here, outside the
  // GridException wrapping.
  using(FileStream stream = new FileStream(fileName, (replaceIfExists) ? FileMode.Create:FileMode.CreateNew, FileAccess.Write, FileShare.Read))
  {
  Save(stream);
}
}

public void Save( Stream stream )
{
  if (stream == null)
    throw new ArgumentNullException("stream");

  try
  {
  XmlSerializer serializer = new XmlSerializer(typeof(ReportStyleSheet));
  serializer.Serialize(stream, this);
}
catch(Exception e)
{
  throw new GridException("The report style sheet could not be saved.", e);
}
}

private static ReportStyleSheet LoadStockStyleSheet( string name )
{
  // The resource name is the prefix plus the sheet name plus .xml, so "Soft Gray" gives
  // Xceed.Grid.Reporting.StyleSheets.Soft Gray.xml. A name with no matching resource yields a null
  // stream, which Load(Stream) rejects with ArgumentNullException.
  using(Stream stream = StyleSheetType.Assembly.GetManifestResourceStream("Xceed.Grid.Reporting.StyleSheets." +
  name + ".xml"))
  {
  return Load( stream );
}
}

[Browsable(false)]
[EditorBrowsable( EditorBrowsableState.Never )]
public static ReportStyleSheet[] StockStyleSheets
{
  get
  {
  // The array is built on first read from the cached sheets, so it holds those same instances;
  // Default is not among them.
  if (_StockStyleSheets == null)
  {
  _StockStyleSheets = new ReportStyleSheet[]
  {
Contemporary,
CorporateAerated,
CorporateCompact,
CorporateConfidential,
CorporateLined,
SoftGray,
SteelBlue,
Typewriter,
};
}

return _StockStyleSheets;
}
}

[Browsable(false)]
[EditorBrowsable( EditorBrowsableState.Never )]
public string Name
{
  // Only built-in sheets set this. A sheet loaded from a file or created empty keeps string.Empty,
  // and because there is no setter, XmlSerializer neither writes nor reads it.
  get
  {
  return m_name;
}
}
public static ReportStyleSheet Empty
{
  get
  {
  return new ReportStyleSheet();
}
}

public static ReportStyleSheet Default
{
  get
  {
  // Unlike the other built-in sheets, Default is reloaded from the resource on every read, so each
  // caller gets a separate instance.
  ReportStyleSheet styleSheet = ReportStyleSheet.LoadStockStyleSheet("Default");
  styleSheet.m_name = "Default";

  return styleSheet;
}
}

public static ReportStyleSheet Contemporary
{
  get
  {
  // Loaded once and then cached, so every later read, and StockStyleSheets, returns this same
  // instance, and changes made through it are seen everywhere.
  if (_Contemporary == null)
  {
  _Contemporary = ReportStyleSheet.LoadStockStyleSheet("Contemporary");
  _Contemporary.m_name = "Contemporary";
}

return _Contemporary;
}
}

public static ReportStyleSheet CorporateAerated
{
  get
  {
  if (_CorporateAerated == null)
  {
  _CorporateAerated = ReportStyleSheet.LoadStockStyleSheet("Corporate Aerated");
  _CorporateAerated.m_name = "Corporate Aerated";
}

return _CorporateAerated;
}
}

public static ReportStyleSheet CorporateCompact
{
  get
  {
  if (_CorporateCompact == null)
  {
  _CorporateCompact = ReportStyleSheet.LoadStockStyleSheet("Corporate Compact");
  _CorporateCompact.m_name = "Corporate Compact";
}

return _CorporateCompact;
}
}

public static ReportStyleSheet CorporateConfidential
{
  get
  {
  if (_CorporateConfidential == null)
  {
  _CorporateConfidential = ReportStyleSheet.LoadStockStyleSheet("Corporate Confidential");
  _CorporateConfidential.m_name = "Corporate Confidential";
}

return _CorporateConfidential;
}
}

public static ReportStyleSheet CorporateLined
{
  get
  {
  if (_CorporateLined == null)
  {
  _CorporateLined = ReportStyleSheet.LoadStockStyleSheet("Corporate Lined");
  _CorporateLined.m_name = "Corporate Lined";
}

return _CorporateLined;
}
}

public static ReportStyleSheet SoftGray
{
  get
  {
  if (_SoftGray == null)
  {
  _SoftGray = ReportStyleSheet.LoadStockStyleSheet("Soft Gray");
  _SoftGray.m_name = "Soft Gray";
}

return _SoftGray;
}
}

public static ReportStyleSheet SteelBlue
{
  get
  {
  if (_SteelBlue == null)
  {
  _SteelBlue = ReportStyleSheet.LoadStockStyleSheet("Steel Blue");
  _SteelBlue.m_name = "Steel Blue";
}

return _SteelBlue;
}
}

public static ReportStyleSheet Typewriter
{
  get
  {
  if (_Typewriter == null)
  {
  _Typewriter = ReportStyleSheet.LoadStockStyleSheet("Typewriter");
  _Typewriter.m_name = "Typewriter";
}

return _Typewriter;
}
}

/// <summary>
/// The assembly of this type supplies the embedded style sheet resources.
/// </summary>
internal static readonly Type StyleSheetType = typeof(ReportStyleSheet);

private HeaderFooter m_pageHeader  = new HeaderFooter();
private HeaderFooter m_pageFooter  = new HeaderFooter();
private GridControlReportStyle m_grid  = new GridControlReportStyle();
private string m_name = string.Empty;

private static ReportStyleSheet[] _StockStyleSheets;

private static ReportStyleSheet _Contemporary;
private static ReportStyleSheet _CorporateAerated;
private static ReportStyleSheet _CorporateCompact;
private static ReportStyleSheet _CorporateConfidential;
private static ReportStyleSheet _CorporateLined;
private static ReportStyleSheet _SoftGray;
private static ReportStyleSheet _SteelBlue;
private static ReportStyleSheet _Typewriter;
}
}
