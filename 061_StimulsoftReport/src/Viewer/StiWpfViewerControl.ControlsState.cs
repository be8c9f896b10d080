/*
 * Recomputes every toolbar, menu and panel state of the viewer from the current report, the
 * viewer's settings and optional configuration, and rebuilds the bookmarks tree.
 * UpdateControlsState is the central pass: it sets enabled flags from whether a report is loaded
 * and where the current page is, asks one private Get…Visibility helper per control whether it
 * should show, then derives separators, checked states and panel visibility from those results.
 * Most helpers resolve in the same order: a StiOptions.Viewer.Windows override if set, then a
 * non-null config value, then a Settings flag combined with the matching Show property.
 * BuildBookmarks debounces bookmark rebuilding through a DispatcherTimer, and the rebuild calls
 * UpdateControlsState again so the bookmarks panel state follows the new tree.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using NetColor = System.Drawing.Color;
using MediaBrush = System.Windows.Media.Brush;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Color = System.Windows.Media.Color;
using UserControl = System.Windows.Controls.UserControl;

namespace Stimulsoft.Report.Viewer
{
    #region StiWpfViewerControl
    public partial class StiWpfViewerControl : UserControl, IStiViewerControl, IStiInfographicsViewerControl, IStiWpfViewerAccessor, IDisposable
    {
        /// <summary>
        /// Brings every bound Is…Enabled, …Visibility and Is…Checked property and several menu
        /// items in line with the current report and options. Order matters in several places:
        /// separator visibilities read properties set just above them, the slider separator helper
        /// reads SliderZoomVisibility, and GetIsToolEditorEnabled reads the IsToolEditorEnabled
        /// value set earlier in this method.
        /// </summary>
        public void UpdateControlsState()
        {
            // The refresh hook is raised before any state is recomputed, so anything it changes is
            // picked up by the rest of this pass.
            OnRefreshControlState();

            // Every later check that touches CurrentReport.RenderedPages is placed after
            // reportIsLoaded in an && chain, so short-circuiting keeps those checks from
            // dereferencing a null report.
            bool reportIsLoaded = CurrentReport != null;
            this.IsReportPrintEnabled = reportIsLoaded;
            this.IsReportHelpEnabled = true;
            this.IsReportOpenEnabled = true;
            this.IsReportSaveEnabled = reportIsLoaded;
            this.IsReportSendEMailEnabled = reportIsLoaded;
            this.IsPageNewEnabled = reportIsLoaded;
            // Deleting needs at least two rendered pages, so a one-page report can never be
            // emptied through this button.
            this.IsPageDeleteEnabled = reportIsLoaded && CurrentReport.RenderedPages.Count > 1;
            this.IsPageDesignEnabled = reportIsLoaded && CurrentReport.RenderedPages.Count > 0;
            this.IsPageSizeEnabled = reportIsLoaded && CurrentReport.RenderedPages.Count > 0;
            // CurrentPrintPage is compared as a zero-based index. With 5 pages and
            // CurrentPrintPage 0, First and Previous are disabled while Next and Last are enabled.
            // At index 4 it is the reverse, and a one-page report disables all four.
            this.IsPageFirstEnabled = reportIsLoaded && CurrentReport.RenderedPages.Count > 1 && CurrentPrintPage > 0;
            this.IsPagePreviousEnabled = reportIsLoaded && CurrentReport.RenderedPages.Count > 1 && CurrentPrintPage > 0;
            this.IsPageGoToEnabled = reportIsLoaded;
            this.IsPageNextEnabled = reportIsLoaded && CurrentReport.RenderedPages.Count > 1 && CurrentPrintPage < CurrentReport.RenderedPages.Count - 1;
            this.IsPageLastEnabled = reportIsLoaded && CurrentReport.RenderedPages.Count > 1 && CurrentPrintPage < CurrentReport.RenderedPages.Count - 1;
            // The three page view mode buttons work only in Advanced zoom mode, and the two view
            // zoom-mode buttons below work only in Simple mode, so the two groups are never
            // enabled together.
            this.IsViewModeSinglePageEnabled = reportIsLoaded && zoomMode == StiZoomMode.Advanced;
            this.IsViewModeContinuousEnabled = reportIsLoaded && zoomMode == StiZoomMode.Advanced;
            this.IsViewModeMultiplePagesEnabled = reportIsLoaded && zoomMode == StiZoomMode.Advanced;
            this.IsViewZoomModePageWidthEnabled = reportIsLoaded && zoomMode == StiZoomMode.Simple;
            this.IsViewZoomModePageHeightEnabled = reportIsLoaded && zoomMode == StiZoomMode.Simple;
            this.IsBookmarksEnabled = reportIsLoaded;
            this.IsThumbnailsEnabled = reportIsLoaded;
            this.IsToolFindEnabled = reportIsLoaded;
            this.IsToolEditorEnabled = reportIsLoaded && isEditableComponentsPresent;
            this.IsDotMatrixModeEnabled = reportIsLoaded;
            this.IsFullScreenEnabled = reportIsLoaded;
            this.IsZoomOnePageEnabled = reportIsLoaded;
            this.IsZoomTwoPagesEnabled = reportIsLoaded;
            this.IsZoomMultiplePagesEnabled = reportIsLoaded;
            this.IsZoomPageWidthEnabled = reportIsLoaded;
            this.IsSliderZoomEnabled = reportIsLoaded;
            this.IsSetZoomEnabled = reportIsLoaded;
            this.IsDotMatrixModeEnabled = reportIsLoaded;
            
            // All nine zoom menu items share the single IsSetZoomEnabled flag, so with no report
            // loaded the whole zoom menu is disabled.
            this.menuItemZoomTwoPages.IsEnabled = this.menuItemZoomPageWidth.IsEnabled = this.menuItemZoomOnePage.IsEnabled = this.menuItemZoom25.IsEnabled =
                this.menuItemZoom50.IsEnabled = this.menuItemZoom75.IsEnabled = this.menuItemZoom100.IsEnabled = this.menuItemZoom150.IsEnabled =
                this.menuItemZoom200.IsEnabled = IsSetZoomEnabled;
            this.IsCloseEnabled = true;

            // Each visibility maps a helper's bool to Visible or Collapsed. Collapsed removes the
            // control from layout, so hidden buttons leave no gap.
            ReportHelpVisibility = GetReportHelpVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ReportPrintVisibility = GetReportPrintVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ReportOpenVisibility = GetReportOpenVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ReportSaveVisibility = GetReportSaveVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ReportSendEMailVisibility = GetReportSendEMailVisibility() ? Visibility.Visible : Visibility.Collapsed;
            SaveDocumentFileVisibility = GetSaveDocumentFileVisibility() ? Visibility.Visible : Visibility.Collapsed;
            SendEMailDocumentFileVisibility = GetSendEMailDocumentFileVisibility() ? Visibility.Visible : Visibility.Collapsed;
            PageNewVisibility = GetPageNewVisibility() ? Visibility.Visible : Visibility.Collapsed;
            PageDeleteVisibility = GetPageDeleteVisibility() ? Visibility.Visible : Visibility.Collapsed;
            PageDesignVisibility = GetPageDesignVisibility() ? Visibility.Visible : Visibility.Collapsed;
            PageSizeVisibility = GetPageSizeVisibility() ? Visibility.Visible : Visibility.Collapsed;
            PageFirstVisibility = GetPageFirstVisibility() ? Visibility.Visible : Visibility.Collapsed;
            PagePreviousVisibility = GetPagePreviousVisibility() ? Visibility.Visible : Visibility.Collapsed;
            PageGoToVisibility = GetPageGoToVisibility() ? Visibility.Visible : Visibility.Collapsed;
            PageNextVisibility = GetPageNextVisibility() ? Visibility.Visible : Visibility.Collapsed;
            PageLastVisibility = GetPageLastVisibility() ? Visibility.Visible : Visibility.Collapsed;
            // The separator after the page-command group is shown only if at least one of New,
            // Delete, Design or Size is visible, so it must be computed after those four.
            PagesCommandSeparatorVisibility = 
                (this.PageNewVisibility == Visibility.Visible || this.PageDeleteVisibility == Visibility.Visible || 
                this.PageDesignVisibility == Visibility.Visible || this.PageSizeVisibility == Visibility.Visible) ? Visibility.Visible : Visibility.Collapsed;
            BookmarksVisibility = GetBookmarkVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ThumbnailsVisibility = GetThumbnailsVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ResourcesVisibility = GetResourcesVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ParametersVisibility = GetParametersVisibility() ? Visibility.Visible : Visibility.Collapsed;
            // The panels separator follows the same rule for Bookmarks, Thumbnails, Resources and
            // Parameters.
            PanelsSeparatorVisibility =
                (this.BookmarksVisibility == Visibility.Visible || this.ThumbnailsVisibility == Visibility.Visible || 
                this.ResourcesVisibility == Visibility.Visible || this.ParametersVisibility == Visibility.Visible) ? Visibility.Visible : Visibility.Collapsed;
            ToolFindVisibility = GetToolFindVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ToolEditorVisibility = GetToolEditorVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ToolSignatureVisibility = GetToolSignatureVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ZoomSeparatorVisibility = GetZoomSeparatorVisibility() ? Visibility.Visible : Visibility.Collapsed;
            FullScreenVisibility = GetFullScreenVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ZoomOnePageVisibility = GetZoomOnePageVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ZoomTwoPagesVisibility = GetZoomTwoPagesVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ZoomPageWidthVisibility = GetZoomPageWidthVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ZoomMultiplePagesVisibility = GetZoomMultiplePagesVisibility() ? Visibility.Visible : Visibility.Collapsed;
            SliderZoomVisibility = GetSliderZoomVisibility() ? Visibility.Visible : Visibility.Collapsed;
            // GetSliderZoomSeparatorVisibility reads SliderZoomVisibility, so it has to run after
            // the line above.
            SliderZoomSeparatorVisibility = GetSliderZoomSeparatorVisibility() ? Visibility.Visible : Visibility.Collapsed;
            // Because && binds tighter than ?:, the condition is (reportIsLoaded &&
            // GetDotMatrixModeVisibility()). The helper dereferences CurrentReport, so this guard
            // is what keeps it from running with no report.
            DotMatrixModeVisibility = reportIsLoaded && GetDotMatrixModeVisibility() ? Visibility.Visible : Visibility.Collapsed;
            CloseVisibility = GetCloseVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ViewZoomModePageWidthVisibility = GetViewZoomModePageWidthVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ViewZoomModePageHeightVisibility = GetViewZoomModePageHeightVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ViewModeSinglePageVisibility = GetViewModeSinglePageVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ViewModeContinuousVisibility = GetViewModeContinuousVisibility() ? Visibility.Visible : Visibility.Collapsed;
            ViewModeMultiplePagesVisibility = GetViewModeMultiplePagesVisibility() ? Visibility.Visible : Visibility.Collapsed;
            MainToolBarVisibility = GetMainToolBarVisibility() ? Visibility.Visible : Visibility.Collapsed;

            // Final tool editor state. A config override wins outright. Otherwise the earlier
            // value, which required a loaded report and editable components, is also ANDed with
            // the design-button flag and ShowToolEditor.
            this.IsToolEditorEnabled = GetIsToolEditorEnabled();

            // The context menu needs both the ShowContextMenu settings flag and the
            // ShowContextMenu property. The result is copied straight onto the menu control as
            // well as the bound property.
            ContextMenuVisibility = ((Settings & StiViewerSettings.ShowContextMenu) > 0 &&
                ShowContextMenu) ? Visibility.Visible : Visibility.Collapsed;

            this.contextMenu.Visibility = ContextMenuVisibility;

            FindToolBarVisibility = GetFindToolBarVisibility() ? Visibility.Visible : Visibility.Collapsed;

            StatusBarVisibility = ((Settings & StiViewerSettings.ShowStatusBar) > 0 &&
                ShowStatusBar) ? Visibility.Visible : Visibility.Collapsed;

            // Scroll bars use ScrollBarVisibility.Hidden rather than Collapsed when either their
            // settings flag or their Show property is off.
            HorScrollBarVisibility = ((Settings & StiViewerSettings.ShowHorScrollBar) > 0 &&
                ShowHorScrollBar) ? ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden;

            VertScrollBarVisibility = ((Settings & StiViewerSettings.ShowVertScrollBar) > 0 &&
                ShowVertScrollBar) ? ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden;

            // Checked states need a loaded report, so toggles appear unchecked after the report is
            // cleared even if the underlying activation flags are still set.
            this.IsToolFindChecked = reportIsLoaded && IsToolFindActivated;
            this.IsToolEditorChecked = reportIsLoaded && IsToolEditorActivated;
            this.IsBookmarksChecked = reportIsLoaded && IsBookmarksActivated;
            this.IsThumbnailsChecked = reportIsLoaded && IsThumbnailsActivated;
            this.IsZoomOnePageChecked = reportIsLoaded && this.isZoomOnePage;
            this.IsZoomTwoPagesChecked = reportIsLoaded && this.isZoomTwoPages;
            this.IsZoomPageWidthChecked = reportIsLoaded && this.isZoomPageWidth;
            // Preset zoom checks compare Zoom exactly. Zoom 1.0 checks only the 100% item, and a
            // zoom such as 1.1 from the slider leaves every preset unchecked.
            this.IsZoom25Checked = reportIsLoaded && this.Zoom == 0.25;
            this.IsZoom50Checked = reportIsLoaded && this.Zoom == 0.50;
            this.IsZoom75Checked = reportIsLoaded && this.Zoom == 0.75;
            this.IsZoom100Checked = reportIsLoaded && this.Zoom == 1.0;
            this.IsZoom150Checked = reportIsLoaded && this.Zoom == 1.50;
            this.IsZoom200Checked = reportIsLoaded && this.Zoom == 2.00;

            // The menu items are set directly from the bound properties computed above, so these
            // assignments must come after them.
            this.menuItemZoom200.IsChecked = IsZoom200Checked;
            this.menuItemZoom150.IsChecked = IsZoom150Checked;
            this.menuItemZoom100.IsChecked = IsZoom100Checked;
            this.menuItemZoom75.IsChecked = IsZoom75Checked;
            this.menuItemZoom50.IsChecked = IsZoom50Checked;
            this.menuItemZoom25.IsChecked = IsZoom25Checked;
            this.menuItemZoomOnePage.IsChecked = IsZoomOnePageChecked;
            this.menuItemZoomTwoPages.IsChecked = IsZoomTwoPagesChecked;
            this.menuItemZoomPageWidth.IsChecked = IsZoomPageWidthChecked;


            menuItemZoomOnePage.Visibility = ZoomOnePageVisibility;
            menuItemZoomTwoPages.Visibility = ZoomTwoPagesVisibility;
            menuItemZoomPageWidth.Visibility = ZoomPageWidthVisibility;

            // The zoom menu separator is hidden only when all three fit-style items are collapsed,
            // which is always the case in Simple zoom mode.
            separatorMenuItemZoom.Visibility = (ZoomOnePageVisibility == Visibility.Collapsed && ZoomTwoPagesVisibility == Visibility.Collapsed &&
                ZoomPageWidthVisibility == Visibility.Collapsed) ? Visibility.Collapsed : Visibility.Visible;

            // The Simple-mode zoom-mode buttons reuse the fit states: page width mirrors the
            // page-width zoom, and page height mirrors the one-page zoom.
            IsZoomModePageWidthChecked = IsZoomPageWidthChecked;
            IsZoomModePageHeightChecked = IsZoomOnePageChecked;

            // View mode checks follow PageViewMode alone and do not depend on whether a report is
            // loaded.
            IsViewModeSinglePageChecked = PageViewMode == StiPageViewMode.SinglePage;
            IsViewModeContinuousChecked = PageViewMode == StiPageViewMode.Continuous;
            IsViewModeMultiplePagesChecked = PageViewMode == StiPageViewMode.MultiplePages;

            IsFindMatchCaseChecked = this.isFindMatchCase;
            IsFindMatchWholeWordChecked = this.isFindMatchWholeWord;
            
            // A side panel opens only if it is both checked and its button is visible, so hiding
            // the button through options also closes the panel.
            SetBookmarksPanelVisibility(IsBookmarksChecked && (BookmarksVisibility == Visibility.Visible));
            SetThumbnailsPanelVisibility(IsThumbnailsChecked && (ThumbnailsVisibility == Visibility.Visible));
        }

        /// <summary>
        /// A non-null config.ToolEditorEnabled decides alone. Otherwise all four conditions must
        /// hold, including the IsToolEditorEnabled value already computed in UpdateControlsState.
        /// </summary>
        private bool GetIsToolEditorEnabled()
        {
            if (config != null && config.ToolEditorEnabled != null)
                return (bool)config.ToolEditorEnabled;

            return
                (Settings & StiViewerSettings.ShowDesignButton) > 0 &&
                ShowToolEditor &&
                isEditableComponentsPresent &&
                IsToolEditorEnabled;
        }

        /// <summary>
        /// The global ShowFormsHelp option is checked first and can hide help regardless of config.
        /// Unlike most helpers, the settings flag and ShowHelp are joined with ||, so either one
        /// alone shows the button.
        /// </summary>
        private bool GetReportHelpVisibility()
        {
            if (!StiOptions.Appearance.ShowFormsHelp)
                return false;

            if (config != null && config.HelpEnabled != null)
                return (bool)config.HelpEnabled;

            return 
                (Settings & StiViewerSettings.ShowHelpButton) > 0 || 
                ShowHelp;
        }

        /// <summary>
        /// Config override first. Otherwise both the print settings flag and ShowReportPrint must
        /// be true.
        /// </summary>
        private bool GetReportPrintVisibility()
        {
            if (config != null && config.PrintEnabled != null)
                return (bool)config.PrintEnabled;

            return
                (Settings & StiViewerSettings.ShowPrintButton) > 0 &&
                ShowReportPrint;
        }

        /// <summary>
        /// Opening another report is hidden while in cache mode unless config explicitly enables
        /// it.
        /// </summary>
        private bool GetReportOpenVisibility()
        {
            if (config != null && config.OpenEnabled != null)
                return (bool)config.OpenEnabled;

            return 
                (Settings & StiViewerSettings.ShowOpenButton) > 0 && 
                ShowReportOpen &&
                !IsCacheMode;
        }

        /// <summary>
        /// Save needs both its settings flag and ShowReportSave unless config overrides it.
        /// </summary>
        private bool GetReportSaveVisibility()
        {
            if (config != null && config.SaveEnabled != null)
                return (bool)config.SaveEnabled;

            return
                (Settings & StiViewerSettings.ShowSaveButton) > 0 &&
                ShowReportSave;
        }

        /// <summary>
        /// Send e-mail needs both its settings flag and ShowReportSendEMail unless config overrides
        /// it.
        /// </summary>
        private bool GetReportSendEMailVisibility()
        {
            if (config != null && config.SendEMailEnabled != null)
                return (bool)config.SendEMailEnabled;

            return
                (Settings & StiViewerSettings.ShowSendEMailButton) > 0 &&
                ShowReportSendEMail;
        }

        /// <summary>
        /// There is no Settings flag for this one. Only config, ShowReportSaveDocument and the
        /// cache-mode check decide.
        /// </summary>
        private bool GetSaveDocumentFileVisibility()
        {
            if (config != null && config.SaveDocumentFileEnabled != null)
                return (bool)config.SaveDocumentFileEnabled;

            return ShowReportSaveDocument && !IsCacheMode;
        }

        /// <summary>
        /// Same pattern as saving the document file: config, then ShowReportSendEMailDocument, then
        /// not in cache mode.
        /// </summary>
        private bool GetSendEMailDocumentFileVisibility()
        {
            if (config != null && config.SendEMailDocumentFileEnabled != null)
                return (bool)config.SendEMailDocumentFileEnabled;

            return ShowReportSendEMailDocument && !IsCacheMode;
        }

        /// <summary>
        /// Visibility of the editor button ignores whether editable components exist. That
        /// condition only affects whether it is enabled, in GetIsToolEditorEnabled.
        /// </summary>
        private bool GetToolEditorVisibility()
        {
            if (config != null && config.ToolEditorEnabled != null)
                return (bool)config.ToolEditorEnabled;

            return 
                (Settings & StiViewerSettings.ShowDesignButton) > 0 && 
                ShowToolEditor;
        }

        /// <summary>
        /// Without a config override, the signature button also needs at least one entry in
        /// signaturesList, so an empty list hides it even when both flags are on.
        /// </summary>
        private bool GetToolSignatureVisibility()
        {
            if (config != null && config.ToolSignatureEnabled != null)
                return (bool)config.ToolSignatureEnabled;

            return
                (Settings & StiViewerSettings.ShowSignatureButton) > 0 &&
                ShowSignature && signaturesList.Count > 0;
        }

        /// <summary>
        /// Find button visibility. Config wins, otherwise both the find flag and ShowToolFind must
        /// be true.
        /// </summary>
        private bool GetToolFindVisibility()
        {
            if (config != null && config.ToolFindEnabled != null)
                return (bool)config.ToolFindEnabled;

            return 
                (Settings & StiViewerSettings.ShowFindButton) > 0 &&
                ShowToolFind;
        }

        /// <summary>
        /// StiOptions.Viewer.Windows.ShowParametersButton, when set, takes precedence. There is no
        /// config check for parameters.
        /// </summary>
        private bool GetParametersVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowParametersButton != null)
                return (bool)StiOptions.Viewer.Windows.ShowParametersButton;

            return
                (Settings & StiViewerSettings.ShowParametersButton) > 0 &&
                ShowParameters;
        }

        /// <summary>
        /// Resources follow the same two-tier rule: the global option, then the settings flag and
        /// ShowResources.
        /// </summary>
        private bool GetResourcesVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowResourcesButton != null)
                return (bool)StiOptions.Viewer.Windows.ShowResourcesButton;

            return
                (Settings & StiViewerSettings.ShowResourcesButton) > 0 &&
                ShowResources;
        }

        /// <summary>
        /// The global ShowBookmarksPanel option, when set, decides alone. There is no config check
        /// here.
        /// </summary>
        private bool GetBookmarkVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowBookmarksPanel != null)
                return (bool)StiOptions.Viewer.Windows.ShowBookmarksPanel;

            return 
                (Settings & StiViewerSettings.ShowBookmarksButton) > 0 && 
                ShowBookmarks;
        }

        /// <summary>
        /// Three tiers: the global ShowThumbsPanel option, then config.ThumbsPanelEnabled, then the
        /// settings flag with ShowThumbnails.
        /// </summary>
        private bool GetThumbnailsVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowThumbsPanel != null)
                return (bool)StiOptions.Viewer.Windows.ShowThumbsPanel;

            if (config != null && config.ThumbsPanelEnabled != null)
                return (bool)config.ThumbsPanelEnabled;

            return 
                (Settings & StiViewerSettings.ShowThumbsButton) > 0 && 
                ShowThumbnails;
        }

        /// <summary>
        /// The global ShowEditorTool option controls all four page-editing buttons (New, Delete,
        /// Design, Size) at once and is checked before config.
        /// </summary>
        private bool GetPageNewVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowEditorTool != null)
                return (bool)StiOptions.Viewer.Windows.ShowEditorTool;

            if (config != null && config.PageNewEnabled != null)
                return (bool)config.PageNewEnabled;

            return
                ShowPageNew &&
                (Settings & StiViewerSettings.ShowPageNewButton) > 0 &&
                !IsCacheMode;
        }

        /// <summary>
        /// The cache check looks at the report's RenderedPages.CacheMode and comes after the global
        /// ShowEditorTool option, so that option set to true still shows Delete for a cached
        /// report. A config value cannot override the cache check.
        /// </summary>
        private bool GetPageDeleteVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowEditorTool != null)
                return (bool)StiOptions.Viewer.Windows.ShowEditorTool;

            if (CurrentReport != null && CurrentReport.RenderedPages.CacheMode)
                return false;

            if (config != null && config.PageDeleteEnabled != null)
                return (bool)config.PageDeleteEnabled;

            return
                (Settings & StiViewerSettings.ShowPageDeleteButton) > 0 &&
                ShowPageDelete;
        }

        /// <summary>
        /// Page Design is hidden in cache mode unless the global option or config says otherwise.
        /// </summary>
        private bool GetPageDesignVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowEditorTool != null)
                return (bool)StiOptions.Viewer.Windows.ShowEditorTool;

            if (config != null && config.PageDesignEnabled != null)
                return (bool)config.PageDesignEnabled;

            return
                ShowPageDesign && (Settings & StiViewerSettings.ShowPageDesignButton) > 0 &&
                !IsCacheMode;
        }

        /// <summary>
        /// Page Size follows the same precedence as Page Design.
        /// </summary>
        private bool GetPageSizeVisibility()
        {
            if (StiOptions.Viewer.Windows.ShowEditorTool != null)
                return (bool)StiOptions.Viewer.Windows.ShowEditorTool;

            if (config != null && config.PageSizeEnabled != null)
                return (bool)config.PageSizeEnabled;

            return
                ShowPageSize && (Settings & StiViewerSettings.ShowPageSizeButton) > 0 &&
                !IsCacheMode;
        }

        /// <summary>
        /// The four navigation buttons and the go-to box share the ShowPageControlPanel flag, and
        /// each also has its own config entry and Show property.
        /// </summary>
        private bool GetPageFirstVisibility()
        {
            if (config != null && config.FirstPageEnabled != null)
                return (bool)config.FirstPageEnabled;

            return 
                (Settings & StiViewerSettings.ShowPageControlPanel) > 0 && 
                ShowPageFirst;
        }

        private bool GetPagePreviousVisibility()
        {
            if (config != null && config.PreviousPageEnabled != null)
                return (bool)config.PreviousPageEnabled;

            return 
                (Settings & StiViewerSettings.ShowPageControlPanel) > 0 && 
                ShowPagePrevious;
        }

        private bool GetPageGoToVisibility()
        {
            if (config != null && config.PageControlEnabled != null)
                return (bool)config.PageControlEnabled;

            return
                (Settings & StiViewerSettings.ShowPageControlPanel) > 0 && 
                ShowPageGoTo;
        }

        private bool GetPageNextVisibility()
        {
            if (config != null && config.NextPageEnabled != null)
                return (bool)config.NextPageEnabled;

            return 
                (Settings & StiViewerSettings.ShowPageControlPanel) > 0 && 
                ShowPageNext;
        }

        private bool GetPageLastVisibility()
        {
            if (config != null && config.LastPageEnabled != null)
                return (bool)config.LastPageEnabled;

            return
                (Settings & StiViewerSettings.ShowPageControlPanel) > 0 && 
                ShowPageLast;
        }

        /// <summary>
        /// Config ToolFindEnabled, when set, also decides whether the find toolbar shows. A true
        /// value shows it even when the find tool is not activated. Otherwise the toolbar follows
        /// IsToolFindActivated.
        /// </summary>
        private bool GetFindToolBarVisibility()
        {
            if (config != null && config.ToolFindEnabled != null)
                return (bool)config.ToolFindEnabled;

            return
                IsToolFindActivated;
        }



        /// <summary>
        /// The whole main toolbar needs both the ShowToolbar flag and ShowMainToolBar unless config
        /// overrides it.
        /// </summary>
        private bool GetMainToolBarVisibility()
        {
            if (config != null && config.ToolbarEnabled != null)
                return (bool)config.ToolbarEnabled;

            return 
                (Settings & StiViewerSettings.ShowToolbar) > 0 && 
                ShowMainToolBar;
        }

        /// <summary>
        /// The zoom separator depends only on the zoom mode, not on which zoom buttons are visible.
        /// </summary>
        private bool GetZoomSeparatorVisibility()
        {
            return zoomMode == StiZoomMode.Advanced;
        }

        /// <summary>
        /// In Simple zoom mode the full-screen button is hidden before config is consulted, so
        /// config cannot bring it back there.
        /// </summary>
        private bool GetFullScreenVisibility()
        {
            if (zoomMode == StiZoomMode.Simple)
                return false;

            if (config != null && config.FullScreenEnabled != null)
                return (bool)config.FullScreenEnabled;

            return ShowFullScreen;
        }

        /// <summary>
        /// The zoom-button helpers check Simple mode first, then a single shared
        /// config.ZoomEnabled, then the zoom control panel flag with each button's own Show
        /// property.
        /// </summary>
        private bool GetZoomOnePageVisibility()
        {
            if (zoomMode == StiZoomMode.Simple)
                return false;

            if (config != null && config.ZoomEnabled != null)
                return (bool)config.ZoomEnabled;

            return 
                (Settings & StiViewerSettings.ShowZoomControlPanel) > 0 && 
                ShowZoomOnePage;
        }

        /// <summary>
        /// Two-pages zoom is offered only when PageViewMode is MultiplePages.
        /// </summary>
        private bool GetZoomTwoPagesVisibility()
        {
            if (zoomMode == StiZoomMode.Simple)
                return false;

            if (config != null && config.ZoomEnabled != null)
                return (bool)config.ZoomEnabled;

            return 
                (Settings & StiViewerSettings.ShowZoomControlPanel) > 0 && 
                ShowZoomTwoPages && 
                PageViewMode == StiPageViewMode.MultiplePages;
        }

        /// <summary>
        /// Page-width zoom is hidden in Simple mode, then follows the shared zoom config or the
        /// panel flag with ShowZoomPageWidth.
        /// </summary>
        private bool GetZoomPageWidthVisibility()
        {
            if (zoomMode == StiZoomMode.Simple)
                return false;

            if (config != null && config.ZoomEnabled != null)
                return (bool)config.ZoomEnabled;

            return
                (Settings & StiViewerSettings.ShowZoomControlPanel) > 0 && 
                ShowZoomPageWidth;
        }

        /// <summary>
        /// Like two-pages zoom, the multiple-pages zoom needs MultiplePages view mode.
        /// </summary>
        private bool GetZoomMultiplePagesVisibility()
        {
            if (zoomMode == StiZoomMode.Simple)
                return false;

            if (config != null && config.ZoomEnabled != null)
                return (bool)config.ZoomEnabled;

            return 
                (Settings & StiViewerSettings.ShowZoomControlPanel) > 0 && 
                ShowZoomMultiplePages &&
                PageViewMode == StiPageViewMode.MultiplePages;
        }

        /// <summary>
        /// The slider has no zoom-mode check, so it can show in both Simple and Advanced modes.
        /// </summary>
        private bool GetSliderZoomVisibility()
        {
            if (config != null && config.ZoomEnabled != null)
                return (bool)config.ZoomEnabled;

            return 
                (Settings & StiViewerSettings.ShowZoomControlPanel) > 0 && 
                ShowSliderZoom;
        }

        /// <summary>
        /// Reads the SliderZoomVisibility property, so it only reflects the current pass if the
        /// slider visibility was assigned first.
        /// </summary>
        private bool GetSliderZoomSeparatorVisibility()
        {
            return SliderZoomVisibility == Visibility.Visible && ShowSliderZoomSeparator;
        }

        /// <summary>
        /// Requires a non-null CurrentReport, which UpdateControlsState ensures by checking
        /// reportIsLoaded first. The button appears for the DotMatrix and StandardAndDotMatrix
        /// preview modes when ShowDotMatrixMode is true.
        /// </summary>
        private bool GetDotMatrixModeVisibility()
        {
            return (CurrentReport.PreviewMode == StiPreviewMode.DotMatrix || CurrentReport.PreviewMode == StiPreviewMode.StandardAndDotMatrix) && ShowDotMatrixMode;
        }

        /// <summary>
        /// Shown in Simple zoom mode, hidden in Advanced. No settings or config apply.
        /// </summary>
        private bool GetViewZoomModePageWidthVisibility()
        {
            if (zoomMode == StiZoomMode.Advanced)
                return false;

            return true;
        }

        private bool GetViewZoomModePageHeightVisibility()
        {
            if (zoomMode == StiZoomMode.Advanced)
                return false;

            return true;
        }

        /// <summary>
        /// The view mode helpers hide their button in Simple zoom mode, then use a per-button
        /// config value or the ShowPageViewModeButtons flag with the button's Show property.
        /// </summary>
        private bool GetViewModeSinglePageVisibility()
        {
            if (zoomMode == StiZoomMode.Simple)
                return false;

            if (config != null && config.PageViewModeSingleEnabled != null)
                return (bool)config.PageViewModeSingleEnabled;

            return
                (Settings & StiViewerSettings.ShowPageViewModeButtons) > 0 && 
                ShowViewModeSinglePage;
        }

        private bool GetViewModeContinuousVisibility()
        {
            if (zoomMode == StiZoomMode.Simple)
                return false;

            if (config != null && config.PageViewModeContinuousEnabled != null)
                return (bool)config.PageViewModeContinuousEnabled;

            return 
                (Settings & StiViewerSettings.ShowPageViewModeButtons) > 0 &&
                ShowViewModeContinuous;
        }

        private bool GetViewModeMultiplePagesVisibility()
        {
            if (zoomMode == StiZoomMode.Simple)
                return false;
            
            if (config != null && config.PageViewModeMultipleEnabled != null)
                return (bool)config.PageViewModeMultipleEnabled;

            return
                (Settings & StiViewerSettings.ShowPageViewModeButtons) > 0 &&
                ShowViewModeMultiplePages;
        }

        /// <summary>
        /// As with help, the close flag and ShowClose are joined with ||, so either one alone shows
        /// the button when config is silent.
        /// </summary>
        private bool GetCloseVisibility()
        {
            if (config != null && config.CloseEnabled != null)
                return (bool)config.CloseEnabled;

            return
                (Settings & StiViewerSettings.ShowCloseButton) > 0 || ShowClose;
        }

        /// <summary>
        /// Debounces bookmark rebuilding. Each call stops and detaches any pending timer and starts
        /// a fresh 100 ms one, so several calls within 100 ms produce a single rebuild after the
        /// last call.
        /// </summary>
        public void BuildBookmarks()
        {
            if (BuildBookmarksTimer != null)
            {
                BuildBookmarksTimer.Stop();
                // Detaching the handler before replacing the timer keeps a stopped timer from
                // firing into this control.
                BuildBookmarksTimer.Tick -= new EventHandler(BuildBookmarksTimerTick);
            }
            BuildBookmarksTimer = new DispatcherTimer();
            BuildBookmarksTimer.Interval = TimeSpan.FromMilliseconds(100);
            BuildBookmarksTimer.Tick += new EventHandler(BuildBookmarksTimerTick);
            BuildBookmarksTimer.Start();
        }

        /// <summary>
        /// Runs once per timer: it stops and detaches the timer and clears the field before
        /// building. The null check ignores a tick that arrives after the field was already
        /// cleared.
        /// </summary>
        void BuildBookmarksTimerTick(object sender, EventArgs e)
        {
            if (BuildBookmarksTimer == null) return;
            BuildBookmarksTimer.Stop();
            BuildBookmarksTimer.Tick -= new EventHandler(BuildBookmarksTimerTick);
            this.BuildBookmarksTimer = null;

            BuildBookmarksInternal();
        }

        /// <summary>
        /// Does nothing when there is no report or no bookmark root, so the previous tree stays in
        /// place. Otherwise it replaces the tree with a single root built by the helper that
        /// matches the engine version.
        /// </summary>
        private void BuildBookmarksInternal()
        {
            StiReport report = this.CurrentReport;

            if (report != null && report.Bookmark != null)
            {
                this.treeViewBookmarks.Items.Clear();
                if (report.EngineVersion == Engine.StiEngineVersion.EngineV2)
                    this.treeViewBookmarks.Items.Add(StiBookmarksV2Helper.GetTreeNodeFromBookmarks(report.Bookmark));
                else
                    this.treeViewBookmarks.Items.Add(StiBookmarksV1Helper.GetTreeNode(report.Bookmark));

                ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewBookmarks.Items[0]).IsExpanded = true;
                // Unless panel state is blocked or the report is rendering an interaction, the
                // bookmarks panel opens only when the root has at least one child. A report with
                // only the root node closes the panel.
                if (!blockBookmarkPanelState && !report.IsInteractionRendering)
                {
                    this.IsBookmarksActivated = this.treeViewBookmarks.Items.Count > 0 && ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewBookmarks.Items[0]).Items.Count > 0;
                }

                // Runs the full state pass so the checked state and panel visibility pick up the
                // new IsBookmarksActivated value.
                UpdateControlsState();
            }
        }

        /// <summary>
        /// Returns the first StiBookmarkVisual among the view's visuals, or null if there is none.
        /// </summary>
        StiBookmarkVisual GetBookmark()
        {
            return 
                (
                    from element in this.view.Visuals.OfType<StiBookmarkVisual>()                    
                    select element
                ).FirstOrDefault();
        }
    }
    #endregion
}
