/*
 * Holds the report viewer's application-wide settings as static fields grouped into nested
 * classes: zoom constants, about-dialog text, client connection tuning, printing, toolbar
 * visibility, mail and appearance. Each property is a plain getter and setter over a static field
 * whose default is set in the initialiser, and no setter validates, converts or rejects a value.
 * Because every field is static, one assignment is seen by all viewers and requests in the
 * application domain. There is no locking, so whichever write happens last is what later readers
 * get.
 */
namespace Stimulsoft.Report.WebFx
{
/// <summary>
/// Sealed with only static members, so an instance carries no settings of its own; all access goes
/// through the class name, e.g. DorlaRelViewerFxOptions.Toolbar.ShowPrintButton.
/// </summary>
public sealed class DorlaRelViewerFxOptions
{
    /// <summary>
    /// Off by default. This class only stores the flag; whatever a true value triggers is decided
    /// by the code that reads AllowGCCollect.
    /// </summary>
    private static bool allowGCCollect = false;
    public static bool AllowGCCollect
    {
        get
        {
            return allowGCCollect;
        }
        set
        {
            allowGCCollect = value;
        }
    }

    #region StiZoomMode
    /// <summary>
    /// Plain int constants instead of an enum, so Toolbar.Zoom is typed int and can hold any
    /// number; 0 through 4 are the named modes, and Default (0) is the value Toolbar.Zoom starts
    /// with.
    /// </summary>
    public sealed class StiZoomMode
    {
        public const int Default = 0;
        public const int OnePage = 1;
        public const int TwoPages = 2;
        public const int PageWidth = 3;
        public const int PageHeight = 4;
    }
    #endregion

    #region Dialogs.About
    /// <summary>
    /// Four strings that all start as string.Empty, so an unset line and a line set to empty look
    /// the same to readers. A null passed to a setter is stored as null, because no setter
    /// substitutes a default.
    /// </summary>
    public sealed class AboutDialog
    {
        private static string textLine1 = string.Empty;
        public static string TextLine1
        {
            get 
            {
                return textLine1;
            }
            set 
            {
                textLine1 = value;
            }
        }

        private static string textLine2 = string.Empty;
        public static string TextLine2
        {
            get
            {
                return textLine2;
            }
            set
            {
                textLine2 = value;
            }
        }

        /// <summary>
        /// Url and UrlText are stored independently; setting one does not set or clear the other,
        /// and Url is not checked to be a well-formed address.
        /// </summary>
        private static string url = string.Empty;
        public static string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        private static string urlText = string.Empty;
        public static string UrlText
        {
            get
            {
                return urlText;
            }
            set
            {
                urlText = value;
            }
        }
    }
    #endregion

    #region Connection
    /// <summary>
    /// Client connection tuning plus a cancel-button flag, all static and unvalidated like the rest
    /// of this class.
    /// </summary>
    public sealed class Connection
    {
        /// <summary>
        /// Starts at 20; the unit is not expressed in this class. Zero or negative values are
        /// accepted unchanged, so any range check has to happen where the value is read.
        /// </summary>
        private static int clientRequestTimeout = 20;
        public static int ClientRequestTimeout
        {
            get
            {
                return clientRequestTimeout;
            }
            set
            {
                clientRequestTimeout = value;
            }
        }

        /// <summary>
        /// Starts at 1 and has no lower bound, so a count of 0 or -1 reaches readers exactly as
        /// assigned.
        /// </summary>
        private static int clientRepeatCount = 1;
        public static int ClientRepeatCount
        {
            get
            {
                return clientRepeatCount;
            }
            set
            {
                clientRepeatCount = value;
            }
        }

        /// <summary>
        /// Off by default. DorlaRelImageHost.GetImageString does not read this flag: it builds
        /// image links from the request's absolute path whatever this value is.
        /// </summary>
        private static bool relativeUrls = false;
        public static bool RelativeUrls
        {
            get
            {
                return relativeUrls;
            }
            set
            {
                relativeUrls = value;
            }
        }

        /// <summary>
        /// Off by default; like the other connection flags it is only stored here and has no effect
        /// inside this class.
        /// </summary>
        private static bool enableDataLogger = false;
        public static bool EnableDataLogger
        {
            get 
            {
                return enableDataLogger;
            }
            set 
            { 
                enableDataLogger = value;
            }
        }

        /// <summary>
        /// A visibility flag kept with the connection settings rather than in Toolbar; hidden by
        /// default.
        /// </summary>
        private static bool showCancelButton = false;
        public static bool ShowCancelButton
        {
            get 
            {
                return showCancelButton;
            }
            set 
            { 
                showCancelButton = value;
            }
        }
    }
    #endregion

    #region Printing
    /// <summary>
    /// Explicit values Low = 0, Normal = 1, High = 2, so an integer converted to this enum maps by
    /// number; a cast from an int outside 0–2 still succeeds and yields an unnamed value.
    /// </summary>
    public enum StiImageQuality
    {
        Low = 0,
        Normal = 1,
        High = 2
    }

    /// <summary>
    /// Printing defaults: automatic page orientation and scaling are on, and all three print routes
    /// (default, to PDF, to HTML) are allowed.
    /// </summary>
    public sealed class Print
    {
        private static bool autoPageOrientation = true;
        public static bool AutoPageOrientation
        {
            get
            {
                return autoPageOrientation;
            }
            set
            {
                autoPageOrientation = value;
            }
        }

        private static bool autoPageScale = true;
        public static bool AutoPageScale
        {
            get
            {
                return autoPageScale;
            }
            set
            {
                autoPageScale = value;
            }
        }

        private static bool allowDefaultPrint = true;
        public static bool AllowDefaultPrint
        {
            get
            {
                return allowDefaultPrint;
            }
            set
            {
                allowDefaultPrint = value;
            }
        }

        /// <summary>
        /// The three Allow* flags are independent; nothing in this class prevents all of them from
        /// being false at the same time.
        /// </summary>
        private static bool allowPrintToPdf = true;
        public static bool AllowPrintToPdf
        {
            get
            {
                return allowPrintToPdf;
            }
            set
            {
                allowPrintToPdf = value;
            }
        }

        private static bool allowPrintToHtml = true;
        public static bool AllowPrintToHtml
        {
            get
            {
                return allowPrintToHtml;
            }
            set
            {
                allowPrintToHtml = value;
            }
        }

        /// <summary>
        /// Starts at Normal (1). The setter has no Enum.IsDefined check, so (StiImageQuality)5 is
        /// stored and returned as 5.
        /// </summary>
        private static StiImageQuality imageQuality = StiImageQuality.Normal;
        public static StiImageQuality ImageQuality
        {
            get
            {
                return imageQuality;
            }
            set
            {
                imageQuality = value;
            }
        }
    }
    #endregion

    #region ToolBar
    /// <summary>
    /// Visibility flags for the main, navigation and view-mode toolbars and their buttons, plus the
    /// starting zoom. The e-mail, page new, page delete, page size, edit, exit, design and
    /// change-theme buttons start hidden; every other flag here starts true.
    /// </summary>
    public sealed class Toolbar
    {        
        /// <summary>
        /// Toolbar-level and button-level flags are stored independently: setting ShowMainToolbar
        /// to false does not change any button flag, so any nesting between them is decided where
        /// the flags are read.
        /// </summary>
        private static bool showMainToolbar = true;
        public static bool ShowMainToolbar
        {
            get
            {
                return showMainToolbar;
            }
            set
            {
                showMainToolbar = value;
            }
        }

        private static bool showPrintButton = true;
        public static bool ShowPrintButton
        {
            get 
            {
                return showPrintButton;
            }
            set 
            {
                showPrintButton = value;
            }
        }

        private static bool showOpenButton = true;
        public static bool ShowOpenButton
        {
            get
            {
                return showOpenButton;
            }
            set
            {
                showOpenButton = value;
            }
        }

        private static bool showSaveButton = true;
        public static bool ShowSaveButton
        {
            get
            {
                return showSaveButton;
            }
            set
            {
                showSaveButton = value;
            }
        }

        /// <summary>
        /// Hidden by default, while Appearance.ShowEmailDialog starts true; the two are separate
        /// fields and neither setter touches the other.
        /// </summary>
        private static bool showSendEMailButton = false;
        public static bool ShowSendEMailButton
        {
            get
            {
                return showSendEMailButton;
            }
            set
            {
                showSendEMailButton = value;
            }
        }

        private static bool showPageNewButton = false;
        public static bool ShowPageNewButton
        {
            get
            {
                return showPageNewButton;
            }
            set
            {
                showPageNewButton = value;
            }
        }

        private static bool showPageDeleteButton = false;
        public static bool ShowPageDeleteButton
        {
            get
            {
                return showPageDeleteButton;
            }
            set
            {
                showPageDeleteButton = value;
            }
        }

        private static bool showPageSizeButton = false;
        public static bool ShowPageSizeButton
        {
            get
            {
                return showPageSizeButton;
            }
            set
            {
                showPageSizeButton = value;
            }
        }

        private static bool showBookmarksButton = true;
        public static bool ShowBookmarksButton
        {
            get
            {
                return showBookmarksButton;
            }
            set
            {
                showBookmarksButton = value;
            }
        }

        /// <summary>
        /// ShowParametersButton and ShowParametersPanel are separate flags, both true by default;
        /// turning off the button leaves the panel flag unchanged.
        /// </summary>
        private static bool showParametersButton = true;
        public static bool ShowParametersButton
        {
            get
            {
                return showParametersButton;
            }
            set
            {
                showParametersButton = value;
            }
        }

        private static bool showParametersPanel = true;
        public static bool ShowParametersPanel
        {
            get
            {
                return showParametersPanel;
            }
            set
            {
                showParametersPanel = value;
            }
        }

        private static bool showThumbnailsButton = true;
        public static bool ShowThumbnailsButton
        {
            get
            {
                return showThumbnailsButton;
            }
            set
            {
                showThumbnailsButton = value;
            }
        }

        private static bool showFindButton = true;
        public static bool ShowFindButton
        {
            get
            {
                return showFindButton;
            }
            set
            {
                showFindButton = value;
            }
        }

        private static bool showFullScreenButton = true;
        public static bool ShowFullScreenButton
        {
            get
            {
                return showFullScreenButton;
            }
            set
            {
                showFullScreenButton = value;
            }
        }

        private static bool showEditButton = false;
        public static bool ShowEditButton
        {
            get
            {
                return showEditButton;
            }
            set
            {
                showEditButton = value;
            }
        }

        private static bool showExitButton = false;
        public static bool ShowExitButton
        {
            get
            {
                return showExitButton;
            }
            set
            {
                showExitButton = value;
            }
        }

        private static bool showDesignButton = false;
        public static bool ShowDesignButton
        {
            get
            {
                return showDesignButton;
            }
            set
            {
                showDesignButton = value;
            }
        }

        private static bool showAboutButton = true;
        public static bool ShowAboutButton
        {
            get 
            {
                return showAboutButton;
            }
            set 
            {
                showAboutButton = value;
            }
        }

        private static bool showChangeThemeButton = false;
        public static bool ShowChangeThemeButton
        {
            get
            {
                return showChangeThemeButton;
            }
            set 
            {
                showChangeThemeButton = value;
            }
        }


        // NavigateToolbar
        private static bool showNavigateToolbar = true;
        /// <summary>
        /// Navigation group: one toolbar flag followed by flags for the first, previous, go-to,
        /// next and last page buttons, all true by default.
        /// </summary>
        public static bool ShowNavigateToolbar
        {
            get
            {
                return showNavigateToolbar;
            }
            set
            {
                showNavigateToolbar = value;
            }
        }

        private static bool showFirstPageButton = true;
        public static bool ShowFirstPageButton
        {
            get
            {
                return showFirstPageButton;
            }
            set
            {
                showFirstPageButton = value;
            }
        }

        private static bool showPreviousPageButton = true;
        public static bool ShowPreviousPageButton
        {
            get 
            {
                return showPreviousPageButton;
            }
            set 
            {
                showPreviousPageButton = value;
            }
        }

        private static bool showGoToPageButton = true;
        public static bool ShowGoToPageButton
        {
            get 
            {
                return showGoToPageButton;
            }
            set 
            {
                showGoToPageButton = value;
            }
        }

        private static bool showNextPageButton = true;
        public static bool ShowNextPageButton
        {
            get
            {
                return showNextPageButton;
            }
            set
            {
                showNextPageButton = value;
            }
        }

        private static bool showLastPageButton = true;
        public static bool ShowLastPageButton
        {
            get
            {
                return showLastPageButton;
            }
            set
            {
                showLastPageButton = value;
            }
        }


        // ViewModeToolbar - Zoom
        private static bool showViewModeToolbar = true;
        /// <summary>
        /// View-mode group: one toolbar flag, the single, continuous and multiple page view mode
        /// buttons, and the zoom control, all true by default.
        /// </summary>
        public static bool ShowViewModeToolbar
        {
            get 
            { 
                return showViewModeToolbar;
            }
            set 
            {
                showViewModeToolbar = value;
            }
        }

        private static bool showPageViewModeSingleButton = true;
        public static bool ShowPageViewModeSingleButton
        {
            get 
            {
                return showPageViewModeSingleButton;
            }
            set 
            {
                showPageViewModeSingleButton = value;
            }
        }

        private static bool showPageViewModeContinuousButton = true;
        public static bool ShowPageViewModeContinuousButton
        {
            get 
            {
                return showPageViewModeContinuousButton;
            }
            set 
            {
                showPageViewModeContinuousButton = value;
            }
        }

        private static bool showPageViewModeMultipleButton = true;
        public static bool ShowPageViewModeMultipleButton
        {
            get 
            {
                return showPageViewModeMultipleButton;
            }
            set 
            {
                showPageViewModeMultipleButton = value;
            }
        }

        private static bool showZoom = true;
        public static bool ShowZoom
        {
            get 
            {
                return showZoom;
            }
            set 
            {
                showZoom = value;
            }
        }

        /// <summary>
        /// Starting zoom as an int, initialised from StiZoomMode.Default (0). Any int is stored:
        /// assigning StiZoomMode.PageWidth stores 3, and Zoom = 7 is kept as 7 although no
        /// StiZoomMode constant has that value.
        /// </summary>
        private static int zoom = StiZoomMode.Default;
        public static int Zoom
        {
            get 
            {
                return zoom;
            }
            set 
            {
                zoom = value;
            }
        }
    }
    #endregion

    #region Mail
    /// <summary>
    /// Mail settings: sender, recipient, subject and body start empty, the host starts as
    /// "localhost" and the port as 25.
    /// </summary>
    public sealed class Mail
    {
        private static string addressFrom = string.Empty;
        public static string AddressFrom
        {
            get
            {
                return addressFrom;
            }
            set
            {
                addressFrom = value;
            }
        }

        private static string addressTo = string.Empty;
        public static string AddressTo
        {
            get
            {
                return addressTo;
            }
            set
            {
                addressTo = value;
            }
        }

        private static string subject = string.Empty;
        public static string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        private static string body = string.Empty;
        public static string Body
        {
            get
            {
                return body;
            }
            set
            {
                body = value;
            }
        }

        /// <summary>
        /// A host name string with no format check; "localhost" names the local machine.
        /// </summary>
        private static string host = "localhost";
        public static string Host 
        {
            get 
            {
                return host;
            }
            set 
            {
                host = value;
            }
        }

        /// <summary>
        /// Defaults to 25, the well-known SMTP port. There is no range check, so a value such as
        /// 70000, outside the 0–65535 port range, is stored as given.
        /// </summary>
        private static int port = 25;
        public static int Port
        {
            get 
            {
                return port;
            }
            set 
            {
                port = value;
            }
        }

        /// <summary>
        /// UserName and Password both start empty and are held as plain strings in static fields,
        /// readable through their public getters by any code in the application domain.
        /// </summary>
        private static string userName = string.Empty;
        public static string UserName
        {
            get 
            {
                return userName;
            }
            set 
            {
                userName = value;
            }
        }        
        
        private static string password = string.Empty;
        public static string Password 
        {
            get 
            {
                return password;
            }
            set 
            {
                password = value;
            }
        }
    }
    #endregion

    #region Appearance
    /// <summary>
    /// Viewer appearance: scrollbar behaviour, current-page border colour, link target, variables
    /// panel layout, help and hint flags, date format and the e-mail dialog flag.
    /// </summary>
    public sealed class Appearance
    {
        private static bool autoHideScrollbars = false;
        public static bool AutoHideScrollbars 
        {
            get 
            {
                return autoHideScrollbars;
            }
            set 
            {
                autoHideScrollbars = value;
            }
        }

        /// <summary>
        /// Gold by default. Color is a struct, so the getter hands out a copy; only assigning
        /// through the setter changes the stored colour.
        /// </summary>
        private static System.Drawing.Color currentPageBorderColor = System.Drawing.Color.Gold;
        public static System.Drawing.Color CurrentPageBorderColor 
        {
            get 
            {
                return currentPageBorderColor;
            }
            set 
            {
                currentPageBorderColor = value;
            }
        }

        /// <summary>
        /// "_blank" is the HTML target keyword for a new browsing context; any string is accepted,
        /// including a frame name or an empty string.
        /// </summary>
        private static string openLinksTarget = "_blank";
        public static string OpenLinksTarget 
        {
            get 
            {
                return openLinksTarget;
            }
            set 
            {
                openLinksTarget = value;
            }
        }

        /// <summary>
        /// Two columns by default; zero or negative values are stored unchanged, so readers must
        /// guard against them.
        /// </summary>
        private static int variablesPanelColumns = 2;
        public static int VariablesPanelColumns 
        {
            get 
            {
                return variablesPanelColumns;
            }
            set 
            {
                variablesPanelColumns = value;
            }
        }

        /// <summary>
        /// 200 by default; the unit is not stated in this class and no minimum is enforced.
        /// </summary>
        private static int variablesPanelEditorWidth = 200;
        public static int VariablesPanelEditorWidth 
        {
            get 
            {
                return variablesPanelEditorWidth;
            }
            set 
            {
                variablesPanelEditorWidth = value;
            }
        }

        /// <summary>
        /// ShowTooltipsHelp, ShowFormsHelp and ShowFormsHints are three independent flags, all true
        /// by default.
        /// </summary>
        private static bool showTooltipsHelp = true;
        public static bool ShowTooltipsHelp
        {
            get
            {
                return showTooltipsHelp;
            }
            set
            {
                showTooltipsHelp = value;
            }
        }

        private static bool showFormsHelp = true;
        public static bool ShowFormsHelp 
        {
            get 
            {
                return showFormsHelp;
            }
            set 
            {
                showFormsHelp = value;
            }
        }

        private static bool showFormsHints = true;
        public static bool ShowFormsHints 
        {
            get 
            {
                return showFormsHints;
            }
            set 
            {
                showFormsHints = value;
            }
        }

        /// <summary>
        /// A .NET custom date format: two-digit day, two-digit month and four-digit year separated
        /// by dots. It is stored without parsing, so a malformed pattern only shows up where it is
        /// applied.
        /// </summary>
        private static string dateFormat = "dd.MM.yyyy";
        public static string DateFormat 
        {
            get 
            {
                return dateFormat;
            }
            set 
            {
                dateFormat = value;
            }
        }

        /// <summary>
        /// Shown by default; Toolbar.ShowSendEMailButton starts hidden and is stored separately, so
        /// the two can disagree.
        /// </summary>
        private static bool showEmailDialog = true;
        public static bool ShowEmailDialog 
        {
            get 
            {
                return showEmailDialog;
            }
            set 
            {
                showEmailDialog = value;
            }
        }
    }
    #endregion
}
}
