using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Viewer
{
    public partial class StiWpfViewerControl
    {
        #region DependencyProperties.Visibility
        public static readonly DependencyProperty ReportSendEMailMetafileVisibilityProperty =
            DependencyProperty.Register("ReportSendEMailMetafileVisibility", typeof(Visibility), typeof(StiWpfViewerControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ReportSendEMailSvgVisibilityProperty =
            DependencyProperty.Register("ReportSendEMailSvgVisibility", typeof(Visibility), typeof(StiWpfViewerControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ReportSendEMailSvgzVisibilityProperty =
            DependencyProperty.Register("ReportSendEMailSvgzVisibility", typeof(Visibility), typeof(StiWpfViewerControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ToolEditorInRibbonVisibilityProperty =
            DependencyProperty.Register("ToolEditorInRibbonVisibility", typeof(Visibility), typeof(StiWpfViewerControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty IsToolEditorInRibbonEnabledProperty =
            DependencyProperty.Register("IsToolEditorInRibbonEnabled", typeof(bool), typeof(StiWpfViewerControl), new PropertyMetadata(true));
        #endregion

        #region Properties.Visibility
        public Visibility ReportHelpVisibility
        {
            get
            {
                return (Visibility)GetValue(ReportHelpVisibilityProperty);
            }
            set
            {
                SetValue(ReportHelpVisibilityProperty, value);
            }
        }

        public Visibility ReportPrintVisibility
        {
            get
            {
                return (Visibility)GetValue(ReportPrintVisibilityProperty);
            }
            set
            {
                SetValue(ReportPrintVisibilityProperty, value);
            }
        }

        public Visibility ReportOpenVisibility
        {
            get
            {
                return (Visibility)GetValue(ReportOpenVisibilityProperty);
            }
            set
            {
                SetValue(ReportOpenVisibilityProperty, value);
            }
        }

        public Visibility ReportSaveVisibility
        {
            get
            {
                return (Visibility)GetValue(ReportSaveVisibilityProperty);
            }
            set
            {
                SetValue(ReportSaveVisibilityProperty, value);
            }
        }

        public Visibility ReportSendEMailVisibility
        {
            get
            {
                return (Visibility)GetValue(ReportSendEMailVisibilityProperty);
            }
            set
            {
                SetValue(ReportSendEMailVisibilityProperty, value);
            }
        }

        public Visibility SendEMailDocumentFileVisibility
        {
            get
            {
                return (Visibility)GetValue(SendEMailDocumentFileProperty);
            }
            set
            {
                SetValue(SendEMailDocumentFileProperty, value);
            }
        }

        public Visibility SaveDocumentFileVisibility
        {
            get
            {
                return (Visibility)GetValue(SaveDocumentFileProperty);
            }
            set
            {
                SetValue(SaveDocumentFileProperty, value);
            }
        }

        public Visibility PagesCommandSeparatorVisibility
        {
            get
            {
                return (Visibility)GetValue(PagesCommandSeparatorVisibilityProperty);
            }
            set
            {
                SetValue(PagesCommandSeparatorVisibilityProperty, value);
            }
        }

        public Visibility PageDesignVisibility
        {
            get
            {
                return (Visibility)GetValue(PageDesignVisibilityProperty);
            }
            set
            {
                SetValue(PageDesignVisibilityProperty, value);
            }
        }

        public Visibility PanelsSeparatorVisibility
        {
            get
            {
                return (Visibility)GetValue(PanelsSeparatorVisibilityProperty);
            }
            set
            {
                SetValue(PanelsSeparatorVisibilityProperty, value);
            }
        }

        public Visibility ResourcesVisibility
        {
            get
            {
                return (Visibility)GetValue(ResourcesVisibilityProperty);
            }
            set
            {
                SetValue(ResourcesVisibilityProperty, value);
            }
        }

        public Visibility ToolEditorVisibility
        {
            get
            {
                return (Visibility)GetValue(ToolEditorVisibilityProperty);
            }
            set
            {
                SetValue(ToolEditorVisibilityProperty, value);
            }
        }

        public Visibility ToolSignatureVisibility
        {
            get
            {
                return (Visibility)GetValue(ToolSignatureVisibilityProperty);
            }
            set
            {
                SetValue(ToolSignatureVisibilityProperty, value);
            }
        }

        public Visibility ViewZoomModePageWidthVisibility
        {
            get
            {
                return (Visibility)GetValue(ViewZoomModePageWidthVisibilityProperty);
            }
            set
            {
                SetValue(ViewZoomModePageWidthVisibilityProperty, value);
            }
        }

        public Visibility ViewZoomModePageHeightVisibility
        {
            get
            {
                return (Visibility)GetValue(ViewZoomModePageHeightVisibilityProperty);
            }
            set
            {
                SetValue(ViewZoomModePageHeightVisibilityProperty, value);
            }
        }

        public Visibility ZoomSeparatorVisibility
        {
            get
            {
                return (Visibility)GetValue(ZoomSeparatorVisibilityProperty);
            }
            set
            {
                SetValue(ZoomSeparatorVisibilityProperty, value);
            }
        }

        public Visibility SliderZoomSeparatorVisibility
        {
            get
            {
                return (Visibility)GetValue(SliderZoomSeparatorVisibilityProperty);
            }
            set
            {
                SetValue(SliderZoomSeparatorVisibilityProperty, value);
            }
        }
        #endregion

        #region Properties.States
        public bool IsReportHelpEnabled
        {
            get
            {
                return (bool)GetValue(IsReportHelpEnabledProperty);
            }
            set
            {
                SetValue(IsReportHelpEnabledProperty, value);
            }
        }

        public bool IsPageDesignEnabled
        {
            get
            {
                return (bool)GetValue(IsPageDesignEnabledProperty);
            }
            set
            {
                SetValue(IsPageDesignEnabledProperty, value);
            }
        }

        public bool IsViewZoomModePageWidthEnabled
        {
            get
            {
                return (bool)GetValue(IsViewZoomModePageWidthEnabledProperty);
            }
            set
            {
                SetValue(IsViewZoomModePageWidthEnabledProperty, value);
            }
        }

        public bool IsViewZoomModePageHeightEnabled
        {
            get
            {
                return (bool)GetValue(IsViewZoomModePageHeightEnabledProperty);
            }
            set
            {
                SetValue(IsViewZoomModePageHeightEnabledProperty, value);
            }
        }

        public bool IsZoomModePageWidthChecked
        {
            get
            {
                return (bool)GetValue(IsZoomModePageWidthCheckedProperty);
            }
            set
            {
                SetValue(IsZoomModePageWidthCheckedProperty, value);
            }
        }

        public bool IsZoomModePageHeightChecked
        {
            get
            {
                return (bool)GetValue(IsZoomModePageHeightCheckedProperty);
            }
            set
            {
                SetValue(IsZoomModePageHeightCheckedProperty, value);
            }
        }
        #endregion

        #region Methods.Visibility
        // Each visibility of the viewer is shown by the elements of its button (and separator) in the layout.
        private static void OnReportHelpVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonHelp.Visibility = (Visibility)e.NewValue;
        }

        private static void OnReportPrintVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonReportPrint.Visibility = (Visibility)e.NewValue;
        }

        private static void OnReportOpenVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonReportOpen.Visibility = (Visibility)e.NewValue;
        }

        private static void OnReportSaveVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.menuSave.Visibility = viewer.ReportSaveVisibility;
            viewer.tbSaveDocumentFile.Visibility = viewer.SaveDocumentFileVisibility;
        }

        private static void OnReportSendEMailVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.menuSendEMail.Visibility = viewer.ReportSendEMailVisibility;
            viewer.tbSendEMailDocumentFile.Visibility = viewer.SendEMailDocumentFileVisibility;
        }

        private static void OnPagesCommandSeparatorVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.separatorPages.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPageNewVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonPageNew.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPageDeleteVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonPageDelete.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPageDesignVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonPageDesign.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPageSizeVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonPageSize.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPageFirstVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonPageFirst.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPagePreviousVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonPagePrevious.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPageGoToVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonPageGoTo.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPageNextVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonPageNext.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPageLastVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonPageLast.Visibility = (Visibility)e.NewValue;
        }

        private static void OnPanelsSeparatorVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.separatorPanels.Visibility = (Visibility)e.NewValue;
        }

        private static void OnBookmarksVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonBookmarksSwitch.Visibility = (Visibility)e.NewValue;
        }

        private static void OnThumbnailsVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonThumbnailsSwitch.Visibility = (Visibility)e.NewValue;
        }

        private static void OnResourcesVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonResourcesSwitch.Visibility = (Visibility)e.NewValue;
        }

        private static void OnParametersVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonParametersSwitch.Visibility = (Visibility)e.NewValue;
        }

        private static void OnToolFindVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonToolFindSwitch.Visibility = (Visibility)e.NewValue;
            viewer.separatorToolFind.Visibility = (Visibility)e.NewValue;
        }

        private static void OnToolEditorVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonToolEditorSwitch.Visibility = (Visibility)e.NewValue;
        }

        private static void OnToolSignatureVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonToolSignatureSwitch.Visibility = (Visibility)e.NewValue;
        }

        private static void OnViewZoomModePageWidthVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The layout has no element of its own for it (the zoom modes and the separator of the slider
            // are part of the view mode and zoom buttons).
        }

        private static void OnViewZoomModePageHeightVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The layout has no element of its own for it (the zoom modes and the separator of the slider
            // are part of the view mode and zoom buttons).
        }

        private static void OnViewModeSinglePageVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonViewModeSinglePage.Visibility = (Visibility)e.NewValue;
        }

        private static void OnViewModeContinuousVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonViewModeContinuous.Visibility = (Visibility)e.NewValue;
        }

        private static void OnViewModeMultiplePagesVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonViewModeMultiplePages.Visibility = (Visibility)e.NewValue;
        }

        private static void OnZoomSeparatorVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.separatorZoom.Visibility = (Visibility)e.NewValue;
        }

        private static void OnFullScreenVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonFullScreen.Visibility = (Visibility)e.NewValue;
        }

        private static void OnZoomOnePageVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonZoomOnePage.Visibility = (Visibility)e.NewValue;
        }

        private static void OnZoomTwoPagesVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonZoomTwoPages.Visibility = (Visibility)e.NewValue;
        }

        private static void OnZoomMultiplePagesVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonZoomMultiplePages.Visibility = (Visibility)e.NewValue;
        }

        private static void OnZoomPageWidthVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonZoomPageWidth.Visibility = (Visibility)e.NewValue;
        }

        private static void OnSliderZoomVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.sliderZoom.Visibility = (Visibility)e.NewValue;
        }

        private static void OnSliderZoomSeparatorVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The layout has no element of its own for it (the zoom modes and the separator of the slider
            // are part of the view mode and zoom buttons).
        }

        private static void OnDotMatrixModeVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonDotMatrixMode.Visibility = (Visibility)e.NewValue;
            viewer.separatorDotMatrixMode.Visibility = (Visibility)e.NewValue;
        }

        private static void OnCloseVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.buttonClose.Visibility = (Visibility)e.NewValue;
            viewer.separatorClose.Visibility = (Visibility)e.NewValue;
        }

        private static void OnMainToolBarVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.dockPanelTop.Visibility = (Visibility)e.NewValue;
        }

        private static void OnStatusBarVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.dockPanelBottom.Visibility = (Visibility)e.NewValue;
        }

        private static void OnFindToolBarVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.findToolBar.Visibility = (Visibility)e.NewValue;
        }

        private static void OnContextMenuVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (!viewer._contentLoaded)
                return;

            viewer.contextMenu.Visibility = (Visibility)e.NewValue;
        }

        private static void OnHorScrollBarVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (viewer._contentLoaded)
                viewer.scrollViewer.HorizontalScrollBarVisibility = viewer.HorScrollBarVisibility;
        }

        private static void OnVertScrollBarVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (StiWpfViewerControl)d;
            if (viewer._contentLoaded)
                viewer.scrollViewer.VerticalScrollBarVisibility = viewer.VertScrollBarVisibility;
        }
        #endregion
    }
}
