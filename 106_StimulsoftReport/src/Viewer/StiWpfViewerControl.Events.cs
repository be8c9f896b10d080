/*
 * Exposes the viewer's toolbar, navigation and export actions as CLR events backed by WPF routed
 * events, and supplies the virtual handlers that print, open, save and e-mail the current report.
 * Each event accessor forwards to AddHandler or RemoveHandler with a routed event identifier
 * declared elsewhere in the class, so subscribers added through these events and through the
 * identifiers share one handler store. The handlers follow three paths. Printing acts on
 * CurrentReport after closing the editor and find tool. Opening runs a load dialog and refreshes
 * control state when it completes. Saving or e-mailing either opens StiSaveDialog or builds a new
 * export service and passes it to SaveDocument, with a second argument of false on every save
 * handler and true on every e-mail handler.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Xbap;
using Stimulsoft.Base;
using Stimulsoft.Report.Events;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Viewer
{
    public partial class StiWpfViewerControl : UserControl, IStiViewerControl, IStiThemeCustom, IStiParentPopup
    {
        #region Events
        /// <summary>
        /// Subscribing calls the control's AddHandler with the routed event identifier, so the
        /// handler joins the same list that XAML attributes or direct AddHandler calls for that
        /// identifier use. Unsubscribing goes through RemoveHandler on the same identifier. Every
        /// event in this region uses this pattern and holds no delegate field of its own.
        /// </summary>
        public event RoutedEventHandler ReportSaveOpenDocumentCalc
        {add { AddHandler(ReportSaveOpenDocumentCalcEvent, value); }remove { RemoveHandler(ReportSaveOpenDocumentCalcEvent, value); }}
        /// <summary>
        /// The tabular save events use the same pattern. Each accessor pair must name the same
        /// identifier in add and remove, or a handler could be added under one event and never be
        /// removable.
        /// </summary>
        public event RoutedEventHandler ReportSaveCsv
        {add { AddHandler(ReportSaveCsvEvent, value); }remove { RemoveHandler(ReportSaveCsvEvent, value); }}
        public event RoutedEventHandler ReportSaveDbf
        {add { AddHandler(ReportSaveDbfEvent, value); }remove { RemoveHandler(ReportSaveDbfEvent, value); }}
        public event RoutedEventHandler ReportSaveXml
        {add { AddHandler(ReportSaveXmlEvent, value); }remove { RemoveHandler(ReportSaveXmlEvent, value); }}
        public event RoutedEventHandler ReportSaveDif
        {add { AddHandler(ReportSaveDifEvent, value); }remove { RemoveHandler(ReportSaveDifEvent, value); }}
        public event RoutedEventHandler ReportSaveSylk
        {add { AddHandler(ReportSaveSylkEvent, value); }remove { RemoveHandler(ReportSaveSylkEvent, value); }}
        /// <summary>
        /// The image save events have the same shape as the tabular ones. Each routes to its own
        /// identifier, so subscribing to ReportSaveBmp does not deliver ReportSaveGif or any other
        /// format.
        /// </summary>
        public event RoutedEventHandler ReportSaveBmp
        {add { AddHandler(ReportSaveBmpEvent, value); }remove { RemoveHandler(ReportSaveBmpEvent, value); }}
        public event RoutedEventHandler ReportSaveGif
        {add { AddHandler(ReportSaveGifEvent, value); }remove { RemoveHandler(ReportSaveGifEvent, value); }}
        public event RoutedEventHandler ReportSaveJpeg
        {add { AddHandler(ReportSaveJpegEvent, value); }remove { RemoveHandler(ReportSaveJpegEvent, value); }}
        public event RoutedEventHandler ReportSavePcx
        {add { AddHandler(ReportSavePcxEvent, value); }remove { RemoveHandler(ReportSavePcxEvent, value); }}
        public event RoutedEventHandler ReportSavePng
        {add { AddHandler(ReportSavePngEvent, value); }remove { RemoveHandler(ReportSavePngEvent, value); }}
        public event RoutedEventHandler ReportSaveTiff
        {add { AddHandler(ReportSaveTiffEvent, value); }remove { RemoveHandler(ReportSaveTiffEvent, value); }}
        public event RoutedEventHandler ReportSaveMetafile
        {add { AddHandler(ReportSaveMetafileEvent, value); }remove { RemoveHandler(ReportSaveMetafileEvent, value); }}
        /// <summary>
        /// Svg and Svgz are separate events with separate identifiers, even though their handlers
        /// below differ only in the export service they create.
        /// </summary>
        public event RoutedEventHandler ReportSaveSvg
        {add { AddHandler(ReportSaveSvgEvent, value); }remove { RemoveHandler(ReportSaveSvgEvent, value); }}
        public event RoutedEventHandler ReportSaveSvgz
        {add { AddHandler(ReportSaveSvgzEvent, value); }remove { RemoveHandler(ReportSaveSvgzEvent, value); }}
        /// <summary>
        /// The e-mail events mirror the save events name for name, but each has its own identifier,
        /// so a handler on ReportSaveXml is not called for ReportSendEMailXml.
        /// </summary>
        public event RoutedEventHandler ReportSendEMailDocument
        {add { AddHandler(ReportSendEMailDocumentEvent, value); }remove { RemoveHandler(ReportSendEMailDocumentEvent, value); }}
        public event RoutedEventHandler ReportSendEMailPdf
        {add { AddHandler(ReportSendEMailPdfEvent, value); }remove { RemoveHandler(ReportSendEMailPdfEvent, value); }}
        public event RoutedEventHandler ReportSendEMailPpt2007
        {add { AddHandler(ReportSendEMailPpt2007Event, value); }remove { RemoveHandler(ReportSendEMailPpt2007Event, value); }}
        public event RoutedEventHandler ReportSendEMailXps
        {add { AddHandler(ReportSendEMailXpsEvent, value); }remove { RemoveHandler(ReportSendEMailXpsEvent, value); }}
        public event RoutedEventHandler ReportSendEMailHtml
        {add { AddHandler(ReportSendEMailHtmlEvent, value); }remove { RemoveHandler(ReportSendEMailHtmlEvent, value); }}
        public event RoutedEventHandler ReportSendEMailMht
        {add { AddHandler(ReportSendEMailMhtEvent, value); }remove { RemoveHandler(ReportSendEMailMhtEvent, value); }}
        public event RoutedEventHandler ReportSendEMailText
        {add { AddHandler(ReportSendEMailTextEvent, value); }remove { RemoveHandler(ReportSendEMailTextEvent, value); }}
        public event RoutedEventHandler ReportSendEMailRtf
        {add { AddHandler(ReportSendEMailRtfEvent, value); }remove { RemoveHandler(ReportSendEMailRtfEvent, value); }}
        public event RoutedEventHandler ReportSendEMailWord2007
        {add { AddHandler(ReportSendEMailWord2007Event, value); }remove { RemoveHandler(ReportSendEMailWord2007Event, value); }}
        public event RoutedEventHandler ReportSendEMailOpenDocumentWriter
        {add { AddHandler(ReportSendEMailOpenDocumentWriterEvent, value); }remove { RemoveHandler(ReportSendEMailOpenDocumentWriterEvent, value); }}
        public event RoutedEventHandler ReportSendEMailExcel
        {add { AddHandler(ReportSendEMailExcelEvent, value); }remove { RemoveHandler(ReportSendEMailExcelEvent, value); }}
        public event RoutedEventHandler ReportSendEMailExcelXml
        {add { AddHandler(ReportSendEMailExcelXmlEvent, value); }remove { RemoveHandler(ReportSendEMailExcelXmlEvent, value); }}
        public event RoutedEventHandler ReportSendEMailExcel2007
        {add { AddHandler(ReportSendEMailExcel2007Event, value); }remove { RemoveHandler(ReportSendEMailExcel2007Event, value); }}
        public event RoutedEventHandler ReportSendEMailOpenDocumentCalc
        {add { AddHandler(ReportSendEMailOpenDocumentCalcEvent, value); }remove { RemoveHandler(ReportSendEMailOpenDocumentCalcEvent, value); }}
        public event RoutedEventHandler ReportSendEMailCsv
        {add { AddHandler(ReportSendEMailCsvEvent, value); }remove { RemoveHandler(ReportSendEMailCsvEvent, value); }}
        public event RoutedEventHandler ReportSendEMailDbf
        {add { AddHandler(ReportSendEMailDbfEvent, value); }remove { RemoveHandler(ReportSendEMailDbfEvent, value); }}
        public event RoutedEventHandler ReportSendEMailXml
        {add { AddHandler(ReportSendEMailXmlEvent, value); }remove { RemoveHandler(ReportSendEMailXmlEvent, value); }}
        public event RoutedEventHandler ReportSendEMailDif
        {add { AddHandler(ReportSendEMailDifEvent, value); }remove { RemoveHandler(ReportSendEMailDifEvent, value); }}
        public event RoutedEventHandler ReportSendEMailSylk
        {add { AddHandler(ReportSendEMailSylkEvent, value); }remove { RemoveHandler(ReportSendEMailSylkEvent, value); }}
        /// <summary>
        /// The image e-mail events follow the same one-identifier-per-format rule as the image save
        /// events above.
        /// </summary>
        public event RoutedEventHandler ReportSendEMailBmp
        {add { AddHandler(ReportSendEMailBmpEvent, value); }remove { RemoveHandler(ReportSendEMailBmpEvent, value); }}
        public event RoutedEventHandler ReportSendEMailGif
        {add { AddHandler(ReportSendEMailGifEvent, value); }remove { RemoveHandler(ReportSendEMailGifEvent, value); }}
        public event RoutedEventHandler ReportSendEMailJpeg
        {add { AddHandler(ReportSendEMailJpegEvent, value); }remove { RemoveHandler(ReportSendEMailJpegEvent, value); }}
        public event RoutedEventHandler ReportSendEMailPcx
        {add { AddHandler(ReportSendEMailPcxEvent, value); }remove { RemoveHandler(ReportSendEMailPcxEvent, value); }}
        public event RoutedEventHandler ReportSendEMailPng
        {add { AddHandler(ReportSendEMailPngEvent, value); }remove { RemoveHandler(ReportSendEMailPngEvent, value); }}
        public event RoutedEventHandler ReportSendEMailTiff
        {add { AddHandler(ReportSendEMailTiffEvent, value); }remove { RemoveHandler(ReportSendEMailTiffEvent, value); }}
        public event RoutedEventHandler ReportSendEMailMetafile
        {add { AddHandler(ReportSendEMailMetafileEvent, value); }remove { RemoveHandler(ReportSendEMailMetafileEvent, value); }}
        /// <summary>
        /// Page commands cover adding, deleting and sizing pages as well as moving first, previous,
        /// to a given page, next and last. Each has its own identifier, so a listener for PageNext
        /// receives nothing from PageGoTo.
        /// </summary>
        public event RoutedEventHandler PageNew
        {add { AddHandler(PageNewEvent, value); }remove { RemoveHandler(PageNewEvent, value); }}
        public event RoutedEventHandler PageDelete
        {add { AddHandler(PageDeleteEvent, value); }remove { RemoveHandler(PageDeleteEvent, value); }}
        public event RoutedEventHandler PageSize
        {add { AddHandler(PageSizeEvent, value); }remove { RemoveHandler(PageSizeEvent, value); }}
        public event RoutedEventHandler PageFirst
        {add { AddHandler(PageFirstEvent, value); }remove { RemoveHandler(PageFirstEvent, value); }}
        public event RoutedEventHandler PagePrevious
        {add { AddHandler(PagePreviousEvent, value); }remove { RemoveHandler(PagePreviousEvent, value); }}
        public event RoutedEventHandler PageGoTo
        {add { AddHandler(PageGoToEvent, value); }remove { RemoveHandler(PageGoToEvent, value); }}
        public event RoutedEventHandler PageNext
        {add { AddHandler(PageNextEvent, value); }remove { RemoveHandler(PageNextEvent, value); }}
        public event RoutedEventHandler PageLast
        {add { AddHandler(PageLastEvent, value); }remove { RemoveHandler(PageLastEvent, value); }}
        /// <summary>
        /// Bookmarks, thumbnails, the find tool and the editor each have a Switch, Enable and
        /// Disable event. Each of those is a separate identifier, so a subscriber can watch one
        /// state change without receiving the other two.
        /// </summary>
        public event RoutedEventHandler BookmarksSwitch
        {add { AddHandler(BookmarksSwitchEvent, value); }remove { RemoveHandler(BookmarksSwitchEvent, value); }}
        public event RoutedEventHandler BookmarksEnable
        {add { AddHandler(BookmarksEnableEvent, value); }remove { RemoveHandler(BookmarksEnableEvent, value); }}
        public event RoutedEventHandler BookmarksDisable
        {add { AddHandler(BookmarksDisableEvent, value); }remove { RemoveHandler(BookmarksDisableEvent, value); }}
        public event RoutedEventHandler ThumbnailsSwitch
        {add { AddHandler(ThumbnailsSwitchEvent, value); }remove { RemoveHandler(ThumbnailsSwitchEvent, value); }}
        public event RoutedEventHandler ThumbnailsEnable
        {add { AddHandler(ThumbnailsEnableEvent, value); }remove { RemoveHandler(ThumbnailsEnableEvent, value); }}
        public event RoutedEventHandler ThumbnailsDisable
        {add { AddHandler(ThumbnailsDisableEvent, value); }remove { RemoveHandler(ThumbnailsDisableEvent, value); }}
        public event RoutedEventHandler ToolFindSwitch
        {add { AddHandler(ToolFindSwitchEvent, value); }remove { RemoveHandler(ToolFindSwitchEvent, value); }}
        public event RoutedEventHandler ToolFindEnable
        {add { AddHandler(ToolFindEnableEvent, value); }remove { RemoveHandler(ToolFindEnableEvent, value); }}
        public event RoutedEventHandler ToolFindDisable
        {add { AddHandler(ToolFindDisableEvent, value); }remove { RemoveHandler(ToolFindDisableEvent, value); }}
        public event RoutedEventHandler ToolEditorSwitch
        {add { AddHandler(ToolEditorSwitchEvent, value); }remove { RemoveHandler(ToolEditorSwitchEvent, value); }}
        public event RoutedEventHandler ToolEditorEnable
        {add { AddHandler(ToolEditorEnableEvent, value); }remove { RemoveHandler(ToolEditorEnableEvent, value); }}
        public event RoutedEventHandler ToolEditorDisable
        {add { AddHandler(ToolEditorDisableEvent, value); }remove { RemoveHandler(ToolEditorDisableEvent, value); }}
        /// <summary>
        /// FullScreen, the zoom presets, SliderZoom and DotMatrixMode are further single-command
        /// events built the same way as the page events.
        /// </summary>
        public event RoutedEventHandler FullScreen
        {add { AddHandler(FullScreenEvent, value); }remove { RemoveHandler(FullScreenEvent, value); }}
        public event RoutedEventHandler ZoomOnePage
        {add { AddHandler(ZoomOnePageEvent, value); }remove { RemoveHandler(ZoomOnePageEvent, value); }}
        public event RoutedEventHandler ZoomTwoPages
        {add { AddHandler(ZoomTwoPagesEvent, value); }remove { RemoveHandler(ZoomTwoPagesEvent, value); }}
        public event RoutedEventHandler ZoomPageWidth
        {add { AddHandler(ZoomPageWidthEvent, value); }remove { RemoveHandler(ZoomPageWidthEvent, value); }}
        public event RoutedEventHandler SliderZoom
        {add { AddHandler(SliderZoomEvent, value); }remove { RemoveHandler(SliderZoomEvent, value); }}
        public event RoutedEventHandler DotMatrixMode
        {add { AddHandler(DotMatrixModeEvent, value); }remove { RemoveHandler(DotMatrixModeEvent, value); }}
        /// <summary>
        /// Close uses the CloseEvent identifier and is unrelated to FindClose two entries below,
        /// which has an identifier of its own.
        /// </summary>
        public event RoutedEventHandler Close
        {add { AddHandler(CloseEvent, value); }remove { RemoveHandler(CloseEvent, value); }}
        /// <summary>
        /// The find events cover starting a search, stepping back, closing, and toggling match-case
        /// and whole-word options. The toggles are single Switch events with no Enable or Disable
        /// pair.
        /// </summary>
        public event RoutedEventHandler Find
        {add { AddHandler(FindEvent, value); }remove { RemoveHandler(FindEvent, value); }}
        public event RoutedEventHandler FindPrevious
        {add { AddHandler(FindPreviousEvent, value); }remove { RemoveHandler(FindPreviousEvent, value); }}
        public event RoutedEventHandler FindClose
        {add { AddHandler(FindCloseEvent, value); }remove { RemoveHandler(FindCloseEvent, value); }}
        public event RoutedEventHandler FindMatchCaseSwitch
        {add { AddHandler(FindMatchCaseSwitchEvent, value); }remove { RemoveHandler(FindMatchCaseSwitchEvent, value); }}
        public event RoutedEventHandler FindMatchWholeWordSwitch
        {add { AddHandler(FindMatchWholeWordSwitchEvent, value); }remove { RemoveHandler(FindMatchWholeWordSwitchEvent, value); }}
        /// <summary>
        /// The explicit this qualifier calls the same instance AddHandler and RemoveHandler as the
        /// unqualified accessors above, so ZoomChanged behaves like every other event here.
        /// </summary>
        public event RoutedEventHandler ZoomChanged
        {add { this.AddHandler(ZoomChangedEvent, value); }remove { this.RemoveHandler(ZoomChangedEvent, value); }}
        #endregion

        #region Handlers
        /// <summary>
        /// Prints CurrentReport. When no report is loaded, the method returns without closing the
        /// editor or find tool and without raising the global printing event.
        /// </summary>
        protected virtual void OnReportPrint(RoutedEventArgs e)
        {
            if (CurrentReport != null)
            {
                // The editor and find tool are closed before the print decision, so both end up
                // closed whichever branch handles the print.
                CloseEditor();
                CloseFind();

                // The global printing event receives the report first. A true result skips the
                // viewer's own print calls entirely, and only a false result reaches them.
                bool res = StiOptions.Engine.GlobalEvents.InvokePrintingDocumentInViewer(CurrentReport);
                if (!res)
                {
                    // UseGDIPrintingInWPFViewer is read at each print, not cached, so changing it
                    // takes effect on the next print request. When true, Print is used, and when
                    // false, PrintWithXbap is used.
                    if (StiOptions.Wpf.UseGDIPrintingInWPFViewer)
                        CurrentReport.Print();
                    else
                        CurrentReport.PrintWithXbap();
                }
            }
        }


        /// <summary>
        /// Opens a report through a StiLoadDialog that receives this viewer as its constructor
        /// argument. A new dialog is created on every call.
        /// </summary>
        protected virtual void OnReportOpen(RoutedEventArgs e)
        {
            StiLoadDialog load = new StiLoadDialog(this);
            // The Completed handler is attached before Load is called. If Load raised Completed
            // synchronously, attaching afterwards would miss it and UpdateControlsState would not
            // run.
            load.Completed += delegate
                {
                    // Runs only when the dialog raises Completed, so a load that never completes
                    // leaves control state as it was before the call.
                    UpdateControlsState();
                };
            load.Load();
        }


        /// <summary>
        /// Saves through StiSaveDialog rather than an export service. OnReportSendEMailDocument
        /// builds the same dialog with true in place of false, so this flag is what separates the
        /// plain save from the e-mail path.
        /// </summary>
        protected virtual void OnReportSaveDocument(RoutedEventArgs e)
        {
            StiSaveDialog save = new StiSaveDialog(this, false);
            save.Save();
        }


        /// <summary>
        /// A new StiPdfExportService is created on every call and not stored. SaveDocument receives
        /// it with false, the value every save handler in this region passes.
        /// </summary>
        protected virtual void OnReportSavePdf(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiPdfExportService(), false);
        }


        /// <summary>
        /// Same shape as the PDF handler. Only the export service type changes, here
        /// StiPpt2007ExportService.
        /// </summary>
        protected virtual void OnReportSavePpt2007(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiPpt2007ExportService(), false);
        }


        /// <summary>
        /// XPS output goes through StiXpsExportService with the save flag false.
        /// </summary>
        protected virtual void OnReportSaveXps(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiXpsExportService(), false);
        }


        /// <summary>
        /// HTML and MHT, in the next handler, use separate services, so a change to HTML export
        /// settings does not carry over to MHT.
        /// </summary>
        protected virtual void OnReportSaveHtml(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiHtmlExportService(), false);
        }


        protected virtual void OnReportSaveMht(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiMhtExportService(), false);
        }


        /// <summary>
        /// The Text command maps to StiTxtExportService, whose name does not repeat the handler's.
        /// </summary>
        protected virtual void OnReportSaveText(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiTxtExportService(), false);
        }


        protected virtual void OnReportSaveRtf(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiRtfExportService(), false);
        }


        /// <summary>
        /// Word2007 uses its own service class, distinct from the Rtf handler just above.
        /// </summary>
        protected virtual void OnReportSaveWord2007(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiWord2007ExportService(), false);
        }


        /// <summary>
        /// The OpenDocumentWriter command maps to StiOdtExportService, whose name does not match
        /// the handler's.
        /// </summary>
        protected virtual void OnReportSaveOpenDocumentWriter(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiOdtExportService(), false);
        }


        /// <summary>
        /// The three Excel handlers use three distinct services: StiExcelExportService here, and
        /// StiExcelXmlExportService and StiExcel2007ExportService below. Changing one does not
        /// affect the others.
        /// </summary>
        protected virtual void OnReportSaveExcel(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiExcelExportService(), false);
        }


        protected virtual void OnReportSaveExcelXml(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiExcelXmlExportService(), false);
        }


        protected virtual void OnReportSaveExcel2007(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiExcel2007ExportService(), false);
        }


        /// <summary>
        /// The OpenDocumentCalc command maps to StiOdsExportService.
        /// </summary>
        protected virtual void OnReportSaveOpenDocumentCalc(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiOdsExportService(), false);
        }


        /// <summary>
        /// CSV, DBF, XML, DIF and SYLK each get a fresh service instance per call, passed with
        /// false like the other save handlers.
        /// </summary>
        protected virtual void OnReportSaveCsv(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiCsvExportService(), false);
        }


        protected virtual void OnReportSaveDbf(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiDbfExportService(), false);
        }


        protected virtual void OnReportSaveXml(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiXmlExportService(), false);
        }


        protected virtual void OnReportSaveDif(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiDifExportService(), false);
        }


        protected virtual void OnReportSaveSylk(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiSylkExportService(), false);
        }


        /// <summary>
        /// The raster image formats BMP, GIF, JPEG, PCX, PNG and TIFF each have their own export
        /// service class. None is shared between handlers.
        /// </summary>
        protected virtual void OnReportSaveBmp(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiBmpExportService(), false);
        }


        protected virtual void OnReportSaveGif(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiGifExportService(), false);
        }


        protected virtual void OnReportSaveJpeg(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiJpegExportService(), false);
        }


        protected virtual void OnReportSavePcx(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiPcxExportService(), false);
        }


        protected virtual void OnReportSavePng(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiPngExportService(), false);
        }


        protected virtual void OnReportSaveTiff(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiTiffExportService(), false);
        }


        /// <summary>
        /// The Metafile command maps to StiEmfExportService.
        /// </summary>
        protected virtual void OnReportSaveMetafile(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiEmfExportService(), false);
        }


        /// <summary>
        /// Svg and Svgz, below, use different service classes, StiSvgExportService and
        /// StiSvgzExportService, with the same false flag.
        /// </summary>
        protected virtual void OnReportSaveSvg(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiSvgExportService(), false);
        }


        protected virtual void OnReportSaveSvgz(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiSvgzExportService(), false);
        }


        /// <summary>
        /// E-mail counterpart of OnReportSaveDocument. The same StiSaveDialog type is built with
        /// true, the flag value every e-mail handler here passes.
        /// </summary>
        protected virtual void OnReportSendEMailDocument(RoutedEventArgs e)
        {
            StiSaveDialog save = new StiSaveDialog(this, true);
            save.Save();
        }


        /// <summary>
        /// Uses the same service type as OnReportSavePdf with true as the second argument. The save
        /// and e-mail handlers for a format differ only in this flag.
        /// </summary>
        protected virtual void OnReportSendEMailPdf(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiPdfExportService(), true);
        }


        /// <summary>
        /// The XPS e-mail handler pairs with OnReportSaveXps and differs from it only in passing
        /// true.
        /// </summary>
        protected virtual void OnReportSendEMailXps(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiXpsExportService(), true);
        }


        /// <summary>
        /// The PPT2007 e-mail handler pairs with OnReportSavePpt2007 and likewise differs only in
        /// the flag.
        /// </summary>
        protected virtual void OnReportSendEMailPpt2007(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiPpt2007ExportService(), true);
        }


        /// <summary>
        /// HTML and MHT e-mail use the same two separate services as their save counterparts.
        /// </summary>
        protected virtual void OnReportSendEMailHtml(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiHtmlExportService(), true);
        }


        protected virtual void OnReportSendEMailMht(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiMhtExportService(), true);
        }


        /// <summary>
        /// As on the save path, the Text command maps to StiTxtExportService.
        /// </summary>
        protected virtual void OnReportSendEMailText(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiTxtExportService(), true);
        }


        protected virtual void OnReportSendEMailRtf(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiRtfExportService(), true);
        }


        /// <summary>
        /// Word2007 and Rtf e-mail keep the same one-service-per-handler split as on the save path.
        /// </summary>
        protected virtual void OnReportSendEMailWord2007(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiWord2007ExportService(), true);
        }


        /// <summary>
        /// As on the save path, OpenDocumentWriter maps to StiOdtExportService.
        /// </summary>
        protected virtual void OnReportSendEMailOpenDocumentWriter(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiOdtExportService(), true);
        }


        /// <summary>
        /// The three Excel e-mail handlers repeat the three distinct Excel services used for
        /// saving, each passed with true.
        /// </summary>
        protected virtual void OnReportSendEMailExcel(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiExcelExportService(), true);
        }


        protected virtual void OnReportSendEMailExcelXml(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiExcelXmlExportService(), true);
        }


        protected virtual void OnReportSendEMailExcel2007(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiExcel2007ExportService(), true);
        }


        /// <summary>
        /// As on the save path, OpenDocumentCalc maps to StiOdsExportService.
        /// </summary>
        protected virtual void OnReportSendEMailOpenDocumentCalc(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiOdsExportService(), true);
        }


        /// <summary>
        /// CSV, DBF, XML, DIF and SYLK e-mail handlers each create a fresh service and pass true.
        /// </summary>
        protected virtual void OnReportSendEMailCsv(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiCsvExportService(), true);
        }


        protected virtual void OnReportSendEMailDbf(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiDbfExportService(), true);
        }


        protected virtual void OnReportSendEMailXml(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiXmlExportService(), true);
        }


        protected virtual void OnReportSendEMailDif(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiDifExportService(), true);
        }


        protected virtual void OnReportSendEMailSylk(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiSylkExportService(), true);
        }


        /// <summary>
        /// The image e-mail handlers match their save counterparts one for one, creating a new
        /// service per call with true.
        /// </summary>
        protected virtual void OnReportSendEMailBmp(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiBmpExportService(), true);
        }


        protected virtual void OnReportSendEMailGif(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiGifExportService(), true);
        }


        protected virtual void OnReportSendEMailJpeg(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiJpegExportService(), true);
        }


        protected virtual void OnReportSendEMailPcx(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiPcxExportService(), true);
        }


        protected virtual void OnReportSendEMailPng(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiPngExportService(), true);
        }


        protected virtual void OnReportSendEMailTiff(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiTiffExportService(), true);
        }


        /// <summary>
        /// As on the save path, Metafile maps to StiEmfExportService, here with true for the e-mail
        /// path.
        /// </summary>
        protected virtual void OnReportSendEMailMetafile(RoutedEventArgs e)
        {
            SaveDocument(new Stimulsoft.Report.Export.StiEmfExportService(), true);
        }
        #endregion
    }
}
