using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Panel;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Dashboard.Viewer.Wpf.Helpers;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Viewer;
using StiDashboard = Stimulsoft.Dashboard.Components.StiDashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf
{
    /// <summary>
    /// The WPF dashboard viewer: a tab for each enabled dashboard of the report (and for each page opened by a
    /// drill-down), and the selected dashboard's elements laid out on a canvas, each through the WPF visualizer its
    /// element names as its control, framed by a holder with the element's title and action buttons. The data of the
    /// elements is loaded after the layout: the first time the filter elements' default filters are applied first.
    /// A report page opened by a drill-down shows, rendered, in the WPF report viewer. The WPF side of the WinForms
    /// dashboard viewer control.
    /// </summary>
    [ToolboxItem(false)]
    public class StiWpfDashboardViewerControl : UserControl, IStiWpfDashboardViewer
    {
        #region Fields
        private StiReport report;
        private StiDashboard dashboard;
        private StiPage selectedPage;
        private bool isRendering;
        private DispatcherTimer timerRenderData;

        private readonly DockPanel panelMain;
        private readonly StackPanel panelTabs;
        private readonly Grid panelHolder;
        private readonly ContentControl panelReport;

        /// <summary>
        /// The canvas on which the elements' controls stand.
        /// </summary>
        internal readonly Canvas panelElements;

        private readonly List<StiPage> nestedPages = new List<StiPage>();
        private readonly Dictionary<string, StiReport> reportsCache = new Dictionary<string, StiReport>();

        private StiWpfHolderElementControl fullScreenHolder;
        private Rect fullScreenStoredBounds;
        #endregion

        #region Properties
        /// <summary>
        /// The control of each element (its holder, or the control itself for buttons and panels), by element.
        /// </summary>
        internal Hashtable ElementToControl { get; } = new Hashtable();

        /// <summary>
        /// True while one element's control fills the viewer.
        /// </summary>
        internal bool IsFullScreenMode => this.fullScreenHolder != null;

        /// <summary>
        /// True while the whole viewer stands in a full-screen window.
        /// </summary>
        internal bool IsViewerFullScreenMode { get; set; }

        /// <summary>
        /// Set while the viewer moves between windows, so the size changes of the move lay nothing out.
        /// </summary>
        internal bool LockResize { get; set; }

        /// <summary>
        /// True until the data of the current dashboard has been loaded once.
        /// </summary>
        internal bool IsFirstRendering { get; set; }

        /// <summary>
        /// True while no licence key is valid for the dashboards: the viewer then tells it is a trial version.
        /// </summary>
        internal bool IsTrial { get; }

        internal bool IsShowWatermark => IsTrial;

        [Browsable(false)]
        public StiReport Report
        {
            get
            {
                return this.report;
            }
            set
            {
                this.report = value;
                this.nestedPages.Clear();
                this.reportsCache.Clear();

                CreateTabButtons();
                SelectTab(GetTabPages().FirstOrDefault());
            }
        }

        [Browsable(false)]
        public StiDashboard Dashboard
        {
            get
            {
                return this.dashboard;
            }
            set
            {
                if (this.dashboard == value) return;

                CleanUp();
                this.dashboard = value;
                this.IsFirstRendering = true;

                if (this.dashboard != null)
                {
                    RenderView();
                    RunRenderData();
                }
            }
        }
        #endregion

        #region IStiWpfDashboardViewer
        public Canvas GetElementsPanel()
        {
            return this.panelElements;
        }

        /// <summary>
        /// Writes the tabs again (their names follow the report's current language).
        /// </summary>
        public void Localize()
        {
            CreateTabButtons();
        }
        #endregion

        #region Methods.Render
        public void RenderView()
        {
            var page = this.selectedPage;
            if (page == null) return;

            if (page is StiDashboard)
                RenderElements();
            else
                ShowReportPage(page);
        }

        /// <summary>
        /// Lays out the elements of the dashboard: their rectangles scaled to the size of the viewer (less the
        /// elements' margins), each through its control.
        /// </summary>
        public void RenderElements()
        {
            this.panelReport.Visibility = Visibility.Collapsed;
            this.panelElements.Visibility = Visibility.Visible;

            if (this.Dashboard == null) return;

            this.panelElements.Background = new SolidColorBrush(ToColor(StiDashboardStyleHelper.GetDashboardBackColor(this.Dashboard, true)));

            var width = this.panelHolder.ActualWidth;
            var height = this.panelHolder.ActualHeight;
            if (width <= 0 || height <= 0 || this.Dashboard.Width <= 0 || this.Dashboard.Height <= 0) return;

            var scaleX = width / this.Dashboard.Width;
            var scaleY = height / this.Dashboard.Height;

            foreach (var element in StiWpfDashboardViewerHelper.GetElementList(this.Dashboard, false))
            {
                var control = RenderElement(element);
                if (control == null) continue;

                var component = element as StiComponent;
                if (component == null || component.ClientRectangle.IsEmpty)
                {
                    control.Visibility = Visibility.Collapsed;
                    continue;
                }

                var rect = component.GetPaintRectangle();
                var left = rect.Left * scaleX;
                var top = rect.Top * scaleY;
                var right = rect.Right * scaleX;
                var bottom = rect.Bottom * scaleY;

                var margin = (element as IStiMargin)?.Margin;
                if (margin != null)
                {
                    left += margin.Left;
                    right -= margin.Right;
                    top += margin.Top;
                    bottom -= margin.Bottom;
                }

                if (control == this.fullScreenHolder)
                    this.fullScreenStoredBounds = new Rect(left, top, Math.Max(0, right - left), Math.Max(0, bottom - top));
                else
                    (control as IStiWpfElementControl)?.SetBounds(left, top, right - left, bottom - top);

                control.Visibility = Visibility.Visible;
            }

            if (this.fullScreenHolder != null)
                this.fullScreenHolder.SetBounds(0, 0, width, height);
        }

        /// <summary>
        /// The control of the element, made the first time through the WPF visualizer the element names; the
        /// elements other than buttons and panels stand in a holder.
        /// </summary>
        private FrameworkElement RenderElement(IStiElement element)
        {
            if (this.ElementToControl[element] is FrameworkElement existing) return existing;

            var visualizer = StiVisualizer.GetVisualizer(element.GetType(), StiGuiMode.Wpf) as StiWpfVisualizer;
            if (!(visualizer?.Render(this, element) is FrameworkElement control)) return null;

            var showActionButtons = control is StiWpfElementControl elementControl && elementControl.ShowActionButtons;

            var renderControl = element is IStiButtonElement || element is StiPanelElement
                ? control
                : new StiWpfHolderElementControl(this, element, control, showActionButtons);

            this.ElementToControl[element] = renderControl;
            this.panelElements.Children.Add(renderControl);

            StiWpfActionButtonsHelper.AttachEvents(this, renderControl, element, null);

            return renderControl;
        }

        public void RenderData()
        {
            if (this.Dashboard == null || this.isRendering) return;

            try
            {
                this.isRendering = true;

                if (this.IsFirstRendering)
                    RenderDataFirstTime();
                else
                    RefreshStatusAllElements(true);
            }
            finally
            {
                this.isRendering = false;
            }
        }

        /// <summary>
        /// The first load of the dashboard's data: the controls that query data show their progress, the filter
        /// elements apply their default filters (off the UI thread), then every control loads its data.
        /// </summary>
        private void RenderDataFirstTime()
        {
            var controls = StiWpfDashboardViewerHelper.GetElementControlList(this)
                .Where(c => c.IsQuerable && c.Element?.Page == this.Dashboard && !c.IsManuallyEnteredData)
                .ToList();

            controls.Where(c => c.IsDefined).ToList().ForEach(c =>
            {
                if (!(c is StiWpfFilterElementControl filterControl) || !filterControl.IsFirstInitialized)
                    c.ShowProgress();
            });

            controls.Where(c => !c.IsDefined).ToList().ForEach(c => c.IsShowNoResult = true);

            var filterElements = StiWpfDashboardViewerHelper.GetFilterElementList(this.Dashboard);
            if (filterElements.Any())
            {
                var worker = new BackgroundWorker();
                worker.DoWork += (a, b) => filterElements.ForEach(f => f.ApplyDefaultFilters());
                worker.RunWorkerCompleted += (a, b) =>
                {
                    worker.Dispose();
                    RefreshStatusAllElements(false);
                    this.IsFirstRendering = false;
                };
                worker.RunWorkerAsync();
            }
            else
            {
                RefreshStatusAllElements(false);
                this.IsFirstRendering = false;
            }
        }

        private void RefreshStatusAllElements(bool checkProgressStatus)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => RefreshStatusAllElements(checkProgressStatus)));
                return;
            }

            StiWpfDashboardViewerHelper.GetElementControlList(this).ForEach(c => c.RefreshStatus(checkProgressStatus));
        }

        /// <summary>
        /// Loads the data after 300 ms, so the layout is done first and several calls load once.
        /// </summary>
        private void RunRenderData()
        {
            if (this.timerRenderData == null)
            {
                this.timerRenderData = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(300) };
                this.timerRenderData.Tick += (a, b) =>
                {
                    this.timerRenderData.Stop();
                    RenderData();
                };
            }

            this.timerRenderData.Stop();
            this.timerRenderData.Start();
        }

        /// <summary>
        /// Removes the elements' controls of the dashboard shown so far.
        /// </summary>
        private void CleanUp()
        {
            CloseControlInFullScreen();

            foreach (var control in this.panelElements.Children.OfType<IDisposable>().ToList())
                control.Dispose();

            this.panelElements.Children.Clear();
            this.ElementToControl.Clear();
        }
        #endregion

        #region Methods
        internal void RefreshViewer()
        {
            RenderView();
            RenderData();
        }

        /// <summary>
        /// Shows the action buttons of the elements as the viewer's state (full screen or not) asks.
        /// </summary>
        internal void RefreshViewerButtons(StiReport report)
        {
            StiWpfDashboardViewerHelper.GetHolderControlList(this).ForEach(h => h.RefreshActionButtons());
        }

        internal void RemoveFilter(IStiElement element)
        {
            if (!(element is IStiUserFilters filters)) return;

            filters.UserFilters = new List<StiDataFilterRule>();
            RenderData();
        }

        /// <summary>
        /// Opens the page in a new tab, on a copy of the report in which only that page is enabled, with the given
        /// parameters set as the copy's variables; a report page is rendered.
        /// </summary>
        internal void NewTab(StiPage page, string value, List<DictionaryEntry> parameters)
        {
            var cloneReport = new StiReport();
            using (var stream = new MemoryStream())
            {
                this.report.Save(stream);
                stream.Seek(0, SeekOrigin.Begin);
                cloneReport.Load(stream);
            }
            cloneReport.Pages.ToList().ForEach(p => p.Report = cloneReport);
            cloneReport.Key = StiKeyHelper.GenerateKey();

            cloneReport.Dictionary.Variables = this.report.Dictionary.Variables;

            cloneReport.Pages.ToList().Where(p => p.Guid != page.Guid).ToList().ForEach(p => p.Enabled = false);

            var nestedPage = cloneReport.Pages.ToList().FirstOrDefault(p => p.Guid == page.Guid);
            if (nestedPage == null) return;
            nestedPage.Enabled = true;

            var titleItem = parameters?.FirstOrDefault(p => p.Key?.ToString().ToLowerInvariant() == "title") ?? default;
            var aliasItem = parameters?.FirstOrDefault(p => p.Key?.ToString().ToLowerInvariant() == "reportalias") ?? default;

            if (titleItem.Value != null)
                nestedPage.Alias = titleItem.Value.ToString();
            else if (aliasItem.Value != null)
                nestedPage.Alias = aliasItem.Value.ToString();
            else
                nestedPage.Alias = value;

            parameters?.ForEach(p => cloneReport[p.Key?.ToString()] = p.Value);

            if (!(nestedPage is StiDashboard))
            {
                var previousSkipValue = nestedPage.Skip;
                nestedPage.Skip = false;
                cloneReport.Render(false);
                nestedPage.Skip = previousSkipValue;
            }

            this.reportsCache[nestedPage.Guid] = cloneReport;
            this.nestedPages.Add(nestedPage);

            CreateTabButtons();
            SelectTab(nestedPage);
        }

        /// <summary>
        /// Lets the holder fill the viewer over the other elements, until CloseControlInFullScreen.
        /// </summary>
        internal void ShowControlInFullScreen(StiWpfHolderElementControl holder)
        {
            if (holder == null || this.fullScreenHolder != null) return;

            this.fullScreenHolder = holder;
            this.fullScreenStoredBounds = new Rect(holder.X, holder.Y, holder.Width, holder.Height);

            Panel.SetZIndex(holder, int.MaxValue);
            holder.SetBounds(0, 0, this.panelHolder.ActualWidth, this.panelHolder.ActualHeight);

            RefreshViewerButtons(this.report);
        }

        internal void CloseControlInFullScreen()
        {
            var holder = this.fullScreenHolder;
            if (holder == null) return;

            this.fullScreenHolder = null;

            Panel.SetZIndex(holder, 0);
            holder.SetBounds(this.fullScreenStoredBounds.X, this.fullScreenStoredBounds.Y,
                this.fullScreenStoredBounds.Width, this.fullScreenStoredBounds.Height);

            RefreshViewerButtons(this.report);
        }
        #endregion

        #region Methods.Tabs
        /// <summary>
        /// The pages that have a tab: the report's enabled dashboards that no drill-down opens, then the pages
        /// opened by drill-downs.
        /// </summary>
        private List<StiPage> GetTabPages()
        {
            var pages = (StiWpfDashboardViewerHelper.GetDashboardList(this.report) ?? new List<StiDashboard>())
                .Cast<StiPage>()
                .ToList();

            pages.AddRange(this.nestedPages);
            return pages;
        }

        private void CreateTabButtons()
        {
            this.panelTabs.Children.Clear();

            var pages = GetTabPages();
            foreach (var page in pages)
            {
                var button = new ToggleButton
                {
                    Content = string.IsNullOrWhiteSpace(page.Alias) ? page.Name : page.Alias,
                    Tag = page,
                    Padding = new Thickness(10, 4, 10, 4),
                    Margin = new Thickness(0, 0, 2, 0),
                    IsChecked = page == this.selectedPage
                };
                button.Click += (sender, e) => SelectTab((StiPage)((FrameworkElement)sender).Tag);

                this.panelTabs.Children.Add(button);
            }

            // One dashboard and no drill-down page: no tabs.
            this.panelTabs.Visibility = pages.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void SelectTab(StiPage page)
        {
            foreach (ToggleButton button in this.panelTabs.Children.OfType<ToggleButton>())
                button.IsChecked = button.Tag == page;

            this.selectedPage = page;

            if (page is StiDashboard dashboardPage)
            {
                this.Dashboard = dashboardPage;
            }
            else
            {
                this.Dashboard = null;
                RenderView();
            }
        }

        /// <summary>
        /// Shows the rendered copy of the report that a drill-down made for the page in the WPF report viewer.
        /// </summary>
        private void ShowReportPage(StiPage page)
        {
            this.panelElements.Visibility = Visibility.Collapsed;
            this.panelReport.Visibility = Visibility.Visible;

            if (!this.reportsCache.TryGetValue(page.Guid, out var pageReport)) return;

            if ((this.panelReport.Content as StiWpfViewerControl)?.Report != pageReport)
                this.panelReport.Content = new StiWpfViewerControl(pageReport);
        }
        #endregion

        #region Methods.Helpers
        private static Color ToColor(System.Drawing.Color color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// The licence check of the dashboards: without a key valid for them (in the dashboards designer or on
        /// the platform) the viewer runs as the trial.
        /// </summary>
        private static bool GetIsTrial()
        {
            var licenseKey = StiLicenseKeyValidator.GetLicenseKey();
            return !StiLicenseKeyValidator.IsValidInDashboardsDesignerOrOnPlatform(StiProductIdent.DashboardUltimate, licenseKey);
        }
        #endregion

        #region Handlers
        private void PanelHolder_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.LockResize)
            {
                this.LockResize = false;
                return;
            }

            RenderView();
        }
        #endregion

        #region Constructors
        public StiWpfDashboardViewerControl() : this(null, -1)
        {
        }

        public StiWpfDashboardViewerControl(StiReport report, int startPage = -1)
        {
            this.IsTrial = GetIsTrial();

            this.panelTabs = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            DockPanel.SetDock(this.panelTabs, Dock.Top);

            this.panelElements = new Canvas { ClipToBounds = true };
            this.panelReport = new ContentControl { Visibility = Visibility.Collapsed };

            this.panelHolder = new Grid();
            this.panelHolder.Children.Add(this.panelElements);
            this.panelHolder.Children.Add(this.panelReport);
            this.panelHolder.SizeChanged += PanelHolder_SizeChanged;

            if (this.IsTrial)
            {
                this.panelHolder.Children.Add(new TextBlock
                {
                    Text = "Trial Version",
                    Foreground = Brushes.Red,
                    FontSize = 16,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Bottom,
                    Margin = new Thickness(8),
                    IsHitTestVisible = false
                });
            }

            this.panelMain = new DockPanel { LastChildFill = true };
            this.panelMain.Children.Add(this.panelTabs);
            this.panelMain.Children.Add(this.panelHolder);

            this.Content = this.panelMain;

            this.report = report;
            CreateTabButtons();

            var pages = GetTabPages();
            var startTab = startPage >= 0 && report != null && startPage < report.Pages.Count && pages.Contains(report.Pages[startPage])
                ? report.Pages[startPage]
                : pages.FirstOrDefault();

            SelectTab(startTab);
        }
        #endregion
    }
}
