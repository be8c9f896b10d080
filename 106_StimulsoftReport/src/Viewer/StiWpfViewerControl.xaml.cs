/*
 * Turns viewer commands into routed events and holds the viewer's command state as dependency
 * properties. Each Invoke method raises one routed event through the element tree and then runs a
 * default handler only if no listener marked the event handled. This lets a host window replace a
 * built-in command or just observe it. The bool properties wrap dependency properties for the
 * checked and enabled state of toolbar and menu items. They are hidden from designers and are not
 * read by any Invoke method here.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Xbap;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Interaction logic for StiWpfViewerControl.xaml
    /// </summary>
    public partial class StiWpfViewerControl : UserControl, IStiViewerControl, IStiThemeCustom, IStiParentPopup
    {
        #region InvokeEvents
        /// <summary>
        /// Each Invoke method below follows the same steps. It builds RoutedEventArgs for one
        /// routed event identifier, raises it with RaiseEvent, and calls the matching default only
        /// when Handled is still false afterwards. A listener that sets Handled to true replaces
        /// the built-in action; one that leaves it false only observes it, and the default still
        /// runs.
        /// </summary>
        public void InvokeReportSendEMailTiff()
        {
            // A new args object is created on every call. A Handled flag set during an earlier
            // raise never carries over and suppresses a later one.
            RoutedEventArgs args = new RoutedEventArgs(ReportSendEMailTiffEvent);
            RaiseEvent(args);
            // RaiseEvent runs every handler on the route before it returns, so Handled is final
            // when read here. For example, a window handler that sets e.Handled = true means
            // OnReportSendEMailTiff is never called for that click.
            if (!args.Handled) OnReportSendEMailTiff(args);
        }

        /// <summary>
        /// Same raise-then-default sequence for the metafile e-mail command.
        /// OnReportSendEMailMetafile receives the same args object the listeners saw, including any
        /// Source they inspected.
        /// </summary>
        public void InvokeReportSendEMailMetafile()
        {
            RoutedEventArgs args = new RoutedEventArgs(ReportSendEMailMetafileEvent);
            RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailMetafile(args);
        }

        /// <summary>
        /// Same sequence for SVG e-mail. Intercepting this event does not affect the compressed
        /// SVGZ variant, which has its own identifier and method below.
        /// </summary>
        public void InvokeReportSendEMailSvg()
        {
            RoutedEventArgs args = new RoutedEventArgs(ReportSendEMailSvgEvent);
            RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailSvg(args);
        }

        /// <summary>
        /// The SVGZ e-mail command is a separate routed event. A listener that wants to take over
        /// every e-mail format must handle all four identifiers raised in this region.
        /// </summary>
        public void InvokeReportSendEMailSvgz()
        {
            RoutedEventArgs args = new RoutedEventArgs(ReportSendEMailSvgzEvent);
            RaiseEvent(args);
            if (!args.Handled) OnReportSendEMailSvgz(args);
        }

        /// <summary>
        /// Page editing commands start here. Listeners run first and may cancel the default by
        /// marking the event handled, so a host can, for example, veto adding a page.
        /// </summary>
        public void InvokePageNew()
        {
            RoutedEventArgs args = new RoutedEventArgs(PageNewEvent);
            RaiseEvent(args);
            if (!args.Handled) OnPageNew(args);
        }

        /// <summary>
        /// Deleting a page follows the same order: listeners first, then OnPageDelete only if none
        /// handled the event.
        /// </summary>
        public void InvokePageDelete()
        {
            RoutedEventArgs args = new RoutedEventArgs(PageDeleteEvent);
            RaiseEvent(args);
            if (!args.Handled) OnPageDelete(args);
        }

        /// <summary>
        /// Raises the page size command; a handled event skips OnPageSize entirely, so no default
        /// sizing step runs.
        /// </summary>
        public void InvokePageSize()
        {
            RoutedEventArgs args = new RoutedEventArgs(PageSizeEvent);
            RaiseEvent(args);
            if (!args.Handled) OnPageSize(args);
        }

        /// <summary>
        /// Navigation commands First, Previous, GoTo, Next and Last each have their own routed
        /// event. Intercepting one does not intercept the others.
        /// </summary>
        public void InvokePageFirst()
        {
            RoutedEventArgs args = new RoutedEventArgs(PageFirstEvent);
            RaiseEvent(args);
            if (!args.Handled) OnPageFirst(args);
        }

        /// <summary>
        /// Unhandled previous-page requests fall through to OnPagePrevious. The shown code does not
        /// check whether a previous page exists before raising.
        /// </summary>
        public void InvokePagePrevious()
        {
            RoutedEventArgs args = new RoutedEventArgs(PagePreviousEvent);
            RaiseEvent(args);
            if (!args.Handled) OnPagePrevious(args);
        }

        /// <summary>
        /// Listeners see the go-to request before OnPageGoTo runs and may handle it themselves by
        /// setting Handled.
        /// </summary>
        public void InvokePageGoTo()
        {
            RoutedEventArgs args = new RoutedEventArgs(PageGoToEvent);
            RaiseEvent(args);
            if (!args.Handled) OnPageGoTo(args);
        }

        /// <summary>
        /// Next-page request, same pattern. IsPageNextEnabled is not consulted here, so calling
        /// this directly raises the event even when that flag is false.
        /// </summary>
        public void InvokePageNext()
        {
            RoutedEventArgs args = new RoutedEventArgs(PageNextEvent);
            RaiseEvent(args);
            if (!args.Handled) OnPageNext(args);
        }

        /// <summary>
        /// Last-page request; the default OnPageLast runs only when the event comes back unhandled.
        /// </summary>
        public void InvokePageLast()
        {
            RoutedEventArgs args = new RoutedEventArgs(PageLastEvent);
            RaiseEvent(args);
            if (!args.Handled) OnPageLast(args);
        }

        /// <summary>
        /// Unlike most methods here, the fallback OnParametersSwitch takes no arguments. The
        /// default action cannot see the args, their Source or anything listeners changed on them.
        /// </summary>
        public void InvokeParametersSwitch()
        {
            RoutedEventArgs args = new RoutedEventArgs(ParametersSwitchEvent);
            RaiseEvent(args);
            if (!args.Handled) OnParametersSwitch();
        }
        /// <summary>
        /// Raises the event without any fallback. Handled has no effect, and what visibly happens
        /// depends entirely on the subscribed handlers; IsParametersEnabled is not changed here.
        /// </summary>
        public void InvokeParametersEnable()
        {
            RoutedEventArgs args = new RoutedEventArgs(ParametersEnableEvent);
            RaiseEvent(args);
        }
        /// <summary>
        /// Like InvokeParametersEnable, this only raises the event; no default runs whether or not
        /// a listener handles it.
        /// </summary>
        public void InvokeParametersDisable()
        {
            RoutedEventArgs args = new RoutedEventArgs(ParametersDisableEvent);
            RaiseEvent(args);
        }

        /// <summary>
        /// Bookmarks have three separate events: Switch, Enable and Disable. A listener that must
        /// catch every change to the bookmarks panel has to handle all three identifiers.
        /// </summary>
        public void InvokeBookmarksSwitch()
        {
            RoutedEventArgs args = new RoutedEventArgs(BookmarksSwitchEvent);
            RaiseEvent(args);
            if (!args.Handled) OnBookmarksSwitch(args);
        }
        /// <summary>
        /// Unhandled requests reach OnBookmarksEnable. IsBookmarksChecked and IsBookmarksEnabled
        /// are not set by this method itself.
        /// </summary>
        public void InvokeBookmarksEnable()
        {
            RoutedEventArgs args = new RoutedEventArgs(BookmarksEnableEvent);
            RaiseEvent(args);
            if (!args.Handled) OnBookmarksEnable(args);
        }
        /// <summary>
        /// Same pattern for disabling bookmarks, with OnBookmarksDisable as the default.
        /// </summary>
        public void InvokeBookmarksDisable()
        {
            RoutedEventArgs args = new RoutedEventArgs(BookmarksDisableEvent);
            RaiseEvent(args);
            if (!args.Handled) OnBookmarksDisable(args);
        }

        /// <summary>
        /// Thumbnails mirror the bookmarks trio of Switch, Enable and Disable, each with its own
        /// routed event and default On method.
        /// </summary>
        public void InvokeThumbnailsSwitch()
        {
            RoutedEventArgs args = new RoutedEventArgs(ThumbnailsSwitchEvent);
            RaiseEvent(args);
            if (!args.Handled) OnThumbnailsSwitch(args);
        }
        /// <summary>
        /// Default enable action is OnThumbnailsEnable, skipped when any listener sets Handled.
        /// </summary>
        public void InvokeThumbnailsEnable()
        {
            RoutedEventArgs args = new RoutedEventArgs(ThumbnailsEnableEvent);
            RaiseEvent(args);
            if (!args.Handled) OnThumbnailsEnable(args);
        }
        /// <summary>
        /// Default disable action is OnThumbnailsDisable, skipped when any listener sets Handled.
        /// </summary>
        public void InvokeThumbnailsDisable()
        {
            RoutedEventArgs args = new RoutedEventArgs(ThumbnailsDisableEvent);
            RaiseEvent(args);
            if (!args.Handled) OnThumbnailsDisable(args);
        }

        /// <summary>
        /// The find tool also has Switch, Enable and Disable events. These differ from the Find,
        /// FindPrevious and FindClose commands in the find region below.
        /// </summary>
        public void InvokeToolFindSwitch()
        {
            RoutedEventArgs args = new RoutedEventArgs(ToolFindSwitchEvent);
            RaiseEvent(args);
            if (!args.Handled) OnToolFindSwitch(args);
        }
        /// <summary>
        /// Falls back to OnToolFindEnable when unhandled.
        /// </summary>
        public void InvokeToolFindEnable()
        {
            RoutedEventArgs args = new RoutedEventArgs(ToolFindEnableEvent);
            RaiseEvent(args);
            if (!args.Handled) OnToolFindEnable(args);
        }
        /// <summary>
        /// Falls back to OnToolFindDisable when unhandled.
        /// </summary>
        public void InvokeToolFindDisable()
        {
            RoutedEventArgs args = new RoutedEventArgs(ToolFindDisableEvent);
            RaiseEvent(args);
            if (!args.Handled) OnToolFindDisable(args);
        }

        /// <summary>
        /// The editor tool uses the same trio; intercepting Switch leaves Enable and Disable
        /// untouched.
        /// </summary>
        public void InvokeToolEditorSwitch()
        {
            RoutedEventArgs args = new RoutedEventArgs(ToolEditorSwitchEvent);
            RaiseEvent(args);
            if (!args.Handled) OnToolEditorSwitch(args);
        }
        /// <summary>
        /// Falls back to OnToolEditorEnable when unhandled.
        /// </summary>
        public void InvokeToolEditorEnable()
        {
            RoutedEventArgs args = new RoutedEventArgs(ToolEditorEnableEvent);
            RaiseEvent(args);
            if (!args.Handled) OnToolEditorEnable(args);
        }
        /// <summary>
        /// Falls back to OnToolEditorDisable when unhandled.
        /// </summary>
        public void InvokeToolEditorDisable()
        {
            RoutedEventArgs args = new RoutedEventArgs(ToolEditorDisableEvent);
            RaiseEvent(args);
            if (!args.Handled) OnToolEditorDisable(args);
        }
        /// <summary>
        /// The fallback here is OpenSignatures, not an On method taking args. The default path gets
        /// no access to the event data, and there are no matching Enable or Disable events for
        /// signatures.
        /// </summary>
        public void InvokeToolSignatureSwitch()
        {
            RoutedEventArgs args = new RoutedEventArgs(ToolSignatureSwitchEvent);
            RaiseEvent(args);
            if (!args.Handled) OpenSignatures();
        }

        /// <summary>
        /// Full-screen request; a handled event skips OnFullScreen. IsFullScreenEnabled is not
        /// checked before raising.
        /// </summary>
        public void InvokeFullScreen()
        {
            RoutedEventArgs args = new RoutedEventArgs(FullScreenEvent);
            RaiseEvent(args);
            if (!args.Handled) OnFullScreen(args);
        }

        /// <summary>
        /// Zoom presets each raise their own event. Handling ZoomOnePage does not affect
        /// ZoomTwoPages or ZoomPageWidth.
        /// </summary>
        public void InvokeZoomOnePage()
        {
            RoutedEventArgs args = new RoutedEventArgs(ZoomOnePageEvent);
            RaiseEvent(args);
            if (!args.Handled) OnZoomOnePage(args);
        }

        /// <summary>
        /// Falls back to OnZoomTwoPages when unhandled.
        /// </summary>
        public void InvokeZoomTwoPages()
        {
            RoutedEventArgs args = new RoutedEventArgs(ZoomTwoPagesEvent);
            RaiseEvent(args);
            if (!args.Handled) OnZoomTwoPages(args);
        }

        /// <summary>
        /// Falls back to OnZoomPageWidth when unhandled.
        /// </summary>
        public void InvokeZoomPageWidth()
        {
            RoutedEventArgs args = new RoutedEventArgs(ZoomPageWidthEvent);
            RaiseEvent(args);
            if (!args.Handled) OnZoomPageWidth(args);
        }

        /// <summary>
        /// The slider zoom event carries no zoom value in plain RoutedEventArgs. Listeners and
        /// OnSliderZoom must read the level from the control's own state.
        /// </summary>
        public void InvokeSliderZoom()
        {
            RoutedEventArgs args = new RoutedEventArgs(SliderZoomEvent);
            RaiseEvent(args);
            if (!args.Handled) OnSliderZoom(args);
        }

        /// <summary>
        /// Dot-matrix mode request; OnDotMatrixMode runs only if the event comes back unhandled.
        /// </summary>
        public void InvokeDotMatrixMode()
        {
            RoutedEventArgs args = new RoutedEventArgs(DotMatrixModeEvent);
            RaiseEvent(args);
            if (!args.Handled) OnDotMatrixMode(args);
        }

        /// <summary>
        /// View modes Single Page, Continuous and Multiple Pages are three independent events.
        /// Nothing here sets the matching IsViewMode*Checked flags.
        /// </summary>
        public void InvokeViewModeSinglePage()
        {
            RoutedEventArgs args = new RoutedEventArgs(ViewModeSinglePageEvent);
            RaiseEvent(args);
            if (!args.Handled) OnViewModeSinglePage(args);
        }

        /// <summary>
        /// Falls back to OnViewModeContinuous when unhandled.
        /// </summary>
        public void InvokeViewModeContinuous()
        {
            RoutedEventArgs args = new RoutedEventArgs(ViewModeContinuousEvent);
            RaiseEvent(args);
            if (!args.Handled) OnViewModeContinuous(args);
        }

        /// <summary>
        /// Falls back to OnViewModeMultiplePages when unhandled.
        /// </summary>
        public void InvokeViewModeMultiplePages()
        {
            RoutedEventArgs args = new RoutedEventArgs(ViewModeMultiplePagesEvent);
            RaiseEvent(args);
            if (!args.Handled) OnViewModeMultiplePages(args);
        }
        #endregion

        #region InvokeFind
        /// <summary>
        /// Close is grouped with the find commands but raises its own CloseEvent, separate from
        /// FindCloseEvent further down.
        /// </summary>
        public void InvokeClose()
        {
            RoutedEventArgs args = new RoutedEventArgs(CloseEvent);
            RaiseEvent(args);
            if (!args.Handled) OnClose(args);
        }

        /// <summary>
        /// Search commands follow the same raise-then-default order. A host can run its own search
        /// by handling FindEvent so that OnFind is skipped.
        /// </summary>
        public void InvokeFind()
        {
            RoutedEventArgs args = new RoutedEventArgs(FindEvent);
            RaiseEvent(args);
            if (!args.Handled) OnFind(args);
        }

        /// <summary>
        /// Backward search request, with OnFindPrevious as the default.
        /// </summary>
        public void InvokeFindPrevious()
        {
            RoutedEventArgs args = new RoutedEventArgs(FindPreviousEvent);
            RaiseEvent(args);
            if (!args.Handled) OnFindPrevious(args);
        }

        /// <summary>
        /// Closing the find bar differs from InvokeClose; each has its own event and default.
        /// </summary>
        public void InvokeFindClose()
        {
            RoutedEventArgs args = new RoutedEventArgs(FindCloseEvent);
            RaiseEvent(args);
            if (!args.Handled) OnFindClose(args);
        }

        /// <summary>
        /// The match-case option raises an event; the matching IsFindMatchCaseChecked flag is not
        /// toggled by this method.
        /// </summary>
        public void InvokeFindMatchCaseSwitch()
        {
            RoutedEventArgs args = new RoutedEventArgs(FindMatchCaseSwitchEvent);
            RaiseEvent(args);
            if (!args.Handled) OnFindMatchCaseSwitch(args);
        }

        /// <summary>
        /// The whole-word option follows the same rule: the event is raised, and
        /// IsFindMatchWholeWordChecked is left as it is here.
        /// </summary>
        public void InvokeFindMatchWholeWordSwitch()
        {
            RoutedEventArgs args = new RoutedEventArgs(FindMatchWholeWordSwitchEvent);
            RaiseEvent(args);
            if (!args.Handled) OnFindMatchWholeWordSwitch(args);
        }
        #endregion

        #region Zoom
        /// <summary>
        /// Raised like the commands above. A listener that sets Handled suppresses OnZoomChanged,
        /// so the default reaction to the new zoom level is skipped for that raise.
        /// </summary>
        public void InvokeZoomChanged()
        {
            RoutedEventArgs args = new RoutedEventArgs(ZoomChangedEvent);
            RaiseEvent(args);
            if (!args.Handled) OnZoomChanged(args);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each property below is a CLR wrapper over a dependency property. The getter reads
        /// through GetValue and unboxes to bool; the setter stores a local value with SetValue.
        /// Bindings, styles and XAML use the dependency property directly and never call these
        /// accessors, so logic added to a getter or setter would not run for them. Browsable(false)
        /// hides each property from property grids, and DesignerSerializationVisibility.Hidden
        /// keeps designers from writing its value into generated code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoomOnePageChecked
        {
            get
            {
                // The unboxing cast expects the stored value to be a bool; a value of any other
                // type would throw here.
                return (bool)GetValue(IsZoomOnePageCheckedProperty);
            }
            set
            {
                // SetValue stores a local value, which takes precedence over style setters. Change
                // notification goes out only when the effective value actually changes.
                SetValue(IsZoomOnePageCheckedProperty, value);
            }
        }

        /// <summary>
        /// Nothing in these zoom accessors keeps the presets mutually exclusive. Setting
        /// IsZoomPageWidthChecked to true leaves IsZoomOnePageChecked as it was, so whoever checks
        /// one preset must clear the others.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoomPageWidthChecked
        {
            get
            {
                return (bool)GetValue(IsZoomPageWidthCheckedProperty);
            }
            set
            {
                SetValue(IsZoomPageWidthCheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoomTwoPagesChecked
        {
            get
            {
                return (bool)GetValue(IsZoomTwoPagesCheckedProperty);
            }
            set
            {
                SetValue(IsZoomTwoPagesCheckedProperty, value);
            }
        }

        /// <summary>
        /// The fixed-percentage flags from 25 to 200 are independent booleans. For example, setting
        /// IsZoom50Checked does not clear IsZoom100Checked.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoom25Checked
        {
            get
            {
                return (bool)GetValue(IsZoom25CheckedProperty);
            }
            set
            {
                SetValue(IsZoom25CheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoom50Checked
        {
            get
            {
                return (bool)GetValue(IsZoom50CheckedProperty);
            }
            set
            {
                SetValue(IsZoom50CheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoom75Checked
        {
            get
            {
                return (bool)GetValue(IsZoom75CheckedProperty);
            }
            set
            {
                SetValue(IsZoom75CheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoom100Checked
        {
            get
            {
                return (bool)GetValue(IsZoom100CheckedProperty);
            }
            set
            {
                SetValue(IsZoom100CheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoom150Checked
        {
            get
            {
                return (bool)GetValue(IsZoom150CheckedProperty);
            }
            set
            {
                SetValue(IsZoom150CheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoom200Checked
        {
            get
            {
                return (bool)GetValue(IsZoom200CheckedProperty);
            }
            set
            {
                SetValue(IsZoom200CheckedProperty, value);
            }
        }

        /// <summary>
        /// The view-mode checked flags are also independent. Switching from single page to
        /// continuous means setting one flag to false and the other to true in two separate calls.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsViewModeSinglePageChecked
        {
            get
            {
                return (bool)GetValue(IsViewModeSinglePageCheckedProperty);
            }
            set
            {
                SetValue(IsViewModeSinglePageCheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsViewModeContinuousChecked
        {
            get
            {
                return (bool)GetValue(IsViewModeContinuousCheckedProperty);
            }
            set
            {
                SetValue(IsViewModeContinuousCheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsViewModeMultiplePagesChecked
        {
            get
            {
                return (bool)GetValue(IsViewModeMultiplePagesCheckedProperty);
            }
            set
            {
                SetValue(IsViewModeMultiplePagesCheckedProperty, value);
            }
        }

        /// <summary>
        /// Checked state of the find and editor tools. The Invoke methods above do not write these,
        /// so they change only when other code or a binding sets them.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsToolFindChecked
        {
            get
            {
                return (bool)GetValue(IsToolFindCheckedProperty);
            }
            set
            {
                SetValue(IsToolFindCheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsToolEditorChecked
        {
            get
            {
                return (bool)GetValue(IsToolEditorCheckedProperty);
            }
            set
            {
                SetValue(IsToolEditorCheckedProperty, value);
            }
        }

        /// <summary>
        /// Panel checked flags are separate from the IsBookmarksEnabled and IsParametersEnabled
        /// family further down. A panel can be enabled but unchecked, or the reverse.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsBookmarksChecked
        {
            get
            {
                return (bool)GetValue(IsBookmarksCheckedProperty);
            }
            set
            {
                SetValue(IsBookmarksCheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsParametersChecked
        {
            get
            {
                return (bool)GetValue(IsParametersCheckedProperty);
            }
            set
            {
                SetValue(IsParametersCheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsThumbnailsChecked
        {
            get
            {
                return (bool)GetValue(IsThumbnailsCheckedProperty);
            }
            set
            {
                SetValue(IsThumbnailsCheckedProperty, value);
            }
        }

        /// <summary>
        /// The find option flags hold state only. InvokeFindMatchCaseSwitch and
        /// InvokeFindMatchWholeWordSwitch raise events without reading or flipping them.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFindMatchCaseChecked
        {
            get
            {
                return (bool)GetValue(IsFindMatchCaseCheckedProperty);
            }
            set
            {
                SetValue(IsFindMatchCaseCheckedProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFindMatchWholeWordChecked
        {
            get
            {
                return (bool)GetValue(IsFindMatchWholeWordCheckedProperty);
            }
            set
            {
                SetValue(IsFindMatchWholeWordCheckedProperty, value);
            }
        }

        /// <summary>
        /// The enabled flags below do not guard the Invoke methods. For example, InvokePageNew
        /// raises PageNewEvent even when IsPageNewEnabled is false, because no Invoke method here
        /// reads these properties.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsReportPrintEnabled
        {
            get
            {
                return (bool)GetValue(IsReportPrintEnabledProperty);
            }
            set
            {
                SetValue(IsReportPrintEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsReportOpenEnabled
        {
            get
            {
                return (bool)GetValue(IsReportOpenEnabledProperty);
            }
            set
            {
                SetValue(IsReportOpenEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsReportSaveEnabled
        {
            get
            {
                return (bool)GetValue(IsReportSaveEnabledProperty);
            }
            set
            {
                SetValue(IsReportSaveEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsReportSendEMailEnabled
        {
            get
            {
                return (bool)GetValue(IsReportSendEMailEnabledProperty);
            }
            set
            {
                SetValue(IsReportSendEMailEnabledProperty, value);
            }
        }

        /// <summary>
        /// Page editing enabled flags. Each is stored separately, so turning off IsPageNewEnabled
        /// does not disable page deletion or sizing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPageNewEnabled
        {
            get
            {
                return (bool)GetValue(IsPageNewEnabledProperty);
            }
            set
            {
                SetValue(IsPageNewEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPageDeleteEnabled
        {
            get
            {
                return (bool)GetValue(IsPageDeleteEnabledProperty);
            }
            set
            {
                SetValue(IsPageDeleteEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPageSizeEnabled
        {
            get
            {
                return (bool)GetValue(IsPageSizeEnabledProperty);
            }
            set
            {
                SetValue(IsPageSizeEnabledProperty, value);
            }
        }

        /// <summary>
        /// Navigation enabled flags are stored one per command. Disabling First and Previous on
        /// page one, for example, means two separate SetValue calls.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPageFirstEnabled
        {
            get
            {
                return (bool)GetValue(IsPageFirstEnabledProperty);
            }
            set
            {
                SetValue(IsPageFirstEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPagePreviousEnabled
        {
            get
            {
                return (bool)GetValue(IsPagePreviousEnabledProperty);
            }
            set
            {
                SetValue(IsPagePreviousEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPageGoToEnabled
        {
            get
            {
                return (bool)GetValue(IsPageGoToEnabledProperty);
            }
            set
            {
                SetValue(IsPageGoToEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPageNextEnabled
        {
            get
            {
                return (bool)GetValue(IsPageNextEnabledProperty);
            }
            set
            {
                SetValue(IsPageNextEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPageLastEnabled
        {
            get
            {
                return (bool)GetValue(IsPageLastEnabledProperty);
            }
            set
            {
                SetValue(IsPageLastEnabledProperty, value);
            }
        }

        /// <summary>
        /// InvokeParametersEnable and InvokeParametersDisable raise events without touching
        /// IsParametersEnabled, so this flag changes only through its setter or a binding.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsBookmarksEnabled
        {
            get
            {
                return (bool)GetValue(IsBookmarksEnabledProperty);
            }
            set
            {
                SetValue(IsBookmarksEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsParametersEnabled
        {
            get
            {
                return (bool)GetValue(IsParametersEnabledProperty);
            }
            set
            {
                SetValue(IsParametersEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsThumbnailsEnabled
        {
            get
            {
                return (bool)GetValue(IsThumbnailsEnabledProperty);
            }
            set
            {
                SetValue(IsThumbnailsEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsToolFindEnabled
        {
            get
            {
                return (bool)GetValue(IsToolFindEnabledProperty);
            }
            set
            {
                SetValue(IsToolFindEnabledProperty, value);
            }
        }

        /// <summary>
        /// IsToolEditorEnabled and IsToolEditorInRibbonEnabled below are separate dependency
        /// properties; setting one leaves the other unchanged.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsToolEditorEnabled
        {
            get
            {
                return (bool)GetValue(IsToolEditorEnabledProperty);
            }
            set
            {
                SetValue(IsToolEditorEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsToolEditorInRibbonEnabled
        {
            get
            {
                return (bool)GetValue(IsToolEditorInRibbonEnabledProperty);
            }
            set
            {
                SetValue(IsToolEditorInRibbonEnabledProperty, value);
            }
        }

        /// <summary>
        /// Enabled flags for the three view modes; each is independent of the matching
        /// IsViewMode*Checked flag above.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsViewModeSinglePageEnabled
        {
            get
            {
                return (bool)GetValue(IsViewModeSinglePageEnabledProperty);
            }
            set
            {
                SetValue(IsViewModeSinglePageEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsViewModeContinuousEnabled
        {
            get
            {
                return (bool)GetValue(IsViewModeContinuousEnabledProperty);
            }
            set
            {
                SetValue(IsViewModeContinuousEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsViewModeMultiplePagesEnabled
        {
            get
            {
                return (bool)GetValue(IsViewModeMultiplePagesEnabledProperty);
            }
            set
            {
                SetValue(IsViewModeMultiplePagesEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFullScreenEnabled
        {
            get
            {
                return (bool)GetValue(IsFullScreenEnabledProperty);
            }
            set
            {
                SetValue(IsFullScreenEnabledProperty, value);
            }
        }

        /// <summary>
        /// Zoom enabled flags, one per control. IsSliderZoomEnabled and IsSetZoomEnabled are
        /// separate properties, so disabling one leaves the other as it was.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoomOnePageEnabled
        {
            get
            {
                return (bool)GetValue(IsZoomOnePageEnabledProperty);
            }
            set
            {
                SetValue(IsZoomOnePageEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoomTwoPagesEnabled
        {
            get
            {
                return (bool)GetValue(IsZoomTwoPagesEnabledProperty);
            }
            set
            {
                SetValue(IsZoomTwoPagesEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoomMultiplePagesEnabled
        {
            get
            {
                return (bool)GetValue(IsZoomMultiplePagesEnabledProperty);
            }
            set
            {
                SetValue(IsZoomMultiplePagesEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsZoomPageWidthEnabled
        {
            get
            {
                return (bool)GetValue(IsZoomPageWidthEnabledProperty);
            }
            set
            {
                SetValue(IsZoomPageWidthEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSliderZoomEnabled
        {
            get
            {
                return (bool)GetValue(IsSliderZoomEnabledProperty);
            }
            set
            {
                SetValue(IsSliderZoomEnabledProperty, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSetZoomEnabled
        {
            get
            {
                return (bool)GetValue(IsSetZoomEnabledProperty);
            }
            set
            {
                SetValue(IsSetZoomEnabledProperty, value);
            }
        }

        /// <summary>
        /// Read and written like every other flag here. InvokeDotMatrixMode does not check it
        /// before raising DotMatrixModeEvent.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDotMatrixModeEnabled
        {
            get
            {
                return (bool)GetValue(IsDotMatrixModeEnabledProperty);
            }
            set
            {
                SetValue(IsDotMatrixModeEnabledProperty, value);
            }
        }
        #endregion
    }
}
