using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    public partial class StiWpfViewerControl
    {
        #region Fields
        private StiToolTipVisual toolTipVisual;
        private StiHyperlinkVisual hyperlinkVisual;
        #endregion

        #region IStiWpfViewerAccessor
        public bool BlockFormClose { get; set; }

        public void CheckParametersButton()
        {
            this.IsParametersChecked = true;
        }

        public void UncheckParametersButton()
        {
            this.IsParametersChecked = false;
        }

        public void EnableParametersButton()
        {
            this.IsParametersEnabled = true;
        }

        /// <summary>
        /// Draws the pages of the report again; the dashboards of a report are drawn with its pages.
        /// </summary>
        public void RefreshDashboard()
        {
            Refresh();
        }

        public IStiReport GetReport()
        {
            return this.Report;
        }

        public IStiReport GetCurrentReport()
        {
            return this.CurrentReport;
        }

        /// <summary>
        /// Returns the presenter of the parameters panel: the first presenter inside it, or null when
        /// the panel shows none.
        /// </summary>
        public ContentPresenter GetPanelDialogs()
        {
            foreach (var child in this.panelDialogs.Children)
            {
                if (child is ContentPresenter presenter)
                    return presenter;
            }
            return null;
        }

        /// <summary>
        /// Submits the values of the parameters: the report is rendered again with them. Returns false
        /// when a handler of ParametersSubmitProcessing took the submit over.
        /// </summary>
        public bool OnSubmit()
        {
            if (this.AllowParametersSubmitProcessing)
            {
                var args = new ParametersSubmitProcessingEventArgs(ParametersSubmitProcessingEvent, this.controlVariables);
                RaiseEvent(args);
                if (args.Processed)
                    return false;
            }

            RefreshDialogs();
            return true;
        }

        /// <summary>
        /// Puts the parameters back to the values they had when the panel was built.
        /// </summary>
        public bool OnReset()
        {
            ClearDialogs();
            ShowDialogRequestFromUserVariables();
            return true;
        }
        #endregion

        #region IStiInfographicsViewerControl
        /// <summary>
        /// Shows the text as the tool tip of the view, at the mouse.
        /// </summary>
        public void ShowToolTip(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                RemoveToolTip();
                return;
            }

            if (this.toolTipVisual == null)
            {
                this.toolTipVisual = new StiToolTipVisual();
                this.view.AddVisual(this.toolTipVisual);
            }

            var pos = Mouse.GetPosition(this.view);
            this.toolTipVisual.Text = str;
            var size = this.toolTipVisual.GetSize();
            this.toolTipVisual.Left = pos.X + 16;
            this.toolTipVisual.Top = pos.Y + 16;
            this.toolTipVisual.Width = size.Width;
            this.toolTipVisual.Height = size.Height;
        }

        public void RemoveToolTip()
        {
            if (this.toolTipVisual == null)
                return;

            this.view.RemoveVisual(this.toolTipVisual);
            this.toolTipVisual = null;
        }

        /// <summary>
        /// Shows the hyperlink under the mouse in the corner of the visible area of the view.
        /// </summary>
        public void ShowHyperlink(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                RemoveHyperlink();
                return;
            }

            if (this.hyperlinkVisual == null)
            {
                this.hyperlinkVisual = new StiHyperlinkVisual();
                this.view.AddVisual(this.hyperlinkVisual);
            }

            this.hyperlinkVisual.Text = str;
            var size = this.hyperlinkVisual.GetSize();
            this.hyperlinkVisual.Left = this.scrollViewer.HorizontalOffset;
            this.hyperlinkVisual.Top = this.scrollViewer.VerticalOffset + Math.Max(0, this.HeightOfView - size.Height);
            this.hyperlinkVisual.Width = size.Width;
            this.hyperlinkVisual.Height = size.Height;
        }

        public void RemoveHyperlink()
        {
            if (this.hyperlinkVisual == null)
                return;

            this.view.RemoveVisual(this.hyperlinkVisual);
            this.hyperlinkVisual = null;
        }

        /// <summary>
        /// Raises HyperlinkProcessing; returns true when a handler processed the hyperlink (the viewer
        /// then does not follow it).
        /// </summary>
        public bool InvokeHyperlinkProcessing(object sender, string hyperlink)
        {
            var args = new HyperlinkProcessingEventArgs(HyperlinkProcessingEvent, sender, hyperlink);
            RaiseEvent(args);
            return args.Processed;
        }

        /// <summary>
        /// Follows the hyperlink: "#name" goes to the component with that bookmark (or tag), another
        /// hyperlink is opened by the system. Returns false when it led nowhere.
        /// </summary>
        public bool ProcessHyperlinkString(string hyperlink)
        {
            if (string.IsNullOrEmpty(hyperlink) || CurrentReport == null)
                return false;

            if (hyperlink.StartsWith("#"))
            {
                var name = hyperlink.Substring(1);
                var comp = FindComponentByBookmark(name) ?? FindComponentByTag(name);
                if (comp == null)
                    return false;

                ScrollToComponent(comp);
                return true;
            }

            try
            {
                System.Diagnostics.Process.Start(hyperlink);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the drill-down of the component in a new tab: the report file that the interaction
        /// names, or a copy of the report that renders only the drill-down page; the parameters of the
        /// component are handed to it. A chart series opens the drill-down of its interaction.
        /// </summary>
        public void ProcessDrillDown(StiComponent comp, StiInteraction interaction, StiSeriesInteractionData seriesInteraction)
        {
            // A chart series keeps its own interaction (StiSeriesInteraction): its drill-down opens a
            // page of the report.
            StiPage drillDownPage = null;
            if (interaction == null)
            {
                var series = seriesInteraction?.Series?.Interaction as StiSeriesInteraction;
                if (series == null || !series.DrillDownEnabled || this.Report == null)
                    return;

                foreach (StiPage page in this.Report.Pages)
                {
                    if (page.Guid != null && page.Guid == series.DrillDownPageGuid)
                        drillDownPage = page;
                }
            }
            else
            {
                if (!interaction.DrillDownEnabled || this.Report == null)
                    return;

                drillDownPage = interaction.DrillDownPage;
            }

            StiReport drillDownReport = null;
            if (interaction != null && !string.IsNullOrEmpty(interaction.DrillDownReport))
            {
                drillDownReport = new StiReport();
                drillDownReport.Load(interaction.DrillDownReport);
            }
            else if (drillDownPage != null)
            {
                drillDownReport = this.Report.Clone() as StiReport;
                foreach (StiPage page in drillDownReport.Pages)
                {
                    page.Enabled = page.Name == drillDownPage.Name;
                }
            }

            if (drillDownReport == null)
                return;

            FillDrillDownParameters(comp, drillDownReport);
            drillDownReport.RenderWithWpf(false);

            this.Reports.Add(drillDownReport);
            var tab = new StiTopTabItem
            {
                Header = string.IsNullOrEmpty(drillDownReport.ReportAlias) ? drillDownReport.ReportName : drillDownReport.ReportAlias,
                Tag = comp
            };

            if (this.tabStripReports.Items.Count == 0)
                this.tabStripReports.Items.Add(new StiTopTabItem { Header = this.Report.ReportAlias, Tag = this.Report });

            this.tabStripReports.Items.Add(tab);
            this.stackPanelReports.Visibility = Visibility.Visible;
            this.tabStripReports.SelectedItem = tab;
        }
        #endregion

        #region Methods.Report tabs
        /// <summary>
        /// The report tabs as the tab helper (StiReportTabHelper) drives them: the first tab is the main report
        /// (Reports[0]), each drill-down report adds a tab; the tab bar shows while more than one tab is there.
        /// </summary>
        internal void SelectLastReportTab()
        {
            if (this.tabStripReports.Items.Count > 0)
                this.tabStripReports.SelectedIndex = this.tabStripReports.Items.Count - 1;
        }

        internal void AddMainReportTabIfNeed()
        {
            if (this.tabStripReports.Items.Count > 0 || this.Report == null)
                return;

            if (this.Reports.Count == 0)
                this.Reports.Add(this.Report);

            this.tabStripReports.Items.Add(new StiTopTabItem { Header = this.Report.ReportAlias, Tag = this.Report });
        }

        internal void AddReportToTabs(StiReport report, StiDrillDownMode mode, bool checkMainReportTab)
        {
            if (checkMainReportTab)
                AddMainReportTabIfNeed();

            this.Reports.Add(report);
            this.tabStripReports.Items.Add(new StiTopTabItem
            {
                Header = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias,
                Tag = report
            });
            this.stackPanelReports.Visibility = Visibility.Visible;
        }

        internal void EnableReportTabs()
        {
            this.stackPanelReports.Visibility = this.tabStripReports.Items.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Methods.Interaction
        /// <summary>
        /// Returns the text of the hyperlink that the view shows for the component: a bookmark
        /// ("#name") by its name, another hyperlink as it is.
        /// </summary>
        private string ProcessHyperlink(string hyperlink)
        {
            if (string.IsNullOrEmpty(hyperlink))
                return string.Empty;

            return hyperlink.StartsWith("#") ? hyperlink.Substring(1) : hyperlink;
        }

        /// <summary>
        /// Sorts the data of the band of the interaction by its column. The render of this engine sorts
        /// by no interaction (it keeps no interactive sorting), so no sorting is applied and the view
        /// is not rendered again.
        /// </summary>
        private bool ProcessInteractionSorting(IStiInteraction interaction, StiReport report, StiPage page, StiComponent comp, ref bool isInteractionFromPaginatedComponents)
        {
            isInteractionFromPaginatedComponents = false;
            return false;
        }

        /// <summary>
        /// A click on an electronic signature opens the signatures window, as the toolbar's signature button does.
        /// </summary>
        private void ProcessSignatureMouseDown(StiComponent comp)
        {
            if (comp is StiElectronicSignature)
                OpenSignatures();
        }

        /// <summary>
        /// Opens the signatures window (StiSetSignaturesWindow) on the electronic signatures of the rendered pages
        /// (signaturesList, filled by AssignNewReport); it signs them in place and draws their pages again. The window is
        /// built in Stimulsoft.Report.WpfDesign, which builds on this assembly, so it is found by its type name.
        /// </summary>
        private void OpenSignatures()
        {
            if (signaturesList.Count == 0)
                return;

            var windowType = StiTypeFinder.GetType("Stimulsoft.Report.Wpf.Viewer.StiSetSignaturesWindow, Stimulsoft.Report.WpfDesign");
            if (windowType == null)
                return;

            var window = (Window)StiActivator.CreateObject(windowType, this, signaturesList);
            window.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this);
            window.ShowDialog();
        }

        /// <summary>
        /// Goes to the component of the bookmark item: its page becomes the current page and the view
        /// scrolls to it.
        /// </summary>
        private void ProcessBookmarkItem(StiTreeViewItem item, StiBookmark bookmark)
        {
            if (bookmark == null || CurrentReport == null)
                return;

            StiComponent comp = null;
            if (!string.IsNullOrEmpty(bookmark.ComponentGuid))
            {
                foreach (StiPage page in CurrentReport.RenderedPages)
                {
                    if (page.Guid == bookmark.ComponentGuid)
                        comp = page;

                    foreach (StiComponent component in page.GetComponents())
                    {
                        if (comp == null && component.Guid == bookmark.ComponentGuid)
                            comp = component;
                    }
                }
            }

            if (comp == null)
                comp = FindComponentByBookmark(bookmark.Text);

            if (comp == null)
                return;

            this.blockBookmarksRemove = true;
            try
            {
                ScrollToComponent(comp);
            }
            finally
            {
                this.blockBookmarksRemove = false;
            }
        }

        /// <summary>
        /// Removes the mark of the bookmark that the view shows.
        /// </summary>
        private void RemoveBookmark()
        {
            var bookmarkVisual = GetBookmark();
            if (bookmarkVisual != null)
                this.view.RemoveVisual(bookmarkVisual);
        }

        /// <summary>
        /// Raises BookmarkProcessing; returns true when a handler processed the bookmark.
        /// </summary>
        private bool InvokeBookmarkProcessing(object item, StiBookmark bookmark, string bookmarkText)
        {
            var args = new BookmarkProcessingEventArgs(BookmarkProcessingEvent, item, bookmark, bookmarkText);
            RaiseEvent(args);
            return args.Processed;
        }
        #endregion

        #region Methods.ChartInteraction
        // The interactions of charts (tool tips, hyperlinks and drill-down of their series, dragging
        // a series) are found in the interaction regions that the WPF chart painter records while it
        // draws; that painter is not built (it needs the geoms of the drawing context that Base's
        // context lacks), so a point over a chart meets no series and these find no interaction.
        private StiChartInteractionResult ProcessChartInteractionClick(Point pos, StiComponent comp, RectangleD rect)
        {
            return new StiChartInteractionResult();
        }

        private StiChartInteractionResult ProcessChartInteractionMouseEnter(Point pos, StiComponent comp, RectangleD rect)
        {
            return new StiChartInteractionResult();
        }

        private StiChartInteractionResult ProcessChartInteractionOldLeaveNewEnter(Point pos, StiComponent comp, RectangleD rect)
        {
            return new StiChartInteractionResult();
        }

        private void ProcessChartInteractionMouseLeave(StiComponent comp)
        {
            this.chartInteractionLatestChart = null;
        }

        private void ProcessChartInteractionMouseDown(Point pos, StiComponent comp, RectangleD rect)
        {
            this.chartInteractionDragEnabled = false;
        }

        private void ProcessChartInteractionMouseUp(Point pos, StiComponent comp, RectangleD rect)
        {
            this.chartInteractionDragEnabled = false;
        }

        private void ProcessChartInteractionDrag(Point pos)
        {
        }

        private void ProcessChartInteractionDragStop()
        {
            this.chartInteractionDragEnabled = false;
            this.chartInteractionDragChart = null;
        }
        #endregion

        #region IStiThemeCustom
        /// <summary>
        /// Takes the colours of the current theme into the pages: the borders of the page visuals.
        /// </summary>
        public void ApplyCurrentTheme()
        {
            if (this.view == null)
                return;

            foreach (var visual in this.view.Visuals)
            {
                var pageVisual = visual as StiPageVisual;
                if (pageVisual != null)
                {
                    pageVisual.BorderColor = pageVisual.PageIndex == CurrentPrintPage
                        ? Wpf.StiThemesHelper.GetColor("PageBorderActiveColor", this, System.Windows.Media.Colors.Gold)
                        : Wpf.StiThemesHelper.GetColor("PageBorderInactiveColor", this, System.Windows.Media.Colors.Gray);
                }
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Leaves the report and stops the timers of the viewer.
        /// </summary>
        public void Dispose()
        {
            this.mouseWheelPageRotationTimer?.Stop();
            this.chartInteractionRecallTimer?.Stop();
            this.refreshReportTimer?.Stop();
            this.BuildBookmarksTimer?.Stop();
            this.Report = null;
        }
        #endregion
    }
}
