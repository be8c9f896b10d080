/*
 * Connects the viewer's parameter panel, printing, toolbar switches and stored settings to the
 * report being shown. On submit, CheckVariables copies each parameter control's value into the
 * current report and into variablesCurrentValues. The report is then rendered again and the
 * thumbnails, page views, page counter, controls state and bookmarks are rebuilt. Printing exports
 * the report to a PDF file in a print folder and hands that file to the operating system. Every
 * Show* property stores a flag and refreshes the controls state when it changes. The
 * Get*Visibility methods combine those flags with config, StiOptions and Settings to decide what
 * the toolbar shows, and LoadConfig and SaveConfig share blockSaveConfig so loading does not write
 * back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Parameters.List;
using Stimulsoft.Report.Viewer.Avalonia.Parameters.Range;
using Stimulsoft.Report.Viewer.Avalonia.Parameters.Value;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Info;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    #region class StiViewerControl
    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiAvaloniaInfographicsViewerControl
    {
        #region Variables

        /// <summary>
        /// Copies the value of each parameter control in controlVariables into CurrentReport and
        /// records the same value in variablesCurrentValues. Range variables are read from an
        /// IStiRangeItemControl. Other variables are read from a list button first and then from an
        /// IStiValueItemControl. A control that matches none of these is skipped, and its variable
        /// is left unchanged.
        /// </summary>
        private void CheckVariables()
        {
            // Without parameter controls there is nothing to copy, so the report is left as it is.
            if (controlVariables == null)
                return;

            if (CurrentReport == null)
                return;

            var rep = CurrentReport;

            foreach (string varName in controlVariables.Keys)
            {
                var var = rep.Dictionary.Variables[varName];
                // The variable name is passed through ReplaceSymbols so it matches the field name
                // used in the report's class. GetField with only a name finds public fields only,
                // and it returns null when no such field exists.
                var convertedName = StiCodeDomSerializator.ReplaceSymbols(varName);
                var field = rep.GetType().GetField(convertedName);

                // The range path is taken only when the direct base type of the variable's type is
                // Range.
                if (var.Type.BaseType == typeof(Stimulsoft.Report.Range))
                {
                    var itemControl = controlVariables[varName] as IStiRangeItemControl;
                    if (itemControl != null)
                    {
                        // A matching field is written straight on the report instance. Otherwise
                        // the value goes through the report's name indexer, so both kinds of
                        // report receive it.
                        if (field != null)
                            field.SetValue(rep, itemControl.Value);
                        else
                            rep[varName] = itemControl.Value;

                        // The value is remembered under the same name, so the list holds exactly
                        // what was sent to the report on this submit.
                        variablesCurrentValues[varName] = itemControl.Value;
                    }
                }
                else
                {
                    // The list button is tested before the generic value control, so a list
                    // control always supplies its value through GetResult.
                    var listBtnControl = controlVariables[varName] as StiListButtonXControl;
                    if (listBtnControl != null)
                    {
                        var val = listBtnControl.GetResult();

                        if (field != null)
                            field.SetValue(rep, val);
                        else
                            rep[varName] = val;

                        variablesCurrentValues[varName] = val;
                    }
                    else
                    {
                        var itemControl = controlVariables[varName] as IStiValueItemControl;
                        if (itemControl != null)
                        {
                            // Only DateTimeOffset and nullable DateTimeOffset variables are
                            // converted with TryToDateTimeOffset; every other type is passed on
                            // unchanged.
                            var value = (var.Type == typeof(DateTimeOffset) || var.Type == typeof(DateTimeOffset?)) ? StiValueHelper.TryToDateTimeOffset(itemControl.Value) : itemControl.Value;

                            if (field != null)
                                field.SetValue(rep, value);
                            else
                                rep[varName] = value;

                            variablesCurrentValues[varName] = value;
                        }
                    }
                }
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Toggles the parameters panel. It does nothing when no report is loaded or parameters are
        /// disabled. The event is marked handled in every case so it does not bubble further.
        /// </summary>
        private void ButtonParametersSwitch_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.CurrentReport == null)
                return;

            if (!IsParametersEnabled)
                return;

            // The flag is flipped before OnParametersSwitch and UpdateControlsState run, so both
            // of them see the new state.
            this.IsParametersChecked = !IsParametersChecked;
            this.OnParametersSwitch();
            UpdateControlsState();
        }

        /// <summary>
        /// Applies the parameter values and renders the report again. It then rebuilds everything
        /// the viewer shows from the new pages.
        /// </summary>
        internal void ButtonSubmit_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.Report == null)
                return;

            if (CurrentReport == null)
                return;

            // Prevent further "SubmitVariables".
            if (this.lockRequstFromUser)
                return;

            this.lockRequstFromUser = true;
            try
            {
                // The compiled report is used when there is one, and the report itself otherwise.
                var renderedReport = this.Report.CompiledReport != null ? this.Report.CompiledReport : this.Report;
                if (renderedReport != null)
                {
                    // A true result from the submit-processing hook ends the handler before any
                    // value is copied or any render starts. The lock is still cleared by the
                    // finally block.
                    if (this.InvokeParametersSubmitProcessing())
                        return;

                    // The remembered values are cleared first, so after CheckVariables they hold
                    // only the values of this submit.
                    this.variablesCurrentValues.Clear();
                    this.CheckVariables();

                    // IsReportRenderingAfterSubmit is true only for the length of this render. The
                    // inner finally resets it even if rendering throws.
                    this.CurrentReport.IsReportRenderingAfterSubmit = true;
                    try { this.CurrentReport.RenderWithWpf(false); } 
                    finally { this.CurrentReport.IsReportRenderingAfterSubmit = false; }

                    // After rendering, the thumbnails are built again. The page area is emptied
                    // and scrolled to the top. Every cached page info is cleared and rebuilt
                    // before the pages are shown again in continuous mode.
                    this.BuildThumbs();

                    (this.view).Children.Clear();
                    this.scrollViewerView.ScrollToHome();
                    (this.view).Children.Clear();
                    this.showingPages.Clear();
                    // Each page info is cleared before the list itself is emptied.
                    foreach (StiPageInfo pageInfo in this.allPagesInfo)
                    {
                        pageInfo.Clear();
                    }
                    this.allPagesInfo.Clear();
                    this.BuildPageInfos();
                    this.ShowPagesModeContinuous(false);
                    this.UpdatePageVisualViewState();
                    this.RefreshPageNofM();
                    this.UpdateControlsState();
                    this.BuildBookmarks();
                }
            }
            finally
            {
                this.lockRequstFromUser = false;
            }
        }

        /// <summary>
        /// Throws away the values recorded by the last submit, then shows the parameter request
        /// again.
        /// </summary>
        internal void ButtonReset_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.variablesCurrentValues.Clear();

            this.ShowDialogRequestFromUserVariables();
        }

        /// <summary>
        /// Returns the folder path used for print files. A non-empty DefaultToolboxSetupConfigPath
        /// is used as it is. Otherwise the path is Stimulsoft/Avalonia/Print, placed under the
        /// local application data folder when FullTrust is on. Only the parent of the path is
        /// created here. Any exception falls back to the relative path, so the method always
        /// returns a non-empty string.
        /// </summary>
        private string GetPrintFolder()
        {
            string spath;
            try
            {
                spath = StiOptions.Designer.DefaultToolboxSetupConfigPath;
                if (string.IsNullOrEmpty(spath))
                {
                    // With FullTrust off, the path stays relative, so it resolves against the
                    // process's current directory.
                    spath = $"Stimulsoft{Path.DirectorySeparatorChar}Avalonia{Path.DirectorySeparatorChar}Print";
                    if (StiOptions.Engine.FullTrust)
                    {
                        var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                        if (localAppData.Length > 0)
                            spath = Path.Combine(localAppData, spath);
                    }

                }

                // For the path Stimulsoft/Avalonia/Print, GetDirectoryName gives
                // Stimulsoft/Avalonia. That parent is what gets created, and the caller creates
                // the Print folder itself.
                string dir = Path.GetDirectoryName(spath);

                if (StiOptions.Engine.FullTrust && !string.IsNullOrWhiteSpace(dir))
                {
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                }
            }
            catch
            {
                try
                {
                    spath = $"Stimulsoft{Path.DirectorySeparatorChar}Avalonia{Path.DirectorySeparatorChar}Print";
                    // In the fallback, only the top Stimulsoft folder is created, relative to the
                    // current directory.
                    string dir = "Stimulsoft";

                    if (StiOptions.Engine.FullTrust && !Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                }
                catch
                {
                    // If even the fallback directory creation throws, the same relative path is
                    // still returned.
                    spath = $"Stimulsoft{Path.DirectorySeparatorChar}Avalonia{Path.DirectorySeparatorChar}Print";
                }
            }

            return spath;
        }

        /// <summary>
        /// Prints by exporting the report to a new PDF file with default settings and passing that
        /// file to the operating system's print path. It returns at once when no report is set. Any
        /// exception from the export, the file work or process start is caught and dropped, so the
        /// returned task always completes without an error.
        /// </summary>
        public async Task InvokeReportPrintAsync()
        {
            if (report == null) return;
            try
            {
                var pdfService = new StiPdfExportService();

                var folder = GetPrintFolder();

                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                // A new Guid without its dashes gives 32 hexadecimal characters, so the file name
                // is, for example, 32 characters followed by .pdf. FileMode.CreateNew throws if
                // that file already exists.
                string fileName = Path.Combine(folder, Guid.NewGuid().ToString().Replace("-", "") + ".pdf");

                // The using block disposes the stream before printing starts, so the file is
                // closed when another process opens it.
                using (var stream = new FileStream(fileName, FileMode.CreateNew))
                {
                    pdfService.ExportPdf(this.report, stream, new StiPdfExportSettings());
                    await stream.FlushAsync();
                }

                // Only Windows, Linux and macOS are handled. On any other platform the PDF is
                // written but not printed.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    this.PrintReportInWindows(fileName);
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux) || RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                    this.PrintReportInUnix(fileName);
            }
            catch { }
        }

        /// <summary>
        /// Starts the shell's print verb on the PDF file, which goes to whatever program Windows
        /// has registered for that file type. The method does not wait for that program.
        /// </summary>
        private void PrintReportInWindows(string fileName)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = fileName,
                UseShellExecute = true,
                Verb = "print"
            });
        }

        /// <summary>
        /// Runs lp with the file as its only argument. ArgumentList passes the path as one argument
        /// even when it contains spaces. The process is started without a window and is not
        /// awaited.
        /// </summary>
        private void PrintReportInUnix(string fileName)
        {
            Process.Start(new ProcessStartInfo("/usr/bin/lp")
            {
                ArgumentList = { fileName },
                UseShellExecute = false,
                CreateNoWindow = true,
            });
        }
        #endregion

        #region Properties

        #region Buttons visibility
        /// <summary>
        /// Each Show* flag below follows the same rule: the setter acts only when the value
        /// changes, and then calls UpdateControlsState. This one is private, so only this class can
        /// change it. GetReportPrintVisibility reads it together with the Print bit of Settings.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        private bool ShowReportPrint
        {
            get { return this.showReportPrint; }
            set
            {
                if (this.showReportPrint != value)
                {
                    this.showReportPrint = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// GetReportOpenVisibility combines this flag with the Open bit of Settings and hides the
        /// button in cache mode.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowReportOpen
        {
            get
            {
                return this.showReportOpen;
            }
            set
            {
                if (this.showReportOpen != value)
                {
                    this.showReportOpen = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// GetReportSaveVisibility reads this flag together with the Save bit of Settings, unless
        /// config overrides it.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowReportSave
        {
            get
            {
                return this.showReportSave;
            }
            set
            {
                if (this.showReportSave != value)
                {
                    this.showReportSave = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        private bool ShowReportSendEMail
        {
            get
            {
                return this.showReportSendEMail;
            }
            set
            {
                if (this.showReportSendEMail != value)
                {
                    this.showReportSendEMail = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Read by GetSaveDocumentFileVisibility, where it is also switched off in cache mode.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowReportSaveDocument
        {
            get
            {
                return this.showReportSaveDocument;
            }
            set
            {
                if (this.showReportSaveDocument != value)
                {
                    this.showReportSaveDocument = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        private bool ShowReportSendEMailDocument
        {
            get
            {
                return this.showReportSendEMailDocument;
            }
            set
            {
                if (this.showReportSendEMailDocument != value)
                {
                    this.showReportSendEMailDocument = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// GetBookmarkVisibility uses this flag only when StiOptions does not set
        /// ShowBookmarksPanel.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowBookmarks
        {
            get { return this.showBookmarks; }
            set
            {
                if (this.showBookmarks != value)
                {
                    this.showBookmarks = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// GetParametersVisibility uses this flag only when StiOptions does not set
        /// ShowParametersButton.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowParameters
        {
            get { return this.showParameters; }
            set
            {
                if (this.showParameters != value)
                {
                    this.showParameters = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        private bool ShowResources
        {
            get { return this.showResources; }
            set
            {
                if (this.showResources != value)
                {
                    this.showResources = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        private bool ShowThumbnails
        {
            get { return this.showThumbnails; }
            set
            {
                if (this.showThumbnails != value)
                {
                    this.showThumbnails = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Combined with the Find bit of Settings in GetToolFindVisibility.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowToolFind
        {
            get
            {
                return this.showToolFind;
            }
            set
            {
                if (this.showToolFind != value)
                {
                    this.showToolFind = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// GetToolEditorVisibility also needs the Editor bit of Settings and editable components in
        /// the report.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowToolEditor
        {
            get
            {
                return this.showToolEditor;
            }
            set
            {
                if (this.showToolEditor != value)
                {
                    this.showToolEditor = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// The signature tool also uses the Editor bit of Settings, not a separate one. It needs at
        /// least one collected signature as well.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowSignature
        {
            get
            {
                return this.showSignature;
            }
            set
            {
                if (this.showSignature != value)
                {
                    this.showSignature = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowFullScreen
        {
            get
            {
                return this.showFullScreen;
            }
            set
            {
                if (this.showFullScreen != value)
                {
                    this.showFullScreen = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowZoomOnePage
        {
            get { return this.showZoomOnePage; }
            set
            {
                if (this.showZoomOnePage != value)
                {
                    this.showZoomOnePage = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowZoomTwoPages
        {
            get { return this.showZoomTwoPages; }
            set
            {
                if (this.showZoomTwoPages != value)
                {
                    this.showZoomTwoPages = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowZoomMultiplePages
        {
            get { return this.showZoomMultiplePages; }
            set
            {
                if (this.showZoomMultiplePages != value)
                {
                    this.showZoomMultiplePages = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowZoomPageWidth
        {
            get { return this.showZoomPageWidth; }
            set
            {
                if (this.showZoomPageWidth != value)
                {
                    this.showZoomPageWidth = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// The getter reports only ShowZoomOnePage. If one-page zoom is on and the other three are
        /// off, this still returns true. The setter writes all four flags, and each one that
        /// changes calls UpdateControlsState, so one assignment can refresh the controls up to four
        /// times.
        /// </summary>
        [Browsable(false)]
        public bool ShowZoom
        {
            get
            {
                return this.ShowZoomOnePage;
            }
            set
            {
                this.ShowZoomOnePage = value;
                this.ShowZoomTwoPages = value;
                this.ShowZoomMultiplePages = value;
                this.ShowZoomPageWidth = value;
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowSliderZoom
        {
            get { return this.showSliderZoom; }
            set
            {
                if (this.showSliderZoom != value)
                {
                    this.showSliderZoom = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowSliderZoomSeparator
        {
            get { return this.showSliderZoomSeparator; }
            set
            {
                if (this.showSliderZoomSeparator != value)
                {
                    this.showSliderZoomSeparator = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowViewModeSinglePage
        {
            get { return this.showViewModeSinglePage; }
            set
            {
                if (this.showViewModeSinglePage != value)
                {
                    this.showViewModeSinglePage = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowViewModeContinuous
        {
            get { return this.showViewModeContinuous; }
            set
            {
                if (this.showViewModeContinuous != value)
                {
                    this.showViewModeContinuous = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowDotMatrixMode
        {
            get { return this.showDotMatrixMode; }
            set
            {
                if (this.showDotMatrixMode != value)
                {
                    this.showDotMatrixMode = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Combined with the PageControl bit of Settings in GetPageFirstVisibility.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageFirst
        {
            get { return this.showPageFirst; }
            set
            {
                if (this.showPageFirst != value)
                {
                    this.showPageFirst = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPagePrevious
        {
            get { return this.showPagePrevious; }
            set
            {
                if (this.showPagePrevious != value)
                {
                    this.showPagePrevious = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageGoTo
        {
            get { return this.showPageGoTo; }
            set
            {
                if (this.showPageGoTo != value)
                {
                    this.showPageGoTo = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageNext
        {
            get { return this.showPageNext; }
            set
            {
                if (this.showPageNext != value)
                {
                    this.showPageNext = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageLast
        {
            get { return this.showPageLast; }
            set
            {
                if (this.showPageLast != value)
                {
                    this.showPageLast = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// GetPageNewVisibility reads this flag only when neither StiOptions nor config decides,
        /// and it is also switched off in cache mode.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageNew
        {
            get
            {
                return this.showPageNew;
            }
            set
            {
                if (this.showPageNew != value)
                {
                    this.showPageNew = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Ignored whenever the rendered pages are in cache mode, because GetPageDeleteVisibility
        /// returns false before reading it.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPageDelete
        {
            get
            {
                return this.showPageDelete;
            }
            set
            {
                if (this.showPageDelete != value)
                {
                    this.showPageDelete = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        private bool ShowPageDesign
        {
            get
            {
                return this.showPageDesign;
            }
            set
            {
                if (this.showPageDesign != value)
                {
                    this.showPageDesign = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Same change-only rule as the other flags, written on one line.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        private bool ShowPageSize
        {
            get { return this.showPageSize; }
            set { if (this.showPageSize != value) { this.showPageSize = value; this.UpdateControlsState(); } }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowHorScrollBar
        {
            get
            {
                return this.showHorScrollBar;
            }
            set
            {
                if (this.showHorScrollBar != value)
                {
                    this.showHorScrollBar = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowVertScrollBar
        {
            get
            {
                return this.showVertScrollBar;
            }
            set
            {
                if (this.showVertScrollBar != value)
                {
                    this.showVertScrollBar = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowStatusBar
        {
            get
            {
                return this.showStatusBar;
            }
            set
            {
                if (this.showStatusBar != value)
                {
                    this.showStatusBar = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowContextMenu
        {
            get
            {
                return this.showContextMenu;
            }
            set
            {
                if (this.showContextMenu != value)
                {
                    this.showContextMenu = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowMainToolBar
        {
            get { return this.showMainToolBar; }
            set
            {
                if (this.showMainToolBar != value)
                {
                    this.showMainToolBar = value;
                    this.UpdateControlsState();
                }
            }
        }

        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowClose
        {
            get
            {
                return this.showClose;
            }
            set
            {
                if (this.showClose != value)
                {
                    this.showClose = value;
                    this.UpdateControlsState();
                }
            }
        }

        /// <summary>
        /// Hidden from property browsers by Browsable(false), but still public and still refreshes
        /// the controls when changed.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowPageSelection
        {
            get
            {
                return this.showPageSelection;
            }
            set
            {
                if (this.showPageSelection != value)
                {
                    this.showPageSelection = value;
                    this.UpdateControlsState();
                }
            }
        }

        #endregion

        #endregion

        #region Resources

        private void BuildResourcesList()
        {
        }
        #endregion

        #region Signature
        
        /// <summary>
        /// Rebuilds signaturesList from the electronic signature components of the rendered report.
        /// The tool is enabled only when at least one signature was found. The list is cleared
        /// first, so an unloaded report leaves it empty.
        /// </summary>
        private void RefreshSignature()
        {
            this.ClearSignature();
            if (this.CurrentReport == null)
                return;

            foreach (StiElectronicSignature signature in this.Report.GetRenderedComponents<StiElectronicSignature>())
            {
                // The Contains check keeps the same component from being added twice.
                if (!signaturesList.Contains(signature))
                    signaturesList.Add(signature);
            }

            this.IsToolSignatureEnabled = this.signaturesList.Count > 0;
        }

        private void ClearSignature()
        {
            signaturesList.Clear();
        }

        /// <summary>
        /// Closes the find and editor panels before working with signatures. It stops there when no
        /// report is loaded.
        /// </summary>
        public void OpenSignature()
        {
            this.CloseFind();
            this.CloseEditor();

            if (CurrentReport == null)
                return;

            var clone = new List<StiElectronicSignature>();
            foreach (StiElectronicSignature comp in signaturesList)
            {
                clone.Add((StiElectronicSignature)comp.Clone());
            }
        }
        #endregion

        private bool ProcessSignatureMouseDown(StiComponent comp)
        {
            return true;
        }

        #region Handlers
        private void ButtonToolSignatureSwitch_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region Configuring
        /// <summary>
        /// Reads the stored bookmarks panel width for CategoryInConfiguration. While it runs,
        /// blockSaveConfig is set, so any SaveConfig triggered by the width change returns without
        /// writing.
        /// </summary>
        public void LoadConfig()
        {
            if (!this.AllowUseConfig)
                return;

            if (string.IsNullOrEmpty(this.CategoryInConfiguration))
                return;

            this.blockSaveConfig = true;
            StiSettings.Load();

            // The current stored width is the default when the settings hold no value yet.
            double bookmarksPanelWidth = StiSettings.GetDouble(this.CategoryInConfiguration, "BookmarksPanelWidth", this.storedWidthOfBookmarks);
            // Widths outside 150 to 400 fall back to 200. For example, a stored 120 becomes 200,
            // and 300 is kept.
            if (bookmarksPanelWidth < 150 || bookmarksPanelWidth > 400)
                bookmarksPanelWidth = 200;
            this.storedWidthOfBookmarks = bookmarksPanelWidth;
            // The column is resized only while the bookmarks panel is visible. Otherwise the width
            // is just kept in storedWidthOfBookmarks for later.
            if (this.panelBookmarks.IsVisible)
                this.panelContent.ColumnDefinitions[0].Width = new GridLength(bookmarksPanelWidth, GridUnitType.Pixel);

            this.blockSaveConfig = false;
        }

        /// <summary>
        /// Writes storedWidthOfBookmarks under CategoryInConfiguration. It does nothing when config
        /// use is off, when LoadConfig is running, or when no category is set. The settings are
        /// loaded before the one value is set and saved.
        /// </summary>
        public void SaveConfig()
        {
            if (!this.AllowUseConfig)
                return;

            if (this.blockSaveConfig)
                return;

            if (string.IsNullOrEmpty(this.CategoryInConfiguration))
                return;

            StiSettings.Load();
            StiSettings.Set(this.CategoryInConfiguration, "BookmarksPanelWidth", this.storedWidthOfBookmarks);
            StiSettings.Save();
        }
        #endregion

        #region Visibility
        /// <summary>
        /// Each getter below checks in order. A config value, when present, decides on its own.
        /// Otherwise the matching bit of Settings must be set and the Show flag must be true. After
        /// the HasValue check, GetValueOrDefault(true) just returns the stored value. For example,
        /// with no config, the Print bit set and ShowReportPrint false, the result is false.
        /// </summary>
        private bool GetReportPrintVisibility()
        {
            if (config?.PrintEnabled.HasValue == true)
                return config.PrintEnabled.GetValueOrDefault(true);

            return (Settings & StiPreviewSettings.Print) > 0 && this.ShowReportPrint;
        }

        /// <summary>
        /// Besides the Open bit and flag, the open button is hidden in cache mode unless config
        /// says otherwise.
        /// </summary>
        private bool GetReportOpenVisibility()
        {
            if (config?.OpenEnabled.HasValue == true)
                return config.OpenEnabled.GetValueOrDefault(true);

            return (Settings & StiPreviewSettings.Open) > 0 && this.ShowReportOpen && !this.IsCacheMode;
        }

        private bool GetReportSaveVisibility()
        {
            if (config?.SaveEnabled.HasValue == true)
                return config.SaveEnabled.GetValueOrDefault(true);

            return (Settings & StiPreviewSettings.Save) > 0 && this.ShowReportSave;
        }

        private bool GetReportSendEMailVisibility()
        {
            if (config?.SendEMailEnabled.HasValue == true)
                return config.SendEMailEnabled.GetValueOrDefault(true);

            return (this.Settings & StiPreviewSettings.SendEMail) > 0 && this.ShowReportSendEMail;
        }

        /// <summary>
        /// No Settings bit is involved here: only the flag and cache mode decide when config is
        /// silent.
        /// </summary>
        private bool GetSaveDocumentFileVisibility()
        {
            if (config?.SaveDocumentFileEnabled.HasValue == true)
                return config.SaveDocumentFileEnabled.GetValueOrDefault(true);

            return this.ShowReportSaveDocument && !this.IsCacheMode;
        }

        private bool GetSendEMailDocumentFileVisibility()
        {
            if (config?.SendEMailDocumentFileEnabled.HasValue == true)
                return config.SendEMailDocumentFileEnabled.GetValueOrDefault(true);

            return this.ShowReportSendEMailDocument && !this.IsCacheMode;
        }

        /// <summary>
        /// Even with the Editor bit and flag set, the editor stays hidden unless
        /// isEditableComponentsPresent is true.
        /// </summary>
        private bool GetToolEditorVisibility()
        {
            if (config?.ToolEditorEnabled.HasValue == true)
                return config.ToolEditorEnabled.GetValueOrDefault(true);

            return ((this.Settings & StiPreviewSettings.Editor) > 0) && this.ShowToolEditor
                && this.isEditableComponentsPresent;
        }

        /// <summary>
        /// Depends on signaturesList, so it changes only after RefreshSignature has collected
        /// signatures.
        /// </summary>
        private bool GetToolSignatureVisibility()
        {
            if (config?.ToolSignatureEnabled.HasValue == true)
                return config.ToolSignatureEnabled.GetValueOrDefault(true);

            return ((this.Settings & StiPreviewSettings.Editor) > 0) && this.ShowSignature &&
                this.signaturesList.Count > 0;
        }

        private bool GetToolFindVisibility()
        {
            if (config?.ToolFindEnabled.HasValue == true)
                return config.ToolFindEnabled.GetValueOrDefault(true);

            return (this.Settings & StiPreviewSettings.Find) > 0 && this.ShowToolFind;
        }

        /// <summary>
        /// A non-null global option wins over Settings and the flag. After the null check,
        /// GetValueOrDefault(false) returns that option's value.
        /// </summary>
        private bool GetParametersVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowParametersButton != null)
                return StiOptions.Viewer.Windows.ShowParametersButton.GetValueOrDefault(false);

            return (Settings & StiPreviewSettings.Parameters) > 0 && this.ShowParameters;
        }

        /// <summary>
        /// Reports the resources panel as hidden in every case.
        /// </summary>
        private bool GetResourcesVisibility()
        {
            return false;
        }

        /// <summary>
        /// A global StiOptions value, when set, decides before Settings and ShowBookmarks are read.
        /// </summary>
        private bool GetBookmarkVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowBookmarksPanel != null)
                return StiOptions.Viewer.Windows.ShowBookmarksPanel.GetValueOrDefault(false);

            return (Settings & StiPreviewSettings.Bookmarks) > 0 && this.ShowBookmarks;
        }

        /// <summary>
        /// Reports thumbnails as hidden in every case.
        /// </summary>
        private bool GetThumbnailsVisibility()
        {
            return false;
        }

        /// <summary>
        /// Three levels decide here. The global ShowEditorTool option comes first, then config,
        /// then the flag, the PageNew bit and cache mode. The same global option also governs page
        /// delete, page design and page size.
        /// </summary>
        private bool GetPageNewVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowEditorTool != null)
                return StiOptions.Viewer.Windows.ShowEditorTool.GetValueOrDefault(false);

            if (config?.PageNewEnabled.HasValue == true)
                return config.PageNewEnabled.GetValueOrDefault(true);

            return this.ShowPageNew && (this.Settings & StiPreviewSettings.PageNew) > 0 && !this.IsCacheMode;
        }

        private bool GetPageDeleteVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowEditorTool != null)
                return StiOptions.Viewer.Windows.ShowEditorTool.GetValueOrDefault(false);

            // Rendered pages in cache mode hide delete before config is read, so config cannot
            // switch it back on there. This check reads RenderedPages.CacheMode directly, not
            // IsCacheMode.
            if (CurrentReport != null && CurrentReport.RenderedPages.CacheMode)
                return false;

            if (config?.PageDeleteEnabled.HasValue == true)
                return config.PageDeleteEnabled.GetValueOrDefault(true);

            return (this.Settings & StiPreviewSettings.PageDelete) > 0 && this.ShowPageDelete;
        }

        /// <summary>
        /// Same order as page new: global editor option, then config, then the flag, the PageDesign
        /// bit and cache mode.
        /// </summary>
        private bool GetPageDesignVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowEditorTool != null)
                return StiOptions.Viewer.Windows.ShowEditorTool.GetValueOrDefault(false);

            if (config?.PageDesignEnabled.HasValue == true)
                return config.PageDesignEnabled.GetValueOrDefault(true);

            return this.ShowPageDesign && (this.Settings & StiPreviewSettings.PageDesign) > 0 && !this.IsCacheMode;
        }

        /// <summary>
        /// Same order again, using the PageSize bit and ShowPageSize.
        /// </summary>
        private bool GetPageSizeVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowEditorTool != null)
                return StiOptions.Viewer.Windows.ShowEditorTool.GetValueOrDefault(false);

            if (config?.PageSizeEnabled.HasValue == true)
                return config.PageSizeEnabled.GetValueOrDefault(true);

            return this.ShowPageSize && (this.Settings & StiPreviewSettings.PageSize) > 0 && !this.IsCacheMode;
        }

        /// <summary>
        /// Only config can override here. Otherwise the PageControl bit and ShowPageFirst must both
        /// be set.
        /// </summary>
        private bool GetPageFirstVisibility()
        {
            if (config?.FirstPageEnabled.HasValue == true)
                return config.FirstPageEnabled.GetValueOrDefault(true);

            return (this.Settings & StiPreviewSettings.PageControl) > 0 && this.ShowPageFirst;
        }
        #endregion
    }
    #endregion
}
