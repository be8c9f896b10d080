extern alias res;
#region Using

using System.Windows;
using System.Resources;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json;
using Stimulsoft.Base.Forms;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;

using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Xbap;
using Stimulsoft.Report.Chart;

#endregion

namespace Stimulsoft.Report.Viewer
{
    public partial class StiWpfViewerControl : System.Windows.Controls.UserControl, IStiViewerControl, IStiParentPopup, IStiThemeCustom, System.Windows.Markup.IComponentConnector
	{
        #region IComponentConnector
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.viewerControl = ((Stimulsoft.Report.Viewer.StiWpfViewerControl)(target));
                    this.viewerControl.SizeChanged += new System.Windows.SizeChangedEventHandler(this.UserControl_SizeChanged);
                    this.viewerControl.PreviewDrop += new System.Windows.DragEventHandler(this.Viewer_PreviewDrop);
                    return;
                case 2:
                    this.gridMain = ((System.Windows.Controls.Grid)(target));
                    return;
                case 3:
                    this.popupXbapWindow = ((System.Windows.Controls.Primitives.Popup)(target));
                    return;
                case 4:
                    this.popupXbapControl = ((System.Windows.Controls.Grid)(target));
                    return;
                case 5:
                    this.dockPanelTop = ((System.Windows.Controls.DockPanel)(target));
                    return;
                case 6:
                    this.mainToolBar = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 7:
                    this.imagePrint = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.ReportPrint)(target));
                    return;
                case 8:
                    this.imageSave = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.ReportSave)(target));
                    return;
                case 9:
                    this.separator11 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 10:
                    this.separator12 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 11:
                    this.separator13 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 12:
                    this.separator14 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 13:
                    this.separator15 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 14:
                    this.separator16 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 15:
                    this.separator17 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 16:
                    this.imageSendEMail = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.SendEMail)(target));
                    return;
                case 17:
                    this.separator21 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 18:
                    this.separator22 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 19:
                    this.separator23 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 20:
                    this.separator24 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 21:
                    this.separator25 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 22:
                    this.separator26 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 23:
                    this.separator27 = ((System.Windows.Controls.Separator)(target));
                    return;
                case 24:
                    this.imagePageNew = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.PageNew)(target));
                    return;
                case 25:
                    this.imagePageDelete = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.PageDelete)(target));
                    return;
                case 26:
                    this.imagePageSize = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.PageSize)(target));
                    return;
                case 27:
                    this.imageBookmarks = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.Bookmarks)(target));
                    return;
                case 28:
                    this.imageParameters = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.Parameters)(target));
                    return;
                case 29:
                    this.imageThumbs = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.Thumbs)(target));
                    return;
                case 30:
                    this.imageFind = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.Find)(target));
                    return;
                case 31:
                    this.imageEditor = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.Editor)(target));
                    return;
                case 32:
                    this.imageFullScreen = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.FullScreen)(target));
                    return;
                case 33:
                    this.imageZoomOnePage = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.ZoomOnePage)(target));
                    return;
                case 34:
                    this.imageZoomTwoPages = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.ZoomTwoPages)(target));
                    return;
                case 35:
                    this.imageZoomPageWidth = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.ZoomPageWidth)(target));
                    return;
                case 36:
                    this.imageDotMatrix = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.DotMatrix)(target));
                    return;
                case 37:
                    this.ribbonPanel = ((System.Windows.Controls.DockPanel)(target));
                    return;
                case 38:
                    this.stackPanelReports = ((System.Windows.Controls.DockPanel)(target));
                    return;
                case 39:
                    this.buttonCloseReport = ((System.Windows.Controls.Button)(target));
                    this.buttonCloseReport.Click += new System.Windows.RoutedEventHandler(this.buttonCloseReport_Click);
                    return;
                case 40:
                    this.tabStripReports = ((Stimulsoft.Report.Wpf.MainTabControl)(target));
                    return;
                case 41:
                    this.columnBookmarks = ((System.Windows.Controls.ColumnDefinition)(target));
                    return;
                case 42:
                    this.columnSplitterLeft = ((System.Windows.Controls.ColumnDefinition)(target));
                    return;
                case 43:
                    this.treeViewBookmarks = ((System.Windows.Controls.TreeView)(target));
                    this.treeViewBookmarks.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.treeViewBookmarks_SelectedItemChanged);
                    return;
                case 44:
                    this.gridSplitterLeft = ((System.Windows.Controls.GridSplitter)(target));
                    this.gridSplitterLeft.DragCompleted += new System.Windows.Controls.Primitives.DragCompletedEventHandler(this.GridSplitter_DragCompleted);
                    return;
                case 45:
                    this.columnSplitterRight = ((System.Windows.Controls.ColumnDefinition)(target));
                    return;
                case 46:
                    this.columnThumbnails = ((System.Windows.Controls.ColumnDefinition)(target));
                    return;
                case 47:
                    this.gridSplitterRight = ((System.Windows.Controls.GridSplitter)(target));
                    this.gridSplitterRight.DragCompleted += new System.Windows.Controls.Primitives.DragCompletedEventHandler(this.GridSplitter_DragCompleted);
                    return;
                case 48:
                    this.scrollViewerThumbnails = ((Stimulsoft.Report.Wpf.StiScrollViewer)(target));
                    return;
                case 49:
                    this.canvasThumbnails = ((Stimulsoft.Report.Wpf.StiView)(target));
                    return;
                case 50:
                    this.panelDialogs = ((System.Windows.Controls.DockPanel)(target));
                    return;
                case 51:
                    this.scrollViewer = ((Stimulsoft.Report.Wpf.StiScrollViewer)(target));
                    return;
                case 52:
                    this.contextMenu = ((System.Windows.Controls.ContextMenu)(target));
                    return;
                case 53:
                    this.menuItemZoom200 = ((System.Windows.Controls.MenuItem)(target));
                    this.menuItemZoom200.Click += new System.Windows.RoutedEventHandler(this.menuItemZoom200_Click);
                    return;
                case 54:
                    this.menuItemZoom150 = ((System.Windows.Controls.MenuItem)(target));
                    this.menuItemZoom150.Click += new System.Windows.RoutedEventHandler(this.menuItemZoom150_Click);
                    return;
                case 55:
                    this.menuItemZoom100 = ((System.Windows.Controls.MenuItem)(target));
                    this.menuItemZoom100.Click += new System.Windows.RoutedEventHandler(this.menuItemZoom100_Click);
                    return;
                case 56:
                    this.menuItemZoom75 = ((System.Windows.Controls.MenuItem)(target));
                    this.menuItemZoom75.Click += new System.Windows.RoutedEventHandler(this.menuItemZoom75_Click);
                    return;
                case 57:
                    this.menuItemZoom50 = ((System.Windows.Controls.MenuItem)(target));
                    this.menuItemZoom50.Click += new System.Windows.RoutedEventHandler(this.menuItemZoom50_Click);
                    return;
                case 58:
                    this.menuItemZoom25 = ((System.Windows.Controls.MenuItem)(target));
                    this.menuItemZoom25.Click += new System.Windows.RoutedEventHandler(this.menuItemZoom25_Click);
                    return;
                case 59:
                    this.menuItemZoomOnePage = ((System.Windows.Controls.MenuItem)(target));
                    this.menuItemZoomOnePage.Click += new System.Windows.RoutedEventHandler(this.menuItemZoomOnePage_Click);
                    return;
                case 60:
                    this.menuItemZoomTwoPages = ((System.Windows.Controls.MenuItem)(target));
                    this.menuItemZoomTwoPages.Click += new System.Windows.RoutedEventHandler(this.menuItemZoomTwoPages_Click);
                    return;
                case 61:
                    this.menuItemZoomPageWidth = ((System.Windows.Controls.MenuItem)(target));
                    this.menuItemZoomPageWidth.Click += new System.Windows.RoutedEventHandler(this.menuItemZoomPageWidth_Click);
                    return;
                case 62:
                    this.view = ((Stimulsoft.Report.Wpf.StiView)(target));
                    return;
                case 63:
                    this.findToolBar = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 64:
                    this.textBoxFind = ((System.Windows.Controls.TextBox)(target));
                    this.textBoxFind.KeyDown += new System.Windows.Input.KeyEventHandler(this.textBoxFind_KeyDown);
                    return;
                case 65:
                    this.progressBarFind = ((System.Windows.Controls.ProgressBar)(target));
                    return;
                case 66:
                    this.viewModeToolBar = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 67:
                    this.labelZoom = ((Stimulsoft.Report.Wpf.TextLabel)(target));
                    return;
                case 68:
                    this.pageControlToolBar = ((System.Windows.Controls.ToolBar)(target));
                    return;
                case 69:
                    this.imagePageFirst = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.PageFirst)(target));
                    return;
                case 70:
                    this.imagePagePrevious = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.PagePrevious)(target));
                    return;
                case 71:
                    this.imagePageNext = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.PageNext)(target));
                    return;
                case 72:
                    this.imagePageLast = ((Stimulsoft.Report.Xbap.Viewer.XamlImages.PageLast)(target));
                    return;
            }
            this._contentLoaded = true;
        }
        #endregion
	}
}
