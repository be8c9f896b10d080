/*
 * Holds the visibility state of the viewer's toolbar and panel elements, along with per-report
 * bookkeeping fields and the constructors that build the control. Each Visibility or
 * ScrollBarVisibility property is a thin wrapper that reads and writes a dependency property
 * through GetValue and SetValue. The value therefore lives in the WPF property system, where
 * styles and bindings can see it. Beside these sit plain boolean show flags, all starting true.
 * The two constructors meet in one setup sequence: it loads the theme, config service and
 * localization, builds the XAML tree, optionally strips keyboard shortcuts, then attaches the
 * report and applies theme, configuration, thumbnails, control state and zoom in that order.
 */
namespace Stimulsoft.Report.Viewer
{
	#region using
	using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Collections.Generic;
    using Stimulsoft.Report.Xbap;
    using Stimulsoft.Report.Wpf;
	#endregion
	
    public partial class StiWpfViewerControl : System.Windows.Controls.UserControl, IStiViewerControl, IStiParentPopup, IStiThemeCustom
    {
        #region Properties

        #region ShowReportPrint
        /// <summary>
        /// Starts true, like every show flag in this region, so a freshly built viewer begins with
        /// the flag set until configuration or caller code changes it.
        /// </summary>
        private bool showReportPrint = true;
        #endregion

        #region ShowReportOpen
        private bool showReportOpen = true;
        #endregion

        #region ShowReportSave
        private bool showReportSave = true;
        #endregion

        #region ShowReportSendEMail
        private bool showReportSendEMail = true;
        #endregion

        #region ShowReportSaveDocument
        private bool showReportSaveDocument = true;
        #endregion

        #region ShowReportSendEMailDocument
        private bool showReportSendEMailDocument = true;
        #endregion

        #region ReportSendEMailMetafileVisibility
        /// <summary>
        /// Browsable(false) keeps the property out of the designer's property grid, and
        /// DesignerSerializationVisibility.Hidden stops the designer from writing it into generated
        /// code. Its value is therefore set only at run time or from XAML.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility ReportSendEMailMetafileVisibility
        {
            // GetValue returns object, so the result is unboxed to Visibility. Until something
            // sets it, the getter yields the dependency property's default value or any value
            // supplied by a style or binding.
            get
            {
                return (Visibility)GetValue(ReportSendEMailMetafileVisibilityProperty);
            }
            // Bindings, styles and XAML write the dependency property directly with SetValue and
            // skip this CLR setter. Any logic added here would run only for assignments made from
            // code.
            set
            {
                SetValue(ReportSendEMailMetafileVisibilityProperty, value);
            }
        }
        #endregion

        #region ReportSendEMailSvgVisibility
        /// <summary>
        /// Same designer attributes as the other visibility wrappers: hidden from the property grid
        /// and never serialized by the designer.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility ReportSendEMailSvgVisibility
        {
            get
            {
                return (Visibility)GetValue(ReportSendEMailSvgVisibilityProperty);
            }
            // Value can be Visible, Hidden or Collapsed. Hidden keeps the element's layout space,
            // while Collapsed gives it up.
            set
            {
                SetValue(ReportSendEMailSvgVisibilityProperty, value);
            }
        }
        #endregion

        #region ReportSendEMailSvgzVisibility
        /// <summary>
        /// Wrapper over its own dependency property, separate from the other send-email visibility
        /// values, so each can be shown or hidden on its own.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility ReportSendEMailSvgzVisibility
        {
            get
            {
                return (Visibility)GetValue(ReportSendEMailSvgzVisibilityProperty);
            }
            set
            {
                SetValue(ReportSendEMailSvgzVisibilityProperty, value);
            }
        }
        #endregion


        #region ShowPageNew
        /// <summary>
        /// Starts true, so the flag is set until the viewer is configured otherwise.
        /// </summary>
        private bool showPageNew = true;
        #endregion

        #region ShowPageDelete
        private bool showPageDelete = true;
        #endregion

        #region ShowPageDesign
        private bool showPageDesign = true;
        #endregion

        #region ShowPageSize
        private bool showPageSize = true;
        #endregion

        #region PageNewVisibility
        /// <summary>
        /// Stores its value in the property system, so a trigger or binding that targets the
        /// dependency property overrides what the setter last wrote, following WPF value
        /// precedence.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility PageNewVisibility
        {
            get
            {
                return (Visibility)GetValue(PageNewVisibilityProperty);
            }
            set
            {
                SetValue(PageNewVisibilityProperty, value);
            }
        }
        #endregion

        #region PageDeleteVisibility
        /// <summary>
        /// The attribute order here differs from neighbouring properties, but attribute order has
        /// no effect; the result is the same as for the other wrappers.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility PageDeleteVisibility
        {
            get
            {
                return (Visibility)GetValue(PageDeleteVisibilityProperty);
            }
            set
            {
                SetValue(PageDeleteVisibilityProperty, value);
            }
        }
        #endregion

        #region PageSizeVisibility
        /// <summary>
        /// Reading returns whatever value currently wins in the property system, which may be a
        /// local value, a style setter or a default.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility PageSizeVisibility
        {
            get
            {
                return (Visibility)GetValue(PageSizeVisibilityProperty);
            }
            set
            {
                SetValue(PageSizeVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowPageFirst
        /// <summary>
        /// One of five page-navigation flags in this region, each starting true.
        /// </summary>
        private bool showPageFirst = true;
        #endregion

        #region ShowPagePrevious
        private bool showPagePrevious = true;
        #endregion

        #region ShowPageGoTo
        private bool showPageGoTo = true;
        #endregion

        #region ShowPageNext
        private bool showPageNext = true;
        #endregion

        #region ShowPageLast
        private bool showPageLast = true;
        #endregion

        #region PageFirstVisibility
        /// <summary>
        /// Uses the same pattern as the other wrappers: a typed CLR accessor over a dependency
        /// property, hidden from the designer.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility PageFirstVisibility
        {
            get
            {
                return (Visibility)GetValue(PageFirstVisibilityProperty);
            }
            set
            {
                SetValue(PageFirstVisibilityProperty, value);
            }
        }
        #endregion

        #region PagePreviousVisibility
        /// <summary>
        /// A cast failure in the getter would raise InvalidCastException, so the dependency
        /// property must hold a Visibility value.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility PagePreviousVisibility
        {
            get
            {
                return (Visibility)GetValue(PagePreviousVisibilityProperty);
            }
            set
            {
                SetValue(PagePreviousVisibilityProperty, value);
            }
        }
        #endregion

        #region PageGoToVisibility
        /// <summary>
        /// Public wrapper, so code outside the control can hide or show this element at run time by
        /// assigning Visibility.Collapsed or Visibility.Visible.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility PageGoToVisibility
        {
            get
            {
                return (Visibility)GetValue(PageGoToVisibilityProperty);
            }
            set
            {
                SetValue(PageGoToVisibilityProperty, value);
            }
        }
        #endregion

        #region PageNextVisibility
        /// <summary>
        /// Same get/set pair as its siblings; only the dependency property it targets differs.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility PageNextVisibility
        {
            get
            {
                return (Visibility)GetValue(PageNextVisibilityProperty);
            }
            set
            {
                SetValue(PageNextVisibilityProperty, value);
            }
        }
        #endregion

        #region PageLastVisibility
        /// <summary>
        /// Setting the same value twice is harmless, because SetValue just stores it again.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility PageLastVisibility
        {
            get
            {
                return (Visibility)GetValue(PageLastVisibilityProperty);
            }
            set
            {
                SetValue(PageLastVisibilityProperty, value);
            }
        }
        #endregion

        #region BookmarksVisibility
        /// <summary>
        /// Unlike most wrappers in this region, this property is private. Only code inside this
        /// class reaches it through the wrapper, and the designer attributes matter little on a
        /// non-public member.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        private Visibility BookmarksVisibility
        {
            get
            {
                return (Visibility)GetValue(BookmarksVisibilityProperty);
            }
            set
            {
                SetValue(BookmarksVisibilityProperty, value);
            }
        }
        #endregion

        #region ThumbnailsVisibility
        /// <summary>
        /// Private like the bookmarks wrapper, so outside code has no CLR accessor for this value.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        private Visibility ThumbnailsVisibility
        {
            get
            {
                return (Visibility)GetValue(ThumbnailsVisibilityProperty);
            }
            set
            {
                SetValue(ThumbnailsVisibilityProperty, value);
            }
        }
        #endregion

        #region ParametersVisibility
        /// <summary>
        /// Third private wrapper in this group; it is read and written only from inside the class.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        private Visibility ParametersVisibility
        {
            get
            {
                return (Visibility)GetValue(ParametersVisibilityProperty);
            }
            set
            {
                SetValue(ParametersVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowToolFind
        /// <summary>
        /// Starts true, so the flag is set when the viewer is first built.
        /// </summary>
        private bool showToolFind = true;
        #endregion

        #region ShowToolEditor
        private bool showToolEditor = true;
        #endregion

        #region ToolFindVisibility
        /// <summary>
        /// Public wrapper over its dependency property, so callers can collapse or show the element
        /// through code.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility ToolFindVisibility
        {
            get
            {
                return (Visibility)GetValue(ToolFindVisibilityProperty);
            }
            set
            {
                SetValue(ToolFindVisibilityProperty, value);
            }
        }
        #endregion

        #region ToolEditorInRibbonVisibility
        /// <summary>
        /// Separate dependency property from the plain tool-find value, so each is set on its own.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility ToolEditorInRibbonVisibility
        {
            get
            {
                return (Visibility)GetValue(ToolEditorInRibbonVisibilityProperty);
            }
            set
            {
                SetValue(ToolEditorInRibbonVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowViewModeSinglePage
        /// <summary>
        /// The three view-mode flags each start true, so all of them are set when the viewer is
        /// first built.
        /// </summary>
        private bool showViewModeSinglePage = true;
        #endregion

        #region ShowViewModeContinuous
        private bool showViewModeContinuous = true;
        #endregion

        #region ShowViewModeMultiplePages
        private bool showViewModeMultiplePages = true;
        #endregion

        #region ViewModeSinglePageVisibility
        /// <summary>
        /// Same wrapper pattern: the getter unboxes the stored object and the setter writes the
        /// local value.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility ViewModeSinglePageVisibility
        {
            get
            {
                return (Visibility)GetValue(ViewModeSinglePageVisibilityProperty);
            }
            set
            {
                SetValue(ViewModeSinglePageVisibilityProperty, value);
            }
        }
        #endregion

        #region ViewModeContinuousVisibility
        /// <summary>
        /// A local value written here outranks style setters but is still overridden by active
        /// triggers and animations, as usual in WPF.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility ViewModeContinuousVisibility
        {
            get
            {
                return (Visibility)GetValue(ViewModeContinuousVisibilityProperty);
            }
            set
            {
                SetValue(ViewModeContinuousVisibilityProperty, value);
            }
        }
        #endregion

        #region ViewModeMultiplePagesVisibility
        /// <summary>
        /// Wrapper over the dependency property named in the getter and setter; no other logic runs
        /// on access.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility ViewModeMultiplePagesVisibility
        {
            get
            {
                return (Visibility)GetValue(ViewModeMultiplePagesVisibilityProperty);
            }
            set
            {
                SetValue(ViewModeMultiplePagesVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowFullScreen
        /// <summary>
        /// Starts true along with the other show flags.
        /// </summary>
        private bool showFullScreen = true;
        #endregion

        #region FullScreenVisibility
        /// <summary>
        /// Designer-hidden wrapper; assigning Collapsed removes the element from layout.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility FullScreenVisibility
        {
            get
            {
                return (Visibility)GetValue(FullScreenVisibilityProperty);
            }
            set
            {
                SetValue(FullScreenVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowZoomOnePage
        /// <summary>
        /// Four zoom flags plus the slider flag follow, each starting true.
        /// </summary>
        private bool showZoomOnePage = true;
        #endregion

        #region ShowZoomTwoPages
        private bool showZoomTwoPages = true;
        #endregion

        #region ShowZoomMultiplePages
        private bool showZoomMultiplePages = true;
        #endregion

        #region ShowZoomPageWidth
        private bool showZoomPageWidth = true;
        #endregion

        #region ShowSliderZoom
        private bool showSliderZoom = true;
        #endregion

        #region ZoomOnePageVisibility
        /// <summary>
        /// Typed accessor for its dependency property; the value is unboxed on every read.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility ZoomOnePageVisibility
        {
            get
            {
                return (Visibility)GetValue(ZoomOnePageVisibilityProperty);
            }
            set
            {
                SetValue(ZoomOnePageVisibilityProperty, value);
            }
        }
        #endregion

        #region ZoomTwoPagesVisibility
        /// <summary>
        /// Same pattern as the other zoom visibility wrappers.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility ZoomTwoPagesVisibility
        {
            get
            {
                return (Visibility)GetValue(ZoomTwoPagesVisibilityProperty);
            }
            set
            {
                SetValue(ZoomTwoPagesVisibilityProperty, value);
            }
        }
        #endregion

        #region ZoomMultiplePagesVisibility
        /// <summary>
        /// Reads and writes only its own dependency property; no other state changes.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility ZoomMultiplePagesVisibility
        {
            get
            {
                return (Visibility)GetValue(ZoomMultiplePagesVisibilityProperty);
            }
            set
            {
                SetValue(ZoomMultiplePagesVisibilityProperty, value);
            }
        }
        #endregion

        #region ZoomPageWidthVisibility
        /// <summary>
        /// Page-width zoom visibility is stored like the other zoom values.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility ZoomPageWidthVisibility
        {
            get
            {
                return (Visibility)GetValue(ZoomPageWidthVisibilityProperty);
            }
            set
            {
                SetValue(ZoomPageWidthVisibilityProperty, value);
            }
        }
        #endregion

        #region SliderZoomVisibility
        /// <summary>
        /// Wrapper for the slider's visibility, matching the other zoom wrappers.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility SliderZoomVisibility
        {
            get
            {
                return (Visibility)GetValue(SliderZoomVisibilityProperty);
            }
            set
            {
                SetValue(SliderZoomVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowDotMatrixMode
        /// <summary>
        /// Starts true.
        /// </summary>
        private bool showDotMatrixMode = true;
        #endregion

        #region DotMatrixModeVisibility
        /// <summary>
        /// Plain wrapper; the getter and setter touch only this dependency property.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility DotMatrixModeVisibility
        {
            get
            {
                return (Visibility)GetValue(DotMatrixModeVisibilityProperty);
            }
            set
            {
                SetValue(DotMatrixModeVisibilityProperty, value);
            }
        }
        #endregion

        #region CloseVisibility
        /// <summary>
        /// No boolean flag of the same stem sits next to this wrapper, so the dependency property
        /// holds its only state here.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility CloseVisibility
        {
            get
            {
                return (Visibility)GetValue(CloseVisibilityProperty);
            }
            set
            {
                SetValue(CloseVisibilityProperty, value);
            }
        }
        #endregion

        #region MainToolBarVisibility
        /// <summary>
        /// Like the close wrapper, this has no neighbouring flag in this region; the state lives
        /// only in the dependency property.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility MainToolBarVisibility
        {
            get
            {
                return (Visibility)GetValue(MainToolBarVisibilityProperty);
            }
            set
            {
                SetValue(MainToolBarVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowStatusBar
        /// <summary>
        /// Starts true.
        /// </summary>
        private bool showStatusBar = true;
        #endregion

        #region StatusBarVisibility
        /// <summary>
        /// Wrapper over the status bar's visibility dependency property.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility StatusBarVisibility
        {
            get
            {
                return (Visibility)GetValue(StatusBarVisibilityProperty);
            }
            set
            {
                SetValue(StatusBarVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowContextMenu
        /// <summary>
        /// Starts true.
        /// </summary>
        private bool showContextMenu = true;
        #endregion

        #region FindToolBarVisibility
        /// <summary>
        /// Public wrapper, so callers can show or collapse the find toolbar from code.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Visibility FindToolBarVisibility
        {
            get
            {
                return (Visibility)GetValue(FindToolBarVisibilityProperty);
            }
            set
            {
                SetValue(FindToolBarVisibilityProperty, value);
            }
        }
        #endregion

        #region ContextMenuVisibility
        /// <summary>
        /// Same get/set pattern; only the target dependency property differs.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public Visibility ContextMenuVisibility
        {
            get
            {
                return (Visibility)GetValue(ContextMenuVisibilityProperty);
            }
            set
            {
                SetValue(ContextMenuVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowHorScrollBar
        /// <summary>
        /// The two scroll bar flags both start true.
        /// </summary>
        private bool showHorScrollBar = true;
        #endregion

        #region ShowVertScrollBar
        private bool showVertScrollBar = true;
        #endregion

        #region HorScrollBarVisibility
        /// <summary>
        /// Typed as ScrollBarVisibility, not Visibility, so valid values are Disabled, Auto, Hidden
        /// and Visible, and the getter casts to that type.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ScrollBarVisibility HorScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)GetValue(HorScrollBarVisibilityProperty);
            }
            set
            {
                SetValue(HorScrollBarVisibilityProperty, value);
            }
        }
        #endregion

        #region VertScrollBarVisibility
        /// <summary>
        /// Vertical counterpart of the horizontal scroll bar wrapper, with the same value type and
        /// cast.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public ScrollBarVisibility VertScrollBarVisibility
        {
            get
            {
                return (ScrollBarVisibility)GetValue(VertScrollBarVisibilityProperty);
            }
            set
            {
                SetValue(VertScrollBarVisibilityProperty, value);
            }
        }
        #endregion

        #region ShowMainToolBar
        /// <summary>
        /// Starts true.
        /// </summary>
        private bool showMainToolBar = true;
        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// Both panel flags start true.
        /// </summary>
        private bool showBookmarks = true;
        private bool showThumbnails = true;
        /// <summary>
        /// Created here so the list exists before the constructor assigns Report.
        /// </summary>
        private List<StiReport> reports = new List<StiReport>();

        /// <summary>
        /// Default category string, set at construction time.
        /// </summary>
        private string categoryInConfiguration = "WPFViewer";
        /// <summary>
        /// The viewer starts in MultiplePages mode until something else changes it.
        /// </summary>
        private StiPageViewMode pageViewMode = StiPageViewMode.MultiplePages;

        /// <summary>
        /// Non-generic Hashtable, so keys and values are typed object and lookups must cast the
        /// result.
        /// </summary>
        private Hashtable highlights = new Hashtable();
        private Hashtable componentsMouseOver = new Hashtable();

        /// <summary>
        /// Starts true before any report has been examined.
        /// </summary>
        private bool isEditableComponentsPresent = true;

        /// <summary>
        /// Starts at the origin, (0, 0).
        /// </summary>
        private System.Windows.Point lastPosition = new System.Windows.Point(0, 0);
        /// <summary>
        /// Created eagerly so the constructor can subscribe to its ProgressChanged event before any
        /// report is loaded.
        /// </summary>
        private StiFindHelper findHelper = new StiFindHelper();
        /// <summary>
        /// Starts true.
        /// </summary>
        private bool changeZoomWithAnimation = true;

        /// <summary>
        /// These three tables are non-generic, so entries come back as object and must be cast by
        /// the code that reads them.
        /// </summary>
        private Hashtable reportsZooms = new Hashtable();
        private Hashtable reportsHScrollBars = new Hashtable();
        private Hashtable reportsVScrollBars = new Hashtable();

        /// <summary>
        /// Both counts start at 1.
        /// </summary>
        private int zoomMultiplePagesByWidth = 1;
        private int zoomMultiplePagesByHeight = 1;
        /// <summary>
        /// Starts at -1, a value distinct from any zero-based index.
        /// </summary>
        private int selectedCurrentPrintPage = -1;
        /// <summary>
        /// Starts at 1.0.
        /// </summary>
        private double zoom = 1d;
        #endregion

        #region Constructors
        /// <summary>
        /// Chains to the report constructor with null, so every instance goes through the same
        /// setup sequence.
        /// </summary>
        public StiWpfViewerControl()
            : this(null)
        {
        }

        /// <summary>
        /// Runs the full setup. The report may be null, in which case Report is assigned null at
        /// the end of the sequence.
        /// </summary>
        public StiWpfViewerControl(StiReport report)
        {
            // Writes this instance into a static member, so each new viewer replaces whatever
            // instance was stored there before.
            StiWindow.StaticParentPopup = this;
            StiThemesHelper.LoadTheme(this);

            // The as cast yields null instead of throwing when the service is absent or of another
            // type.
            this.config = StiConfig.Services.GetService(typeof(StiViewerConfigService)) as StiViewerConfigService;

            StiConfig.LoadDefaultLocalization();

            // Builds the XAML-declared elements. The steps below use named elements such as
            // scrollViewer, so they must run after this call.
            InitializeComponent();

            // Clearing InputGestures removes only the keyboard shortcuts tied to each command. The
            // commands themselves remain and can still be invoked from buttons or code.
            if (StiOptions.Viewer.DisableShortcutInViewer)
            {
                ReportPrintCommand.InputGestures.Clear();
                ReportOpenCommand.InputGestures.Clear();

                PageNewCommand.InputGestures.Clear();
                PageDeleteCommand.InputGestures.Clear();
                PageSizeCommand.InputGestures.Clear();
                PageGoToCommand.InputGestures.Clear();

                BookmarksSwitchCommand.InputGestures.Clear();
                ThumbnailsSwitchCommand.InputGestures.Clear();
                ToolFindSwitchCommand.InputGestures.Clear();
                ToolEditorSwitchCommand.InputGestures.Clear();

                FullScreenCommand.InputGestures.Clear();

                ZoomOnePageCommand.InputGestures.Clear();
                ZoomTwoPagesCommand.InputGestures.Clear();
                ZoomPageWidthCommand.InputGestures.Clear();

                DotMatrixModeCommand.InputGestures.Clear();

                ViewModeSinglePageCommand.InputGestures.Clear();
                ViewModeContinuousCommand.InputGestures.Clear();
                ViewModeMultiplePagesCommand.InputGestures.Clear();

                FindCommand.InputGestures.Clear();
                FindPreviousCommand.InputGestures.Clear();
            }

            // Registers scrollViewer in this control's name scope under its own Name, so name
            // lookups resolve it. RegisterName throws if that name is already registered in the
            // scope.
            this.RegisterName(scrollViewer.Name, scrollViewer);

            this.textEditor = new StiTextEditor(this);

            // Runs before Report is assigned, so it first works against the state built by the
            // constructor up to this point.
            RefreshPageNofM();

            // The handler is attached before Report is assigned, so find progress raised from then
            // on reaches OnFindProgressChanged.
            findHelper.ProgressChanged += new StiProgressChangedEventHandler(OnFindProgressChanged);

            // Assigned only after the text editor, find helper subscription and page counter
            // exist.
            this.Report = report;

            // The theme applied here follows the earlier LoadTheme call and the construction of
            // the visual tree by InitializeComponent.
            ApplyCurrentTheme();
            LoadConfig();
            // Thumbnails open only when IsThumbnailsActivated is true at this point, after
            // configuration has been loaded.
            if (IsThumbnailsActivated)
            {
                OpenThumbnails();
            }
            // Runs after the report, theme, configuration and optional thumbnails are in place,
            // and is followed only by the default zoom.
            UpdateControlsState();
            SetZoomByDefault();
        }
        #endregion
    }
}
