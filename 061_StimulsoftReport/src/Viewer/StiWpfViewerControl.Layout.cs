using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Stimulsoft.Report.Viewer
{
    public partial class StiWpfViewerControl
    {
        #region Fields.Controls
        // Elements of the layout that the older parts of the viewer name (the popup host of its
        // windows, the image of the parameters button).
        internal Popup popupXbapWindow;
        internal Grid popupXbapControl;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageParameters;

        private bool _contentLoaded;
        #endregion

        #region IComponentConnector
        /// <summary>
        /// Loads the layout (StiWpfViewerControl.xaml) as the content of the viewer, takes each of its
        /// named elements into the field of the same name and connects the handlers of the elements.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            var root = (FrameworkElement)Application.LoadComponent(new Uri("/Stimulsoft.Report.Wpf;component/src/viewer/stiwpfviewercontrol.xaml", UriKind.Relative));
            this.Content = root;
            this.viewerControl = this;

            foreach (var field in typeof(StiWpfViewerControl).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                var element = root.FindName(field.Name);
                if (element != null && field.FieldType.IsInstanceOfType(element))
                    field.SetValue(this, element);
            }

            this.SizeChanged += UserControl_SizeChanged;
            this.PreviewDrop += Viewer_PreviewDrop;
            this.ManipulationCompleted += Window_ManipulationCompleted;

            this.buttonCloseReport.Click += buttonCloseReport_Click;
            this.tabStripReports.SelectionChanged += tabStripReports_SelectionChanged;
            this.textBoxFind.KeyDown += textBoxFind_KeyDown;
            this.treeViewBookmarks.SelectedItemChanged += treeViewBookmarks_SelectedItemChanged;
            this.menuItemExpandAll.Click += MenuItemExpandAllClick;
            this.menuItemCollapseAll.Click += MenuItemCollapseAllClick;
            this.gridSplitterLeft.DragCompleted += GridSplitter_DragCompleted;
            this.gridSplitterRight.DragCompleted += GridSplitter_DragCompleted;

            this.scrollViewer.ScrollChanged += scrollViewer_ScrollChanged;
            this.scrollViewer.SizeChanged += scrollViewer_SizeChanged;
            this.scrollViewerThumbnails.ScrollChanged += scrollViewerThumbnails_ScrollChanged;
            this.scrollViewerThumbnails.SizeChanged += scrollViewerThumbnails_SizeChanged;
            this.canvasThumbnails.MouseDown += canvasThumbnails_MouseDown;

            this.view.MouseDown += View_MouseDown;
            this.view.MouseUp += View_MouseUp;
            this.view.MouseMove += View_MouseMove;
            this.view.MouseLeave += View_MouseLeave;
            this.view.MouseWheel += View_MouseWheel;

            this.menuItemZoom200.Click += MenuItemZoom200_Click;
            this.menuItemZoom150.Click += MenuItemZoom150_Click;
            this.menuItemZoom100.Click += MenuItemZoom100_Click;
            this.menuItemZoom75.Click += MenuItemZoom75_Click;
            this.menuItemZoom50.Click += MenuItemZoom50_Click;
            this.menuItemZoom25.Click += MenuItemZoom25_Click;
            this.menuItemZoomOnePage.Click += MenuItemZoomOnePage_Click;
            this.menuItemZoomTwoPages.Click += MenuItemZoomTwoPages_Click;
            this.menuItemZoomPageWidth.Click += MenuItemZoomPageWidth_Click;
        }

        /// <summary>
        /// The layout is loaded without connection ids (its elements are taken by name in
        /// InitializeComponent), so nothing is handed here.
        /// </summary>
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
        #endregion
    }
}
