using System.Collections;
using System.Drawing;
using System.Web.UI.WebControls;
using Stimulsoft.Report.Web;

namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// The options of the MVC viewer (StiMvcViewer): its size, theme and localization, the controller actions that
    /// its client calls, how the server keeps the report, and the groups that the client script is given as they are.
    /// </summary>
    public class StiMvcViewerOptions
    {
        #region Options
        /// <summary>
        /// The actions of the controller that the viewer's client calls.
        /// </summary>
        public class ActionOptions
        {
            public string GetReport { get; set; }

            public string ViewerEvent { get; set; } = "ViewerEvent";
        }

        /// <summary>
        /// The server side of the viewer: the URLs of its requests and how the report is kept.
        /// </summary>
        public class ServerOptions
        {
            public string Controller { get; set; }

            /// <summary>
            /// The route of the controller's actions ("{controller}/{action}"); the route of the page when empty.
            /// </summary>
            public string RouteTemplate { get; set; }

            public bool UseRelativeUrls { get; set; } = true;

            public int PortNumber { get; set; }

            public bool PassQueryParametersForResources { get; set; } = true;

            public bool PassFormValues { get; set; }

            public bool AllowAutoUpdateCache { get; set; } = true;

            public bool AllowLoadingCustomFontsToClientSide { get; set; }

            public bool AllowLoadingSystemFontsToClientSide { get; set; }

            public bool AllowAntiforgeryToken { get; set; }

            public bool UseCacheForResources { get; set; } = true;

            public StiServerCacheMode CacheMode { get; set; } = StiServerCacheMode.ObjectCache;
        }

        /// <summary>
        /// The appearance of the viewer.
        /// </summary>
        public class AppearanceOptions
        {
            public Color BackgroundColor { get; set; } = Color.White;

            public Color CustomThemeAccentColor { get; set; } = Color.Empty;

            /// <summary>
            /// The viewer has a fixed height (650 pixels when none is set) with scroll bars, instead of the page's height.
            /// </summary>
            public bool ScrollbarsMode { get; set; }
        }

        /// <summary>
        /// The toolbar of the viewer.
        /// </summary>
        public class ToolbarOptions
        {
            public bool Visible { get; set; } = true;
        }

        /// <summary>
        /// The exports that the viewer offers.
        /// </summary>
        public class ExportOptions
        {
            /// <summary>
            /// The default values of the export settings, by format name and property name.
            /// </summary>
            public Hashtable DefaultSettings { get; set; }
        }

        /// <summary>
        /// The e-mail dialog of the viewer.
        /// </summary>
        public class EmailOptions
        {
            public bool ShowEmailDialog { get; set; } = true;
        }
        #endregion

        #region Properties
        public ActionOptions Actions { get; set; } = new ActionOptions();

        public ServerOptions Server { get; set; } = new ServerOptions();

        public AppearanceOptions Appearance { get; set; } = new AppearanceOptions();

        public ToolbarOptions Toolbar { get; set; } = new ToolbarOptions();

        public ExportOptions Exports { get; set; } = new ExportOptions();

        public EmailOptions Email { get; set; } = new EmailOptions();

        public StiViewerTheme Theme { get; set; } = StiViewerTheme.Office2013WhiteBlue;

        /// <summary>
        /// The localization file of the viewer's client.
        /// </summary>
        public string Localization { get; set; }

        public Unit Width { get; set; } = Unit.Percentage(100);

        public Unit Height { get; set; } = Unit.Empty;
        #endregion
    }
}
