/*
 * Connects the viewer's WPF commands to the control's own actions, decides when each command may
 * run, and exposes CLR events that are backed by routed events. OnViewerCommand gets an executed
 * command, compares it against the control's static command objects in a fixed chain, and calls
 * the Invoke method of the first match. OnQueryViewerCommand walks a parallel chain for the
 * CanExecute query and copies the matching enabled flag, or an enabled flag combined with a
 * checked flag, into the arguments. WPF uses that result to enable or disable bound buttons and
 * menu items. Both handlers are static and reach the control through their target argument, so all
 * viewer state lives on the instance. The events at the end pass add and remove to AddHandler and
 * RemoveHandler with routed event identifiers, so subscribers are kept in WPF's handler store.
 */
namespace Stimulsoft.Report.Viewer
{
    
    public partial class StiWpfViewerControl : System.Windows.Controls.UserControl, IStiViewerControl, global::Stimulsoft.Report.Wpf.IStiThemeCustom, global::Stimulsoft.Report.Xbap.IStiParentPopup, global::System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Handles an executed routed command. Each branch compares args.Command by reference with
        /// one static command object, calls the single matching Invoke method and returns, so at
        /// most one action runs per execution. A command that matches no branch falls through to
        /// the end, and nothing happens. The chain is linear, so a late command such as
        /// FindMatchWholeWordSwitchCommand is compared against every earlier command first. Every
        /// new command needs a branch here and a matching branch in OnQueryViewerCommand.
        /// </summary>
        private static void OnViewerCommand(object target, global::System.Windows.Input.ExecutedRoutedEventArgs args) {
            
            #region PageCommands
            // The handler is static, so it gets the control back from target. The branches below
            // use viewer without a null check, so they require target to be a StiWpfViewerControl;
            // for any other object the as-cast gives null.
            StiWpfViewerControl viewer = target as StiWpfViewerControl;
            
            #region File
            // File commands cover print, open, saving in each format and sending by e-mail in each
            // format. Each command maps one-to-one to the Invoke method with the same stem, for
            // example ReportPrintCommand to InvokeReportPrint.
            if (args.Command == ReportPrintCommand) {
                viewer.InvokeReportPrint();
                return;
            }
            // Open is the only file command that does not act on a report already in the viewer's
            // state. In the query handler it has its own flag, separate from the save and e-mail
            // flags.
            if (args.Command == ReportOpenCommand) {
                viewer.InvokeReportOpen();
                return;
            }
            // ReportSaveDocumentCommand heads the save group, and the per-format commands follow
            // it. In OnQueryViewerCommand all of these save branches read one shared flag, so they
            // become available or unavailable together.
            if (args.Command == ReportSaveDocumentCommand) {
                viewer.InvokeReportSaveDocument();
                return;
            }
            // Each save format has a separate command and Invoke method rather than one command
            // with a format parameter. This branch does not read args.Parameter, and neither does
            // any other save branch.
            if (args.Command == ReportSavePdfCommand) {
                viewer.InvokeReportSavePdf();
                return;
            }
            if (args.Command == ReportSaveXpsCommand) {
                viewer.InvokeReportSaveXps();
                return;
            }
            if (args.Command == ReportSavePpt2007Command) {
                viewer.InvokeReportSavePpt2007();
                return;
            }
            if (args.Command == ReportSaveHtmlCommand) {
                viewer.InvokeReportSaveHtml();
                return;
            }
            if (args.Command == ReportSaveMhtCommand) {
                viewer.InvokeReportSaveMht();
                return;
            }
            // Text and RTF keep separate branches, as each format does, even though they dispatch
            // in the same way. Removing one branch makes its command do nothing when executed.
            if (args.Command == ReportSaveTextCommand) {
                viewer.InvokeReportSaveText();
                return;
            }
            if (args.Command == ReportSaveRtfCommand) {
                viewer.InvokeReportSaveRtf();
                return;
            }
            if (args.Command == ReportSaveWord2007Command) {
                viewer.InvokeReportSaveWord2007();
                return;
            }
            if (args.Command == ReportSaveOpenDocumentWriterCommand) {
                viewer.InvokeReportSaveOpenDocumentWriter();
                return;
            }
            // Excel has three distinct commands: Excel, ExcelXml and Excel2007. Each goes to its
            // own Invoke method, so a handler attached to one of them does not react to the
            // others.
            if (args.Command == ReportSaveExcelCommand) {
                viewer.InvokeReportSaveExcel();
                return;
            }
            if (args.Command == ReportSaveExcelXmlCommand) {
                viewer.InvokeReportSaveExcelXml();
                return;
            }
            if (args.Command == ReportSaveExcel2007Command) {
                viewer.InvokeReportSaveExcel2007();
                return;
            }
            // The OpenDocument spreadsheet format sits with the Excel group, while the
            // OpenDocument text format sits with Word earlier in the chain. The order here only
            // decides when each comparison is made.
            if (args.Command == ReportSaveOpenDocumentCalcCommand) {
                viewer.InvokeReportSaveOpenDocumentCalc();
                return;
            }
            if (args.Command == ReportSaveCsvCommand) {
                viewer.InvokeReportSaveCsv();
                return;
            }
            if (args.Command == ReportSaveDbfCommand) {
                viewer.InvokeReportSaveDbf();
                return;
            }
            if (args.Command == ReportSaveXmlCommand) {
                viewer.InvokeReportSaveXml();
                return;
            }
            if (args.Command == ReportSaveDifCommand) {
                viewer.InvokeReportSaveDif();
                return;
            }
            if (args.Command == ReportSaveSylkCommand) {
                viewer.InvokeReportSaveSylk();
                return;
            }
            // The raster image formats follow as a block: Bmp, Gif, Jpeg, Pcx, Png and Tiff. They
            // are followed by Metafile, Svg and Svgz.
            if (args.Command == ReportSaveBmpCommand) {
                viewer.InvokeReportSaveBmp();
                return;
            }
            if (args.Command == ReportSaveGifCommand) {
                viewer.InvokeReportSaveGif();
                return;
            }
            if (args.Command == ReportSaveJpegCommand) {
                viewer.InvokeReportSaveJpeg();
                return;
            }
            if (args.Command == ReportSavePcxCommand) {
                viewer.InvokeReportSavePcx();
                return;
            }
            if (args.Command == ReportSavePngCommand) {
                viewer.InvokeReportSavePng();
                return;
            }
            if (args.Command == ReportSaveTiffCommand) {
                viewer.InvokeReportSaveTiff();
                return;
            }
            if (args.Command == ReportSaveMetafileCommand) {
                viewer.InvokeReportSaveMetafile();
                return;
            }
            if (args.Command == ReportSaveSvgCommand) {
                viewer.InvokeReportSaveSvg();
                return;
            }
            // Svgz is a command separate from Svg, so both need branches here and in the query
            // handler.
            if (args.Command == ReportSaveSvgzCommand) {
                viewer.InvokeReportSaveSvgz();
                return;
            }
            // The e-mail group repeats the save group format for format, in the same order,
            // starting with the document itself. A format added to saving is not sent by e-mail
            // unless a parallel Send branch is also added.
            if (args.Command == ReportSendEMailDocumentCommand) {
                viewer.InvokeReportSendEMailDocument();
                return;
            }
            if (args.Command == ReportSendEMailPdfCommand) {
                viewer.InvokeReportSendEMailPdf();
                return;
            }
            if (args.Command == ReportSendEMailXpsCommand) {
                viewer.InvokeReportSendEMailXps();
                return;
            }
            if (args.Command == ReportSendEMailPpt2007Command) {
                viewer.InvokeReportSendEMailPpt2007();
                return;
            }
            if (args.Command == ReportSendEMailHtmlCommand) {
                viewer.InvokeReportSendEMailHtml();
                return;
            }
            if (args.Command == ReportSendEMailMhtCommand) {
                viewer.InvokeReportSendEMailMht();
                return;
            }
            if (args.Command == ReportSendEMailTextCommand) {
                viewer.InvokeReportSendEMailText();
                return;
            }
            if (args.Command == ReportSendEMailRtfCommand) {
                viewer.InvokeReportSendEMailRtf();
                return;
            }
            // Word2007 for e-mail dispatches to its own Invoke method. It does not reuse the save
            // path through this handler.
            if (args.Command == ReportSendEMailWord2007Command) {
                viewer.InvokeReportSendEMailWord2007();
                return;
            }
            if (args.Command == ReportSendEMailOpenDocumentWriterCommand) {
                viewer.InvokeReportSendEMailOpenDocumentWriter();
                return;
            }
            if (args.Command == ReportSendEMailExcelCommand) {
                viewer.InvokeReportSendEMailExcel();
                return;
            }
            if (args.Command == ReportSendEMailExcelXmlCommand) {
                viewer.InvokeReportSendEMailExcelXml();
                return;
            }
            // Like the save group, the e-mail group splits Excel into Excel, ExcelXml and
            // Excel2007 branches.
            if (args.Command == ReportSendEMailExcel2007Command) {
                viewer.InvokeReportSendEMailExcel2007();
                return;
            }
            if (args.Command == ReportSendEMailOpenDocumentCalcCommand) {
                viewer.InvokeReportSendEMailOpenDocumentCalc();
                return;
            }
            if (args.Command == ReportSendEMailCsvCommand) {
                viewer.InvokeReportSendEMailCsv();
                return;
            }
            if (args.Command == ReportSendEMailDbfCommand) {
                viewer.InvokeReportSendEMailDbf();
                return;
            }
            if (args.Command == ReportSendEMailXmlCommand) {
                viewer.InvokeReportSendEMailXml();
                return;
            }
            if (args.Command == ReportSendEMailDifCommand) {
                viewer.InvokeReportSendEMailDif();
                return;
            }
            if (args.Command == ReportSendEMailSylkCommand) {
                viewer.InvokeReportSendEMailSylk();
                return;
            }
            // The e-mail image formats mirror the save image formats. Each has its own Invoke
            // method.
            if (args.Command == ReportSendEMailBmpCommand) {
                viewer.InvokeReportSendEMailBmp();
                return;
            }
            if (args.Command == ReportSendEMailGifCommand) {
                viewer.InvokeReportSendEMailGif();
                return;
            }
            if (args.Command == ReportSendEMailJpegCommand) {
                viewer.InvokeReportSendEMailJpeg();
                return;
            }
            if (args.Command == ReportSendEMailPcxCommand) {
                viewer.InvokeReportSendEMailPcx();
                return;
            }
            if (args.Command == ReportSendEMailPngCommand) {
                viewer.InvokeReportSendEMailPng();
                return;
            }
            if (args.Command == ReportSendEMailTiffCommand) {
                viewer.InvokeReportSendEMailTiff();
                return;
            }
            if (args.Command == ReportSendEMailMetafileCommand) {
                viewer.InvokeReportSendEMailMetafile();
                return;
            }
            if (args.Command == ReportSendEMailSvgCommand) {
                viewer.InvokeReportSendEMailSvg();
                return;
            }
            // This is the last file command. The group ends with Svgz, as the save group does.
            if (args.Command == ReportSendEMailSvgzCommand) {
                viewer.InvokeReportSendEMailSvgz();
                return;
            }
            #endregion


            #region Page
            // The page commands cover page editing (new, delete, size), navigation (first,
            // previous, go to, next, last) and the three side panels.
            if (args.Command == PageNewCommand) {
                viewer.InvokePageNew();
                return;
            }
            if (args.Command == PageDeleteCommand) {
                viewer.InvokePageDelete();
                return;
            }
            if (args.Command == PageSizeCommand) {
                viewer.InvokePageSize();
                return;
            }
            // The navigation commands call their Invoke methods without args.Parameter. Any target
            // page for PageGoTo therefore has to be obtained inside InvokePageGoTo, not from the
            // command source.
            if (args.Command == PageFirstCommand) {
                viewer.InvokePageFirst();
                return;
            }
            if (args.Command == PagePreviousCommand) {
                viewer.InvokePagePrevious();
                return;
            }
            if (args.Command == PageGoToCommand) {
                viewer.InvokePageGoTo();
                return;
            }
            if (args.Command == PageNextCommand) {
                viewer.InvokePageNext();
                return;
            }
            if (args.Command == PageLastCommand) {
                viewer.InvokePageLast();
                return;
            }
            // Bookmarks, parameters and thumbnails each have three commands: Switch, Enable and
            // Disable. The query handler allows Enable only while the panel is unchecked and
            // Disable only while it is checked, so a bound Enable control greys out once the panel
            // is on.
            if (args.Command == BookmarksSwitchCommand) {
                viewer.InvokeBookmarksSwitch();
                return;
            }
            if (args.Command == BookmarksEnableCommand) {
                viewer.InvokeBookmarksEnable();
                return;
            }
            if (args.Command == BookmarksDisableCommand) {
                viewer.InvokeBookmarksDisable();
                return;
            }
            // The parameters panel follows the same three-command pattern as the bookmarks panel.
            if (args.Command == ParametersSwitchCommand) {
                viewer.InvokeParametersSwitch();
                return;
            }
            if (args.Command == ParametersEnableCommand) {
                viewer.InvokeParametersEnable();
                return;
            }
            if (args.Command == ParametersDisableCommand) {
                viewer.InvokeParametersDisable();
                return;
            }
            // The thumbnails panel follows the same three-command pattern.
            if (args.Command == ThumbnailsSwitchCommand) {
                viewer.InvokeThumbnailsSwitch();
                return;
            }
            if (args.Command == ThumbnailsEnableCommand) {
                viewer.InvokeThumbnailsEnable();
                return;
            }
            if (args.Command == ThumbnailsDisableCommand) {
                viewer.InvokeThumbnailsDisable();
                return;
            }
            #endregion


            #region View
            // The view commands cover tool panels, full screen, zoom, dot-matrix mode and view
            // modes. Find and editor have Switch, Enable and Disable, but signature has only
            // Switch.
            if (args.Command == ToolFindSwitchCommand) {
                viewer.InvokeToolFindSwitch();
                return;
            }
            if (args.Command == ToolFindEnableCommand) {
                viewer.InvokeToolFindEnable();
                return;
            }
            if (args.Command == ToolFindDisableCommand) {
                viewer.InvokeToolFindDisable();
                return;
            }
            if (args.Command == ToolEditorSwitchCommand) {
                viewer.InvokeToolEditorSwitch();
                return;
            }
            if (args.Command == ToolEditorEnableCommand) {
                viewer.InvokeToolEditorEnable();
                return;
            }
            if (args.Command == ToolEditorDisableCommand) {
                viewer.InvokeToolEditorDisable();
                return;
            }
            // Only the Switch command exists for the signature tool, so there is no explicit
            // enable or disable path for it.
            if (args.Command == ToolSignatureSwitchCommand) {
                viewer.InvokeToolSignatureSwitch();
                return;
            }
            if (args.Command == FullScreenCommand) {
                viewer.InvokeFullScreen();
                return;
            }
            // The zoom presets (one page, two pages, page width) take no parameter. Each preset
            // has its own Invoke method.
            if (args.Command == ZoomOnePageCommand) {
                viewer.InvokeZoomOnePage();
                return;
            }
            if (args.Command == ZoomTwoPagesCommand) {
                viewer.InvokeZoomTwoPages();
                return;
            }
            if (args.Command == ZoomPageWidthCommand) {
                viewer.InvokeZoomPageWidth();
                return;
            }
            // SliderZoom calls its Invoke method without args.Parameter, so any slider value has
            // to be read by InvokeSliderZoom itself.
            if (args.Command == SliderZoomCommand) {
                viewer.InvokeSliderZoom();
                return;
            }
            // SetZoom is the only branch in this handler that forwards args.Parameter. The value
            // is passed as object without conversion, so its type is whatever the command source
            // supplied, for example a CommandParameter set on a button or menu item.
            if (args.Command == SetZoomCommand) {
                viewer.InvokeSetZoom(args.Parameter);
                return;
            }
            if (args.Command == DotMatrixModeCommand) {
                viewer.InvokeDotMatrixMode();
                return;
            }
            // The three view modes are separate commands with no Switch command. Each one calls
            // its own Invoke method.
            if (args.Command == ViewModeSinglePageCommand) {
                viewer.InvokeViewModeSinglePage();
                return;
            }
            if (args.Command == ViewModeContinuousCommand) {
                viewer.InvokeViewModeContinuous();
                return;
            }
            if (args.Command == ViewModeMultiplePagesCommand) {
                viewer.InvokeViewModeMultiplePages();
                return;
            }
            #endregion


            #region Tools
            // The Tools group holds only the close command.
            if (args.Command == CloseCommand) {
                viewer.InvokeClose();
                return;
            }
            #endregion


            #region Find
            // The Find commands act on the find tool. In the query handler they depend on whether
            // that tool is activated, not on the ToolFind enabled and checked flags used by the
            // ToolFind commands above.
            if (args.Command == FindCommand) {
                viewer.InvokeFind();
                return;
            }
            if (args.Command == FindPreviousCommand) {
                viewer.InvokeFindPrevious();
                return;
            }
            if (args.Command == FindCloseCommand) {
                viewer.InvokeFindClose();
                return;
            }
            if (args.Command == FindMatchCaseSwitchCommand) {
                viewer.InvokeFindMatchCaseSwitch();
                return;
            }
            // This is the last branch of the chain, so it has no return. Control falls to the end
            // of the method either way.
            if (args.Command == FindMatchWholeWordSwitchCommand) {
                viewer.InvokeFindMatchWholeWordSwitch();
            }
            #endregion
            #endregion
        }
        
        /// <summary>
        /// Answers the CanExecute query that WPF sends for each bound command. Matching works as in
        /// OnViewerCommand: the first branch whose command object is args.Command assigns
        /// CanExecute and returns. A command with no branch leaves CanExecute at its default of
        /// false, so its controls stay disabled. Because WPF asks again when it re-queries
        /// commands, the result always reflects the viewer's flags at that moment rather than a
        /// cached value.
        /// </summary>
        private static void OnQueryViewerCommand(object target, global::System.Windows.Input.CanExecuteRoutedEventArgs args) {
            
            #region Commands
            // As in OnViewerCommand, the branches use viewer without a null check, so target must
            // be a StiWpfViewerControl.
            StiWpfViewerControl viewer = target as StiWpfViewerControl;
            
            #region File
            // Print and Open each read their own enabled property.
            if (args.Command == ReportPrintCommand) {
                args.CanExecute = viewer.IsReportPrintEnabled;
                return;
            }
            
            if (args.Command == ReportOpenCommand) {
                args.CanExecute = viewer.IsReportOpenEnabled;
                return;
            }
            
            // All 28 save commands, the document and each format, read the same
            // IsReportSaveEnabled flag. Changing that one property enables or disables every save
            // entry at once; no format can be switched off by itself here.
            if (args.Command == ReportSaveDocumentCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSavePdfCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveXpsCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSavePpt2007Command) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveHtmlCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveMhtCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveTextCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveRtfCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveWord2007Command) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveOpenDocumentWriterCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveExcelCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveExcelXmlCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveExcel2007Command) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveOpenDocumentCalcCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveCsvCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveDbfCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveXmlCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveDifCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveSylkCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveBmpCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveGifCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveJpegCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSavePcxCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSavePngCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveTiffCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveMetafileCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            if (args.Command == ReportSaveSvgCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            // This is the last save branch. The next 28 branches apply the same pattern to sending
            // by e-mail.
            if (args.Command == ReportSaveSvgzCommand) {
                args.CanExecute = viewer.IsReportSaveEnabled;
                return;
            }
            
            // All 28 e-mail commands read IsReportSendEMailEnabled, which is independent of
            // IsReportSaveEnabled. Saving can be allowed while sending is not, and the reverse is
            // also possible.
            if (args.Command == ReportSendEMailDocumentCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailPdfCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailXpsCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailPpt2007Command) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailHtmlCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailMhtCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailTextCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailRtfCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailWord2007Command) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailOpenDocumentWriterCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailExcelCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailExcelXmlCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailExcel2007Command) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailOpenDocumentCalcCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailCsvCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailDbfCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailXmlCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailDifCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailSylkCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailBmpCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailGifCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailJpegCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailPcxCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailPngCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailTiffCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailMetafileCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            if (args.Command == ReportSendEMailSvgCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            
            // This is the last e-mail branch. It uses the same shared flag as the other e-mail
            // branches.
            if (args.Command == ReportSendEMailSvgzCommand) {
                args.CanExecute = viewer.IsReportSendEMailEnabled;
                return;
            }
            #endregion
            
            
            #region Page
            // Each page command has its own enabled property, so navigation can be limited one
            // command at a time. For example, IsPageFirstEnabled and IsPagePreviousEnabled could
            // be false while IsPageNextEnabled stays true.
            if (args.Command == PageNewCommand) {
                args.CanExecute = viewer.IsPageNewEnabled;
                return;
            }
            
            if (args.Command == PageDeleteCommand) {
                args.CanExecute = viewer.IsPageDeleteEnabled;
                return;
            }
            
            if (args.Command == PageSizeCommand) {
                args.CanExecute = viewer.IsPageSizeEnabled;
                return;
            }
            
            if (args.Command == PageFirstCommand) {
                args.CanExecute = viewer.IsPageFirstEnabled;
                return;
            }
            
            if (args.Command == PagePreviousCommand) {
                args.CanExecute = viewer.IsPagePreviousEnabled;
                return;
            }
            
            if (args.Command == PageGoToCommand) {
                args.CanExecute = viewer.IsPageGoToEnabled;
                return;
            }
            
            if (args.Command == PageNextCommand) {
                args.CanExecute = viewer.IsPageNextEnabled;
                return;
            }
            
            if (args.Command == PageLastCommand) {
                args.CanExecute = viewer.IsPageLastEnabled;
                return;
            }
            
            // Switch needs only the panel to be enabled, whatever its checked state.
            if (args.Command == BookmarksSwitchCommand) {
                args.CanExecute = viewer.IsBookmarksEnabled;
                return;
            }
            
            // Enable and Disable also test the checked state. With bookmarks enabled and checked:
            // Switch is true, Enable is false and Disable is true. With bookmarks enabled and
            // unchecked: Enable is true and Disable is false. With IsBookmarksEnabled false, all
            // three are false.
            if (args.Command == BookmarksEnableCommand) {
                args.CanExecute = viewer.IsBookmarksEnabled && !viewer.IsBookmarksChecked;
                return;
            }
            
            // Enable and Disable can never be available at the same time, because they need
            // opposite values of IsBookmarksChecked.
            if (args.Command == BookmarksDisableCommand) {
                args.CanExecute = viewer.IsBookmarksEnabled && viewer.IsBookmarksChecked;
                return;
            }
            
            // The parameters panel uses the same rule: Switch follows IsParametersEnabled alone.
            if (args.Command == ParametersSwitchCommand) {
                args.CanExecute = viewer.IsParametersEnabled;
                return;
            }
            
            // Enable is only offered while the parameters panel is unchecked.
            if (args.Command == ParametersEnableCommand) {
                args.CanExecute = viewer.IsParametersEnabled && !viewer.IsParametersChecked;
                return;
            }
            
            // Disable is only offered while the parameters panel is checked.
            if (args.Command == ParametersDisableCommand) {
                args.CanExecute = viewer.IsParametersEnabled && viewer.IsParametersChecked;
                return;
            }
            
            // The thumbnails panel uses the same three-way rule with its own pair of flags.
            if (args.Command == ThumbnailsSwitchCommand) {
                args.CanExecute = viewer.IsThumbnailsEnabled;
                return;
            }
            
            // Enable is only offered while the thumbnails panel is unchecked.
            if (args.Command == ThumbnailsEnableCommand) {
                args.CanExecute = viewer.IsThumbnailsEnabled && !viewer.IsThumbnailsChecked;
                return;
            }
            
            // Disable is only offered while the thumbnails panel is checked.
            if (args.Command == ThumbnailsDisableCommand) {
                args.CanExecute = viewer.IsThumbnailsEnabled && viewer.IsThumbnailsChecked;
                return;
            }
            #endregion
            
            
            #region View
            // The find tool uses the same rule: Switch needs IsToolFindEnabled only.
            if (args.Command == ToolFindSwitchCommand) {
                args.CanExecute = viewer.IsToolFindEnabled;
                return;
            }
            
            // ToolFindEnable needs the find tool enabled and IsToolFindChecked false.
            if (args.Command == ToolFindEnableCommand) {
                args.CanExecute = viewer.IsToolFindEnabled && !viewer.IsToolFindChecked;
                return;
            }
            
            // ToolFindDisable needs the find tool enabled and IsToolFindChecked true.
            if (args.Command == ToolFindDisableCommand) {
                args.CanExecute = viewer.IsToolFindEnabled && viewer.IsToolFindChecked;
                return;
            }
            
            // The editor tool repeats the enabled-and-checked rule with its own flags.
            if (args.Command == ToolEditorSwitchCommand) {
                args.CanExecute = viewer.IsToolEditorEnabled;
                return;
            }
            
            // ToolEditorEnable needs the editor enabled and unchecked.
            if (args.Command == ToolEditorEnableCommand) {
                args.CanExecute = viewer.IsToolEditorEnabled && !viewer.IsToolEditorChecked;
                return;
            }
            
            // ToolEditorDisable needs the editor enabled and checked.
            if (args.Command == ToolEditorDisableCommand) {
                args.CanExecute = viewer.IsToolEditorEnabled && viewer.IsToolEditorChecked;
                return;
            }
            
            // The signature tool has only its Switch command; its flag has no property of its own.
            if (args.Command == ToolSignatureSwitchCommand) {
                // GetValue returns object, and the unboxing cast requires the stored value to be a
                // bool. Any other value, including null, throws InvalidCastException. If the
                // property was never set, GetValue returns its registered default.
                args.CanExecute = (bool)viewer.GetValue(IsToolSignatureEnabledProperty);
                return;
            }
            
            // Full screen has a single flag and no checked-state pairing, so the query handler
            // cannot tell whether full screen is currently on.
            if (args.Command == FullScreenCommand) {
                args.CanExecute = viewer.IsFullScreenEnabled;
                return;
            }
            
            // Each zoom preset has its own flag, so the presets can be offered separately.
            if (args.Command == ZoomOnePageCommand) {
                args.CanExecute = viewer.IsZoomOnePageEnabled;
                return;
            }
            
            if (args.Command == ZoomTwoPagesCommand) {
                args.CanExecute = viewer.IsZoomTwoPagesEnabled;
                return;
            }
            
            if (args.Command == ZoomPageWidthCommand) {
                args.CanExecute = viewer.IsZoomPageWidthEnabled;
                return;
            }
            
            // The slider's availability is independent of the preset zoom flags.
            if (args.Command == SliderZoomCommand) {
                args.CanExecute = viewer.IsSliderZoomEnabled;
                return;
            }
            
            // The query ignores args.Parameter, so SetZoom's availability does not depend on the
            // zoom value a command source would pass.
            if (args.Command == SetZoomCommand) {
                args.CanExecute = viewer.IsSetZoomEnabled;
                return;
            }
            
            // Dot-matrix mode has one enabled flag and no checked counterpart here.
            if (args.Command == DotMatrixModeCommand) {
                args.CanExecute = viewer.IsDotMatrixModeEnabled;
                return;
            }
            
            // Each view mode has its own enabled flag. None of them is derived from the current
            // mode, so the active mode can stay executable.
            if (args.Command == ViewModeSinglePageCommand) {
                args.CanExecute = viewer.IsViewModeSinglePageEnabled;
                return;
            }
            
            if (args.Command == ViewModeContinuousCommand) {
                args.CanExecute = viewer.IsViewModeContinuousEnabled;
                return;
            }
            
            if (args.Command == ViewModeMultiplePagesCommand) {
                args.CanExecute = viewer.IsViewModeMultiplePagesEnabled;
                return;
            }
            #endregion
            
            
            #region Tools
            // Close has a single enabled flag.
            if (args.Command == CloseCommand) {
                args.CanExecute = viewer.IsCloseEnabled;
                return;
            }
            #endregion
            
            
            #region Find
            // All five Find commands read IsToolFindActivated. They are usable only while that
            // flag is true, regardless of IsToolFindEnabled or IsToolFindChecked.
            if (args.Command == FindCommand) {
                args.CanExecute = viewer.IsToolFindActivated;
                return;
            }
            
            // FindPrevious shares the activation flag with Find.
            if (args.Command == FindPreviousCommand) {
                args.CanExecute = viewer.IsToolFindActivated;
                return;
            }
            
            // FindClose is offered under the same condition as the search itself.
            if (args.Command == FindCloseCommand) {
                args.CanExecute = viewer.IsToolFindActivated;
                return;
            }
            
            // The match-case and whole-word toggles are likewise available only while find is
            // activated.
            if (args.Command == FindMatchCaseSwitchCommand) {
                args.CanExecute = viewer.IsToolFindActivated;
                return;
            }
            
            // This is the last branch, so there is no return. An unmatched command reaches the end
            // with CanExecute still false.
            if (args.Command == FindMatchWholeWordSwitchCommand) {
                args.CanExecute = viewer.IsToolFindActivated;
            }
            #endregion
            #endregion
        }
        
        #region Events
        /// <summary>
        /// Each event wraps a routed event identifier. Subscribing with += goes through AddHandler
        /// on this element, so the handler runs when that routed event is raised on or routed
        /// through the control. The handlers receive RoutedEventArgs, so a subscriber can inspect
        /// the source and set Handled.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportPrint
        {
            add
            {
                // The delegate is registered under ReportPrintEvent in the element's handler
                // store. No backing field exists, so nothing here can be raised or cleared
                // directly.
                this.AddHandler(ReportPrintEvent, value);
            }
            remove
            {
                // Unsubscribing with -= passes the same delegate to RemoveHandler for the same
                // identifier. The delegate must be the one that was added.
                this.RemoveHandler(ReportPrintEvent, value);
            }
        }
        /// <summary>
        /// This event follows the same add and remove pattern as ReportPrint, keyed on
        /// ReportOpenEvent.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportOpen
        {
            add
            {
                this.AddHandler(ReportOpenEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportOpenEvent, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveDocumentEvent, which is distinct from the per-format
        /// save events that follow.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveDocument
        {
            add
            {
                this.AddHandler(ReportSaveDocumentEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveDocumentEvent, value);
            }
        }
        /// <summary>
        /// The per-format save events each use their own identifier. A subscriber to ReportSavePdf
        /// does not hear ReportSaveXps or any other format.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSavePdf
        {
            add
            {
                this.AddHandler(ReportSavePdfEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSavePdfEvent, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveXpsEvent.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveXps
        {
            add
            {
                this.AddHandler(ReportSaveXpsEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveXpsEvent, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSavePpt2007Event.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSavePpt2007
        {
            add
            {
                this.AddHandler(ReportSavePpt2007Event, value);
            }
            remove
            {
                this.RemoveHandler(ReportSavePpt2007Event, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveHtmlEvent, separate from the Mht event below.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveHtml
        {
            add
            {
                this.AddHandler(ReportSaveHtmlEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveHtmlEvent, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveMhtEvent.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveMht
        {
            add
            {
                this.AddHandler(ReportSaveMhtEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveMhtEvent, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveTextEvent.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveText
        {
            add
            {
                this.AddHandler(ReportSaveTextEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveTextEvent, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveRtfEvent.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveRtf
        {
            add
            {
                this.AddHandler(ReportSaveRtfEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveRtfEvent, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveWord2007Event.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveWord2007
        {
            add
            {
                this.AddHandler(ReportSaveWord2007Event, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveWord2007Event, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveOpenDocumentWriterEvent.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveOpenDocumentWriter
        {
            add
            {
                this.AddHandler(ReportSaveOpenDocumentWriterEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveOpenDocumentWriterEvent, value);
            }
        }
        /// <summary>
        /// The three Excel save variants each have their own event, matching the three separate
        /// commands in the handlers above.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveExcel
        {
            add
            {
                this.AddHandler(ReportSaveExcelEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveExcelEvent, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveExcelXmlEvent.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveExcelXml
        {
            add
            {
                this.AddHandler(ReportSaveExcelXmlEvent, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveExcelXmlEvent, value);
            }
        }
        /// <summary>
        /// This event is keyed on ReportSaveExcel2007Event. Add and remove must use the same
        /// identifier, or a removed handler stays attached.
        /// </summary>
        public event System.Windows.RoutedEventHandler ReportSaveExcel2007
        {
            add
            {
                this.AddHandler(ReportSaveExcel2007Event, value);
            }
            remove
            {
                this.RemoveHandler(ReportSaveExcel2007Event, value);
            }
        }
        #endregion
    }
}
