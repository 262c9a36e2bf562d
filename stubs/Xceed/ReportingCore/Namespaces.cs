/*
 * Stand-in for namespaces of the Xceed libraries that Xceed.Grid.Reporting imports but takes no type from
 * (Xceed.Drawing, Xceed.UI, Xceed.Reporting.Paper.Singles/Text/Expressions, Xceed.Reporting.Database,
 * Xceed.Grid.Expressions, Xceed.Grid.ExcelConversion): they are declared empty so the imports resolve.
 */
namespace Xceed.Drawing { }
namespace Xceed.UI { }
namespace Xceed.Reporting.Paper.Singles { }
namespace Xceed.Reporting.Paper.Text { }
namespace Xceed.Reporting.Paper.Expressions { }
namespace Xceed.Reporting.Database { }
namespace Xceed.Grid.Expressions { }
namespace Xceed.Grid.ExcelConversion { }
