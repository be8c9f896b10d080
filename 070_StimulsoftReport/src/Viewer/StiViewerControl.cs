using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Theme;
using Stimulsoft.Base.Viewer;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Viewer;

/// <summary>
/// Represents a control for displaying reports.
/// </summary>
public partial class StiViewerControl : UserControl,
    IStiViewerControl,
    IStiApplyStyle,
    IStiViewerAccessor,
    IStiVisualThemeControl
{
    #region Properties

    #region Reports

    /// <summary>
    /// Returns reports collection.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<StiReport> Reports { get; } = [];

    #endregion

    #region StiSuperToolTip

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal SuperTooltip SuperToolTip { get; set; } = new SuperTooltip();

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    internal int PageBorderRadius { get; set; } = 8;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    internal int PageShadowSize { get; set; } = 7;

    #endregion

    #region Config file

    [DefaultValue("Viewer")]
    [Category("Parameters")]
    public string CategoryInConfiguration { get; set; } = "Viewer";

    #endregion

    #region Variables

    private Hashtable chartComponentToInteraction = new Hashtable();

    private StiNodesMemory nodesMemory = new StiNodesMemory(false);

    private StiFindHelper findHelper = new StiFindHelper();

    private Hashtable componentsMouseOver = new Hashtable();

    private Point lastPosition = Point.Empty;

    private bool isEditableComponentsPresent = true;

    private bool isHorizontalScrollBarVisible = true;

    private int lastIndexOfPageSelectedByBookmark = -1;

    private Hashtable reportsZooms = new Hashtable();

    private Hashtable reportsHScrollBars = new Hashtable();

    private Hashtable reportsVScrollBars = new Hashtable();

    private int zoomMultiplePagesByWidth = 1;

    private int zoomMultiplePagesByHeight = 1;

    private StiPageViewMode pageViewMode = StiPageViewMode.MultiplePages;

    private double zoom = 1;

    private List<StiElectronicSignature> signaturesList = new List<StiElectronicSignature>();

    #endregion

    #region Buttons

    private bool showPrint = true;

    private bool showOpen = true;

    private bool showSave = true;
    [Category("Parameters")]
    [DefaultValue(true)]
    public bool ShowSaveDocumentFile { get; set; } = true;

    private bool showSendEMail = true;
    [Category("Parameters")]
    [DefaultValue(true)]
    public bool ShowSendEMailDocumentFile { get; set; } = true;

    private bool showBookmarksPanel = true;

    private bool showParametersButton = true;

    private bool showResourcesButton = true;

    private bool showThumbsPanel = true;
    [Category("Parameters")]
    [DefaultValue(true)]
    [Browsable(false)]
    [Obsolete("'ShowSelectTool' property is obsolete. Report Viewer does not use more Select Tool.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool ShowSelectTool { get; set; } = true;

    [Category("Parameters")]
    [DefaultValue(true)]
    [Browsable(false)]
    [Obsolete("'ShowHandTool' property is obsolete. Report Viewer does not use more Hand Tool.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool ShowHandTool { get; set; } = true;

    private bool showEditor = true;

    private bool showSignature = true;

    private bool showFind = true;

    private bool showFullScreen = true;

    private bool showZoomOnePage = true;

    private bool showZoomTwoPages = true;

    private bool showZoomMultiplePages = true;

    private bool showZoomPageWidth = true;

    private bool showSliderZoom = true;
    [Category("Parameters")]
    [DefaultValue(true)]
    [Browsable(false)]
    [Obsolete("Button 'ZoomIn' is not used more in Report Viewer.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool ShowZoomIn { get; set; } = true;
    [Category("Parameters")]
    [DefaultValue(true)]
    [Browsable(false)]
    [Obsolete("Button 'ZoomOut' is not used more in Report Viewer.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool ShowZoomOut { get; set; } = true;

    private bool showPageViewMode = true;

    private bool showViewModeContinuous = true;

    private bool showViewModeMultiplePages = true;

    private bool showDotMatrixModeButton = true;

    private bool showPageControl = true;

    private bool showFirstPage = true;

    private bool showPreviousPage = true;

    private bool showNextPage = true;

    private bool showLastPage = true;

    private bool showPageNew = true;

    private bool showPageDelete = true;

    private bool showPageDesign = true;

    private bool showPageSize = true;
    #endregion

    #region Panels

    private bool showToolbar = true;

    private bool showHorScrollBar = true;

    private bool showVertScrollBar = true;

    private bool showStatusBar = true;

    private bool showContextMenu = true;

    private bool showHelpButton = true;
    #endregion

    #endregion

    #region Methods
    public StiViewerControl(StiReport report, bool removeShortcuts)
    {
        try
        {
            InitializeComponent();

#if !NETSTANDARD
            StiReasonAnalyzer.WriteToConsole(StiLicensePlatform.Framework);
#else
            StiReasonAnalyzer.WriteToConsole(StiLicensePlatform.NetCore);
#endif
            if (this.DesignMode)
                return;

            StiUXTheme.ViewerIconSetChanged += Theme_ViewerIconSetChanged;
            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;

            InitializeToolBarOptions(report);

            this.ReportTabHelper = new StiReportTabHelper(this);
            this.Parameters = new StiParametersAccessor(this);

            this.Config = StiOptions.Services.ViewerConfig.FirstOrDefault();

            StiOptions.Localization.LoadDefault();

            this.view.ViewerControl = this;
            this.lbThumbs.viewerControl = this;

            DoTheming();
            DoScaling();

            InitExportMenu();

            if (!StiOptions.Appearance.ShowTooltipsHelp)
                this.tbHelp.Shortcuts.Clear();

            if (removeShortcuts || StiOptions.Viewer.DisableShortcutInViewer)
            {
                this.tbSaveDocumentFile.Shortcuts.Clear();
                this.tbFindPrevious.Shortcuts.Clear();
                this.tbFindNext.Shortcuts.Clear();
                this.tbPageControl.Shortcuts.Clear();
                this.tbSaveDocumentFile.Shortcuts.Clear();
                this.tbPageNew.Shortcuts.Clear();
                this.tbPageDelete.Shortcuts.Clear();
                this.tbPageDesign.Shortcuts.Clear();
                this.tbPageSize.Shortcuts.Clear();
                this.tbPrint.Shortcuts.Clear();
                this.tbOpen.Shortcuts.Clear();
                this.tbSave.Shortcuts.Clear();
                this.tbSendEMail.Shortcuts.Clear();
                this.tbBookmarks.Shortcuts.Clear();
                this.tbThumbs.Shortcuts.Clear();
                this.tbParameters.Shortcuts.Clear();
                this.tbResources.Shortcuts.Clear();
                this.tbSignature.Shortcuts.Clear();
                this.tbEditor.Shortcuts.Clear();
                this.tbFind.Shortcuts.Clear();
                this.tbZoomMultiplePages.Shortcuts.Clear();
                this.tbZoomOnePage.Shortcuts.Clear();
                this.tbZoomPageWidth.Shortcuts.Clear();
                this.tbZoomTwoPages.Shortcuts.Clear();
                this.tbFullScreen.Shortcuts.Clear();
                this.tbDotMatrix.Shortcuts.Clear();
                this.tbViewModeContinuous.Shortcuts.Clear();
                this.tbViewModeMultiplePages.Shortcuts.Clear();
                this.tbViewModeSinglePage.Shortcuts.Clear();
                this.tbZoomPageWidth.Shortcuts.Clear();
                this.tbZoomTwoPages.Shortcuts.Clear();
                this.tbZoomOnePage.Shortcuts.Clear();
                this.tbFullScreen.Shortcuts.Clear();
            }

            this.tbViewModeSinglePage.Checked = true;

            this.MouseWheel += View_MouseWheel;
            this.Load += This_FirstLoad;

            this.TextEditor = new StiTextEditor(this);

            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.Opaque, false);

            this.Report = report;
            Localize();
            this.multiPagesUserControl.viewerControl = this;

            this.tabStripReports.CloseButtonOnTabsVisible = true;
            this.tabStripReports.CloseButtonVisible = false;
            this.tabStripReports.CloseButtonPosition = eTabCloseButtonPosition.Right;

            this.RefreshPageNofM();
            findHelper.ProgressChanged += Find_ProgressChanged;
            ApplyStyle();

            LoadConfig();
            UpdateControlsState();

            if (StiOptions.Viewer.AllowUseDragDrop)
            {
                this.AllowDrop = true;
                DragDrop += This_DragDrop;
                DragOver += This_DragOver;
            }
        }
        catch
        {
            StiUXTheme.ViewerIconSetChanged -= Theme_ViewerIconSetChanged;
            StiUXTheme.ThemeChanged -= StiUXTheme_ThemeChanged;
            throw;
        }
    }
    #endregion
}
