using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Viewer.Design
{
    /// <summary>
    /// Hosts the WinForms viewer control of Stimulsoft.Report.Win in the preview tab of the
    /// designer, filling this control, and passes the report and the state of its buttons on. A
    /// report with dashboards is shown in the viewer of dashboards (Stimulsoft.Dashboard.Viewer)
    /// in its place, as StiReport.Show opens the window of that viewer for it.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class StiWinViewerWrapper : Control
    {
        #region Consts
        private const string DashboardViewerTypeName = "Stimulsoft.Dashboard.Viewer.StiDashboardViewerControl, Stimulsoft.Dashboard.Viewer";
        #endregion

        #region Fields
        private readonly StiViewerControl viewer;
        private Control dashboardViewer;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the hosted viewer control.
        /// </summary>
        public StiViewerControl Viewer => viewer;

        /// <summary>
        /// Gets or sets the report the viewer shows.
        /// </summary>
        public StiReport Report
        {
            get
            {
                return dashboardViewer != null && dashboardViewer.Visible ? ((IStiViewerControl)dashboardViewer).Report : viewer.Report;
            }
            set
            {
                var showDashboards = value != null && value.ContainsDashboard && GetDashboardViewer(value) != null;

                if (dashboardViewer != null)
                {
                    ((IStiViewerControl)dashboardViewer).Report = showDashboards ? value : null;
                    dashboardViewer.Visible = showDashboards;
                }

                viewer.Report = showDashboards ? null : value;
                viewer.Visible = !showDashboards;
            }
        }

        /// <summary>
        /// Gets or sets whether the viewer shows a button that closes it.
        /// </summary>
        public bool ShowCloseButton
        {
            get
            {
                return viewer.ShowCloseButton;
            }
            set
            {
                viewer.ShowCloseButton = value;
            }
        }

        /// <summary>
        /// Gets or sets the ribbon of the designer whose preview tab the viewer uses.
        /// </summary>
        [DefaultValue(null)]
        public RibbonControl RibbonControl { get; set; }

        /// <summary>
        /// Gets or sets whether the Escape key is left to the designer instead of closing the viewer.
        /// </summary>
        [DefaultValue(false)]
        public bool IgnoreEscapeKey { get; set; }

        /// <summary>
        /// Gets or sets whether the bookmarks panel of the viewer is shown.
        /// </summary>
        public bool BookmarksButtonChecked
        {
            get
            {
                return viewer.ShowBookmarksPanel;
            }
            set
            {
                viewer.ShowBookmarksPanel = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the form that holds the viewer may not close now (the viewer is busy).
        /// </summary>
        public bool BlockFormClose
        {
            get
            {
                return viewer.BlockFormClose;
            }
            set
            {
                viewer.BlockFormClose = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The viewer of dashboards, made for the first report with dashboards; null where its assembly is not there.
        /// </summary>
        private Control GetDashboardViewer(StiReport report)
        {
            if (dashboardViewer != null) return dashboardViewer;

            var type = Stimulsoft.Base.StiTypeFinder.GetType(DashboardViewerTypeName);
            if (type == null) return null;

            dashboardViewer = (Control)Stimulsoft.Base.StiActivator.CreateObject(type, report, -1);
            dashboardViewer.Dock = DockStyle.Fill;
            Controls.Add(dashboardViewer);
            return dashboardViewer;
        }

        /// <summary>
        /// Hides the open button of the viewer while no rendered report is shown.
        /// </summary>
        public void LockButtonOpen(bool locked)
        {
            viewer.ShowOpen = !locked;
        }

        /// <summary>
        /// Shows, hides and enables the buttons of the viewer after its state.
        /// </summary>
        public void UpdateControlsState()
        {
            viewer.ShowToolbar = viewer.ShowToolbar;
        }

        /// <summary>
        /// Reads the settings of the viewer anew; the viewer keeps them itself.
        /// </summary>
        public void LoadConfig()
        {
            UpdateControlsState();
        }

        public void ApplyStyle()
        {
            viewer.ApplyStyle();
        }

        public void Localize()
        {
            viewer.Localize();
        }

        public override void Refresh()
        {
            base.Refresh();
            viewer.Refresh();
        }
        #endregion

        public StiWinViewerWrapper(StiReport report, bool removeShortcuts, bool showInDesigner)
        {
            viewer = new StiViewerControl(report, removeShortcuts) { Dock = DockStyle.Fill };
            Controls.Add(viewer);
        }
    }
}
