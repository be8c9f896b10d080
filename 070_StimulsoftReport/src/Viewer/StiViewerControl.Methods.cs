using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Render;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The work of the viewer control: the state of its buttons, the bookmarks and thumbnails,
    /// the find bar, open, save, print and the handlers of its buttons and view.
    /// </summary>
    public partial class StiViewerControl
    {
        #region Delegates
        private delegate void ShowPrintDialog();
        #endregion

        #region Constructors
        public StiViewerControl()
            : this(null)
        {
        }

        public StiViewerControl(StiReport report)
            : this(report, false)
        {
        }
        #endregion

        #region Methods.State
        /// <summary>
        /// Shows, hides, enables and checks the buttons and panels after the state of the viewer.
        /// </summary>
        internal void UpdateControlsState()
        {
            var hasPages = PageCount > 0;
            var isFirst = currentPrintPage <= 0;
            var isLast = currentPrintPage >= PageCount - 1;

            tbTool.Visible = showToolbar;
            tbStatusBar.Visible = showStatusBar;
            vScrollBar.Visible = showVertScrollBar;
            panelHorizontal.Visible = showHorScrollBar;

            tbPrint.Visible = showPrint;
            tbOpen.Visible = showOpen;
            tbSave.Visible = showSave;
            tbSendEMail.Visible = showSendEMail;
            tbBookmarks.Visible = showBookmarksPanel;
            tbThumbs.Visible = showThumbsPanel;
            tbParameters.Visible = showParametersButton;
            tbResources.Visible = false;
            tbEditor.Visible = showEditor && isEditableComponentsPresent;
            tbSignature.Visible = tbSignature.Enabled = showSignature && signaturesList.Count > 0;
            tbFind.Visible = showFind;
            tbFullScreen.Visible = showFullScreen;
            tbZoomOnePage.Visible = showZoomOnePage;
            tbZoomTwoPages.Visible = showZoomTwoPages;
            tbZoomMultiplePages.Visible = showZoomMultiplePages;
            tbZoomPageWidth.Visible = showZoomPageWidth;
            siZoom.Visible = lbZoom.Visible = showSliderZoom;
            icPageViewMode.Visible = showPageViewMode;
            tbDotMatrix.Visible = showDotMatrixModeButton && CurrentReport != null && CurrentReport.PreviewMode != StiPreviewMode.Standard;
            tbPageNew.Visible = false;
            tbPageDelete.Visible = false;
            tbPageDesign.Visible = false;
            tbPageSize.Visible = false;
            tbClose.Visible = ShowCloseButton;
            tbHelp.Visible = showHelpButton;

            tbFirstPage.Visible = showFirstPage;
            tbPrevPage.Visible = showPreviousPage;
            tbPageControl.Visible = showPageControl;
            tbNextPage.Visible = showNextPage;
            tbLastPage.Visible = showLastPage;

            tbFirstPage.Enabled = tbPrevPage.Enabled = hasPages && !isFirst;
            tbNextPage.Enabled = tbLastPage.Enabled = hasPages && !isLast;
            tbPrint.Enabled = tbSave.Enabled = tbSendEMail.Enabled = tbFind.Enabled = hasPages;
            tbFullScreen.Enabled = hasPages;

            tbBookmarks.Enabled = tvBookmarks.Nodes.Count > 0;
            tvBookmarks.Visible = splBookmarks.Visible = tbBookmarks.Enabled && tbBookmarks.Checked;

            tbThumbs.Enabled = ThumbsPanelEnabled && hasPages;
            var thumbs = tbThumbs.Enabled && tbThumbs.Checked;
            lbThumbs.Visible = splThumbs.Visible = scrollBarThumbs.Visible = thumbs;

            tbParameters.Enabled = Parameters != null && Parameters.GetParametersCount() > 0;
            panelDialogs.Visible = tbParameters.Enabled && tbParameters.Checked;

            tbZoomPageWidth.Checked = isZoomPageWidth;
            tbZoomOnePage.Checked = isZoomOnePage;
            tbZoomTwoPages.Checked = isZoomTwoPages;
            tbZoomMultiplePages.Checked = isZoomMultiplePages;
        }

        /// <summary>
        /// Shows the number of the current page and the count of the pages.
        /// </summary>
        internal void RefreshPageNofM()
        {
            var count = PageCount;
            var text = count == 0 ? string.Empty : string.Format(StiLocalization.Get("FormViewer", "PageofPages"), currentPrintPage + 1, count);
            if (text == "PageofPages")
                text = $"{currentPrintPage + 1} / {count}";
            tbPageControl.Text = text;
        }

        private void RefreshSeparatorIndexes()
        {
            splBookmarks.SendToBack();
            tvBookmarks.SendToBack();
        }

        /// <summary>
        /// Sets the texts and tooltips of the buttons in the language loaded.
        /// </summary>
        public void Localize()
        {
            tbPrint.Tooltip = StiLocalization.Get("FormViewer", "Print");
            tbOpen.Tooltip = StiLocalization.Get("FormViewer", "Open");
            tbSave.Tooltip = StiLocalization.Get("FormViewer", "Save");
            tbSendEMail.Tooltip = StiLocalization.Get("FormViewer", "SendEMail");
            tbBookmarks.Tooltip = StiLocalization.Get("FormViewer", "Bookmarks");
            tbThumbs.Tooltip = StiLocalization.Get("FormViewer", "Thumbnails");
            tbParameters.Tooltip = StiLocalization.Get("FormViewer", "Parameters");
            tbFind.Tooltip = StiLocalization.Get("FormViewer", "Find");
            tbEditor.Tooltip = StiLocalization.Get("FormViewer", "Editor");
            tbFullScreen.Tooltip = StiLocalization.Get("FormViewer", "FullScreen");
            tbZoomOnePage.Tooltip = StiLocalization.Get("FormViewer", "ZoomOnePage");
            tbZoomTwoPages.Tooltip = StiLocalization.Get("FormViewer", "ZoomTwoPages");
            tbZoomMultiplePages.Tooltip = StiLocalization.Get("FormViewer", "ZoomMultiplePages");
            tbZoomPageWidth.Tooltip = StiLocalization.Get("FormViewer", "ZoomPageWidth");
            tbFirstPage.Tooltip = StiLocalization.Get("FormViewer", "PageFirst");
            tbPrevPage.Tooltip = StiLocalization.Get("FormViewer", "PagePrevious");
            tbNextPage.Tooltip = StiLocalization.Get("FormViewer", "PageNext");
            tbLastPage.Tooltip = StiLocalization.Get("FormViewer", "PageLast");
            tbViewModeSinglePage.Text = StiLocalization.Get("FormViewer", "ViewModeSinglePage");
            tbViewModeContinuous.Text = StiLocalization.Get("FormViewer", "ViewModeContinuous");
            tbViewModeMultiplePages.Text = StiLocalization.Get("FormViewer", "ViewModeMultiplePages");
            tbClose.Tooltip = StiLocalization.Get("FormViewer", "Close");
            liFindWhat.Text = StiLocalization.Get("FormViewer", "FindWhat");
            cbFindMatchCase.Text = StiLocalization.Get("Editor", "MatchCase");
            cbFindMatchWholeWord.Text = StiLocalization.Get("Editor", "MatchWholeWord");
            tbFindNext.Text = StiLocalization.Get("FormViewer", "FindNext");
            tbFindPrevious.Text = StiLocalization.Get("FormViewer", "FindPrevious");
            miExpandAll.Text = StiLocalization.Get("Report", "ExpandAll");
            miCollapseAll.Text = StiLocalization.Get("Report", "CollapseAll");
        }

        /// <summary>
        /// Takes the buttons that the report allows from its preview settings.
        /// </summary>
        private void InitializeToolBarOptions(StiReport report)
        {
            if (report == null) return;

            var settings = (StiPreviewSettings)report.PreviewSettings;
            showPrint = (settings & StiPreviewSettings.Print) > 0;
            showOpen = (settings & StiPreviewSettings.Open) > 0;
            showSave = (settings & StiPreviewSettings.Save) > 0;
            showSendEMail = (settings & StiPreviewSettings.SendEMail) > 0;
            showPageControl = (settings & StiPreviewSettings.PageControl) > 0;
            showEditor = (settings & StiPreviewSettings.Editor) > 0;
            showFind = (settings & StiPreviewSettings.Find) > 0;
            showPageViewMode = (settings & StiPreviewSettings.PageViewMode) > 0;
            showZoomOnePage = showZoomTwoPages = showZoomMultiplePages = showZoomPageWidth = showSliderZoom = (settings & StiPreviewSettings.Zoom) > 0;
            showBookmarksPanel = (settings & StiPreviewSettings.Bookmarks) > 0;
            showParametersButton = (settings & StiPreviewSettings.Parameters) > 0;
            showThumbsPanel = (settings & StiPreviewSettings.Thumbs) > 0;
            showToolbar = (settings & StiPreviewSettings.Toolbar) > 0;
            showStatusBar = (settings & StiPreviewSettings.StatusBar) > 0;
            showVertScrollBar = (settings & StiPreviewSettings.VertScrollBar) > 0;
            showHorScrollBar = (settings & StiPreviewSettings.HorScrollBar) > 0;
            showExport = (settings & StiPreviewSettings.Export) > 0;
            showPageNew = (settings & StiPreviewSettings.PageNew) > 0;
            showPageDelete = (settings & StiPreviewSettings.PageDelete) > 0;
            showPageDesign = (settings & StiPreviewSettings.PageDesign) > 0;
            showPageSize = (settings & StiPreviewSettings.PageSize) > 0;
            showContextMenu = (settings & StiPreviewSettings.ContextMenu) > 0;
        }

        private void DoTheming()
        {
            view.BackColor = StiOptions.Preview.Window.BackgroundColor;
        }

        private void DoScaling()
        {
            DoScalingIcons();
        }

        /// <summary>
        /// Gives the buttons the images of the icon set in use.
        /// </summary>
        private void DoScalingIcons()
        {
            var images = new Dictionary<ButtonItem, Func<Image>>
            {
                { tbPrint, () => Win.Images.StiReportViewerImages.Viewer.Print() },
                { tbOpen, () => Win.Images.StiReportViewerImages.Viewer.Open() },
                { tbSave, () => Win.Images.StiReportViewerImages.Viewer.Save() },
                { tbSendEMail, () => Win.Images.StiReportViewerImages.Viewer.SendEMail() },
                { tbBookmarks, () => Win.Images.StiReportViewerImages.Viewer.Bookmarks() },
                { tbParameters, () => Win.Images.StiReportViewerImages.Viewer.Parameters() },
                { tbThumbs, () => Win.Images.StiReportViewerImages.Viewer.Thumbnails() },
                { tbFind, () => Win.Images.StiReportViewerImages.Viewer.Find() },
                { tbEditor, () => Win.Images.StiReportViewerImages.Viewer.Editor() },
                { tbFullScreen, () => Win.Images.StiReportViewerImages.Viewer.FullScreen() },
                { tbZoomOnePage, () => Win.Images.StiReportViewerImages.Viewer.ZoomOnePage() },
                { tbZoomTwoPages, () => Win.Images.StiReportViewerImages.Viewer.ZoomTwoPages() },
                { tbZoomMultiplePages, () => Win.Images.StiReportViewerImages.Viewer.ZoomMultiplePages() },
                { tbZoomPageWidth, () => Win.Images.StiReportViewerImages.Viewer.ZoomPageWidth() },
                { tbFirstPage, () => Win.Images.StiReportViewerImages.Viewer.PageFirst() },
                { tbPrevPage, () => Win.Images.StiReportViewerImages.Viewer.PagePrevious() },
                { tbNextPage, () => Win.Images.StiReportViewerImages.Viewer.PageNext() },
                { tbLastPage, () => Win.Images.StiReportViewerImages.Viewer.PageLast() },
                { tbClose, () => Win.Images.StiReportViewerImages.Viewer.Close() },
            };

            foreach (var pair in images)
            {
                try
                {
                    pair.Key.Image = pair.Value();
                }
                catch
                {
                    pair.Key.Image = null;
                }
            }
        }

        /// <summary>
        /// The export menus are built when the save and e-mail buttons first open.
        /// </summary>
        private void InitExportMenu()
        {
            isExportSaveMenuInitialized = false;
            isExportSendEMailMenuInitialized = false;
        }

        /// <summary>
        /// Fills the save and the e-mail menus: after the document file, an item for each export
        /// service (StiOptions.Services.Exports), whose Tag is the service.
        /// </summary>
        private void BuildExportMenu(bool save, bool sendEMail)
        {
            var services = StiOptions.Services.Exports.OrderBy(s => s.Position).ToList();
            var beginGroup = true;
            foreach (var service in services)
            {
                if (save)
                    tbSave.SubItems.Add(NewExportItem(service, false, beginGroup));
                if (sendEMail)
                    tbSendEMail.SubItems.Add(NewExportItem(service, true, beginGroup));
                beginGroup = false;
            }
        }

        private ButtonItem NewExportItem(Stimulsoft.Report.Export.StiExportService service, bool sendEMail, bool beginGroup)
        {
            var item = new ButtonItem($"{(sendEMail ? "mail" : "save")}{service.GetType().Name}", service.ExportNameInMenu)
            {
                Tag = service,
                BeginGroup = beginGroup
            };
            item.Click += (sender, e) => ExportDocumentFile(service, sendEMail);
            return item;
        }

        private bool GetSaveDocumentFileVisibility => ShowSaveDocumentFile;

        private bool GetSendEMailDocumentFileVisibility => ShowSendEMailDocumentFile;

        private void SaveConfig()
        {
        }

        private void LoadConfig()
        {
        }
        #endregion

        #region Methods.Report
        private void BuildComponentsOnPages()
        {
            componentsOnPages = new StiComponentsCollection();
            isEditableComponentsPresent = false;
            signaturesList.Clear();
            if (CurrentReport?.RenderedPages == null) return;

            foreach (StiPage page in CurrentReport.RenderedPages)
            {
                foreach (StiComponent component in page.GetComponents())
                {
                    componentsOnPages.Add(component);
                    if (component is IStiEditable editable && editable.Editable) isEditableComponentsPresent = true;
                    if (component is StiElectronicSignature signature) signaturesList.Add(signature);
                }
            }
        }

        /// <summary>
        /// Fills the bookmarks tree: a node for each page and component with a bookmark, in page order.
        /// </summary>
        private void BuildBookmarks()
        {
            tvBookmarks.BeginUpdate();
            try
            {
                tvBookmarks.Nodes.Clear();
                if (CurrentReport?.RenderedPages == null) return;

                foreach (StiPage page in CurrentReport.RenderedPages)
                {
                    var components = new List<StiComponent> { page };
                    components.AddRange(page.GetComponents().Cast<StiComponent>());
                    foreach (var component in components)
                    {
                        var text = component.BookmarkValue?.ToString();
                        if (string.IsNullOrEmpty(text)) continue;

                        if (string.IsNullOrEmpty(component.Guid))
                            component.Guid = System.Guid.NewGuid().ToString().Replace("-", "");

                        var bookmark = new StiBookmark { Text = text, ComponentGuid = component.Guid };
                        tvBookmarks.Nodes.Add(new TreeNode(text) { Tag = bookmark });
                    }
                }
            }
            finally
            {
                tvBookmarks.EndUpdate();
            }
        }

        private void FindComponentInHash(StiBookmark bookmark)
        {
        }

        /// <summary>
        /// Shows the page of the bookmarked component and scrolls to the component.
        /// </summary>
        private void GotoBookmarkComponent(StiComponent component)
        {
            var page = component as StiPage ?? component.Page;
            lastIndexOfPageSelectedByBookmark = CurrentReport.RenderedPages.IndexOf(page);
            ScrollToComponent(component);
        }

        private void ClearBookmarksLast()
        {
            lastIndexOfPageSelectedByBookmark = -1;
        }

        private void InvalidateComponent(StiComponent component)
        {
            var rect = GetComponentRect(component);
            if (rect.IsEmpty)
                view.Invalidate();
            else
                view.Invalidate(rect);
        }

        private void ProcessChartInteractionMouseUp(Point point, StiComponent component, Rectangle rect)
        {
        }

        private void ProcessChartInteractionDragStop()
        {
        }

        /// <summary>
        /// Lays the viewer out for the report after loading or a change of the panels.
        /// </summary>
        private void PreparePreview()
        {
            if (!SetZoomByDefault())
                PrepareReport();
            BuildThumbsScrollBar();
            view.Invalidate();
        }

        private void CorrectListResourcesSize()
        {
        }

        private void BuildThumbsScrollBar()
        {
            var height = lbThumbs.GetContentHeight();
            scrollBarThumbs.Minimum = 0;
            scrollBarThumbs.Maximum = Math.Max(0, height);
            scrollBarThumbs.LargeChange = Math.Max(1, lbThumbs.Height);
            scrollBarThumbs.Enabled = height > lbThumbs.Height;
        }

        /// <summary>
        /// Asks the number of a page and goes to it.
        /// </summary>
        private void JumpToPage()
        {
            if (PageCount == 0) return;

            using (var form = new Form())
            using (var numeric = new NumericUpDown())
            using (var ok = new Button())
            {
                form.Text = StiLocalization.Get("FormViewer", "GotoPage");
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(220, 70);
                form.MinimizeBox = form.MaximizeBox = false;
                numeric.Minimum = 1;
                numeric.Maximum = PageCount;
                numeric.Value = currentPrintPage + 1;
                numeric.SetBounds(10, 10, 200, 20);
                ok.Text = StiLocalization.Get("Buttons", "Ok");
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(130, 40, 80, 24);
                form.Controls.Add(numeric);
                form.Controls.Add(ok);
                form.AcceptButton = ok;

                if (form.ShowDialog(FindForm()) == DialogResult.OK)
                    CurrentPrintPage = (int)numeric.Value - 1;
            }
        }

        /// <summary>
        /// Ends editing of the text components (the editor button is unchecked).
        /// </summary>
        internal void CloseEditor()
        {
            TextEditor?.Close();
        }

        private void InvokeClose()
        {
            Close?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods.Open and Save
        /// <summary>
        /// Opens a document (.mdc, .mdz, .mdx) with the open dialog.
        /// </summary>
        public void InvokeClickOpenButton()
        {
            if (ExternalOpenDialog != null)
                ExternalOpenDialog.Run(true, null, false, FindForm());
            else
                new StiOpenDialog(this).Run(true, null, true, FindForm());
        }

        /// <summary>
        /// Saves the document in the format that the user picks in the save dialog.
        /// </summary>
        public void InvokeClickSaveButton()
        {
            SaveDocumentFile(null);
        }

        public void InvokeClickSaveSendEMailDocumentButton()
        {
            SendEMailDocumentFile(".mdc");
        }

        public void InvokeClickSendEMailButton()
        {
            SendEMailDocumentFile(".mdc");
        }

        private static string GetDocumentFilter(string extension)
        {
            switch (extension)
            {
                case ".mdz":
                    return StiLocalization.Get("FormViewer", "DocumentFilePacked") + " (*.mdz)|*.mdz";
                case ".mdx":
                    return StiLocalization.Get("FormViewer", "DocumentFileEncrypted") + " (*.mdx)|*.mdx";
                default:
                    return StiLocalization.Get("FormViewer", "DocumentFile") + " (*.mdc)|*.mdc";
            }
        }

        /// <summary>
        /// Asks the file name (and the password of an encrypted document) and saves the document;
        /// without an extension every document format is offered.
        /// </summary>
        private void SaveDocumentFile(string extension)
        {
            if (CurrentReport == null) return;

            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = extension != null
                    ? GetDocumentFilter(extension)
                    : string.Join("|", GetDocumentFilter(".mdc"), GetDocumentFilter(".mdz"), GetDocumentFilter(".mdx"));
                dialog.FileName = StiReportFileName(CurrentReport);
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;

                var fileName = dialog.FileName;
                string password = null;
                if (Path.GetExtension(fileName).ToLowerInvariant() == ".mdx")
                {
                    password = RequestPassword(fileName);
                    if (password == null) return;
                }
                SaveDocument(fileName, password);
            }
        }

        /// <summary>
        /// Saves the document shown to the file, in the format of its extension (.mdc, .mdz, .mdx
        /// encrypted with the password).
        /// </summary>
        public void SaveDocument(string fileName, string password = null)
        {
            var report = CurrentReport;
            if (report == null) return;

            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".mdz":
                    report.SavePackedDocument(fileName);
                    break;

                case ".mdx":
                    report.SaveEncryptedDocument(fileName, password ?? string.Empty);
                    break;

                default:
                    report.SaveDocument(fileName);
                    break;
            }
        }

        /// <summary>
        /// Saves the document to a file in the temp folder and hands it to the e-mail program of
        /// the system (MAPI of the export layer) as an attachment.
        /// </summary>
        private void SendEMailDocumentFile(string extension)
        {
            if (CurrentReport == null) return;

            string password = null;
            if (extension == ".mdx")
            {
                password = RequestPassword(null);
                if (password == null) return;
            }

            var fileName = Path.Combine(Path.GetTempPath(), StiReportFileName(CurrentReport) + extension);
            SaveDocument(fileName, password);
            var alias = string.IsNullOrWhiteSpace(CurrentReport.ReportAlias) ? CurrentReport.ReportName : CurrentReport.ReportAlias;
            MAPI.SendEMail(alias, CurrentReport.ReportDescription, fileName);
        }

        /// <summary>
        /// Exports the document with the service: the setup form of the format (where parts 015 and
        /// 070 hold one) takes the settings, then the export goes to the file that the user picks, or
        /// to a file in the temp folder that goes to the e-mail program.
        /// </summary>
        private void ExportDocumentFile(Stimulsoft.Report.Export.StiExportService service, bool sendEMail)
        {
            if (CurrentReport == null) return;

            var settings = ShowExportSetupForm(service, out var cancelled);
            if (cancelled) return;

            string fileName;
            if (sendEMail)
            {
                fileName = Path.Combine(Path.GetTempPath(), StiReportFileName(CurrentReport) + "." + service.DefaultExtension.TrimStart('.'));
            }
            else
            {
                using (var dialog = new SaveFileDialog())
                {
                    dialog.Filter = service.GetFilter();
                    dialog.FileName = StiReportFileName(CurrentReport);
                    if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                    fileName = dialog.FileName;
                }
            }

            if (!ExportDocument(service, fileName, settings)) return;

            if (sendEMail)
            {
                var alias = string.IsNullOrWhiteSpace(CurrentReport.ReportAlias) ? CurrentReport.ReportName : CurrentReport.ReportAlias;
                MAPI.SendEMail(alias, CurrentReport.ReportDescription, fileName);
            }
            else if (settings != null && settings.OpenAfterExport)
            {
                StiProcess.Start(fileName);
            }
        }

        /// <summary>
        /// Exports the document shown to the file with the service and its default settings.
        /// </summary>
        public void ExportDocument(Stimulsoft.Report.Export.StiExportService service, string fileName)
        {
            ExportDocument(service, fileName, null);
        }

        /// <summary>
        /// Exports the document shown to the file with the service and the settings (the default
        /// settings of the service when null); false when the export failed.
        /// </summary>
        public bool ExportDocument(Stimulsoft.Report.Export.StiExportService service, string fileName, StiExportSettings settings)
        {
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    service.ExportTo(CurrentReport, stream, settings);
                return true;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
                return false;
            }
        }

        /// <summary>
        /// Shows the setup form of the format of the service (StiExportForm2013 for the formats that
        /// have none of their own) and returns the settings entered in it; null (the default settings
        /// of the service) for a format that no form holds.
        /// </summary>
        private StiExportSettings ShowExportSetupForm(Stimulsoft.Report.Export.StiExportService service, out bool cancelled)
        {
            cancelled = false;
            var currentPage = CurrentPrintPage;

            if (service is StiCsvExportService)
            {
                using (var form = new StiCsvExportSetupForm())
                {
                    form.PagesRangeControl.CurrentPage = currentPage;
                    if (cancelled = form.ShowDialog(FindForm()) != DialogResult.OK) return null;

                    return new StiCsvExportSettings
                    {
                        PageRange = form.PagesRangeControl.GetPagesRange(),
                        OpenAfterExport = form.cbOpenAfterExport.Checked,
                        Encoding = StiEncodingHelper.GetEncodingFromName(form.cbEncoding.SelectedItem as string),
                        UseDefaultSystemEncoding = false,
                        Separator = form.tbSeparator.Text,
                        SkipColumnHeaders = form.checkBoxSkipColumnHeaders.Checked
                    };
                }
            }

            if (service is StiDbfExportService)
            {
                using (var form = new StiDbfExportSetupForm())
                {
                    form.PagesRangeControl.CurrentPage = currentPage;
                    if (cancelled = form.ShowDialog(FindForm()) != DialogResult.OK) return null;

                    // The names of the code pages start with their numbers ("866 Russian MS-DOS"); the first is none.
                    int.TryParse((form.cbEncoding.SelectedItem as string ?? string.Empty).Split(' ')[0], out var codePage);
                    return new StiDbfExportSettings
                    {
                        PageRange = form.PagesRangeControl.GetPagesRange(),
                        OpenAfterExport = form.cbOpenAfterExport.Checked,
                        CodePage = (StiDbfCodePages)codePage
                    };
                }
            }

            if (service is StiHtmlExportService)
            {
                using (var form = new StiHtmlExportSetupForm())
                {
                    form.PagesRangeControl.CurrentPage = currentPage;
                    if (cancelled = form.ShowDialog(FindForm()) != DialogResult.OK) return null;

                    return new StiHtmlExportSettings
                    {
                        PageRange = form.PagesRangeControl.GetPagesRange(),
                        OpenAfterExport = form.cbOpenAfterExport.Checked,
                        Zoom = ParseZoom(form.cbZoom.Text),
                        ImageFormat = ParseImageFormat(form.cbImageFormat.Text),
                        ExportMode = ParseHtmlExportMode(form.cbExportMode.Text),
                        AddPageBreaks = form.checkBoxAddPageBreaks.Checked
                    };
                }
            }

            if (service is StiMhtExportService)
            {
                using (var form = new StiMhtExportSetupForm())
                {
                    form.PagesRangeControl.CurrentPage = currentPage;
                    if (cancelled = form.ShowDialog(FindForm()) != DialogResult.OK) return null;

                    return new StiMhtExportSettings
                    {
                        PageRange = form.PagesRangeControl.GetPagesRange(),
                        OpenAfterExport = form.cbOpenAfterExport.Checked,
                        Zoom = ParseZoom(form.cbZoom.Text),
                        ImageFormat = ParseImageFormat(form.cbImageFormat.Text),
                        ExportMode = ParseHtmlExportMode(form.cbExportMode.Text),
                        AddPageBreaks = form.checkBoxAddPageBreaks.Checked
                    };
                }
            }

            if (service is StiImageExportService)
            {
                using (var form = new StiImageExportSetupForm())
                {
                    form.PagesRangeControl.CurrentPage = currentPage;
                    if (cancelled = form.ShowDialog(FindForm()) != DialogResult.OK) return null;

                    return new StiImageExportSettings
                    {
                        PageRange = form.PagesRangeControl.GetPagesRange(),
                        OpenAfterExport = form.cbOpenAfterExport.Checked,
                        ImageZoom = ParseZoom(form.cbZoom.Text),
                        CutEdges = form.cbCutEdges.Checked,
                        MultipleFiles = form.checkBoxMultipleFiles.Checked,
                        ImageFormat = form.rbMonochrome.Checked ? StiImageFormat.Monochrome :
                            form.rbGrayscale.Checked ? StiImageFormat.Grayscale : StiImageFormat.Color
                    };
                }
            }

            if (service is StiTxtExportService)
            {
                using (var form = new StiTxtExportSetupForm())
                {
                    form.PagesRangeControl.CurrentPage = currentPage;
                    if (cancelled = form.ShowDialog(FindForm()) != DialogResult.OK) return null;

                    return new StiTxtExportSettings
                    {
                        PageRange = form.PagesRangeControl.GetPagesRange(),
                        OpenAfterExport = form.cbOpenAfterExport.Checked,
                        Encoding = StiEncodingHelper.GetEncodingFromName(form.cbEncoding.SelectedItem as string),
                        DrawBorder = form.cbDrawBorder.Checked,
                        BorderType = form.rbSimple.Checked ? StiTxtBorderType.Simple :
                            form.rbUnicodeDouble.Checked ? StiTxtBorderType.UnicodeDouble : StiTxtBorderType.UnicodeSingle,
                        KillSpaceLines = form.cbKillSpaceLines.Checked,
                        PutFeedPageCode = form.cbPutFeedPageCode.Checked,
                        CutLongLines = form.checkBoxCutLongLines.Checked,
                        ZoomX = (float)ParseZoom(form.cbZoomX.Text),
                        ZoomY = (float)ParseZoom(form.cbZoomY.Text)
                    };
                }
            }

            if (service is StiPowerPointExportService)
            {
                using (var form = new Stimulsoft.Report.Export.Win.StiPptExportSetupForm())
                {
                    form.CurrentPage = currentPage;
                    if (cancelled = form.ShowDialog(FindForm()) != DialogResult.OK) return null;

                    return new StiPpt2007ExportSettings
                    {
                        PageRange = form.PagesRange,
                        OpenAfterExport = form.OpenAfterExport,
                        ImageResolution = form.Resolution,
                        ImageQuality = form.ImageQuality,
                        ImageResolutionMode = form.ImageResolutionMode,
                        EmbeddedFonts = form.EmbeddedFonts,
                        EncryptionPassword = form.EncryptionPassword
                    };
                }
            }

            if (Stimulsoft.Report.Win.Export.StiExportForm2013.HostsFormat(service.ExportFormat))
            {
                using (var form = new Stimulsoft.Report.Win.Export.StiExportForm2013(service))
                {
                    form.CurrentPage = currentPage;
                    if (cancelled = form.ShowDialog(FindForm()) != DialogResult.OK) return null;

                    return form.GetExportSettings();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the zoom of a text of the zoom lists of the setup forms ("125%" is 1.25).
        /// </summary>
        private static double ParseZoom(string text)
        {
            double.TryParse((text ?? string.Empty).Replace("%", string.Empty).Trim(), out var percent);
            return percent > 0 ? percent / 100 : 1;
        }

        private static System.Drawing.Imaging.ImageFormat ParseImageFormat(string text)
        {
            switch (text)
            {
                case "Gif": return System.Drawing.Imaging.ImageFormat.Gif;
                case "Bmp": return System.Drawing.Imaging.ImageFormat.Bmp;
                case "Png": return System.Drawing.Imaging.ImageFormat.Png;
                default: return System.Drawing.Imaging.ImageFormat.Jpeg;
            }
        }

        private static StiHtmlExportMode ParseHtmlExportMode(string text)
        {
            return Enum.TryParse(text, out StiHtmlExportMode mode) ? mode : StiHtmlExportMode.Table;
        }

        private static string StiReportFileName(StiReport report)
        {
            var name = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;
            if (string.IsNullOrEmpty(name)) name = "Report";
            foreach (var ch in Path.GetInvalidFileNameChars())
                name = name.Replace(ch, '_');
            return name;
        }

        /// <summary>
        /// Asks a password with the password form; null when cancelled.
        /// </summary>
        internal string RequestPassword(string fileName)
        {
            using (var form = new Stimulsoft.Controls.StiLoadPasswordForm(fileName))
            {
                return form.ShowDialog(FindForm()) == DialogResult.OK ? form.Password : null;
            }
        }
        #endregion

        #region Methods.Print
        /// <summary>
        /// Prints the document through the print provider of the engine, with the print dialog.
        /// </summary>
        public void InvokeClickPrintButton()
        {
            if (CurrentReport == null) return;

            try
            {
                StiOptions.Engine.GlobalEvents.InvokePrintingDocumentInViewer(CurrentReport, EventArgs.Empty);
                CurrentReport.Print(true);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }
        #endregion

        #region Methods.Find
        private void FindText(bool next)
        {
            if (CurrentReport == null) return;

            var text = tbFindValue.Text;
            pbFindProgress.Visible = true;
            try
            {
                if (next)
                    findHelper.StartFind(text, CurrentReport, cbFindMatchCase.Checked, cbFindMatchWholeWord.Checked);
                else
                    findHelper.StartFindPrevious(text, CurrentReport, cbFindMatchCase.Checked, cbFindMatchWholeWord.Checked);
            }
            finally
            {
                pbFindProgress.Visible = false;
            }

            if (findHelper.FindedComponents == null || findHelper.FindedComponents.Count == 0)
            {
                view.Invalidate();
                Stimulsoft.Controls.StiMessageBox.Show(this, StiLocalization.Get("Editor", "CantFind"), StiLocalization.Get("FormViewer", "title"));
                return;
            }

            ScrollToComponent(findHelper.FindedComponents[findHelper.CurrentComponent]);
        }

        private void Find_ProgressChanged(object sender, StiProgressChangedEventArgs e)
        {
            pbFindProgress.Maximum = Math.Max(1, e.Maximum);
            pbFindProgress.Value = e.Value;
        }
        #endregion

        #region Methods.Interaction
        /// <summary>
        /// Whether a click on the rendered component does something: a hyperlink, a sortable header, a drill-down or a
        /// band that collapses.
        /// </summary>
        private static bool IsClickable(StiComponent comp)
        {
            var interaction = comp.Interaction;
            return !string.IsNullOrEmpty(comp.HyperlinkValue?.ToString()) || interaction != null &&
                (interaction.SortingEnabled && !string.IsNullOrEmpty(interaction.SortingColumn) || interaction.DrillDownEnabled ||
                interaction is StiBandInteraction bandInteraction && bandInteraction.CollapsingEnabled);
        }

        /// <summary>
        /// Follows a hyperlink: "###" and a component's Guid, "##" and a tag, "#" and a bookmark go to that component;
        /// another hyperlink goes to the global HyperlinkClick event, and where no handler takes it, it is started.
        /// </summary>
        public bool ProcessHyperlinkString(string hyperlink)
        {
            Func<StiComponent, bool> match;
            if (hyperlink.StartsWith("###")) match = comp => comp.Guid == hyperlink.Substring(3);
            else if (hyperlink.StartsWith("##")) match = comp => comp.TagValue?.ToString() == hyperlink.Substring(2);
            else if (hyperlink.StartsWith("#")) match = comp => comp.BookmarkValue?.ToString() == hyperlink.Substring(1);
            else
            {
                if (StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this, hyperlink)) return false;
                try
                {
                    StiProcess.Start(hyperlink);
                    return true;
                }
                catch (Exception ex)
                {
                    StiLogService.Write(GetType(), $"Hyperlink start ({hyperlink})...ERROR");
                    StiLogService.Write(GetType(), ex.Message);
                    return false;
                }
            }

            foreach (StiPage page in CurrentReport.RenderedPages)
            {
                var component = match(page) ? page : page.GetComponents().Cast<StiComponent>().FirstOrDefault(match);
                if (component == null) continue;

                GotoBookmarkComponent(component);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sorts the data band of a sortable header by its column: in the other direction where the band sorts by the
        /// column, else by the column alone (added to the sorting with Ctrl). Returns whether the band was sorted.
        /// </summary>
        private bool ProcessInteractionSorting(StiInteraction interaction, bool addColumn)
        {
            var report = CurrentReport.CompiledReport ?? CurrentReport;
            if (!interaction.SortingEnabled || !(report.GetComponentByName(interaction.GetSortDataBandName()) is StiDataBand dataBand)) return false;

            var column = interaction.GetSortColumnsString();
            if (StiSortHelper.GetColumnIndexInSorting(dataBand.Sort, column) >= 0)
                dataBand.Sort = StiSortHelper.ChangeColumnSortDirection(dataBand.Sort, column);
            else
                dataBand.Sort = StiSortHelper.AddColumnToSorting(addColumn ? dataBand.Sort : null, column, true);
            return true;
        }

        /// <summary>
        /// Turns the rendered band collapsed or expanded in the collapsing states of the report, by its name and
        /// collapsing index.
        /// </summary>
        private void ProcessCollapsing(StiContainer container)
        {
            var report = CurrentReport.CompiledReport ?? CurrentReport;
            if (report.InteractionCollapsingStates == null) report.InteractionCollapsingStates = new Hashtable();

            var name = container.CollapsingTreePath + container.Name;
            if (!(report.InteractionCollapsingStates[name] is Hashtable states))
                report.InteractionCollapsingStates[name] = states = new Hashtable();

            states[container.CollapsingIndex] = !StiDataBandV2Builder.IsCollapsed(container, false);
        }

        /// <summary>
        /// Renders the report of the tab again after a sort or a collapse and shows it where it was.
        /// </summary>
        private void RenderInteraction()
        {
            var scroll = vScrollBar.Value;
            CurrentReport.IsInteractionRendering = true;
            try
            {
                CurrentReport.Render(false);
            }
            finally
            {
                CurrentReport.IsInteractionRendering = false;
            }

            lockRefreshReports = true;
            try
            {
                Report = CurrentReport;
            }
            finally
            {
                lockRefreshReports = false;
            }
            vScrollBar.Value = Math.Min(scroll, Math.Max(0, vScrollBar.Maximum - vScrollBar.LargeChange + 1));
        }

        /// <summary>
        /// Opens the drill-down of the component in a new tab: its report (loaded from a file or an assembly, or given
        /// by the GetDrillDownReport events), or a page of this report alone; rendered with the values of the component's
        /// drill-down parameters as its variables (of its compiled report, which is the one rendered).
        /// </summary>
        public void ProcessDrillDown(StiComponent comp, StiInteraction interaction)
        {
            var page = interaction.DrillDownPage;
            var drillDownReport = !string.IsNullOrEmpty(interaction.DrillDownReport) || page == null
                ? GetDrillDownReport(comp, interaction.DrillDownReport)
                : GetDrillDownPageReport(page);
            if (drillDownReport == null) return;

            if (comp.DrillDownParameters != null)
            {
                foreach (var parameter in comp.DrillDownParameters)
                    (drillDownReport.CompiledReport ?? drillDownReport)[parameter.Key] = parameter.Value;
            }

            drillDownReport.IsInteractionRendering = true;
            try
            {
                drillDownReport.Render(false);
            }
            finally
            {
                drillDownReport.IsInteractionRendering = false;
            }

            ReportTabHelper.AddReportToTabs(page, drillDownReport, interaction.DrillDownMode);
            ReportTabHelper.SelectLastReportTab();
        }

        /// <summary>
        /// The drill-down report of the component (a report file or a ".dll"), as the global CheckDrillDownReport event
        /// names it and the GetDrillDownReport events give or cancel it; null where there is none or it fails to load.
        /// </summary>
        private StiReport GetDrillDownReport(StiComponent comp, string fileName)
        {
            var check = new StiCheckDrillDownReportEventArgs(fileName);
            StiOptions.Engine.GlobalEvents.InvokeCheckDrillDownReport(CurrentReport, check);

            var args = new StiGetDrillDownReportEventArgs();
            try
            {
                if (!string.IsNullOrEmpty(check.DrillDownReport))
                {
                    if (check.DrillDownReport.ToLowerInvariant().EndsWith(".dll", StringComparison.InvariantCulture))
                        args.Report = StiReport.GetReportFromAssembly(check.DrillDownReport, false);
                    else
                    {
                        args.Report = new StiReport();
                        args.Report.Load(check.DrillDownReport);
                        args.Report.Compile();
                    }
                }

                comp.InvokeGetDrillDownReport(comp, args);
                StiOptions.Engine.GlobalEvents.InvokeGetDrillDownReport(comp, args);
            }
            catch
            {
                return null;
            }
            return args.Cancel ? null : args.Report;
        }

        /// <summary>
        /// A copy of this report that renders the page alone (named after the page), on the data of this report.
        /// </summary>
        private StiReport GetDrillDownPageReport(StiPage drillDownPage)
        {
            var newReport = new StiReport();
            using (var stream = new MemoryStream())
            {
                CurrentReport.Save(stream);
                stream.Seek(0, SeekOrigin.Begin);
                newReport.Load(stream);
            }
            newReport.RegData(CurrentReport.DataStore, false);
            newReport.RegBusinessObject(CurrentReport.BusinessObjectsStore, false);

            foreach (StiPage page in newReport.Pages)
            {
                page.Enabled = page.Name == drillDownPage.Name;
                page.Skip = false;
            }

            // A drill-down to the page itself from the page opens no further tab.
            foreach (StiComponent comp in newReport.GetComponents())
            {
                if (comp.Interaction != null && comp.Interaction.DrillDownPageGuid == drillDownPage.Guid)
                    comp.Interaction.DrillDownPage = null;
            }

            if (newReport.ReportAlias == CurrentReport.ReportAlias)
                newReport.ReportAlias = string.IsNullOrEmpty(drillDownPage.Alias) ? drillDownPage.Name : drillDownPage.Alias;
            if (newReport.ReportDescription == CurrentReport.ReportDescription)
                newReport.ReportDescription = newReport.ReportAlias;
            return newReport;
        }
        #endregion

        #region Methods.Drill-down tabs
        internal void SelectLastReportTab()
        {
            if (tabStripReports.Tabs.Count > 0)
                tabStripReports.SelectedTab = tabStripReports.Tabs[tabStripReports.Tabs.Count - 1];
        }

        internal void AddMainReportTabIfNeed()
        {
            if (Reports.Count == 0 && report != null)
            {
                Reports.Add(report);
                tabStripReports.Tabs.Add(new TabItem(report.ReportAlias));
            }
        }

        internal void AddReportToTabs(StiReport drillDownReport, StiDrillDownMode mode, bool checkMainReportTab)
        {
            if (checkMainReportTab) AddMainReportTabIfNeed();

            Reports.Add(drillDownReport);
            tabStripReports.Tabs.Add(new TabItem(drillDownReport.ReportAlias));
            tabStripReports.Visible = true;
        }

        internal void EnableReportTabs()
        {
            tabStripReports.Visible = tabStripReports.Tabs.Count > 1;
        }

        private void ShowReportOfTab(int index)
        {
            if (index < 0 || index >= Reports.Count || Reports[index] == report) return;

            lockRefreshReports = true;
            try
            {
                Report = Reports[index];
            }
            finally
            {
                lockRefreshReports = false;
            }
        }

        private void InvokeCloseDrillDownPage(int index)
        {
        }
        #endregion
    }
}
