namespace Stimulsoft.Report.PropertyGrid
{
	/// <summary>
	/// The events that a property grid shows; each name is the name of the event property of the
	/// objects.
	/// </summary>
	public enum StiPropertyEventId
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
}
