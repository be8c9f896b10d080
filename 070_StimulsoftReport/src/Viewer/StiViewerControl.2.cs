using System;
using System.Data;
using System.Linq;
using System.Drawing.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Drawing.Imaging;

#if NETCOREAPP
using System.Runtime.Versioning;
#endif

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.System.Windows.Forms;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Export.Tools;
using Stimulsoft.Report.Print;
using Newtonsoft.Json;
using Stimulsoft.Report;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export.Cache;
using Stimulsoft.Report.Localization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Resources;
using Stimulsoft.Controls.Win.SpellChecking;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Engine.Messages;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Base.Interfaces;
using Stimulsoft.Report.Viewer.Tools.Design;

namespace Stimulsoft.Report.Viewer
{
    #region StiViewerControl

    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiApplyStyle, Stimulsoft.Base.Viewer.IStiViewerAccessor, IStiVisualThemeControl
    {
        #region Events
        public static event EventHandler PrintingDocument
        {
            add
            {
                StiOptions.Engine.GlobalEvents.PrintingDocumentInViewer += value;
            }
            remove
            {
                StiOptions.Engine.GlobalEvents.PrintingDocumentInViewer -= value;
            }
        }
        #endregion

        #region Methods.Events
        internal void ButtonClose_Click(object sender, EventArgs e)
        {
            try
            {
                CloseEditor();
                InvokeClose();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void NewItem_ClickClose(object sender, EventArgs e)
        {
            var mouseEventArgs = e as MouseEventArgs;
            //check is middle button was clicked
            if (mouseEventArgs == null || mouseEventArgs.Button != MouseButtons.Middle)
                return;

            var item = sender as Stimulsoft.Controls.Win.DotNetBar.TabItem;
            if (item == null)
                return;

            int tabIndex = this.tabStripReports.Tabs.IndexOf(item);
            this.InvokeCloseDrillDownPage(tabIndex);
            int oldPageIndex = tabIndex;

            if (tabIndex == this.tabStripReports.Tabs.Count - 1)
            {
                tabIndex--;
            }

            this.Reports.RemoveAt(oldPageIndex);

            this.lockRefreshReports = true;
            this.Report = this.Reports[tabIndex];
            this.lockRefreshReports = false;

            this.tabStripReports.SelectedTabIndex = tabIndex;
            this.tabStripReports.Tabs.RemoveAt(oldPageIndex);
        }

        private void ButtonSave_PopupOpen(object sender, Stimulsoft.Controls.Win.DotNetBar.PopupOpenEventArgs e)
        {
            if (!isExportSaveMenuInitialized)
            {
                BuildExportMenu(true, false);
                isExportSaveMenuInitialized = true;
            }

            tbSaveDocumentFile.Visible = GetSaveDocumentFileVisibility;

            var settings = this.Report.ExportSettings;
            var partial = (report.PreviewSettings & StiPreviewSettings.OnlyExportSettings) > 0;
            var hasAny = settings != null && settings.Any(c => (c is IStiDashboardExportSettings) == false);

            foreach (Stimulsoft.Controls.Win.DotNetBar.ButtonItem item in tbSave.SubItems)
            {
                if (item == this.tbSaveDocumentFile)
                    continue;

                item.Visible = hasAny && partial
                    ? item.Tag is StiExportService service && settings.ContainsService(service)
                    : true;
            }
        }

        private void ButtonSendEMail_PopupOpen(object sender, Stimulsoft.Controls.Win.DotNetBar.PopupOpenEventArgs e)
        {
            if (!isExportSendEMailMenuInitialized)
            {
                BuildExportMenu(false, true);
                isExportSendEMailMenuInitialized = true;
            }

            tbSendEMailDocumentFile.Visible = GetSendEMailDocumentFileVisibility;

            var settings = this.Report.ExportSettings;
            var partial = (report.PreviewSettings & StiPreviewSettings.OnlyExportSettings) > 0;
            var hasAny = settings != null && settings.Any(c => (c is IStiDashboardExportSettings) == false);

            foreach (Stimulsoft.Controls.Win.DotNetBar.ButtonItem item in tbSendEMail.SubItems)
            {
                if (item == this.tbSendEMailDocumentFile)
                    continue;

                item.Visible = hasAny && partial
                    ? item.Tag is StiExportService service && settings.ContainsService(service)
                    : true;
            }
        }

        private void ButtonFindBar_VisibleChanged(object sender, EventArgs e)
        {
            PrepareReport();
        }

        protected override void OnCreateControl()
        {
            if (StiOptions.Viewer.IsRightToLeft)
            {
                tvBookmarks.Mirrored = true;
                this.RightToLeft = RightToLeft.Yes;
                view.RightToLeft = RightToLeft.Yes;
                tbFirstPage.BeginGroup = false;
            }
            else this.RightToLeft = RightToLeft.No;

            base.OnCreateControl();
            StiOptions.Engine.GlobalEvents.InvokeLoadViewerControl(this);
        }

        internal void ButtonFullScreen_Click(object sender, EventArgs e)
        {
            double oldZoom = CurrentReport.Info.Zoom;
            try
            {
                SaveConfig();				

                using (var formFullScreen = new StiFullScreenViewerForm(CurrentReport))
                {
                    formFullScreen.WindowState = FormWindowState.Maximized;

                    formFullScreen.ViewerControl.PageViewMode = PageViewMode;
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

                    formFullScreen.KeyDown += FormFullScreen_KeyDown;

                    formFullScreen.ShowDialog();

                    SaveConfig();
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }

            finally
            {
                CurrentReport.Info.Zoom = oldZoom;
                SetZoom(oldZoom * 100.0);
                view.Invalidate(true);
            }
        }

        private void FormFullScreen_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.F2)
            {
                if (sender is StiFullScreenViewerForm formFullScreen)
                    formFullScreen.Close();
            }
        }

        private void Report_RefreshViewer(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private void Report_Paint(object sender, EventArgs e)
        {
            var comp = sender as StiComponent;
            if (comp != null)
                InvalidateComponent(comp);

            else view.Invalidate();
        }

        private void Report_GotoComponent(object sender, StiGotoCompEventArgs e)
        {
            StiComponentsCollection componentsOnPages = new StiComponentsCollection();

            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                componentsOnPages.Add(page);
                componentsOnPages.AddRange(page.GetComponents());
            }

            foreach (StiComponent component in componentsOnPages)
            {
                if (component == e.Component)
                {
                    ScrollToComponent(component);
                    return;
                }
            }
        }

        private void VerticalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            StiControlPaint.ScrollWindow(view.Handle, 0, vScrollBar.Value - e.NewValue);
        }

        private void HorizontalScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            StiControlPaint.ScrollWindow(view.Handle, hScrollBar.Value - e.NewValue, 0);
        }

        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            InvokeClickOpenButton();
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            InvokeClickSaveButton();
        }

        private void ButtonSendEMailDocumentFile_Click(object sender, EventArgs e)
        {
            InvokeClickSaveSendEMailDocumentButton();
        }

        private void ButtonSendEMail_Click(object sender, EventArgs e)
        {
            InvokeClickSendEMailButton();
        }

        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            if (e is Stimulsoft.Controls.Win.DotNetBar.Events.EventSourceArgs)
            {
                var sourceArgs = e as Stimulsoft.Controls.Win.DotNetBar.Events.EventSourceArgs;
                if ((Keys)sourceArgs.Key == (Keys.P | Keys.Control) && tbTool.Visible == false)
                    return;
            }

            if (StiPrintProvider.UseEXDialog && StiOptions.Viewer.AllowAsyncPrinting)
            {
                var action = new ShowPrintDialog(InvokeClickPrintButton);
                this.BeginInvoke(action);
            }
            else
            {
                InvokeClickPrintButton();
            }
        }

        internal void ButtonBookmarks_CheckedChanged(object sender, EventArgs e)
        {
            this.tvBookmarks.Visible = this.splBookmarks.Visible = this.tbBookmarks.Checked;
            this.RefreshSeparatorIndexes();
            this.UpdateControlsState();
            this.PreparePreview();

            if (this.tbZoomPageWidth.Checked)
                this.ButtonZoomPageWidth_Click(null, e);

            this.view.Invalidate();

            SaveConfig();
        }

        internal void ButtonThumbs_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateControlsState();
                PreparePreview();
                if (tbZoomPageWidth.Checked) ButtonZoomPageWidth_Click(null, e);
                view.Invalidate();

                SaveConfig();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        internal void ButtonParameters_CheckedChanged(object sender, EventArgs e)
        {
            if (tbParameters.Enabled)
            {
                if (tbParameters.Checked)
                {
                    this.panelDialogs.Visible = report.ParametersDisplayMode == StiParametersDisplayMode.InCodeView;

                    if (this.Parameters.LockRequestFromUser == false)
                        this.Parameters.ShowDialogRequestFromUserVariables();
                }
                else
                {
                    this.panelDialogs.Visible = false;
                }
            }
            else
            {
                this.panelDialogs.Visible = false;
            }
        }

        internal void ButtonResources_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockResourcesState) return;

            this.listResources.Visible = tbResources.Enabled && tbResources.Checked;
        }

        internal void ButtonToolEditor_Click(object sender, EventArgs e)
        {
            try
            {
                this.IsEditorActivated = !this.IsEditorActivated;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        internal void ButtonToolEditor_CheckedChanged(object sender, EventArgs e)
        {
            if (!tbEditor.Checked)
            {
                CloseEditor();
            }
        }

        internal void ButtonToolFind_Click(object sender, EventArgs e)
        {
            try
            {
                this.IsEditorActivated   = false;
                this.IsFindActivated     = !IsFindActivated;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void ButtonExpandAll_Click(object sender, EventArgs e)
        {
            bool oldState = this.blockBookmarksCollapsingSync;
            try
            {
                this.blockBookmarksCollapsingSync = true;
                tvBookmarks.ExpandAll();
            }
            finally
            {
                this.blockBookmarksCollapsingSync = oldState;
            }
        }

        private void ButtonCollapseAll_Click(object sender, EventArgs e)
        {
            tvBookmarks.CollapseAll();
        }

        private void Splitter_Moved(object sender, SplitterEventArgs e)
        {
            PrepareReport();
            view.Invalidate();

            SaveConfig();
            if (sender == splThumbs)
                lbThumbs.Refresh();

            if (this.tbZoomPageWidth.Checked)
                this.ButtonZoomPageWidth_Click(null, e);
        }

        private void TreeViewBookmarks_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (!StiOptions.Viewer.ExpandCollapsedGroupsFromBookmarks || this.blockBookmarksCollapsingSync)
                    return;

                if (CurrentReport == null || CurrentReport.EngineVersion != StiEngineVersion.EngineV2)
                    return;

                var bookmark = e.Node?.Tag as StiBookmark;
                if (bookmark == null)
                    return;

                StiComponent component = this.FindBookmarkComponent(bookmark);
                if (component == null)
                    return;

                List<string> expectedPath = this.GetBookmarkNodePath(e.Node);
                if (!ExpandCollapsedGroup(component))
                    return;

                TreeNode expandedNode = FindBookmarkNode(expectedPath);
                StiBookmark expandedBookmark = expandedNode?.Tag as StiBookmark;
                if (expandedBookmark != null)
                {
                    component = FindBookmarkComponent(expandedBookmark);
                    if (component != null)
                        GotoBookmarkComponent(component);
                }

                view.Invalidate();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void TreeViewBookmarks_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (CurrentReport == null)
                    return;

                if (tvBookmarks.SelectedNode != null)
                {
                    #region EngineV1
                    if (CurrentReport.EngineVersion == StiEngineVersion.EngineV1)
                    {
                        ArrayList texts = new ArrayList();
                        TreeNode selectedNode = tvBookmarks.SelectedNode;
                        while (selectedNode.Parent != null)
                        {
                            texts.Add(selectedNode.Tag);
                            selectedNode = selectedNode.Parent;
                        }
                        int num = 0;
                        StiComponent findComponent = null;
                        StiPage findPage = null;
                        for (int i = texts.Count - 1; i >= 0; i--)
                        {
                            string text = texts[i] as string;
                            for (; num < this.componentsOnPages.Count; num++)
                            {
                                StiComponent component1 = componentsOnPages[num];
                                if (findPage != component1.Page)
                                {
                                    findPage = component1.Page;
                                    if (findPage.BookmarkValue != null && findPage.BookmarkValue.ToString() == text)
                                    {
                                        findComponent = findPage;
                                        break;
                                    }
                                }
                                if (component1.BookmarkValue != null && component1.BookmarkValue.ToString() == text)
                                {
                                    findComponent = component1;
                                    break;
                                }
                            }
                            if (findComponent != null)
                            {
                                this.GotoBookmarkComponent(findComponent);
                            }
                            else
                            {
                                num = 0;
                            }
                        }
                    }
                    #endregion

                    #region EngineV2
                    else
                    {
                        TreeNode selectedNode = tvBookmarks.SelectedNode;
                        var selectedBookmark = selectedNode.Tag as StiBookmark;

                        this.FindComponentInHash(selectedBookmark);

                        //go to component
                        if (selectedBookmark.ComponentGuid != null && selectedBookmark.ComponentGuid.Length > 0)
                        {
                            StiComponent comp = FindBookmarkComponent(selectedBookmark);
                            if (comp == null)
                            {
                                if (!this.blockBookmarksCollapsingSync && StiOptions.Viewer.ExpandCollapsedGroupsFromBookmarks)
                                    comp = this.ExpandCollapsedGroupsToBookmark(selectedNode);
                            }

                            if (comp != null)
                                GotoBookmarkComponent(comp);
                        }
                        //else search by value
                        else
                        {
                            //searching a component with such value

                            //manual bookmarks
                            if (selectedBookmark.IsManualBookmark)
                            {
                                StiComponent findComponent = null;
                                foreach (StiPage page in this.Report.RenderedPages)
                                {
                                    if (page.BookmarkValue != null && page.BookmarkValue.ToString() == selectedBookmark.Text)
                                    {
                                        findComponent = page;
                                        break;
                                    }
                                }

                                if (findComponent == null)
                                {
                                    foreach (StiComponent component in this.componentsOnPages)
                                    {
                                        if (component.BookmarkValue != null && component.BookmarkValue.ToString() == selectedBookmark.Text)
                                        {
                                            findComponent = component;
                                            break;
                                        }
                                    }
                                }

                                if (findComponent != null)
                                    GotoBookmarkComponent(findComponent);
                            }

                            //system generated bookmarks
                            else
                            {
                                ArrayList texts = new ArrayList();
                                while (selectedNode.Parent != null)
                                {
                                    texts.Add((selectedNode.Tag as StiBookmark)?.Text);
                                    selectedNode = selectedNode.Parent;
                                }

                                int num = 0;
                                StiComponent findComponent = null;
                                StiPage findPage = null;
                                for (int i = texts.Count - 1; i >= 0; i--)
                                {
                                    string text = texts[i] as string;
                                    for (; num < this.componentsOnPages.Count; num++)
                                    {
                                        StiComponent component1 = componentsOnPages[num];
                                        if (findPage != component1.Page)
                                        {
                                            findPage = component1.Page;
                                            if (findPage.BookmarkValue != null && findPage.BookmarkValue.ToString() == text)
                                            {
                                                findComponent = findPage;
                                                break;
                                            }
                                        }
                                        if (component1.BookmarkValue != null && component1.BookmarkValue.ToString() == text)
                                        {
                                            findComponent = component1;
                                            break;
                                        }
                                    }
                                    if (findComponent != null)
                                    {
                                        this.GotoBookmarkComponent(findComponent);
                                    }
                                    else
                                    {
                                        num = 0;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    ClearBookmarksLast();
                }
                view.Invalidate();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        internal void ButtonDotMatrix_Click(object sender, EventArgs e)
        {
            try
            {
                this.Report.IsStopped = false;
                this.Report.ShowDotMatrix(true);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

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
            this.panelHorizontal.Height = SystemInformation.HorizontalScrollBarHeight;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x20E /* WM_MOUSEHWHEEL*/)
            {
                try
                {
                    int val = (int)m.WParam.ToInt64();
                    var delta = (short)(val >> 16);

                    double modDelta = delta / Stimulsoft.Base.StiScaleUI.Factor;

                    var scrollBar = HScrollBar;
                    int step = scrollBar.SmallChange / 10;

                    if (modDelta > 0)
                    {
                        if (scrollBar.Value + scrollBar.SmallChange > scrollBar.Maximum - step)
                            scrollBar.Value = scrollBar.Maximum - scrollBar.LargeChange;
                        else
                            scrollBar.Value += step;
                    }
                    else if (step > scrollBar.Value)
                    {
                        scrollBar.Value = 0;
                    }
                    else
                    {
                        scrollBar.Value -= step;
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
            this.RefreshThemeColors();
        }

        private void Theme_ViewerIconSetChanged(object sender, EventArgs e)
        {
            this.DoScalingIcons();
        }
        #endregion

        #region Event handlning
        private void This_Resize(object sender, EventArgs e)
        {
            if (this.CurrentReport == null)
                return;

            if (!SetZoomByDefault())
            {
                PrepareReport();
                view.Invalidate();
            }
        }

        private void This_Load(object sender, EventArgs e)
        {
            PreparePreview();
            if (this.FocusOnLoad)
                this.view.Focus();

            Invalidate();
        }

        private void This_HelpClick(object sender, EventArgs e)
        {
            var hyperLink = Stimulsoft.Controls.Win.DotNetBar.SuperTooltip.CurrentSuperTooltipHyperlink;
            if (string.IsNullOrEmpty(hyperLink)) 
                hyperLink = StiHelpProvider.Viewer.ViewerControl;
            
            StiHelpProvider.ShowHelpInBrowser(hyperLink);
        }

        private void This_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void This_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data != null && e.Data.GetData(DataFormats.FileDrop) is string[] files && files.Length > 0)
            {
                if (this.ExternalOpenDialog != null)
                {
                    ExternalOpenDialog.Run(false, files[0], false, FindForm());
                }
                else
                {
                    var dialog = new StiOpenDialog(this);
                    dialog.Run(false, files[0], true, FindForm());
                }
            }
        }

        internal void ButtonZoomPageWidth_Click(object sender, EventArgs e)
        {
            try
            {
                if (CurrentReport != null)
                {
                    var positionMiddle = (view.Width - DistancePage * 2 - StiScaleUI.I8) / GetMaxPageWidth() * 100;
                    positionMiddle = Math.Round(positionMiddle, 0);

                    SetZoom(positionMiddle);
                    ClearZoomFields();
                    isZoomPageWidth = true;
                    UpdateControlsState();
                    SaveConfig();
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        internal void ButtonZoomOnePage_Click(object sender, EventArgs e)
        {
            try
            {
                if (CurrentReport != null)
                {
                    double pageWidth = GetMaxPageWidth();
                    double pageHeight = GetMaxPageHeight();
                    double zoom1 = (view.Width - DistancePage * 2 - StiScaleUI.I2) / pageWidth * 100;
                    double zoom2 = (view.Height - DistancePage * 2 - StiScaleUI.I2) / pageHeight * 100;
                    double centerPosition = Math.Min(zoom1, zoom2);
                    centerPosition = Math.Round(centerPosition, 0);

                    SetZoom(centerPosition);
                    ClearZoomFields();
                    isZoomOnePage = true;
                    UpdateControlsState();
                    SaveConfig();
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        internal void ButtonZoomTwoPages_Click(object sender, EventArgs e)
        {
            try
            {
                if (CurrentReport != null)
                {
                    PageViewMode = StiPageViewMode.TwoPages;

                    double pageWidth = GetMaxPageWidth() * 2;
                    double zoom1 = (view.Width - DistancePage * 7 - StiScaleUI.I2) / pageWidth * 100;
                    double pageHeight = GetMaxPageHeight();
                    double zoom2 = (view.Height - DistancePage * 7 - StiScaleUI.I2) / pageHeight * 100;
                    double centerPosition = Math.Min(zoom1, zoom2);
                    centerPosition = Math.Round(centerPosition, 0);
                    
                    SetZoom(centerPosition);
                    ClearZoomFields();
                    isZoomTwoPages = true;
                    UpdateControlsState();
                    SaveConfig();
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void ItemZoom_Click(object sender, EventArgs e)
        {
            try
            {
                ClearZoomFields();
                if (sender == cm200)
                    SetZoom(200);

                else if (sender == cm150)
                    SetZoom(150);

                else if (sender == cm100)
                    SetZoom(100);

                else if (sender == cm75)
                    SetZoom(75);

                else if (sender == cm50)
                    SetZoom(50);

                else if (sender == cm25)
                    SetZoom(25);

                else if (sender == cm10)
                    SetZoom(10);

                SaveConfig();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void SliderZoom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.lbZoom.Text = this.siZoom.Value + "%";
                if (!lockSliderItemZoom) this.timerZoomSlider.Enabled = true;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void TimerZoomSlider_Tick(object sender, EventArgs e)
        {
            try
            {
                if (lockSliderItemTimerZoom) return;
                ClearZoomFields();

                if ((decimal)siZoom.Value != (decimal)(Zoom * 100))
                {
                    lockSliderItemTimerZoom = true;
                    SetZoom(siZoom.Value);
                    lockSliderItemTimerZoom = false;
                    SaveConfig();
                }
                timerZoomSlider.Enabled = false;
                UpdateControlsState();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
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
        #endregion
    }
    #endregion
}
