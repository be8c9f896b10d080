/*
 * Identifies report object events covering rendering, value lookup, navigation, printing, mouse
 * actions and export. Members take implicit consecutive integer values from zero, so inserting or
 * reordering one renumbers every later member.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region Enums
    public enum StiObjectEventId
    {
        BeginRenderEvent,
        RenderingEvent,
        EndRenderEvent,
        ColumnBeginRenderEvent,
        ColumnEndRenderEvent,
        GetExcelSheetEvent,
        GetToolTipEvent,
        GetTagEvent,
        GetHyperlinkEvent,
        GetBookmarkEvent,
        BeforePrintEvent,
        AfterPrintEvent,
        GetDrillDownReportEvent,
        ClickEvent,
        DoubleClickEvent,
        MouseEnterEvent,
        MouseLeaveEvent,
        GetExcelValueEvent,
        GetValueEvent,
        GetBarCodeEvent,
        GetCheckedEvent,
        GetCollapsedEvent,
        GetImageURLEvent,
        GetImageDataEvent,
        GetZipCodeEvent,
        ExportingEvent,
        ExportedEvent,
        PrintingEvent,
        PrintedEvent
    }
    #endregion
}
