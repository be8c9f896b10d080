/*
 * Declares the state of a WPF report viewer control: static routed commands and routed events for
 * its toolbar and find bar, dependency properties for checked, enabled and visibility state, and
 * private fields for the loaded reports, chart and band interactions, bookmarks, parameters, zoom
 * and timers. The Visibility properties, Report, LabelPageNofM, ReportZoom and LabelZoom are
 * registered here with defaults and static change callbacks, so WPF sends each change of their
 * effective value through those callbacks. Several settings exist twice, once as a registered
 * property and once as a private bool, with names that pair them up. The internal control fields
 * at the end hold references to the viewer's named UI parts, for the rest of the partial class to
 * reach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Represents the class that implements the elements of a report viewer System.Windows.Controls.Control.
    /// </summary>
    [StiWpfToolboxBrowsable(true)]
    public partial class StiWpfViewerControl : System.Windows.Controls.UserControl, IStiViewerControl, IStiInfographicsViewerControl, IStiWpfViewerAccessor, System.IDisposable
    {
        /// <summary>
        /// DispatcherTimer raises Tick on the thread that owns its Dispatcher, so a Tick handler
        /// can touch viewer elements without marshalling. The field has no initializer, so calling
        /// Start or Stop on it before it is assigned throws NullReferenceException.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer chartInteractionRecallTimer;
        /// <summary>
        /// While this field holds a chart, that chart and everything it references stay reachable
        /// for the garbage collector. It starts null.
        /// </summary>
        private Stimulsoft.Report.Chart.StiChart chartInteractionLatestChart;
        /// <summary>
        /// WPF Point is a struct of two doubles, so this field starts at (0,0). An unset point
        /// therefore looks the same as a real point at the top-left corner.
        /// </summary>
        private System.Windows.Point chartInteractionPoint;
        /// <summary>
        /// Typed as Stimulsoft's RectangleD rather than a WPF Rect, so its values stay in that
        /// library's own rectangle type and must be converted before they can be used with WPF
        /// geometry such as the Point fields here.
        /// </summary>
        private Stimulsoft.Base.Drawing.RectangleD chartInteractionRect;
        // Info about the chart's data bar where drag started.
        private bool chartInteractionDragEnabled;
        /// <summary>
        /// Point is a value type, so this holds a snapshot taken at assignment. Later pointer moves
        /// do not change it.
        /// </summary>
        private System.Windows.Point chartInteractionDragStartPoint;
        /// <summary>
        /// StiCellGeom comes from Stimulsoft.Base.Context. Like the chart reference below, it is a
        /// reference-typed field and stays null until assigned.
        /// </summary>
        private Stimulsoft.Base.Context.StiCellGeom chartInteractionDragGeom;
        /// <summary>
        /// Kept apart from chartInteractionLatestChart, so the chart where a drag began can differ
        /// from the chart held by the other interaction fields.
        /// </summary>
        private Stimulsoft.Report.Chart.StiChart chartInteractionDragChart;

        #region ViewerRoutedUICommands
        /// <summary>
        /// Each command in this region is static readonly. One object is shared by all viewer
        /// instances in the application domain, and C# allows it to be assigned only in its
        /// initializer or in a static constructor. Input bindings that compare commands by
        /// reference see the same object in every viewer.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand ReportHelpCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ReportPrintCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ReportOpenCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand PageNewCommand = null;
        /// <summary>
        /// Page commands come in two sets: editing (New, Delete, Design, Size) and navigation
        /// (First, Previous, GoTo, Next, Last). The navigation set matches the StiStatusBarButton
        /// fields near the end, and the editing set matches the StiButton3 toolbar buttons.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand PageDeleteCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand PageDesignCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand PageSizeCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand PageFirstCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand PagePreviousCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand PageGoToCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand PageNextCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand PageLastCommand = null;
        /// <summary>
        /// Bookmarks, Parameters, Resources, Thumbnails, ToolFind and ToolEditor each come as a
        /// Switch, Enable and Disable triple. The routed events below repeat the same triples, so
        /// keep all three when adding a panel.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand BookmarksSwitchCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand BookmarksEnableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand BookmarksDisableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ParametersSwitchCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ParametersEnableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ParametersDisableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ResourcesSwitchCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ResourcesEnableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ResourcesDisableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ThumbnailsSwitchCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ThumbnailsEnableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ThumbnailsDisableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ToolFindSwitchCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ToolFindEnableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ToolFindDisableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ToolEditorSwitchCommand = null;
        /// <summary>
        /// Signature has only a Switch command, with no Enable or Disable pair. This fits
        /// buttonToolSignatureSwitch being a plain StiButton3, while the editor and find switches
        /// are StiToggleButton4.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand ToolSignatureSwitchCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ToolEditorEnableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ToolEditorDisableCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand FullScreenCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ZoomOnePageCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ZoomTwoPagesCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ZoomPageWidthCommand = null;
        /// <summary>
        /// SliderZoomCommand has a same-named SliderZoomEvent below. SetZoomCommand has no
        /// routed-event twin, only IsSetZoomEnabledProperty.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand SliderZoomCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand SetZoomCommand = null;
        /// <summary>
        /// DotMatrixMode appears as this command, DotMatrixModeEvent,
        /// IsDotMatrixModeEnabledProperty, DotMatrixModeVisibilityProperty and buttonDotMatrixMode.
        /// A rename has to touch all five.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand DotMatrixModeCommand = null;
        /// <summary>
        /// The command names use ViewZoomModePageWidth and ViewZoomModePageHeight. The matching
        /// checked properties are spelled IsZoomModePageWidthChecked and
        /// IsZoomModePageHeightChecked, without the View prefix. Search for both spellings when
        /// tracing these modes.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand ViewZoomModePageWidthCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ViewZoomModePageHeightCommand = null;
        /// <summary>
        /// The three ViewMode commands map one to one onto the IsViewModeSinglePage,
        /// IsViewModeContinuous and IsViewModeMultiplePages checked properties and onto the
        /// StiStatusBarToggleButton fields near the end.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand ViewModeSinglePageCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ViewModeContinuousCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand ViewModeMultiplePagesCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand CloseCommand = null;
        /// <summary>
        /// No FindNext command is declared. The find toolbar has buttonFindNext next to
        /// buttonFindPrevious, and only the latter pairs by name with a command,
        /// FindPreviousCommand.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand FindCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand FindPreviousCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand FindCloseCommand = null;
        /// <summary>
        /// Match-case state is spread over three names: this Switch command,
        /// IsFindMatchCaseCheckedProperty and the private isFindMatchCase field. Whole-word
        /// matching has the same three. None of these are linked here, so check each when changing
        /// one.
        /// </summary>
        public static readonly System.Windows.Input.RoutedUICommand FindMatchCaseSwitchCommand = null;
        public static readonly System.Windows.Input.RoutedUICommand FindMatchWholeWordSwitchCommand = null;
        #endregion

        #region Fields
        /// <summary>
        /// Non-generic Hashtable. Reading a missing key returns null instead of throwing, and
        /// values come back as object and need a cast. The field itself is null until assigned, so
        /// any access through it must come after it has been created.
        /// </summary>
        private System.Collections.Hashtable controlVariables = null;
        /// <summary>
        /// Created empty with the default string comparer, so keys are case-sensitive. Unlike the
        /// Hashtable fields, indexing a missing key throws KeyNotFoundException, and a null key
        /// throws ArgumentNullException.
        /// </summary>
        internal Dictionary<string, object> DataColumnsVariables = new System.Collections.Generic.Dictionary<string, object>();
        /// <summary>
        /// Internal, unlike the private LockRequestFromUser below, so other types in this assembly
        /// can set it directly. It starts false.
        /// </summary>
        internal bool LockCleanRequestFromUserVariables = false;
        /// <summary>
        /// Starts false. Being private, it can be changed only from within this partial class.
        /// </summary>
        private bool LockRefresh = false;
        #endregion

        #region Fields.Parameters
        /// <summary>
        /// Starts false, and is kept apart from the two parameter tables below, which start null.
        /// </summary>
        private bool isParametersPanelBuilt = false;
        /// <summary>
        /// Kept apart from changedParametersValues, so an entry written into one table never shows
        /// up in the other. Both start null.
        /// </summary>
        private System.Collections.Hashtable initialParametersValues = null;
        private System.Collections.Hashtable changedParametersValues = null;
        /// <summary>
        /// Private counterpart of the internal LockCleanRequestFromUserVariables above. It starts
        /// false.
        /// </summary>
        private bool LockRequestFromUser = false;
        #endregion

        #region Events
        /// <summary>
        /// Occurs, when the button 'ReportHelp' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportHelpEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportPrint' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportPrintEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportOpen' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportOpenEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveDocument' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveDocumentEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSavePdf' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSavePdfEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveXps' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveXpsEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSavePpt2007' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSavePpt2007Event = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveHtml' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveHtmlEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveMht' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveMhtEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveText' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveTextEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveRtf' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveRtfEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveWord2007' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveWord2007Event = null;
        /// <summary>
        /// One of the ReportSave* events. Like every routed event here it is static, so the event
        /// identity is shared by all viewer instances, while handlers are attached to individual
        /// elements.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveOpenDocumentWriterEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveExcel' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveExcelEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveExcelXml' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveExcelXmlEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveExcel2007' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveExcel2007Event = null;
        /// <summary>
        /// The commands region declares no ReportSave command, so each save format appears only as
        /// a routed event. The whole group shares one enabled property,
        /// IsReportSaveEnabledProperty, and one visibility property, ReportSaveVisibilityProperty.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveOpenDocumentCalcEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveCsv' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveCsvEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveDbf' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveDbfEvent = null;
        /// <summary>
        /// Save events and SendEMail events list the same 28 formats in the same order, from
        /// Document through Svgz. This Xml entry sits between Dbf and Dif in both lists.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveXmlEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveDif' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveDifEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveSylk' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveSylkEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveBmp' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveBmpEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveGif' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveGifEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveJpeg' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveJpegEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSavePcx' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSavePcxEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSavePng' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSavePngEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveTiff' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveTiffEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveMetafile' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveMetafileEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveSvg' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveSvgEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSaveSvgz' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSaveSvgzEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailDocument' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailDocumentEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailPdf' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailPdfEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailXps' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailXpsEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailPpt2007' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailPpt2007Event = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailHtml' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailHtmlEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailMht' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailMhtEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailText' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailTextEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailRtf' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailRtfEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailWord2007' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailWord2007Event = null;
        /// <summary>
        /// One of the 28 ReportSendEMail* events, which correspond one to one with the ReportSave*
        /// formats. The group shares IsReportSendEMailEnabledProperty and
        /// ReportSendEMailVisibilityProperty.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailOpenDocumentWriterEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailExcel' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailExcelEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailExcelXml' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailExcelXmlEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailExcel2007' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailExcel2007Event = null;
        /// <summary>
        /// Sits between the Excel2007 and Csv e-mail events, in the same place OpenDocumentCalc
        /// holds in the save list.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailOpenDocumentCalcEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailCsv' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailCsvEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailDbf' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailDbfEvent = null;
        /// <summary>
        /// Sits between the Dbf and Dif e-mail events, in the same place Xml holds in the save
        /// list.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailXmlEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailDif' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailDifEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailSylk' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailSylkEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailBmp' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailBmpEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailGif' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailGifEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailJpeg' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailJpegEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailPcx' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailPcxEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailPng' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailPngEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailTiff' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailTiffEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailMetafile' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailMetafileEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailSvg' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailSvgEvent = null;
        /// <summary>
        /// Occurs, when the button 'ReportSendEMailSvgz' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ReportSendEMailSvgzEvent = null;
        /// <summary>
        /// Occurs, when the button 'PageNew' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent PageNewEvent = null;
        /// <summary>
        /// Occurs, when the button 'PageDelete' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent PageDeleteEvent = null;
        /// <summary>
        /// Occurs, when the button 'PageDesign' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent PageDesignEvent = null;
        /// <summary>
        /// Occurs, when the button 'PageSize' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent PageSizeEvent = null;
        /// <summary>
        /// Occurs, when the button 'PageFirst' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent PageFirstEvent = null;
        /// <summary>
        /// Occurs, when the button 'PagePrevious' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent PagePreviousEvent = null;
        /// <summary>
        /// Occurs, when the button 'PageGoTo' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent PageGoToEvent = null;
        /// <summary>
        /// Occurs, when the button 'PageNext' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent PageNextEvent = null;
        /// <summary>
        /// Occurs, when the button 'PageLast' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent PageLastEvent = null;
        /// <summary>
        /// Occurs, when the button 'BookmarksSwitch' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent BookmarksSwitchEvent = null;
        /// <summary>
        /// Occurs, when the button 'BookmarksEnable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent BookmarksEnableEvent = null;
        /// <summary>
        /// Occurs, when the button 'BookmarksDisable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent BookmarksDisableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ParametersSwitch' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ParametersSwitchEvent = null;
        /// <summary>
        /// Occurs, when the button 'ParametersEnable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ParametersEnableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ParametersDisable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ParametersDisableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ResourcesSwitch' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ResourcesSwitchEvent = null;
        /// <summary>
        /// Occurs, when the button 'ResourcesEnable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ResourcesEnableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ResourcesDisable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ResourcesDisableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ThumbnailsSwitch' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ThumbnailsSwitchEvent = null;
        /// <summary>
        /// Occurs, when the button 'ThumbnailsEnable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ThumbnailsEnableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ThumbnailsDisable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ThumbnailsDisableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ToolFindSwitch' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ToolFindSwitchEvent = null;
        /// <summary>
        /// Occurs, when the button 'ToolFindEnable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ToolFindEnableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ToolFindDisable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ToolFindDisableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ToolEditorSwitch' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ToolEditorSwitchEvent = null;
        /// <summary>
        /// Matches ToolSignatureSwitchCommand, IsToolSignatureEnabledProperty and
        /// ToolSignatureVisibilityProperty. Unlike ToolEditor around it, signature has no Enable or
        /// Disable event and no checked property.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ToolSignatureSwitchEvent = null;
        /// <summary>
        /// Occurs, when the button 'ToolEditorEnable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ToolEditorEnableEvent = null;
        /// <summary>
        /// Occurs, when the button 'ToolEditorDisable' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ToolEditorDisableEvent = null;
        /// <summary>
        /// Occurs, when the button 'FullScreen' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent FullScreenEvent = null;
        /// <summary>
        /// Occurs, when the button 'ZoomOnePage' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ZoomOnePageEvent = null;
        /// <summary>
        /// Occurs, when the button 'ZoomTwoPages' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ZoomTwoPagesEvent = null;
        /// <summary>
        /// Occurs, when the button 'ZoomPageWidth' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ZoomPageWidthEvent = null;
        /// <summary>
        /// Occurs, when the button 'SliderZoom' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent SliderZoomEvent = null;
        /// <summary>
        /// Occurs, when the button 'DotMatrixMode' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent DotMatrixModeEvent = null;
        /// <summary>
        /// Occurs, when the button 'ViewZoomModePageWidth' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ViewZoomModePageWidthEvent = null;
        /// <summary>
        /// Occurs, when the button 'ViewZoomModePageHeight' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ViewZoomModePageHeightEvent = null;
        /// <summary>
        /// Occurs, when the button 'ViewModeSinglePage' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ViewModeSinglePageEvent = null;
        /// <summary>
        /// Occurs, when the button 'ViewModeContinuous' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ViewModeContinuousEvent = null;
        /// <summary>
        /// Occurs, when the button 'ViewModeMultiplePages' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ViewModeMultiplePagesEvent = null;
        /// <summary>
        /// Occurs, when the button 'Close' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent CloseEvent = null;
        /// <summary>
        /// Occurs, when the button 'FullScreenActivated' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent FullScreenActivatedEvent = null;
        /// <summary>
        /// Occurs, when the button 'Find' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent FindEvent = null;
        /// <summary>
        /// Occurs, when the button 'FindPrevious' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent FindPreviousEvent = null;
        /// <summary>
        /// Occurs, when the button 'FindClose' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent FindCloseEvent = null;
        /// <summary>
        /// Occurs, when the button 'FindMatchCaseSwitch' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent FindMatchCaseSwitchEvent = null;
        /// <summary>
        /// Occurs, when the button 'FindMatchWholeWordSwitch' has been pressed.
        /// </summary>
        public static readonly System.Windows.RoutedEvent FindMatchWholeWordSwitchEvent = null;
        /// <summary>
        /// Unlike the button events around it, this event has no same-named command. It closes the
        /// group of button-pressed events.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ZoomChangedEvent = null;
        #endregion

        #region Fields
        /// <summary>
        /// Nullable, so null is a separate state from 0: a stored count of zero pages can be told
        /// apart from no count stored at all.
        /// </summary>
        private int? currentCountPages = null;
        /// <summary>
        /// While it is set, the component it refers to stays reachable. It starts null.
        /// </summary>
        private Stimulsoft.Report.Components.StiComponent lastInteractionComponent = null;
        /// <summary>
        /// Hashtable that starts null. Its lookups return null for missing keys, so a null result
        /// does not show whether the key was ever stored.
        /// </summary>
        private Hashtable databandSelectedLineTable = null;
        /// <summary>
        /// Spelled Databand here but dataBand in dataBandSelectedLineWebObjects below, so use the
        /// exact casing of each when searching.
        /// </summary>
        private bool LockDatabandSelectedLine = false;
        /// <summary>
        /// An array has a fixed length once created, so holding more items means allocating a new
        /// one. It starts null.
        /// </summary>
        private object[] dataBandSelectedLineWebObjects = null;
        /// <summary>
        /// Hashtable kept separate from storedInteractionComponentSelected. Any object can be a
        /// key, and a lookup of a missing key returns null, which looks the same as a stored null
        /// value.
        /// </summary>
        private Hashtable storedInteractionComponentStyles = null;
        private Hashtable storedInteractionComponentSelected = null;
        #endregion

        #region DependencyProperties
        /// <summary>
        /// Checked-state properties for toggle items. IsZoom25 through IsZoom200 line up by number
        /// with menuItemZoom25 through menuItemZoom200 in the context menu.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsZoomOnePageCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoomPageWidthCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoomTwoPagesCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoom25CheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoom50CheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoom75CheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoom100CheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoom150CheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoom200CheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoomModePageWidthCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoomModePageHeightCheckedProperty = null;
        /// <summary>
        /// The three view-mode checked properties pair with buttonViewModeSinglePage,
        /// buttonViewModeContinuous and buttonViewModeMultiplePages.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsViewModeSinglePageCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsViewModeContinuousCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsViewModeMultiplePagesCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsToolFindCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsToolEditorCheckedProperty = null;
        /// <summary>
        /// Bookmarks, Parameters, Resources and Thumbnails each have a Checked, an Enabled and a
        /// Visibility property, matching their StiToggleButton4 switch buttons.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsBookmarksCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsParametersCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsResourcesCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsThumbnailsCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsFindMatchCaseCheckedProperty = null;
        public static readonly System.Windows.DependencyProperty IsFindMatchWholeWordCheckedProperty = null;
        #endregion

        #region IsEnabled Dependency Properties
        /// <summary>
        /// Enabled state is held in properties separate from the Checked set, so the two can hold
        /// any combination, for example checked and disabled together.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsReportHelpEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsReportPrintEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsReportOpenEnabledProperty = null;
        /// <summary>
        /// A single enabled flag for the entire save group, although the save formats have 28
        /// separate routed events.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsReportSaveEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsReportSendEMailEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsPageNewEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsPageDeleteEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsPageDesignEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsPageSizeEnabledProperty = null;
        /// <summary>
        /// The five navigation Enabled properties each correspond to a StiStatusBarButton field:
        /// buttonPageFirst, buttonPagePrevious, buttonPageGoTo, buttonPageNext and buttonPageLast.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsPageFirstEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsPagePreviousEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsPageGoToEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsPageNextEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsPageLastEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsBookmarksEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsParametersEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsResourcesEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsThumbnailsEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsToolFindEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsToolEditorEnabledProperty = null;
        /// <summary>
        /// Signature has an Enabled and a Visibility property but no Checked property, unlike the
        /// find and editor tools next to it.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsToolSignatureEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsViewZoomModePageWidthEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsViewZoomModePageHeightEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsViewModeSinglePageEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsViewModeContinuousEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsViewModeMultiplePagesEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsFullScreenEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoomOnePageEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoomTwoPagesEnabledProperty = null;
        /// <summary>
        /// No IsZoomMultiplePagesChecked twin exists. This matches buttonZoomMultiplePages being a
        /// DropDownButton, while buttonZoomOnePage, buttonZoomTwoPages and buttonZoomPageWidth are
        /// StiToggleButton4.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsZoomMultiplePagesEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsZoomPageWidthEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsSliderZoomEnabledProperty = null;
        /// <summary>
        /// SetZoom has an Enabled property but neither a Visibility property nor a routed event.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsSetZoomEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsDotMatrixModeEnabledProperty = null;
        public static readonly System.Windows.DependencyProperty IsCloseEnabledProperty = null;
        #endregion

        #region Button Visible (Close, Help, ...)
        /// <summary>
        /// Declared without an access modifier, which makes a C# class member private. These bools
        /// start false, while ReportHelpVisibilityProperty and CloseVisibilityProperty default to
        /// Visible. The two kinds of state are stored separately.
        /// </summary>
        bool showClose = false;
        bool showHelp = false;
        #endregion

        #region DependencyProperties.Visibility
        /// <summary>
        /// Registered inline: DependencyProperty.Register runs once, when the type's static fields
        /// are initialized. Registering the same name twice for this owner type throws, so each
        /// name string here must stay unique. The callback is static because a static field
        /// initializer cannot refer to instance members.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ReportHelpVisibilityProperty =
            System.Windows.DependencyProperty.Register("ReportHelpVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnReportHelpVisibilityChanged)));

        /// <summary>
        /// Defaults to Visible. WPF calls the change callback only when the effective value really
        /// changes, so setting Visible again while it is already Visible does not call it.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ReportPrintVisibilityProperty =
            System.Windows.DependencyProperty.Register("ReportPrintVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnReportPrintVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ReportOpenVisibilityProperty =
            System.Windows.DependencyProperty.Register("ReportOpenVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnReportOpenVisibilityChanged)));

        /// <summary>
        /// Shares OnReportSaveVisibilityChanged with SaveDocumentFileProperty below, so a change to
        /// either property runs the same handler.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ReportSaveVisibilityProperty =
            System.Windows.DependencyProperty.Register("ReportSaveVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnReportSaveVisibilityChanged)));

        /// <summary>
        /// Shares OnReportSendEMailVisibilityChanged with SendEMailDocumentFileProperty below, so
        /// the handler is reached from both properties.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ReportSendEMailVisibilityProperty =
            System.Windows.DependencyProperty.Register("ReportSendEMailVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnReportSendEMailVisibilityChanged)));

        /// <summary>
        /// Its type is Visibility, but its registered name, SendEMailDocumentFile, has no
        /// Visibility suffix. By name it pairs with the tbSendEMailDocumentFile menu item. It has
        /// no callback of its own and reuses the send-email one.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SendEMailDocumentFileProperty =
            System.Windows.DependencyProperty.Register("SendEMailDocumentFile", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnReportSendEMailVisibilityChanged)));

        /// <summary>
        /// Like the send-email variant: a Visibility-typed property registered as SaveDocumentFile.
        /// It pairs by name with tbSaveDocumentFile and reuses OnReportSaveVisibilityChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SaveDocumentFileProperty =
            System.Windows.DependencyProperty.Register("SaveDocumentFile", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnReportSaveVisibilityChanged)));

        /// <summary>
        /// A separator gets its own visibility property with its own callback. The registration
        /// does not tie it to the visibility of the page buttons that follow.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PagesCommandSeparatorVisibilityProperty =
            System.Windows.DependencyProperty.Register("PagesCommandSeparatorVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPagesCommandSeparatorVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty PageNewVisibilityProperty =
            System.Windows.DependencyProperty.Register("PageNewVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPageNewVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty PageDeleteVisibilityProperty =
            System.Windows.DependencyProperty.Register("PageDeleteVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPageDeleteVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty PageDesignVisibilityProperty =
            System.Windows.DependencyProperty.Register("PageDesignVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPageDesignVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty PageSizeVisibilityProperty =
            System.Windows.DependencyProperty.Register("PageSizeVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPageSizeVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty PageFirstVisibilityProperty =
            System.Windows.DependencyProperty.Register("PageFirstVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPageFirstVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty PagePreviousVisibilityProperty =
            System.Windows.DependencyProperty.Register("PagePreviousVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPagePreviousVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty PageGoToVisibilityProperty =
            System.Windows.DependencyProperty.Register("PageGoToVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPageGoToVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty PageNextVisibilityProperty =
            System.Windows.DependencyProperty.Register("PageNextVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPageNextVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty PageLastVisibilityProperty =
            System.Windows.DependencyProperty.Register("PageLastVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPageLastVisibilityChanged)));

        /// <summary>
        /// Pairs by name with the separatorPanels field in front of the panel switch buttons.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PanelsSeparatorVisibilityProperty =
            System.Windows.DependencyProperty.Register("PanelsSeparatorVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnPanelsSeparatorVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty BookmarksVisibilityProperty =
            System.Windows.DependencyProperty.Register("BookmarksVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnBookmarksVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ThumbnailsVisibilityProperty =
            System.Windows.DependencyProperty.Register("ThumbnailsVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnThumbnailsVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ResourcesVisibilityProperty =
            System.Windows.DependencyProperty.Register("ResourcesVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnResourcesVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ParametersVisibilityProperty =
            System.Windows.DependencyProperty.Register("ParametersVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnParametersVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ToolFindVisibilityProperty =
            System.Windows.DependencyProperty.Register("ToolFindVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnToolFindVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ToolEditorVisibilityProperty =
            System.Windows.DependencyProperty.Register("ToolEditorVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnToolEditorVisibilityChanged)));

        /// <summary>
        /// Registered with its own callback, like the other tool buttons, although signature has no
        /// checked state.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ToolSignatureVisibilityProperty =
            System.Windows.DependencyProperty.Register("ToolSignatureVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnToolSignatureVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ViewZoomModePageWidthVisibilityProperty =
            System.Windows.DependencyProperty.Register("ViewZoomModePageWidthVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnViewZoomModePageWidthVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ViewZoomModePageHeightVisibilityProperty =
            System.Windows.DependencyProperty.Register("ViewZoomModePageHeightVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnViewZoomModePageHeightVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ViewModeSinglePageVisibilityProperty =
            System.Windows.DependencyProperty.Register("ViewModeSinglePageVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnViewModeSinglePageVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ViewModeContinuousVisibilityProperty =
            System.Windows.DependencyProperty.Register("ViewModeContinuousVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnViewModeContinuousVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ViewModeMultiplePagesVisibilityProperty =
            System.Windows.DependencyProperty.Register("ViewModeMultiplePagesVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnViewModeMultiplePagesVisibilityChanged)));

        /// <summary>
        /// Separators have their own Visibility properties, this one next to the zoom buttons and
        /// the slider separator below.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ZoomSeparatorVisibilityProperty =
            System.Windows.DependencyProperty.Register("ZoomSeparatorVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnZoomSeparatorVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty FullScreenVisibilityProperty =
            System.Windows.DependencyProperty.Register("FullScreenVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnFullScreenVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ZoomOnePageVisibilityProperty =
            System.Windows.DependencyProperty.Register("ZoomOnePageVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnZoomOnePageVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ZoomTwoPagesVisibilityProperty =
            System.Windows.DependencyProperty.Register("ZoomTwoPagesVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnZoomTwoPagesVisibilityChanged)));

        /// <summary>
        /// Has a Visibility property just like the toggle zoom buttons, although its button is a
        /// DropDownButton.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ZoomMultiplePagesVisibilityProperty =
            System.Windows.DependencyProperty.Register("ZoomMultiplePagesVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnZoomMultiplePagesVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty ZoomPageWidthVisibilityProperty =
            System.Windows.DependencyProperty.Register("ZoomPageWidthVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnZoomPageWidthVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty SliderZoomVisibilityProperty =
            System.Windows.DependencyProperty.Register("SliderZoomVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnSliderZoomVisibilityChanged)));

        /// <summary>
        /// A separate property from SliderZoomVisibility, so the slider and its separator can be
        /// shown or hidden independently.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SliderZoomSeparatorVisibilityProperty =
            System.Windows.DependencyProperty.Register("SliderZoomSeparatorVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnSliderZoomSeparatorVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty DotMatrixModeVisibilityProperty =
            System.Windows.DependencyProperty.Register("DotMatrixModeVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnDotMatrixModeVisibilityChanged)));

        public static readonly System.Windows.DependencyProperty CloseVisibilityProperty =
            System.Windows.DependencyProperty.Register("CloseVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnCloseVisibilityChanged)));

        /// <summary>
        /// Defaults to Visible like every Visibility property here. A host that wants the main
        /// toolbar hidden from the start must set Collapsed or Hidden.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MainToolBarVisibilityProperty =
            System.Windows.DependencyProperty.Register("MainToolBarVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnMainToolBarVisibilityChanged)));

        /// <summary>
        /// Status bar visibility follows the same Visible default and separate-callback pattern as
        /// the toolbars above and below.
        /// </summary>
        public static readonly System.Windows.DependencyProperty StatusBarVisibilityProperty =
            System.Windows.DependencyProperty.Register("StatusBarVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnStatusBarVisibilityChanged)));

        /// <summary>
        /// The find toolbar also starts Visible by default, like the main toolbar and status bar.
        /// </summary>
        public static readonly System.Windows.DependencyProperty FindToolBarVisibilityProperty =
            System.Windows.DependencyProperty.Register("FindToolBarVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnFindToolBarVisibilityChanged)));

        /// <summary>
        /// Typed as Visibility although it is named for a context menu, so it accepts Visible,
        /// Hidden and Collapsed.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContextMenuVisibilityProperty =
            System.Windows.DependencyProperty.Register("ContextMenuVisibility", typeof(System.Windows.Visibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Visibility.Visible, new System.Windows.PropertyChangedCallback(OnContextMenuVisibilityChanged)));

        /// <summary>
        /// Typed ScrollBarVisibility, not Visibility, so its values are Disabled, Auto, Hidden and
        /// Visible. Register throws if the default's type does not match the property type, so the
        /// default must be a ScrollBarVisibility member.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HorScrollBarVisibilityProperty =
            System.Windows.DependencyProperty.Register("HorScrollBarVisibility", typeof(System.Windows.Controls.ScrollBarVisibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Controls.ScrollBarVisibility.Visible, new System.Windows.PropertyChangedCallback(OnHorScrollBarVisibilityChanged)));

        /// <summary>
        /// Starts at ScrollBarVisibility.Visible, which shows the bar even when the content fits,
        /// rather than Auto.
        /// </summary>
        public static readonly System.Windows.DependencyProperty VertScrollBarVisibilityProperty =
            System.Windows.DependencyProperty.Register("VertScrollBarVisibility", typeof(System.Windows.Controls.ScrollBarVisibility), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(System.Windows.Controls.ScrollBarVisibility.Visible, new System.Windows.PropertyChangedCallback(OnVertScrollBarVisibilityChanged)));
        #endregion

        #region Fields.Report
        /// <summary>
        /// One of four report references, together with mainReport, WCFMainReport and the value of
        /// ReportProperty. Code must pick the one it means.
        /// </summary>
        private Stimulsoft.Report.StiReport internalReport;
        #endregion

        #region DependencyProperties
        /// <summary>
        /// Of type StiReport with a null default, so a new viewer holds no report until one is
        /// assigned. OnReportChanged runs only when the new value differs from the current one.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ReportProperty =
            System.Windows.DependencyProperty.Register("Report", typeof(StiReport), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnReportChanged)));

        /// <summary>
        /// A string with a null default. Bindings to it receive null until a value is set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty LabelPageNofMProperty =
            System.Windows.DependencyProperty.Register("LabelPageNofM", typeof(string), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnLabelPageNofMChanged)));
        #endregion

        #region Fields
        /// <summary>
        /// While this field holds a Window reference, that window stays reachable.
        /// </summary>
        private System.Windows.Window controlLoadedParentWindow;
        /// <summary>
        /// Internal, so other types in this assembly can read and replace it. Its null initializer
        /// is the same as the field default.
        /// </summary>
        internal StiReport WCFMainReport = null;
        private bool LockRefreshInteractions = false;
        /// <summary>
        /// Starts false, like the lock flags around it.
        /// </summary>
        private bool lockScrollToPage = false;
        private bool lockRefreshWCFRequestFromUser = false;
        /// <summary>
        /// Both stored widths start at the same value, 196, and are instance fields, so each viewer
        /// keeps its own pair. ColumnDefinition.Width is a GridLength, so a double like this has to
        /// be wrapped in a GridLength before it can be applied to a column.
        /// </summary>
        private double storedWidthOfBookmarks = 196;
        private double storedWidthOfThumbnails = 196;
        #endregion
        
        #region Bookmarks
        /// <summary>
        /// Declared without an access modifier, so it is private. It is a DispatcherTimer like
        /// chartInteractionRecallTimer and refreshReportTimer, and all three tick on the
        /// dispatcher's thread.
        /// </summary>
        System.Windows.Threading.DispatcherTimer BuildBookmarksTimer = null;
        /// <summary>
        /// Implicitly private reference to a report component. It starts null.
        /// </summary>
        Stimulsoft.Report.Components.StiComponent bookmarkComponent;
        #endregion

        #region Fields.PagesStatus
        /// <summary>
        /// Readonly, so it can be assigned only in its declaration or in a constructor of this
        /// class. Without an assignment it stays default(Color).
        /// </summary>
        readonly System.Windows.Media.Color pageBorderInactiveColor;
        readonly System.Windows.Media.Color pageBorderActiveColor;

        /// <summary>
        /// Implicitly private collection reference, null until assigned.
        /// </summary>
        Stimulsoft.Report.Components.StiComponentsCollection componentsOnPages = null;

        /// <summary>
        /// Created empty. Reading by an index at or beyond Count throws
        /// ArgumentOutOfRangeException, so entries must be added before they are read by position.
        /// </summary>
        System.Collections.Generic.List<bool> pageIsProcessed = new System.Collections.Generic.List<bool>();
        /// <summary>
        /// Created at construction, unlike most Hashtable fields here, which start null, so it can
        /// be read without a null check.
        /// </summary>
        Hashtable bookmarksHash = new Hashtable();

        /// <summary>
        /// Starts false. Explicitly private, unlike the implicitly private fields just above.
        /// </summary>
        private bool isSimpleSelectedPage = false;
        private bool isConfigLoaded = false;
        private bool allowDelayInAnnimation = false;
        /// <summary>
        /// Separate from internalReport and WCFMainReport, and private, unlike WCFMainReport, which
        /// is internal.
        /// </summary>
        private Stimulsoft.Report.StiReport mainReport;
        #endregion

        #region Fields.Bookmarks
        private bool blockBookmarksRemove = false;
        #endregion

        #region Fields.SaveLoadConfig
        /// <summary>
        /// Has no initializer, but a bool field defaults to false, the same value its neighbours
        /// set explicitly.
        /// </summary>
        private bool blockSaveConfig;
        #endregion

        #region Fields.Panels
        private bool blockBookmarkPanelState = false;
        #endregion

        #region Fields.LeftMouseClick
        /// <summary>
        /// Starts false. It is a single bool, so it holds only the most recent state, not a
        /// history.
        /// </summary>
        private bool isLatestLeftMouseButtonPressed = false;
        /// <summary>
        /// Null until assigned, so members reached through it need that assignment first.
        /// </summary>
        private StiViewerConfigService config = null;
        #endregion

        #region Fields.PagesStatus
        private bool lockRefreshReports = false;
        /// <summary>
        /// Another dispatcher-thread timer. Like the others, it is null until assigned.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer refreshReportTimer;
        #endregion
        
        #region Fields.ToolBar Events
        /// <summary>
        /// Has no initializer and so starts false.
        /// </summary>
        private bool toolBarChanged;
        #endregion

        #region Fields
        //used to notify user past operations with seat limit aren't possible because of free version
        static bool seatLimitDialogShown;
        #endregion

        #region Fields.Tap Distinguish
        /// <summary>
        /// Null until assigned. ScaleTransform is a Freezable, so a frozen instance cannot have its
        /// scale changed.
        /// </summary>
        private System.Windows.Media.ScaleTransform scaleTransform = null;
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool isTapOnly = false;
        #endregion

        #region Fields.Dialogs
        /// <summary>
        /// Implicitly private and null until assigned. Its type comes from
        /// Stimulsoft.Report.Dialogs.
        /// </summary>
        Stimulsoft.Report.Dialogs.StiDialogsProvider dialogsProvider = null;

        /// <summary>
        /// Two separate report references, both null at start. One report can be held in both, or
        /// each can hold a different report.
        /// </summary>
        private Stimulsoft.Report.StiReport reportStateToRestore = null;
        private Stimulsoft.Report.StiReport reportStateToReset = null;
        #endregion

        #region Fields
        /// <summary>
        /// Private bools whose names match IsZoomPageWidthChecked, IsZoomOnePageChecked and
        /// IsZoomTwoPagesChecked. isZoomMultiplePages has no checked property to match.
        /// </summary>
        private bool isZoomPageWidth;
        private bool isZoomOnePage;
        private bool isZoomTwoPages;
        private bool isZoomMultiplePages;
        /// <summary>
        /// Private twins by name of IsFindMatchCaseCheckedProperty and
        /// IsFindMatchWholeWordCheckedProperty. They are stored separately from those properties.
        /// </summary>
        private bool isFindMatchCase;
        private bool isFindMatchWholeWord;
        #endregion

        #region Events2
        /// <summary>
        /// Static like the button events, so a single event identity is shared by all viewers. It
        /// sits in its own Events2 region.
        /// </summary>
        public static readonly System.Windows.RoutedEvent BookmarkProcessingEvent = null;
        #endregion

        #region Events
        /// <summary>
        /// A processing event outside the button-pressed set, static and shared like the others.
        /// </summary>
        public static readonly System.Windows.RoutedEvent FindProcessingEvent = null;
        #endregion

        #region Fields
        /// <summary>
        /// A public field rather than a property, so WPF data binding and change notification
        /// cannot target it. Callers set it directly, and it starts false.
        /// </summary>
        public bool AllowParametersSubmitProcessing = false;
        #endregion

        #region Events
        /// <summary>
        /// Shares its ParametersSubmitProcessing name stem with the AllowParametersSubmitProcessing
        /// field above.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ParametersSubmitProcessingEvent = null;
        #endregion

        #region Events
        /// <summary>
        /// Another processing event with no matching command or button field.
        /// </summary>
        public static readonly System.Windows.RoutedEvent HyperlinkProcessingEvent = null;
        #endregion

        #region Fields
        /// <summary>
        /// Both flags start false and are private to this partial class.
        /// </summary>
        private bool blockUpdateLabelZoom = false;
        private bool lockZoom = false;
        #endregion

        #region Dependency Properties
        /// <summary>
        /// Register checks the default against the property type, so this must be a double literal.
        /// Writing 1 would box an int and throw during type initialization. The default of 1.0
        /// agrees with LabelZoom's default of "100%".
        /// </summary>
        public static readonly System.Windows.DependencyProperty ReportZoomProperty =
            System.Windows.DependencyProperty.Register("ReportZoom", typeof(double), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata(1.0d, new System.Windows.PropertyChangedCallback(OnReportZoomChanged)));

        /// <summary>
        /// Defaults to "100%", matching ReportZoom's default of 1.0, so the two agree until one of
        /// them changes.
        /// </summary>
        public static readonly System.Windows.DependencyProperty LabelZoomProperty =
            System.Windows.DependencyProperty.Register("LabelZoom", typeof(string), typeof(StiWpfViewerControl),
            new System.Windows.PropertyMetadata("100%", new System.Windows.PropertyChangedCallback(OnLabelZoomChanged)));
        #endregion

        #region Fields.Controls
        /// <summary>
        /// A field typed as this same class. It starts null like the other control references.
        /// </summary>
        internal StiWpfViewerControl viewerControl;
        /// <summary>
        /// Internal references to named UI elements, declared without initializers and so null
        /// until assigned. Internal lets other types in this assembly reach them.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiViewerPanel rootPanel;
        internal System.Windows.Controls.DockPanel dockPanelMain;
        internal System.Windows.Controls.DockPanel dockPanelTop;
        /// <summary>
        /// mainToolBar and findToolBar share the type StiViewerToolBar, and their visibility is
        /// controlled by MainToolBarVisibilityProperty and FindToolBarVisibilityProperty.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiViewerToolBar mainToolBar;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonReportPrint;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imagePrint;
        internal System.Windows.Controls.TextBlock buttonReportPrintLabel;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonReportOpen;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageOpen;
        internal System.Windows.Controls.TextBlock buttonReportOpenLabel;
        /// <summary>
        /// The save and e-mail menus each hold a top menu item, an image and a document-file item,
        /// in parallel.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu menuSave;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuReportSave;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageSave;
        internal System.Windows.Controls.TextBlock menuReportSaveLabel;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem tbSaveDocumentFile;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenu menuSendEMail;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuReportSendEMail;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageSendEMail;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem tbSendEMailDocumentFile;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiVerticalSeparator separatorPages;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonPageNew;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonPageDelete;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonPageDesign;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonPageSize;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiVerticalSeparator separatorPanels;
        /// <summary>
        /// The four panel switches are StiToggleButton4, the same type as the tool-find and
        /// tool-editor switches.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonBookmarksSwitch;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonParametersSwitch;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonResourcesSwitch;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonThumbnailsSwitch;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiVerticalSeparator separatorToolFind;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonToolFindSwitch;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonToolEditorSwitch;
        /// <summary>
        /// StiButton3, not a toggle button, which fits signature having no checked property.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonToolSignatureSwitch;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiVerticalSeparator separatorZoom;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonFullScreen;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonZoomOnePage;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonZoomTwoPages;
        /// <summary>
        /// The only DropDownButton among the zoom buttons.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton buttonZoomMultiplePages;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonZoomPageWidth;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiVerticalSeparator separatorDotMatrixMode;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonDotMatrixMode;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiVerticalSeparator separatorClose;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonClose;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonHelp;
        internal System.Windows.Controls.DockPanel ribbonPanel;
        internal System.Windows.Controls.DockPanel stackPanelReports;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonCloseReport;
        /// <summary>
        /// A tab strip for reports sits next to buttonCloseReport, which is a different field from
        /// buttonClose on the main toolbar.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiTopTabControl tabStripReports;
        internal System.Windows.Controls.DockPanel dockPanelBottom;
        internal System.Windows.Controls.StackPanel pageControlToolBar;
        /// <summary>
        /// Status bar buttons, a different type from the StiButton3 toolbar buttons used for page
        /// editing.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiStatusBarButton buttonPageFirst;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiStatusBarButton buttonPagePrevious;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiStatusBarButton buttonPageGoTo;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiStatusBarButton buttonPageNext;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiStatusBarButton buttonPageLast;
        internal System.Windows.Controls.StackPanel viewModeToolBar;
        /// <summary>
        /// Status bar toggle buttons matching the three ViewMode checked properties.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiStatusBarToggleButton buttonViewModeSinglePage;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiStatusBarToggleButton buttonViewModeContinuous;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiStatusBarToggleButton buttonViewModeMultiplePages;
        /// <summary>
        /// A TextBlock field separate from the registered LabelZoom string property. The two are
        /// distinct members.
        /// </summary>
        internal System.Windows.Controls.TextBlock labelZoom;
        /// <summary>
        /// Pairs by name with SliderZoomCommand, SliderZoomEvent and SliderZoomVisibilityProperty.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiRibbonSliderV2 sliderZoom;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiViewerToolBar findToolBar;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonFindClose;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiLabel labelFindWhat;
        /// <summary>
        /// Text box for the find toolbar, placed with the Next, Previous and match-option buttons.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox textBoxFind;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonFindNext;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiDisabledImage imageFindNext;
        internal System.Windows.Controls.TextBlock labelFindNext;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 buttonFindPrevious;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonFindMatchCaseSwitch;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiToggleButton4 buttonFindMatchWholeWordSwitch;
        /// <summary>
        /// A standard WPF ProgressBar inside the find toolbar.
        /// </summary>
        internal System.Windows.Controls.ProgressBar progressBarFind;
        /// <summary>
        /// ColumnDefinition.Width is a GridLength, which is how storedWidthOfBookmarks has to be
        /// expressed if it is applied to this column.
        /// </summary>
        internal System.Windows.Controls.ColumnDefinition columnBookmarks;
        internal System.Windows.Controls.ColumnDefinition columnSplitterLeft;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiViewerPanel panelBookmarks;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu contextMenuBookmarks;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemExpandAll;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemCollapseAll;
        /// <summary>
        /// Tree view for bookmarks, next to the Expand All and Collapse All items of
        /// contextMenuBookmarks.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView treeViewBookmarks;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiGridSplitter gridSplitterLeft;
        internal System.Windows.Controls.ColumnDefinition columnSplitterRight;
        /// <summary>
        /// Thumbnail column paired with columnSplitterRight, mirroring the bookmark column and
        /// columnSplitterLeft.
        /// </summary>
        internal System.Windows.Controls.ColumnDefinition columnThumbnails;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiGridSplitter gridSplitterRight;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiViewerPanel panelThumbnails;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiSimpleScrollViewer scrollViewerThumbnails;
        /// <summary>
        /// Typed StiView, the same type as the view field at the end, though it sits inside
        /// scrollViewerThumbnails.
        /// </summary>
        internal StiView canvasThumbnails;
        /// <summary>
        /// A DockPanel for dialogs, separate from the resource and thumbnail panels.
        /// </summary>
        internal System.Windows.Controls.DockPanel panelDialogs;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiViewerPanel panelResources;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiScrollViewer scrollViewerResources;
        internal System.Windows.Controls.WrapPanel wrapPanelResources;
        /// <summary>
        /// StiScrollViewer, the same type as scrollViewerResources, while scrollViewerThumbnails
        /// uses StiSimpleScrollViewer.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiScrollViewer scrollViewer;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu contextMenu;
        /// <summary>
        /// Clear-signature item with its own separator, kept ahead of the zoom items in the same
        /// context menu.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemClearSignature;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItemSeparator separatorClearSignature;
        /// <summary>
        /// Zoom items from 200 down to 25, matching IsZoom200Checked through IsZoom25Checked by
        /// number.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemZoom200;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemZoom150;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemZoom100;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemZoom75;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemZoom50;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemZoom25;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItemSeparator separatorMenuItemZoom;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemZoomOnePage;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemZoomTwoPages;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItemZoomPageWidth;
        /// <summary>
        /// The main StiView, the same type as canvasThumbnails.
        /// </summary>
        internal StiView view;
        /// <summary>
        /// A Grid used as a container, null until assigned like every control field here.
        /// </summary>
        internal System.Windows.Controls.Grid progressContainer;
        #endregion
    }
}
