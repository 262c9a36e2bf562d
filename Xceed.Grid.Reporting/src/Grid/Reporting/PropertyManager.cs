/*
 * Resolves report formatting values for grid rows by keeping one key-to-value table per row kind
 * (column manager, group manager, summary, header, body and footer) and filling each table from
 * report style objects. The public constructor seeds the tables from a grid report style. The
 * Create methods then copy a manager and layer a group level, a detail grid or a sub-group style
 * on top, so values defined at an outer level carry down unless an inner style redefines them or
 * RemoveNonAmbientProperties strips them. UpdatePropertyTable copies only the properties a style
 * marks as defined, and GetValue reads them back in a fixed priority order. Copies share the data
 * row index cell, and all except detail grid managers also share the auto-fit margin and ratio
 * cells.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Grid;
using Xceed.Utils.Collections;

namespace Xceed.Grid.Reporting
{
   internal class PropertyManager : ICloneable
   {
      /// <summary>
      /// Fills each table from its matching sub-style only when that sub-style is defined. The data
      /// row index, auto-fit ratio and auto-fit margin start as new cells holding 0, the three Use
      /// flags and AutoFit start false, and both indexes start at 0.
      /// </summary>
      public PropertyManager( GridReportStyle gridStyle )
      {
         m_columnManagerRow = new LightHashtable();
         m_groupManagerRow = new LightHashtable();
         m_summaryRow = new LightHashtable();
         m_headerRow = new LightHashtable();
         m_bodyRow = new LightHashtable();
         m_footerRow = new LightHashtable();

         m_reportStyle = gridStyle;
         m_dataRowIndex = new IntReference();
         m_autoFitRatio = new DoubleReference();
         m_autoFitMargin = new IntReference();

         if( m_reportStyle.IsColumnManagerRowDefined )
         {
            UpdatePropertyTable( m_columnManagerRow, m_reportStyle.ColumnManagerRow );
         }

         if( ( ( GroupReportStyle )m_reportStyle ).IsGroupManagerRowDefined )
         {
            UpdatePropertyTable( m_groupManagerRow, ( ( GroupReportStyle )m_reportStyle ).GroupManagerRow );
         }

         if( ( ( GroupReportStyle )m_reportStyle ).IsSummaryRowDefined )
         {
            UpdatePropertyTable( m_summaryRow, ( ( GroupReportStyle )m_reportStyle ).SummaryRow );
         }

         if( ( ( GroupReportStyle )m_reportStyle ).IsHeaderRowDefined )
         {
            UpdatePropertyTable( m_headerRow, ( ( GroupReportStyle )m_reportStyle ).HeaderRow );
         }

         // No defined check is needed here, because UpdatePropertyTable itself ignores a null
         // style and every property the style leaves undefined; the body table is therefore always
         // seeded from the grid style.
         UpdatePropertyTable( m_bodyRow, m_reportStyle );

         if( ( ( GroupReportStyle )m_reportStyle ).IsFooterRowDefined )
         {
            UpdatePropertyTable( m_footerRow, ( ( GroupReportStyle )m_reportStyle ).FooterRow );
         }
      }

      /// <summary>
      /// Gives the copy its own six table objects built from the template's tables. The data row
      /// index, auto-fit margin and auto-fit ratio cells are the same objects as the template's, so
      /// setting DataRowIndex, AutoFitMargin or AutoFitRatio on either manager is seen by both.
      /// m_detailGridIndex is not copied, so every copy starts its detail grid rotation at 0.
      /// </summary>
      private PropertyManager( PropertyManager template )
      {
         m_columnManagerRow = new LightHashtable( template.ColumnManagerRow );
         m_groupManagerRow = new LightHashtable( template.GroupManagerRow );
         m_summaryRow = new LightHashtable( template.SummaryRow );
         m_headerRow = new LightHashtable( template.HeaderRow );
         m_bodyRow = new LightHashtable( template.BodyRow );
         m_footerRow = new LightHashtable( template.FooterRow );
         m_groupIndex = template.m_groupIndex;
         m_reportStyle = template.m_reportStyle;
         m_dataRowIndex = template.m_dataRowIndex;
         m_useColumnManagerRow = template.m_useColumnManagerRow;
         m_useGroupManagerRow = template.m_useGroupManagerRow;
         m_useSummaryRow = template.m_useSummaryRow;
         m_autoFit = template.m_autoFit;
         m_autoFitMargin = template.m_autoFitMargin;
         m_autoFitRatio = template.m_autoFitRatio;
      }

      /// <summary>
      /// Builds the manager for the next group nesting level. Body-only properties are stripped
      /// from the copy, then the group level at m_groupIndex is layered on. Example with two group
      /// levels: starting at index 0, the result applies level 0 and holds index 1. A call on that
      /// result applies level 1 and gives index 2. A third call finds 2 not below 2, so it layers
      /// nothing and leaves the index at 2.
      /// </summary>
      public PropertyManager CreateNextGroupPropertyManager( DetailGrid parentGrid )
      {
         GridReportStyle parentGrid_ReportStyle = null;

         GroupReportStyle reportStyle = null;
         PropertyManager propertyManager = new PropertyManager( this );
         propertyManager.RemoveNonAmbientProperties( RowLocation.Body );

         // A null parentGrid is accepted here and falls back to this manager's own group levels,
         // as does a parent whose report style is undefined or has no group levels.
         if( parentGrid != null )
         {
            parentGrid_ReportStyle = ( ( GridElement )( parentGrid ) ).IsReportStyleDefined ? parentGrid.ReportStyle : null;
         }

         if( ( parentGrid_ReportStyle != null ) && ( parentGrid_ReportStyle.GroupLevelCount > 0 ) )
         {
            if( this.m_groupIndex < parentGrid_ReportStyle.GroupLevelCount )
               reportStyle = parentGrid_ReportStyle.GroupLevels[ this.m_groupIndex ];
         }
         else
         {
            if( this.m_groupIndex < this.m_reportStyle.GroupLevelCount )
               reportStyle = this.m_reportStyle.GroupLevels[ this.m_groupIndex ];
         }

         if( reportStyle != null )
         {
            UpdatePropertyTable( propertyManager.BodyRow, reportStyle );

            if( reportStyle.IsGroupManagerRowDefined )
               UpdatePropertyTable( propertyManager.GroupManagerRow, reportStyle.GroupManagerRow );

            if( reportStyle.IsSummaryRowDefined )
               UpdatePropertyTable( propertyManager.SummaryRow, reportStyle.SummaryRow );

            if( reportStyle.IsHeaderRowDefined )
               UpdatePropertyTable( propertyManager.HeaderRow, reportStyle.HeaderRow );

            if( reportStyle.IsFooterRowDefined )
               UpdatePropertyTable( propertyManager.FooterRow, reportStyle.FooterRow );

            // Only the copy advances, so this manager can create several sibling managers for the
            // same level.
            propertyManager.m_groupIndex++;
         }

         return propertyManager;
      }

      /// <summary>
      /// Builds the manager for a child detail grid. Detail styles come from the parent grid's
      /// style when it has any, otherwise from this manager's grid style, chosen by
      /// m_detailGridIndex modulo their count. Example with three detail styles: successive calls
      /// use styles 0, 1, 2, 0 and so on, until ResetDetailGridIndex restarts at 0. Unlike the
      /// group path, nothing is removed from the copy before the detail style is layered on.
      /// </summary>
      public PropertyManager CreateNextDetailGridPropertyManager( DetailGrid parentGrid )
      {
         PropertyManager propertyManager = new PropertyManager( this );

         GridReportStyle parentGrid_ReportStyle = ( ( GridElement )( parentGrid ) ).IsReportStyleDefined ? parentGrid.ReportStyle : null;

         GridReportStyle detailStyle = null;
         if( ( parentGrid_ReportStyle != null ) && ( parentGrid_ReportStyle.DetailGridCount > 0 ) )
         {
            detailStyle = parentGrid_ReportStyle.DetailGrids[ this.m_detailGridIndex % parentGrid_ReportStyle.DetailGridCount ];
         }
         else if( this.m_reportStyle.DetailGridCount > 0 )
         {
            detailStyle = this.m_reportStyle.DetailGrids[ this.m_detailGridIndex % this.m_reportStyle.DetailGridCount ];
         }

         if( detailStyle != null )
         {
            // The copy's grid style becomes the detail style, so its later group levels and nested
            // detail grids come from that style rather than from the outer grid.
            propertyManager.m_reportStyle = detailStyle;
            UpdatePropertyTable( propertyManager.BodyRow, detailStyle );
            if( detailStyle.IsColumnManagerRowDefined )
            {
               UpdatePropertyTable( propertyManager.ColumnManagerRow, detailStyle.ColumnManagerRow );
            }
            if( ( ( GroupReportStyle )detailStyle ).IsGroupManagerRowDefined )
            {
               UpdatePropertyTable( propertyManager.GroupManagerRow, ( ( GroupReportStyle )detailStyle ).GroupManagerRow );
            }
            if( ( ( GroupReportStyle )detailStyle ).IsSummaryRowDefined )
            {
               UpdatePropertyTable( propertyManager.SummaryRow, ( ( GroupReportStyle )detailStyle ).SummaryRow );
            }
            if( ( ( GroupReportStyle )detailStyle ).IsHeaderRowDefined )
            {
               UpdatePropertyTable( propertyManager.HeaderRow, ( ( GroupReportStyle )detailStyle ).HeaderRow );
            }
            if( ( ( GroupReportStyle )detailStyle ).IsFooterRowDefined )
            {
               UpdatePropertyTable( propertyManager.FooterRow, ( ( GroupReportStyle )detailStyle ).FooterRow );
            }

            // Advances this manager's counter, not the copy's. When no detail style is found, the
            // counter stays where it is.
            m_detailGridIndex++;
         }

         // Replaces the cells the copy constructor shared with this manager, so the detail grid
         // counts its own data rows from 0 and keeps its own auto-fit ratio, starting at 0.
         propertyManager.m_dataRowIndex = new IntReference();

         propertyManager.m_autoFitRatio = new DoubleReference();
         // The margin gets a fresh cell seeded with the current value: the detail grid starts with
         // the outer margin, but later changes on either side no longer reach the other.
         propertyManager.m_autoFitMargin = new IntReference();
         propertyManager.m_autoFitMargin.Value = this.m_autoFitMargin.Value;

         return propertyManager;
      }

      /// <summary>
      /// Works like CreateNextGroupPropertyManager, but the caller supplies the group style and
      /// m_groupIndex is left unchanged. Only the body, header, footer and group manager tables
      /// take values from the style; the summary table keeps what was inherited. A null style
      /// yields a copy that differs from this manager only by the stripped body properties.
      /// </summary>
      public PropertyManager CreateSubGroupPropertyManager( GroupReportStyle style )
      {
         PropertyManager propertyManager = new PropertyManager( this );
         propertyManager.RemoveNonAmbientProperties( RowLocation.Body );

         if( style != null )
         {
            UpdatePropertyTable( propertyManager.BodyRow, style );

            if( style.IsHeaderRowDefined )
            {
               UpdatePropertyTable( propertyManager.HeaderRow, style.HeaderRow );
            }
            if( style.IsFooterRowDefined )
            {
               UpdatePropertyTable( propertyManager.FooterRow, style.FooterRow );
            }
            if( style.IsGroupManagerRowDefined )
            {
               UpdatePropertyTable( propertyManager.GroupManagerRow, style.GroupManagerRow );
            }
         }

         return propertyManager;
      }

      /// <summary>
      /// Sends the rotation used by CreateNextDetailGridPropertyManager back to the first detail
      /// style.
      /// </summary>
      public void ResetDetailGridIndex()
      {
         m_detailGridIndex = 0;
      }

      /// <summary>
      /// The copy comes from the private copy constructor, so it shares the data row index and
      /// auto-fit cells with this manager.
      /// </summary>
      public PropertyManager Clone()
      {
         return new PropertyManager( this );
      }

      object ICloneable.Clone()
      {
         return new PropertyManager( this );
      }

      /// <summary>
      /// The three Use flags decide whether GetValue consults the column manager, group manager and
      /// summary tables ahead of the location-based tables. They stay false until a caller sets
      /// them.
      /// </summary>
      public bool UseColumnManagerRow
      {
         get
         {
            return m_useColumnManagerRow;
         }
         set
         {
            m_useColumnManagerRow = value;
         }
      }

      public bool UseGroupManagerRow
      {
         get
         {
            return m_useGroupManagerRow;
         }
         set
         {
            m_useGroupManagerRow = value;
         }
      }

      public bool UseSummaryRow
      {
         get
         {
            return m_useSummaryRow;
         }
         set
         {
            m_useSummaryRow = value;
         }
      }

      /// <summary>
      /// These properties return the live tables, so writes through them change what GetValue
      /// returns afterwards.
      /// </summary>
      public LightHashtable ColumnManagerRow
      {
         get
         {
            return m_columnManagerRow;
         }
      }

      public LightHashtable GroupManagerRow
      {
         get
         {
            return m_groupManagerRow;
         }
      }

      public LightHashtable SummaryRow
      {
         get
         {
            return m_summaryRow;
         }
      }

      public LightHashtable HeaderRow
      {
         get
         {
            return m_headerRow;
         }
      }

      public LightHashtable BodyRow
      {
         get
         {
            return m_bodyRow;
         }
      }

      public LightHashtable FooterRow
      {
         get
         {
            return m_footerRow;
         }
      }

      public GridReportStyle GridReportStyle
      {
         get
         {
            return m_reportStyle;
         }
      }

      /// <summary>
      /// DataRowIndex, AutoFitMargin and AutoFitRatio read and write the shared cells. A value set
      /// here is visible to every manager that holds the same cell, until a detail grid manager
      /// receives new cells.
      /// </summary>
      public int DataRowIndex
      {
         get
         {
            return m_dataRowIndex.Value;
         }
         set
         {
            m_dataRowIndex.Value = value;
         }
      }

      /// <summary>
      /// A plain field copied by value, so changing it after a copy is made does not reach the
      /// other manager.
      /// </summary>
      public bool AutoFit
      {
         get
         {
            return m_autoFit;
         }
         set
         {
            m_autoFit = value;
         }
      }

      public int AutoFitMargin
      {
         get
         {
            return m_autoFitMargin.Value;
         }
         set
         {
            m_autoFitMargin.Value = value;
         }
      }

      public double AutoFitRatio
      {
         get
         {
            return m_autoFitRatio.Value;
         }
         set
         {
            m_autoFitRatio.Value = value;
         }
      }

      /// <summary>
      /// Removes these eleven keys from one table so that a nested level does not inherit them.
      /// Font, ForeColor, alignment, row height and the remaining keys stay in place and keep
      /// flowing down.
      /// </summary>
      public void RemoveNonAmbientProperties( RowLocation rowLocation )
      {
         LightHashtable properties = null;
         switch( rowLocation )
         {
            case RowLocation.Footer:
               properties = m_footerRow;
               break;
            case RowLocation.Header:
               properties = m_headerRow;
               break;
            // Any location other than Header or Footer selects the body table.
            case RowLocation.Body:
            default:
               properties = m_bodyRow;
               break;
         }

         properties.Remove( PropertyManager.BackColor );
         properties.Remove( PropertyManager.RepeatOnEachPage );
         properties.Remove( PropertyManager.PageBreak );
         properties.Remove( PropertyManager.KeepTogether );
         properties.Remove( PropertyManager.BackgroundImage );
         properties.Remove( PropertyManager.BackgroundImageAlignment );
         properties.Remove( PropertyManager.BackgroundImageStyle );
         properties.Remove( PropertyManager.TopBorder );
         properties.Remove( PropertyManager.BottomBorder );
         properties.Remove( PropertyManager.TopMargin );
         properties.Remove( PropertyManager.BottomMargin );
      }

      /// <summary>
      /// Looks the key up in a fixed priority order: first the column manager, group manager and
      /// summary tables, each only when its Use flag is set; then the header or footer table when
      /// rowLocation matches; last the body table, whose indexer result is returned even when the
      /// key is absent. Example: with UseGroupManagerRow set and Font present in both the group
      /// manager and header tables, a Header request returns the group manager font.
      /// </summary>
      public object GetValue( RowLocation rowLocation, object propertyKey )
      {
         if( m_useColumnManagerRow )
         {
            if( m_columnManagerRow.Contains( propertyKey ) )
            {
               return m_columnManagerRow[ propertyKey ];
            }
         }
         if( m_useGroupManagerRow )
         {
            if( m_groupManagerRow.Contains( ( object )propertyKey ) )
            {
               return m_groupManagerRow[ propertyKey ];
            }
         }
         if( m_useSummaryRow )
         {
            if( m_summaryRow.Contains( ( object )propertyKey ) )
            {
               return m_summaryRow[ propertyKey ];
            }
         }
         if( rowLocation == RowLocation.Header && m_headerRow.Contains( ( object )propertyKey ) )
         {
            return m_headerRow[ propertyKey ];
         }
         if( rowLocation == RowLocation.Footer && m_footerRow.Contains( ( object )propertyKey ) )
         {
            return m_footerRow[ propertyKey ];
         }
         return m_bodyRow[ propertyKey ];
      }

      /// <summary>
      /// Writes only the values the style marks as defined, overwriting earlier entries for the
      /// same key and leaving every other key untouched; this is how more specific styles override
      /// inherited ones. Boolean settings are stored as the TrueValue or FalseValue objects, not as
      /// bool values.
      /// </summary>
      public static void UpdatePropertyTable( LightHashtable properties, GridElementReportStyle style )
      {
         if( style == null )
            return;

         if( style.IsBackColorDefined )
         {
            properties[ PropertyManager.BackColor ] = style.BackColor;
         }

         if( style.IsClipPartialLineDefined )
         {
            properties[ PropertyManager.ClipPartialLine ] = style.ClipPartialLine ? PropertyManager.TrueValue : PropertyManager.FalseValue;
         }

         if( style.IsFontDefined )
         {
            properties[ PropertyManager.Font ] = style.Font;
         }

         if( style.IsForeColorDefined )
         {
            properties[ PropertyManager.ForeColor ] = style.ForeColor;
         }

         if( style.IsHorizontalAlignmentDefined )
         {
            properties[ PropertyManager.HorizontalAlignment ] = style.HorizontalAlignment;
         }

         if( style.IsTrimmingDefined )
         {
            properties[ PropertyManager.Trimming ] = style.Trimming;
         }

         if( style.IsVerticalAlignmentDefined )
         {
            properties[ PropertyManager.VerticalAlignment ] = style.VerticalAlignment;
         }

         if( style.IsVisibleDefined )
         {
            properties[ PropertyManager.Visible ] = style.Visible ? PropertyManager.TrueValue : PropertyManager.FalseValue;
         }

         if( style.IsWordWrapDefined )
         {
            properties[ PropertyManager.WordWrap ] = style.WordWrap ? PropertyManager.TrueValue : PropertyManager.FalseValue;
         }

         // Styles that fail this cast go to the else branch, which handles group and grid styles.
         VisualGridElementReportStyle visualGridElementStyle = style as VisualGridElementReportStyle;
         if( visualGridElementStyle != null )
         {
            if( visualGridElementStyle.IsBackgroundImageDefined )
            {
               properties[ PropertyManager.BackgroundImage ] = visualGridElementStyle.BackgroundImage;
            }
            if( visualGridElementStyle.IsBackgroundImageAlignmentDefined )
            {
               properties[ PropertyManager.BackgroundImageAlignment ] = visualGridElementStyle.BackgroundImageAlignment;
            }
            if( visualGridElementStyle.IsBackgroundImageStyleDefined )
            {
               properties[ PropertyManager.BackgroundImageStyle ] = visualGridElementStyle.BackgroundImageStyle;
            }

            // Row-specific settings are read only when the style also passes this cast.
            RowReportStyle rowReportStyle = style as RowReportStyle;
            if( rowReportStyle != null )
            {
               if( rowReportStyle.IsIndentedDefined )
               {
                  properties[ PropertyManager.Indented ] = rowReportStyle.Indented ? PropertyManager.TrueValue : PropertyManager.FalseValue;
               }
               if( rowReportStyle.IsRowHeightDefined )
               {
                  properties[ PropertyManager.RowHeight ] = rowReportStyle.RowHeight;
               }
               if( rowReportStyle.IsRowHeightExpansionLimitDefined )
               {
                  properties[ PropertyManager.RowHeightExpansionLimit ] = rowReportStyle.RowHeightExpansionLimit;
               }
               if( rowReportStyle.IsRowHeightExpansionDefined )
               {
                  properties[ PropertyManager.RowHeightExpansion ] = rowReportStyle.RowHeightExpansion;
               }
               if( rowReportStyle.IsPageBreakDefined )
               {
                  properties[ PropertyManager.PageBreak ] = rowReportStyle.PageBreak;
               }
               if( rowReportStyle.IsRepeatOnEachPageDefined )
               {
                  properties[ PropertyManager.RepeatOnEachPage ] = rowReportStyle.RepeatOnEachPage ? PropertyManager.TrueValue : PropertyManager.FalseValue;
               }
               if( rowReportStyle.IsVisibleWhenCollapsedDefined )
               {
                  properties[ PropertyManager.VisibleWhenCollapsed ] = rowReportStyle.VisibleWhenCollapsed ? PropertyManager.TrueValue : PropertyManager.FalseValue;
               }
               if( rowReportStyle.IsTopMarginDefined )
               {
                  properties[ PropertyManager.TopMargin ] = rowReportStyle.TopMargin;
               }
               if( rowReportStyle.IsBottomMarginDefined )
               {
                  properties[ PropertyManager.BottomMargin ] = rowReportStyle.BottomMargin;
               }
               if( rowReportStyle.IsTopBorderDefined )
               {
                  // A border with dash style, fore color and thickness all undefined is not
                  // stored, so a border already in the table, such as one inherited from an outer
                  // level, is kept.
                  ReportLine reportLine = rowReportStyle.TopBorder;
                  if( !reportLine.IsDashStyleDefined && !reportLine.IsForeColorDefined && !reportLine.IsThicknessDefined )
                     reportLine = null;
                  if( reportLine != null )
                  {
                     properties[ PropertyManager.TopBorder ] = reportLine;
                  }
               }
               if( rowReportStyle.IsBottomBorderDefined )
               {
                  ReportLine reportLine = rowReportStyle.BottomBorder;
                  if( !reportLine.IsDashStyleDefined && !reportLine.IsForeColorDefined && !reportLine.IsThicknessDefined )
                     reportLine = null;
                  if( reportLine != null )
                  {
                     properties[ PropertyManager.BottomBorder ] = reportLine;
                  }
               }

               // Stat field borders are read only for a style that passed all three casts, and
               // they are stored without the empty-border check.
               SummaryRowReportStyle summaryRowReportStyle = style as SummaryRowReportStyle;
               if( summaryRowReportStyle != null )
               {
                  if( summaryRowReportStyle.IsStatFieldTopBorderDefined )
                  {
                     properties[ PropertyManager.StatFieldTopBorder ] = summaryRowReportStyle.StatFieldTopBorder;
                  }
                  if( summaryRowReportStyle.IsStatFieldBottomBorderDefined )
                  {
                     properties[ PropertyManager.StatFieldBottomBorder ] = summaryRowReportStyle.StatFieldBottomBorder;
                  }
               }
            }
         }
         else
         {
            GroupReportStyle groupReportStyle = style as GroupReportStyle;
            if( groupReportStyle != null )
            {
               if( groupReportStyle.IsTopBorderDefined )
               {
                  ReportLine reportLine = groupReportStyle.TopBorder;
                  if( !reportLine.IsDashStyleDefined && !reportLine.IsForeColorDefined && !reportLine.IsThicknessDefined )
                     reportLine = null;
                  if( reportLine != null )
                  {
                     properties[ PropertyManager.TopBorder ] = reportLine;
                  }
               }
               if( groupReportStyle.IsBottomBorderDefined )
               {
                  ReportLine reportLine = groupReportStyle.BottomBorder;
                  if( !reportLine.IsDashStyleDefined && !reportLine.IsForeColorDefined && !reportLine.IsThicknessDefined )
                     reportLine = null;
                  if( reportLine != null )
                  {
                     properties[ PropertyManager.BottomBorder ] = reportLine;
                  }
               }
               if( groupReportStyle.IsCollapsedDefined )
               {
                  properties[ PropertyManager.Collapsed ] = groupReportStyle.Collapsed ? PropertyManager.TrueValue : PropertyManager.FalseValue;
               }
               if( groupReportStyle.IsKeepTogetherDefined )
               {
                  properties[ PropertyManager.KeepTogether ] = groupReportStyle.KeepTogether ? PropertyManager.TrueValue : PropertyManager.FalseValue;
               }
               if( groupReportStyle.IsPageBreakDefined )
               {
                  properties[ PropertyManager.PageBreak ] = groupReportStyle.PageBreak;
               }
               if( groupReportStyle.IsSideMarginWidthDefined )
               {
                  properties[ PropertyManager.SideMarginWidth ] = groupReportStyle.SideMarginWidth;
               }
               if( groupReportStyle.IsRowHeightDefined )
               {
                  properties[ PropertyManager.RowHeight ] = groupReportStyle.RowHeight;
               }
               if( groupReportStyle.IsRowHeightExpansionLimitDefined )
               {
                  properties[ PropertyManager.RowHeightExpansionLimit ] = groupReportStyle.RowHeightExpansionLimit;
               }
               if( groupReportStyle.IsRowHeightExpansionDefined )
               {
                  properties[ PropertyManager.RowHeightExpansion ] = groupReportStyle.RowHeightExpansion;
               }
               if( groupReportStyle.IsTopMarginDefined )
               {
                  properties[ PropertyManager.TopMargin ] = groupReportStyle.TopMargin;
               }
               if( groupReportStyle.IsBottomMarginDefined )
               {
                  properties[ PropertyManager.BottomMargin ] = groupReportStyle.BottomMargin;
               }
            }

            // This check does not depend on the group cast above, so a style that passes both
            // casts contributes both sets of values.
            GridReportStyle gridReportStyle = style as GridReportStyle;
            if( gridReportStyle != null )
            {
               // Here the image alignment and image style are stored only when the image itself is
               // defined, whereas the visual-style branch stores each of them on its own.
               if( gridReportStyle.IsBackgroundImageDefined )
               {
                  properties[ PropertyManager.BackgroundImage ] = gridReportStyle.BackgroundImage;

                  if( gridReportStyle.IsBackgroundImageAlignmentDefined )
                  {
                     properties[ PropertyManager.BackgroundImageAlignment ] = gridReportStyle.BackgroundImageAlignment;
                  }
                  if( gridReportStyle.IsBackgroundImageStyleDefined )
                  {
                     properties[ PropertyManager.BackgroundImageStyle ] = gridReportStyle.BackgroundImageStyle;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Each key is a distinct object, so tables match keys by identity and no two keys can
      /// collide.
      /// </summary>
      public static readonly object BackColor = new object();
      public static readonly object ClipPartialLine = new object();
      public static readonly object Font = new object();
      public static readonly object ForeColor = new object();
      public static readonly object HorizontalAlignment = new object();
      public static readonly object Trimming = new object();
      public static readonly object VerticalAlignment = new object();
      public static readonly object Visible = new object();
      public static readonly object WordWrap = new object();
      public static readonly object BackgroundImage = new object();
      public static readonly object BackgroundImageAlignment = new object();
      public static readonly object BackgroundImageStyle = new object();
      public static readonly object Indented = new object();
      public static readonly object RowHeight = new object();
      public static readonly object RowHeightExpansion = new object();
      public static readonly object RowHeightExpansionLimit = new object();
      public static readonly object PageBreak = new object();
      public static readonly object RepeatOnEachPage = new object();
      public static readonly object VisibleWhenCollapsed = new object();
      public static readonly object TopBorder = new object();
      public static readonly object BottomBorder = new object();
      public static readonly object TopMargin = new object();
      public static readonly object BottomMargin = new object();
      public static readonly object StatFieldTopBorder = new object();
      public static readonly object StatFieldBottomBorder = new object();
      public static readonly object Collapsed = new object();
      public static readonly object KeepTogether = new object();
      public static readonly object SideMarginWidth = new object();

      /// <summary>
      /// Boolean settings are stored as these objects, so a reader must compare stored values
      /// against them rather than expect a bool.
      /// </summary>
      public static readonly object TrueValue = new object();
      public static readonly object FalseValue = new object();

      /// <summary>
      /// One table per row kind, mapping the keys above to values; each manager holds its own table
      /// objects.
      /// </summary>
      private LightHashtable m_columnManagerRow;
      private LightHashtable m_groupManagerRow;
      private LightHashtable m_summaryRow;
      private LightHashtable m_headerRow;
      private LightHashtable m_bodyRow;
      private LightHashtable m_footerRow;

      /// <summary>
      /// Supplies the group levels and detail grids when no parent grid style does; in a detail
      /// grid manager it is replaced by the detail style.
      /// </summary>
      private GridReportStyle m_reportStyle;

      private bool m_useColumnManagerRow;
      private bool m_useGroupManagerRow;
      private bool m_useSummaryRow;

      /// <summary>
      /// Index of the next group level that CreateNextGroupPropertyManager will apply. It is copied
      /// to copies and advanced only on the new manager.
      /// </summary>
      private int m_groupIndex;
      /// <summary>
      /// Rotation counter for detail styles. It advances on the manager that creates a detail
      /// manager and is not carried over by the copy constructor.
      /// </summary>
      private int m_detailGridIndex;

      private bool m_autoFit;
      private IntReference m_autoFitMargin;
      private DoubleReference m_autoFitRatio;

      private IntReference m_dataRowIndex;

      /// <summary>
      /// Mutable holders that let several managers share one int or double: copies hold the same
      /// holder, so a write through one manager is read by all of them.
      /// </summary>
      private class IntReference
      {
         public IntReference()
         {
         }

         public int Value;
      }

      private class DoubleReference
      {
         public DoubleReference()
         {
         }

         public double Value;
      }
   }
}
