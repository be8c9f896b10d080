using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Viewer.Design
{
    /// <summary>
    /// Hosts the WinForms viewer control of Stimulsoft.Report.Win in the preview tab of the
    /// designer, filling this control, and passes the report and the state of its buttons on.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class StiWinViewerWrapper : Control
    {
        #region Fields
        private readonly StiViewerControl viewer;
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
                return viewer.Report;
            }
            set
            {
                viewer.Report = value;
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
