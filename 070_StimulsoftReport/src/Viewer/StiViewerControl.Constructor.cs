/*
 * Holds the viewer control's state defaults and its constructor. The fields keep hashtables, find
 * and node helpers, paging and zoom values, and a set of show flags for toolbar items, most of
 * which start as true. The constructor builds the designer controls first and returns early in
 * design mode. It then wires static theme events, creates helper objects, themes, scales and
 * localizes the UI, and optionally clears keyboard shortcuts. It assigns the report only after
 * those steps, then finishes by loading the config and refreshing control state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Represents Viewer Control.
    /// </summary>
    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiApplyStyle, Stimulsoft.Base.Viewer.IStiViewerAccessor, Stimulsoft.Base.Drawing.IStiVisualThemeControl
    {
        #region Properties
        /// <summary>
        /// Gets a collection of reports.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiReport> Reports { get; } = new List<StiReport>();

        /// <summary>
        /// Created with the control so it is never null; hidden from designer serialization, so it
        /// is not written into form code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal SuperTooltip SuperToolTip { get; set; } = new SuperTooltip();

        /// <summary>
        /// Corner radius of drawn pages; default 8, hidden from both the property grid and designer
        /// serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal int PageBorderRadius { get; set; } = 8;

        /// <summary>
        /// Size of the drawn page shadow; default 7, hidden like the radius above.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal int PageShadowSize { get; set; } = 7;

        /// <summary>
        /// The initializer matches DefaultValue, so the designer writes this property into form
        /// code only when it is changed from "Viewer".
        /// </summary>
        [DefaultValue("Viewer")]
        [Category("Parameters")]
        public string CategoryInConfiguration { get; set; } = "Viewer";
        #endregion

        #region Fields
        /// <summary>
        /// Untyped Hashtable created empty at construction, so it is never null, but values must be
        /// cast when read.
        /// </summary>
        private Hashtable chartComponentToInteraction = new Hashtable();
        private StiNodesMemory nodesMemory = new StiNodesMemory();
        /// <summary>
        /// Its ProgressChanged event is wired to Find_ProgressChanged in the constructor.
        /// </summary>
        private StiFindHelper findHelper = new StiFindHelper();
        private Hashtable componentsMouseOver = new System.Collections.Hashtable();        
        /// <summary>
        /// Starts at Point.Empty, that is (0, 0).
        /// </summary>
        private Point lastPosition = Point.Empty;           
        private bool isEditableComponentsPresent = true;
        private bool isHorizontalScrollBarVisible = true;
        /// <summary>
        /// -1 means no page has yet been selected through a bookmark.
        /// </summary>
        private int lastIndexOfPageSelectedByBookmark = -1;
        /// <summary>
        /// These three untyped tables start empty and are never null after construction.
        /// </summary>
        private Hashtable reportsZooms = new System.Collections.Hashtable();
        private Hashtable reportsHScrollBars = new System.Collections.Hashtable();
        private Hashtable reportsVScrollBars = new System.Collections.Hashtable();
        /// <summary>
        /// Both start at 1, so the multiple-pages layout begins as one page across and one page
        /// down.
        /// </summary>
        private int zoomMultiplePagesByWidth = 1;
        private int zoomMultiplePagesByHeight = 1;
        /// <summary>
        /// Starts in continuous view at zoom 1.0, which is 100 percent.
        /// </summary>
        private StiPageViewMode pageViewMode = StiPageViewMode.Continuous;
        private double zoom = 1.0;
        
        /// <summary>
        /// Backing flags for toolbar items; each starts as true, so the item is shown until set
        /// otherwise.
        /// </summary>
        private bool showPrint = true;
        private bool showOpen = true;
        private bool showSave = true;

        /// <summary>
        /// Gets or sets a value which shows or hides the button SaveDocumentFile in the viewer component.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowSaveDocumentFile { get; set; } = true;

        /// <summary>
        /// Starts as true, like the other show flags.
        /// </summary>
        private bool showSendEMail = true;

        /// <summary>
        /// Gets or sets a value which shows or hides the button SendEMail in the viewer component.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowSendEMailDocumentFile { get; set; } = true;

        /// <summary>
        /// Panel and button show flags, all true by default.
        /// </summary>
        private bool showBookmarksPanel = true;
        private bool showParametersButton = true;
        private bool showResourcesButton = true;
        private bool showThumbsPanel = true;

        /// <summary>
        /// Gets or sets a value which shows or hides the button Select Tool in the viewer component.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        [Obsolete("'ShowSelectTool' property is obsolete. Report Viewer does not use more Select Tool.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool ShowSelectTool { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which shows or hides the button Hand Tool in the viewer component.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        [Obsolete("'ShowHandTool' property is obsolete. Report Viewer does not use more Hand Tool.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool ShowHandTool { get; set; } = true;

        /// <summary>
        /// Tool and zoom show flags, all true by default.
        /// </summary>
        private bool showEditor = true;
        private bool showSignature = true;
        private bool showFind = true;
        private bool showFullScreen = true;
        private bool showZoomOnePage = true;
        private bool showZoomTwoPages = true;
        private bool showZoomMultiplePages = true;
        private bool showZoomPageWidth = true;
        private bool showSliderZoom = true;

        /// <summary>
        /// Gets or sets a value which shows or hides the button ZoomIn in the viewer component.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        [Obsolete("Button 'ZoomIn' is not used more in Report Viewer.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool ShowZoomIn { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which shows or hides the button ZoomOut in the viewer component.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        [Obsolete("Button 'ZoomOut' is not used more in Report Viewer.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool ShowZoomOut { get; set; } = true;

        /// <summary>
        /// View-mode and page-navigation show flags, all true by default.
        /// </summary>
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


        /// <summary>
        /// Toolbar, scroll bar, status bar, context menu and export flags, all true by default.
        /// </summary>
        private bool showToolbar = true;
        private bool showHorScrollBar = true;
        private bool showVertScrollBar = true;
        private bool showStatusBar = true;
        private bool showContextMenu = true; 
        private bool showExport = true;
        /// <summary>
        /// Nullable and left null, unlike the flags around it, so "not set" can be told apart from
        /// an explicit true or false.
        /// </summary>
        private bool? showCloseButton;
        private bool showHelpButton = true;

        /// <summary>
        /// Created empty at construction, so it is never null.
        /// </summary>
        private List<StiElectronicSignature> signaturesList = new System.Collections.Generic.List<Stimulsoft.Report.Components.StiElectronicSignature>();
        #endregion

        #region Constructors
        /// <summary>
        /// report is given to InitializeToolBarOptions and later assigned to Report. When
        /// removeShortcuts is true, toolbar shortcuts are cleared just as they are when
        /// StiOptions.Viewer.DisableShortcutInViewer is set.
        /// </summary>
        public StiViewerControl(StiReport report, bool removeShortcuts)
        {
            // Every step below runs inside one try whose catch rethrows, so a failure in any step
            // skips all the steps after it and is passed on to the caller.
            // Keep the steps that others rely on as early as they are now.
            try
            {
                // Must stay first: it creates the tb* items, view, lbThumbs and the other child
                // controls that every later step dereferences.
                InitializeComponent();

                // Only writes a console message; construction continues either way.
                if (StiLicense.Key == null)
                    Console.WriteLine("You are using a trial version of the Stimulsoft product!");

                // In design mode the control stops here: no events are wired, no helpers are
                // created and no report is assigned.
                if (this.DesignMode) return;

                // These are static events reached through the type name, so the static event keeps
                // a reference to this control until its handlers are removed.
                StiUXTheme.ViewerIconSetChanged += Theme_ViewerIconSetChanged;
                StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;

                // Receives the report before Report is assigned further down.
                InitializeToolBarOptions(report);

                ReportTabHelper = new StiReportTabHelper(this);
                Parameters = new StiParametersAccessor(this);
                // FirstOrDefault gives null when no viewer config service is registered, so Config
                // can be null.
                Config = StiOptions.Services.ViewerConfig.FirstOrDefault();

                // Loads the default localization before Localize runs further down.
                StiOptions.Localization.LoadDefault();

                // Gives the child view and thumbnail list a back-reference to this control.
                view.ViewerControl = this;
                lbThumbs.viewerControl = this;

                // Theming, scaling and building the export menu happen before any shortcuts are
                // cleared or the report is assigned.
                DoTheming();
                DoScaling();
                InitExportMenu();

                // This depends only on the global option, not on removeShortcuts.
                if (!StiOptions.Appearance.ShowTooltipsHelp)
                    tbHelp.Shortcuts.Clear();

                // Runs if either the argument or the global option asks for it, and clears the
                // shortcut list of each listed toolbar item.
                if (removeShortcuts || StiOptions.Viewer.DisableShortcutInViewer)
                {
                    tbSaveDocumentFile.Shortcuts.Clear();
                    tbFindPrevious.Shortcuts.Clear();
                    tbFindNext.Shortcuts.Clear();
                    tbPageControl.Shortcuts.Clear();
                    tbSaveDocumentFile.Shortcuts.Clear();
                    tbPageNew.Shortcuts.Clear();
                    tbPageDelete.Shortcuts.Clear();
                    tbPageDesign.Shortcuts.Clear();
                    tbPageSize.Shortcuts.Clear();
                    tbPrint.Shortcuts.Clear();
                    tbOpen.Shortcuts.Clear();
                    tbSave.Shortcuts.Clear();
                    tbSendEMail.Shortcuts.Clear();
                    tbBookmarks.Shortcuts.Clear();
                    tbThumbs.Shortcuts.Clear();
                    tbParameters.Shortcuts.Clear();
                    tbResources.Shortcuts.Clear();
                    tbSignature.Shortcuts.Clear();
                    tbEditor.Shortcuts.Clear();
                    tbFind.Shortcuts.Clear();
                    tbZoomMultiplePages.Shortcuts.Clear();
                    tbZoomOnePage.Shortcuts.Clear();
                    tbZoomPageWidth.Shortcuts.Clear();
                    tbZoomTwoPages.Shortcuts.Clear();
                    tbFullScreen.Shortcuts.Clear();
                    tbDotMatrix.Shortcuts.Clear();
                    tbViewModeContinuous.Shortcuts.Clear();
                    tbViewModeMultiplePages.Shortcuts.Clear();
                    tbViewModeSinglePage.Shortcuts.Clear();
                    tbZoomPageWidth.Shortcuts.Clear();
                    tbZoomTwoPages.Shortcuts.Clear();
                    tbZoomOnePage.Shortcuts.Clear();
                    tbFullScreen.Shortcuts.Clear();
                }

                // Sets the single-page button's checked state directly, after the shortcut
                // handling.
                tbViewModeSinglePage.Checked = true;

                // Wheel events are taken on the control itself, not on the child view.
                this.MouseWheel += View_MouseWheel;
                // The handler runs later, when the control is first loaded, not during
                // construction.
                Load += This_FirstLoad;

                // The editor exists before Report is assigned.
                TextEditor = new StiTextEditor(this);

                // UserPaint, AllPaintingInWmPaint and DoubleBuffer together draw all painting in
                // WM_PAINT through a buffer to reduce flicker. ResizeRedraw repaints on resize,
                // and Opaque false keeps the background painted.
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.Opaque, false);

                // Assigned only after helpers, editor and styles exist, so code run by the setter
                // can use them.
                this.Report = report;

                // Runs after the default localization was loaded above.
                Localize();

                multiPagesUserControl.viewerControl = this;

                // Each tab shows its own close button on the right, while the strip-wide close
                // button is hidden.
                tabStripReports.CloseButtonOnTabsVisible = true;
                tabStripReports.CloseButtonVisible = false;
                tabStripReports.CloseButtonPosition = eTabCloseButtonPosition.Right;

                // Called after Report is set, so the page counter reflects the assigned report.
                RefreshPageNofM();

                // Find progress is wired to the helper created in the field initializer.
                findHelper.ProgressChanged += Find_ProgressChanged;

                // Style, then config, then control state: UpdateControlsState runs last so it sees
                // the loaded config.
                ApplyStyle();
                LoadConfig();
                UpdateControlsState();

                // The option is read only once, here; turning it on after construction does not
                // wire drag and drop.
                if (StiOptions.Viewer.AllowUseDragDrop)
                {
                    this.AllowDrop = true;
                    this.DragDrop += This_DragDrop;
                    this.DragOver += This_DragOver;
                }
            }
            catch
            {
                // A bare throw keeps the original stack trace of the failing step.
                throw;
            }
        }
        #endregion
    }
}
