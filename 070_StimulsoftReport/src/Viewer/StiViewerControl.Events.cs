/*
 * Wires the viewer control's toolbar buttons, menus, panels, scroll bars, mouse and window
 * messages to the viewer's layout, zoom, export and navigation routines. Most handlers follow the
 * same sequence: change a flag or a panel's visibility, then call UpdateControlsState,
 * PreparePreview or PrepareReport, and invalidate the view. Handlers that change layout or zoom
 * end with SaveConfig so the viewer state is persisted. The zoom flags (isZoomPageWidth,
 * isZoomOnePage, isZoomTwoPages) are cleared by ClearZoomFields before one is set, and a checked
 * page-width button makes ButtonZoomPageWidth_Click run again after any layout change. Most
 * handlers catch exceptions and pass them to StiExceptionProvider.Show instead of letting them
 * escape.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Viewer;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Events;
using Stimulsoft.Controls.Win.DotNetBar.ScrollBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Viewer 
{
	/// <summary>
	/// Represents a viewer control that can display a document.
	/// </summary>
    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiApplyStyle, IStiViewerAccessor, IStiVisualThemeControl
    {
        /// <summary>
        /// Before the Save drop-down opens, it builds the export menu the first time only, then
        /// decides which export items are shown.
        /// </summary>
        private void ButtonSave_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // isExportSaveMenuInitialized is set right after the first build, so the sub-items are
            // created once and later openings only change their visibility.
            if (!isExportSaveMenuInitialized)
            {
                BuildExportMenu(true, false);
                isExportSaveMenuInitialized = true;
            }

            tbSaveDocumentFile.Visible = GetSaveDocumentFileVisibility;

            var settings = this.Report.ExportSettings;
            // partial is true when the OnlyExportSettings bit is set in the report's
            // PreviewSettings flags.
            var partial = (report.PreviewSettings & (int)StiPreviewSettings.OnlyExportSettings) > 0;
            // Dashboard export settings are ignored here, so a list holding only dashboard
            // settings leaves every report export item visible.
            var hasAny = settings != null && settings.Any(c => (c is IStiDashboardExportSettings) == false);

            foreach (ButtonItem item in tbSave.SubItems)
            {
                if (item == this.tbSaveDocumentFile)
                    continue;

                // When both conditions hold, only items whose Tag is a StiExportService listed in
                // the settings stay visible; otherwise every item is shown. The document-file item
                // was skipped above because its visibility comes from
                // GetSaveDocumentFileVisibility.
                item.Visible = hasAny && partial
                    ? item.Tag is StiExportService service && settings.ContainsService(service)
                    : true;
            }
        }

        /// <summary>
        /// Processes the opening of the "Send EMail" toolbar button menu.
        /// </summary>
        private void ButtonSendEMail_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // Same lazy build-once and filtering rule as the Save menu, applied to the Send EMail
            // menu and its own initialization flag.
            if (!isExportSendEMailMenuInitialized)
            {
                BuildExportMenu(false, true);
                isExportSendEMailMenuInitialized = true;
            }

            tbSendEMailDocumentFile.Visible = GetSendEMailDocumentFileVisibility;

            // Visibility from settings
            var settingsList = Report.ExportSettings;
            // Tests a single bit of PreviewSettings; if it is clear, every export item in this
            // menu stays visible.
            var isSettingsEnabled = (report.PreviewSettings & 32768) > 0;
            var isServicesRestrictedBySettings = settingsList != null && settingsList.Any(c => !(c is IStiDashboardExportSettings));
            foreach (ButtonItem item in tbSendEMail.SubItems)
            {
                if (item == tbSendEMailDocumentFile) continue;

                item.Visible = isServicesRestrictedBySettings && isSettingsEnabled
                    ? item.Tag is StiExportService service && settingsList.ContainsService(service) : true;
            }
        }

		#region Events
        /// <summary>
        /// Processes the change of visibility of the external panel of searching.
        /// </summary>
        private void ButtonFindBar_VisibleChanged(object sender, EventArgs e)
        {
            // Showing or hiding the find bar changes the space left for pages, so the page layout
            // is recalculated.
            PrepareReport();
        }

		/// <summary>
		/// Closes the viewer form.
		/// </summary>
		internal void ButtonClose_Click(object sender, EventArgs e)
		{
            // Closes any open editor before raising the close request, so an edit in progress is
            // finished before the viewer goes away.
            try
            {
                CloseEditor();
                InvokeClose();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

		/// <summary>
		/// Displays the viewer panel. 
		/// </summary>
		protected override void OnCreateControl()
		{
			// The right-to-left setting is applied before base.OnCreateControl and before the
			// global LoadViewerControl event, so handlers of that event already see the final
			// direction.
			if (StiOptions.Viewer.IsRightToLeft)
			{
				tvBookmarks.Mirrored = true;
				RightToLeft = RightToLeft.Yes;
				view.RightToLeft = RightToLeft.Yes;						
				// With right-to-left layout the first-page button does not start a new toolbar
				// group.
				tbFirstPage.BeginGroup = false;												
			}
			else
			{
				RightToLeft = RightToLeft.No;
			}
			
			base.OnCreateControl();
            StiOptions.Engine.GlobalEvents.InvokeLoadViewerControl(this);
        }

        /// <summary>
        /// Processes click on the full screen toolbar button.
        /// </summary>
        internal void ButtonFullScreen_Click(object sender, EventArgs e)
        {
            // The current zoom is captured so the finally block can restore it, whatever zoom the
            // full-screen viewer leaves on the shared report.
            double zoomCurrent = CurrentReport.Info.Zoom;

            try
            {
                // Config is saved before the dialog opens and again after it closes, because the
                // full-screen viewer works on the same CurrentReport.
                SaveConfig();
                // The full-screen form shows the same report with every toolbar, panel, scroll bar
                // and button hidden, so it can only be left by closing the form, for example with
                // F2.
                using (var formFullScreen = new StiFullScreenViewerForm(CurrentReport))
                {
                    formFullScreen.WindowState = FormWindowState.Maximized;
                    formFullScreen.ViewerControl.PageViewMode = this.PageViewMode;
                    formFullScreen.ViewerControl.CurrentPrintPage = CurrentPrintPage;
                    formFullScreen.ViewerControl.ShowBookmarksPanel = false;
                    formFullScreen.ViewerControl.ShowCloseButton = false;
                    formFullScreen.ViewerControl.ShowEditor = false;
                    formFullScreen.ViewerControl.ShowFind = false;
                    formFullScreen.ViewerControl.ShowHorScrollBar = false;
                    formFullScreen.ViewerControl.ShowOpen = false;
                    formFullScreen.ViewerControl.ShowPageControl = false;
                    formFullScreen.ViewerControl.ShowPageDelete = false;
                    formFullScreen.ViewerControl.ShowPageDesign = false;
                    formFullScreen.ViewerControl.ShowPageNew = false;
                    formFullScreen.ViewerControl.ShowPageSize = false;
                    formFullScreen.ViewerControl.ShowPageViewMode = false;
                    formFullScreen.ViewerControl.ShowPrint = false;
                    formFullScreen.ViewerControl.ShowSave = false;
                    formFullScreen.ViewerControl.ShowSendEMail = false;
                    formFullScreen.ViewerControl.ShowThumbsPanel = false;
                    formFullScreen.ViewerControl.ShowToolbar = false;
                    formFullScreen.ViewerControl.ShowVertScrollBar = false;
                    formFullScreen.ViewerControl.ShowZoom = false;
                    formFullScreen.ViewerControl.ThumbsPanelEnabled = false;
                    formFullScreen.ViewerControl.ShowStatusBar = false;
                    formFullScreen.ViewerControl.FocusOnLoad = true;
                    formFullScreen.KeyDown += new System.Windows.Forms.KeyEventHandler(FormFullScreen_KeyDown);
                    formFullScreen.ShowDialog();
                    SaveConfig();
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
            finally
            {
                // Info.Zoom holds a factor while SetZoom takes a percentage, so a stored 1.25 is
                // reapplied as SetZoom(125).
                CurrentReport.Info.Zoom = zoomCurrent;
                SetZoom(zoomCurrent * 100);
                view.Invalidate(true);
            }
        }

        private void FormFullScreen_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // F2 closes the full-screen form, which returns control from ShowDialog in
            // ButtonFullScreen_Click.
            if (e.KeyValue == (int)Keys.F2)
            {
                var form = sender as StiFullScreenViewerForm;
                if (form != null)
                    form.Close();
            }
        }

		/// <summary>
		/// Updates viewer panel.
		/// </summary>
		private void Report_RefreshViewer(object sender, EventArgs e)
		{
			Refresh();
		}
        
		/// <summary>
		/// Processes delegate calling that is used to redraw a component.
		/// </summary>
        private void Report_Paint(object sender, EventArgs e)
		{
			// A component sender repaints only that component's area; any other sender repaints
			// the whole view.
			if (sender is StiComponent component)
				InvalidateComponent(component);
			else
				view.Invalidate();
		}

		/// <summary>
		/// Processes delegate calling that is used to scroll a component to the user.
		/// </summary>
        private void Report_GotoComponent(object sender, StiGotoCompEventArgs e)
		{
			// Builds a flat list of every rendered page followed by its components, so a target
			// that is either a page or a component inside one can be found.
			StiComponentsCollection allComps = new StiComponentsCollection();

            foreach (StiPage page in CurrentReport.RenderedPages)
			{
				allComps.Add(page);
                allComps.AddRange(page.GetComponents());
			}

			// Scrolls to the first equal entry only; if the component is not in the rendered pages
			// nothing happens.
			foreach (StiComponent comp in allComps)
			{
				if (comp == e.Component)
				{
					ScrollToComponent(comp);
					break;
				}
			}
		}

		/// <summary>
		/// Processes vertical scroll bar changes.
		/// </summary>
		private void VerticalScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// Scrolls the view contents by the difference between the old and new positions; going
			// from 100 to 140 scrolls by -40, so the content moves up and only the exposed strip
			// needs repainting.
			StiControlPaint.ScrollWindow(view.Handle, 0, vScrollBar.Value - e.NewValue);		
		}

		/// <summary>
		/// Processes horizontal scroll bar changes.
		/// </summary>
		private void HorizontalScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			StiControlPaint.ScrollWindow(view.Handle, hScrollBar.Value - e.NewValue, 0);		
		}

        /// <summary>
		/// Processes the clicking on the "Open" toolbar button.
		/// </summary>
        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            InvokeClickOpenButton();
        }

		/// <summary>
		/// Processes the clicking on the "Save" toolbar button.
		/// </summary>
        private void ButtonSave_Click(object sender, EventArgs e)
		{
            InvokeClickSaveButton();
		}

		/// <summary>
		/// Processes the clicking on the "Save the document" of "Send EMail" toolbar button.
		/// </summary>
        private void ButtonSendEMailDocumentFile_Click(object sender, EventArgs e)
        {
            InvokeClickSaveSendEMailDocumentButton();
        }

		/// <summary>
		/// Processes the clicking on the "Send EMail" toolbar button.
		/// </summary>
        private void ButtonSendEMail_Click(object sender, EventArgs e)
        {
            InvokeClickSendEMailButton();
        }

        /// <summary>
        /// Processes the clicking on the "Print" toolbar button.
        /// </summary>
        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            // A print request that comes from a key event carrying this specific key value is
            // ignored while tbTool is hidden.
            if (e is EventSourceArgs eventSourceArgs && (long)eventSourceArgs.Key == 131152 && !tbTool.Visible)
                return;

            // With the extended print dialog and async printing allowed, BeginInvoke posts the
            // print call to the message queue, so the dialog opens after this click handler has
            // returned.
            if (StiPrintProvider.UseEXDialog && StiOptions.Viewer.AllowAsyncPrinting)
            {
                ShowPrintDialog delegatePrintDialog = new ShowPrintDialog(InvokeClickPrintButton);
                this.BeginInvoke(delegatePrintDialog);
            }
            else
            {
                InvokeClickPrintButton();
            }
        }
		/// <summary>
		/// Processes the clicking on the "Bookmarks" toolbar button.
		/// </summary>
		internal void ButtonBookmarks_CheckedChanged(object sender, EventArgs e)
		{
            // The bookmark tree and its splitter are always shown or hidden together, following
            // the button's checked state.
            tvBookmarks.Visible = splBookmarks.Visible = tbBookmarks.Checked;
            RefreshSeparatorIndexes();
            UpdateControlsState();
            PreparePreview();
            // The width left for pages has changed, so an active page-width zoom is recalculated.
            if (tbZoomPageWidth.Checked)
            {
                ButtonZoomPageWidth_Click(null, e);
            }
            view.Invalidate();
            SaveConfig();
		}

		/// <summary>
		/// Processes the clicking on the "Thumbnails" toolbar button.
		/// </summary>
		internal void ButtonThumbs_Click(object sender, EventArgs e)
		{
			try
			{
                // The thumbnails panel state is read by UpdateControlsState, then the page layout
                // is rebuilt and a page-width zoom is refitted, as for bookmarks.
                UpdateControlsState();
                PreparePreview();
                if (tbZoomPageWidth.Checked)
                {
                    ButtonZoomPageWidth_Click(null, e);
                }
                view.Invalidate();
                SaveConfig();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

		/// <summary>
		/// Processes the clicking on the "Parameters" toolbar button that calls the parameters panel.
		/// </summary>
		internal void ButtonParameters_CheckedChanged(object sender, EventArgs e)
		{
            // The dialogs panel is visible only when the button is enabled and checked and the
            // report's parameters display mode is Panel.
            if (tbParameters.Enabled)
            {
                if (tbParameters.Checked)
                {
                    panelDialogs.Visible = report.ParametersDisplayMode == StiParametersDisplayMode.Panel ? true : false;
                    // The request-from-user dialog is skipped while Parameters.LockRequestFromUser
                    // is set.
                    if (!Parameters.LockRequestFromUser)
                        Parameters.ShowDialogRequestFromUserVariables();
                }
                else
                {
                    panelDialogs.Visible = false;
                }
            }
            else
            {
                panelDialogs.Visible = false;
            }
        }

        /// <summary>
		/// Processes the clicking on the "Resources" toolbar button that calls the panel of resources.
		/// </summary>
		internal void ButtonResources_CheckedChanged(object sender, EventArgs e)
		{
            // lockResourcesState suppresses this handler while the resources button is changed
            // from code.
            if (lockResourcesState) return;
            listResources.Visible = tbResources.Enabled && tbResources.Checked;
        }

        internal void ButtonToolEditor_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles the editor mode; the IsEditorActivated setter does the actual switching.
                IsEditorActivated = !IsEditorActivated;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        internal void ButtonToolEditor_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the editor button closes the editor; checking it does nothing here.
            if (!tbEditor.Checked) CloseEditor();
        }

        internal void ButtonToolFind_Click(object sender, EventArgs e)
        {
            try
            {
                // The editor is switched off before the find mode is toggled, so both modes are
                // never toggled on together by this button.
                IsEditorActivated = false;
                IsFindActivated = !IsFindActivated;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        private void ButtonExpandAll_Click(object sender, EventArgs e)
        {
            tvBookmarks.ExpandAll();
        }

        private void ButtonCollapseAll_Click(object sender, EventArgs e)
        {
            tvBookmarks.CollapseAll();
        }
        
		/// <summary>
		/// Processes the moving of Splitter.
		/// </summary>
        private void Splitter_Moved(object sender, SplitterEventArgs e)
		{
			// A moved splitter changes the view size, so the layout is rebuilt, repainted and
			// saved.
			PrepareReport();
			view.Invalidate();
            SaveConfig();

            // Only the thumbnails splitter needs the thumbnails list redrawn.
            if (sender == splThumbs) lbThumbs.Refresh();

            // An active page-width zoom is refitted to the new view width.
            if (tbZoomPageWidth.Checked)
            {
                ButtonZoomPageWidth_Click(null, e);
            }
        }

        private void TreeViewBookmarks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Navigates to the component behind the selected bookmark node; with no selection
                // the last bookmark highlight is cleared instead.
                if (CurrentReport == null) return;

                if (tvBookmarks.SelectedNode != null)
                {
                    if (CurrentReport.EngineVersion == StiEngineVersion.EngineV1)
                    {
                        #region EngineV1
                        // Collects the tag of every node from the selected one up to, but not
                        // including, the root.
                        var tags = new ArrayList();
                        var node = tvBookmarks.SelectedNode;
                        while (node.Parent != null)
                        {
                            tags.Add(node.Tag);
                            node = node.Parent;
                        }

                        int index = 0;
                        StiComponent activeComp = null;
                        StiPage prevPage = null;
                        // Tags are read from the top level down, and each search resumes at the
                        // index where the previous level matched, so a child bookmark is looked
                        // for after its parent in componentsOnPages.
                        for (int tagsIndex = tags.Count - 1; tagsIndex >= 0; tagsIndex--)
                        {
                            string tag = tags[tagsIndex] as string;
                            for (; index < componentsOnPages.Count; index++)
                            {
                                var comp = componentsOnPages[index];
                                // A page is checked once, when the scan first reaches one of its
                                // components, so a bookmark placed on a page itself can match.
                                if (prevPage != comp.Page)
                                {
                                    prevPage = comp.Page;
                                    if ((prevPage.BookmarkValue != null) && (prevPage.BookmarkValue.ToString() == tag))
                                    {
                                        activeComp = prevPage;
                                        break;
                                    }
                                }

                                if ((comp.BookmarkValue != null) && (comp.BookmarkValue.ToString() == tag))
                                {
                                    activeComp = comp;
                                    break;
                                }
                            }

                            // Each level that matches is navigated to in turn; if nothing has been
                            // found yet, the next level searches again from the start.
                            if (activeComp != null) GotoBookmarkComponent(activeComp);
                            else index = 0;
                        }
                        #endregion
                    }
                    else
                    {
                        #region EngineV2

                        var selectedTreeNode = tvBookmarks.SelectedNode;
                        var bookmark = selectedTreeNode.Tag as StiBookmark;                        

                        // FindComponentInHash runs on the bookmark before any of the three lookups
                        // below.
                        FindComponentInHash(bookmark);

                        // Lookup by GUID: rendered pages are searched first, then
                        // componentsOnPages, and the first GUID match is navigated to.
                        if (!string.IsNullOrEmpty(bookmark.ComponentGuid))
                        {
                            StiComponent activeComp = null;

                            foreach (StiPage page in this.Report.RenderedPages)
                            {
                                if (page.Guid == bookmark.ComponentGuid)
                                {
                                    activeComp = page;
                                    break;
                                }
                            }

                            if (activeComp == null)
                            {
                                foreach (StiComponent comp in componentsOnPages)
                                {
                                    if (comp.Guid == bookmark.ComponentGuid)
                                    {
                                        activeComp = comp;
                                        break;
                                    }
                                }
                            }


                            if (activeComp != null) GotoBookmarkComponent(activeComp);
                        }
                        else if (bookmark.IsManualBookmark)
                        {
                            // A manual bookmark is found by comparing its text with BookmarkValue,
                            // pages first and then components, taking the first match.
                            StiComponent activeComp = null;

                            foreach (StiPage page in this.Report.RenderedPages)
                            {
                                if (page.BookmarkValue != null && page.BookmarkValue.ToString() == bookmark.Text)
                                {
                                    activeComp = page;
                                    break;
                                }
                            }

                            if (activeComp == null)
                            {
                                foreach (StiComponent comp in componentsOnPages)
                                {
                                    if (comp.BookmarkValue != null && comp.BookmarkValue.ToString() == bookmark.Text)
                                    {
                                        activeComp = comp;
                                        break;
                                    }
                                }
                            }

                            if (activeComp != null) GotoBookmarkComponent(activeComp);
                        }
                        else
                        {

                            // Without a GUID or a manual flag, the same path search as the
                            // EngineV1 branch is used, comparing bookmark texts with
                            // BookmarkValue.
                            var tags = new ArrayList();
                            var node = selectedTreeNode;
                            while (node.Parent != null)
                            {
                                // The bookmark text of each node is added, from the selected node
                                // up to, but excluding, the root.
                                tags.Add((node.Tag as StiBookmark)?.Text);
                                node = node.Parent;
                            }

                            int index = 0;
                            StiComponent activeComp = null;
                            StiPage prevPage = null;
                            for (int tagsIndex = tags.Count - 1; tagsIndex >= 0; tagsIndex--)
                            {
                                string tag = tags[tagsIndex] as string;
                                for (; index < componentsOnPages.Count; index++)
                                {
                                    var comp = componentsOnPages[index];
                                    if (prevPage != comp.Page)
                                    {
                                        prevPage = comp.Page;
                                        if ((prevPage.BookmarkValue != null) && (prevPage.BookmarkValue.ToString() == tag))
                                        {
                                            activeComp = prevPage;
                                            break;
                                        }
                                    }

                                    if ((comp.BookmarkValue != null) && (comp.BookmarkValue.ToString() == tag))
                                    {
                                        activeComp = comp;
                                        break;
                                    }
                                }

                                if (activeComp != null) GotoBookmarkComponent(activeComp);
                                else index = 0;
                            }
                        }

                        #endregion
                    }
                }
                else
                {
                    ClearBookmarksLast();
                }

                view.Invalidate();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        /// <summary>
        /// Processes the clicking on the "Dot Matrix" toolbar button.
        /// </summary>
        internal void ButtonDotMatrix_Click(object sender, EventArgs e)
        {
            try
            {
                // IsStopped is cleared first, so a stop requested earlier does not cut off the
                // dot-matrix output.
                this.Report.IsStopped = false;
                this.Report.ShowDotMatrix(true);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }
            

        /// <summary>
        /// Processes the clicking on the "Go To Page" toolbar button that calls the window of specifying of the real page number.
        /// </summary>
        internal void ButtonJumpToPage_Click(object sender, EventArgs e)
        {
            JumpToPage();
        }

        private void PanelView_SizeChanged(object sender, EventArgs e)
        {
            CorrectListResourcesSize();
        }

        private void PanelHorizontal_Resize(object sender, EventArgs e)
        {
            // The horizontal panel is kept at the system scroll bar height whenever it is resized.
            panelHorizontal.Height = SystemInformation.HorizontalScrollBarHeight;
        }
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x020E) // WM_MOUSEHWHEEL
            {
                try
                {
                    // The high word of wParam holds the signed wheel delta; the value is divided
                    // by the UI scale factor, but only its sign is used below.
                    int wparam = (int)m.WParam.ToInt64();
                    Int16 high = (Int16)(wparam >> 16);
                    double e = high / Stimulsoft.Base.StiScaleUI.Factor;

                    HScrollBarAdv sb = HScrollBar;

                    // Each wheel step moves a tenth of SmallChange; with SmallChange 100 the bar
                    // moves by 10.
                    int smallChange = sb.SmallChange / 10;
                    if (e > 0)
                    {
                        // Near the right end the bar snaps to Maximum - LargeChange, the last
                        // position that still shows a full page of content.
                        if (sb.Value + sb.SmallChange > sb.Maximum - smallChange)
                        {
                            sb.Value = sb.Maximum - sb.LargeChange;
                        }
                        else
                        {
                            sb.Value += smallChange;
                        }
                    }
                    else
                    {
                        // Scrolling left clamps at 0 instead of going negative.
                        if (smallChange > sb.Value)
                        {
                            sb.Value = 0;
                        }
                        else
                        {
                            sb.Value -= smallChange;
                        }
                    }

                    View.Invalidate();
                }
                catch
                {
                }
            }

            base.WndProc(ref m);
        }

        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            RefreshThemeColors();
        }
        private void Theme_ViewerIconSetChanged(object sender, EventArgs e)
        {
            DoScalingIcons();
        }

        private void This_Resize(object sender, EventArgs e)
        {
            // Resizing with no report loaded does nothing.
            if (CurrentReport == null) return;
            // Layout and repaint are done here only when SetZoomByDefault returns false.
            if (!SetZoomByDefault())
            {
                PrepareReport();
                view.Invalidate();
            }
        }

        private void This_Load(object sender, EventArgs e)
        {
            PreparePreview();

            // Focus goes to the page view after loading only when FocusOnLoad is set, as the
            // full-screen viewer does.
            if (FocusOnLoad)
                view.Focus();

            this.Invalidate();
        }

        private void This_HelpClick(object sender, EventArgs e)
        {
            // The help link of the current super tooltip is used when present; otherwise the
            // viewer's default help page opens in the browser.
            var helpUrl = SuperTooltip.CurrentSuperTooltipHyperlink;
            if (string.IsNullOrEmpty(helpUrl))
                helpUrl = StiHelpProvider.Viewer.ViewerControl;

            StiHelpProvider.ShowHelpInBrowser(helpUrl);
        }

        private void This_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Every drag over the control is accepted as a move, whatever data it carries.
            e.Effect = System.Windows.Forms.DragDropEffects.Move;
        }

        private void This_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data != null)
            {
                // Only the first dropped file is opened; other data formats and extra files are
                // ignored.
                string[] files = e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop) as string[];
                if (files != null && files.Length > 0)
                {
                    // A caller-supplied ExternalOpenDialog takes over opening; otherwise the
                    // built-in StiOpenDialog is used, with a different third argument.
                    if (this.ExternalOpenDialog != null)
                    {
                        this.ExternalOpenDialog.Run(false, files[0], false, this.FindForm());
                    }
                    else
                    {
                        var openDialog = new StiOpenDialog(this);
                        openDialog.Run(false, files[0], true, this.FindForm());
                    }
                }
            }
        }

		/// <summary>
		/// Processes the clicking on the "Page Width" toolbar button.
		/// </summary>
		internal void ButtonZoomPageWidth_Click(object sender, EventArgs e)
		{
			try
			{		
				if (CurrentReport != null)
				{
                    // Fits the widest page into the view width minus two page gaps and a scaled
                    // margin; with width 1000, DistancePage 10, margin 8 and widest page 900 this
                    // gives (1000 - 20 - 8) / 900 * 100 = 108 percent.
                    double zoom = (view.Width - DistancePage * 2 - Stimulsoft.Base.StiScaleUI.I8) / GetMaxPageWidth() * 100;
                    zoom = System.Math.Round(zoom, 0);
                    SetZoom(zoom);
                    // The other fit flags are cleared before isZoomPageWidth is set, so only one
                    // fit mode stays active and is refitted on later resizes.
                    ClearZoomFields();                    
					isZoomPageWidth = true;
                    UpdateControlsState();
                    SaveConfig();
				}
			}
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

		/// <summary>
		/// Processes the clicking on the "One Page" toolbar button.
		/// </summary>
		internal void ButtonZoomOnePage_Click(object sender, EventArgs e)
		{
			try
			{
				if (CurrentReport != null)
				{
                    double pageWidth = GetMaxPageWidth();
                    double pageHeight = GetMaxPageHeight();
                    // The zoom that fits the widest page horizontally and the tallest page
                    // vertically are both computed, and the smaller one keeps a whole page
                    // visible.
                    double zoomW = (view.Width - DistancePage * 2 - Stimulsoft.Base.StiScaleUI.I2) / pageWidth * 100;
					double zoomH = (view.Height - DistancePage * 2 - Stimulsoft.Base.StiScaleUI.I2) / pageHeight * 100;
					double zoom = System.Math.Min(zoomW, zoomH);
                    zoom = System.Math.Round(zoom, 0);
                    SetZoom(zoom);
                    ClearZoomFields();
                    isZoomOnePage = true;
                    UpdateControlsState();
                    SaveConfig();
                }
			}
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

		/// <summary>
		/// Processes the clicking on the "Two Pages" toolbar button.
		/// </summary>
		internal void ButtonZoomTwoPages_Click(object sender, EventArgs e)
		{
			try
			{
				if (CurrentReport != null)
				{
					// Switches to multiple-page view, then fits two widest pages side by side; the
					// view height only has to hold one tallest page, and seven page gaps are
					// reserved in both directions.
					PageViewMode = StiPageViewMode.MultiplePages;
                    double pageWidth = GetMaxPageWidth() * 2;
                    double zoomW = (view.Width - DistancePage * 7 - Stimulsoft.Base.StiScaleUI.I2) / pageWidth * 100;
                    double pageHeight = GetMaxPageHeight();
                    double zoomH = (view.Height - DistancePage * 7 - Stimulsoft.Base.StiScaleUI.I2) / pageHeight * 100;
					double zoom = System.Math.Min(zoomW, zoomH);
                    zoom = System.Math.Round(zoom, 0);
                    SetZoom(zoom);
                    ClearZoomFields();
					isZoomTwoPages = true;
                    UpdateControlsState();
                    SaveConfig();
				}
			}
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        private void ItemZoom_Click(object sender, EventArgs e)
        {
            try
            {
                // Choosing a fixed zoom from the menu ends any fit mode; a sender that is not one
                // of the listed items changes no zoom but the config is still saved.
                ClearZoomFields();
                if (sender == cm200)
                {
                    SetZoom(200);
                }
                else if (sender == cm150)
                {
                    SetZoom(150);
                }
                else if (sender == cm100)
                {
                    SetZoom(100);
                }
                else if (sender == cm75)
                {
                    SetZoom(75);
                }
                else if (sender == cm50)
                {
                    SetZoom(50);
                }
                else if (sender == cm25)
                {
                    SetZoom(25);
                }
                else if (sender == cm10)
                {
                    SetZoom(10);
                }
                SaveConfig();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        private void SliderZoom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The percentage label follows the slider at once, while the zoom itself waits for
                // the timer, so dragging the slider does not re-render at every step.
                lbZoom.Text = siZoom.Value.ToString() + "%";
                if (!lockSliderItemZoom)
                {
                    timerZoomSlider.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        private void TimerZoomSlider_Tick(object sender, EventArgs e)
        {
            try
            {
                // lockSliderItemTimerZoom stops a tick from applying a zoom while an earlier one
                // is still inside SetZoom.
                if (lockSliderItemTimerZoom) return;
                ClearZoomFields();
                // The zoom is applied only when the slider value differs from the current zoom in
                // percent; both sides are compared as decimals.
                if ((decimal)siZoom.Value != (decimal)(Zoom * 100))
                {
                    lockSliderItemTimerZoom = true;
                    SetZoom(siZoom.Value);
                    lockSliderItemTimerZoom = false;
                    SaveConfig();
                }
                // The timer is turned off after one tick, so each run of slider changes applies a
                // zoom at most once.
                timerZoomSlider.Enabled = false;
                UpdateControlsState();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        private void ScrollBarThumbs_Scroll(object sender, ScrollEventArgs e)
        {
            lbThumbs.Invalidate();
        }

        private void LabelThumbs_SizeChanged(object sender, EventArgs e)
        {
            BuildThumbsScrollBar();
        }
        
        private void View_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse release is ignored while the view has painting locked.
            if (View.IsLockPaint) return;

            if (IsHandModeActivated)
            {
                // A final mouse move is passed on before hand mode ends, so the last drag position
                // is applied.
                this.OnMouseMove(e);
                IsHandModeActivated = false;
            }

            view.Cursor = Cursors.Arrow;
            isLeftMouseButtonPressed = false;

            if ((e.Button & MouseButtons.Left) > 0)
            {
                // The release point is taken from the current cursor position converted to view
                // coordinates.
                System.Drawing.Point point = view.PointToClient(Cursor.Position);
                StiPagesCollection pages = GetVisiblePages();

                foreach (StiPage page in pages)
                {
                    // The page itself is added to its component list, so a chart interaction can
                    // also target the page area.
                    var comps = page.GetComponents();
                    comps.Add(page);

                    foreach (StiComponent comp in comps)
                    {
                        var rect = GetComponentRect(comp);
                        if (rect.Contains(point.X, point.Y))
                        {
                            // Every component whose rectangle contains the point gets the chart
                            // mouse-up, not only the topmost one.
                            ProcessChartInteractionMouseUp(point, comp, rect);
                        }
                    }
                }
            }

            // Any chart drag in progress is stopped on every release that gets past the paint-lock
            // check, whichever button was released.
            ProcessChartInteractionDragStop();
        }

        #endregion
    }
}
