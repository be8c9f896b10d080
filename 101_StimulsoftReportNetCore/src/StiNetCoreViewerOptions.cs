using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report.NetCore.Export;

namespace Stimulsoft.Report.NetCore
{
    /// <summary>
    /// The options of the viewer: sent to the client script as camel-case JSON by StiNetCoreViewer.RenderOptions.
    /// The actions name the controller's methods that answer the client's requests.
    /// </summary>
    public class StiNetCoreViewerOptions
    {
        #region Classes

        public class ActionOptions
        {
            public string GetReport { get; set; } = string.Empty;

            public string ViewerEvent { get; set; } = string.Empty;

            public string ExportReport { get; set; } = string.Empty;

            public string EmailReport { get; set; } = string.Empty;

            public string Interaction { get; set; } = string.Empty;

            public string DesignReport { get; set; } = string.Empty;
        }

        public class ServerOptions
        {
            public string Controller { get; set; } = string.Empty;

            public string RouteTemplate { get; set; } = string.Empty;

            public bool UseRelativeUrls { get; set; } = true;

            public bool PassQueryParametersForResources { get; set; } = true;
        }

        public class AppearanceOptions
        {
            [JsonConverter(typeof(StringEnumConverter))]
            public StiContentAlignment PageAlignment { get; set; } = StiContentAlignment.Default;

            [JsonConverter(typeof(StringEnumConverter))]
            public StiInterfaceType InterfaceType { get; set; } = StiInterfaceType.Auto;

            [JsonConverter(typeof(StringEnumConverter))]
            public StiChartRenderType ChartRenderType { get; set; } = StiChartRenderType.AnimatedVector;

            [JsonConverter(typeof(StringEnumConverter))]
            public StiReportDisplayMode ReportDisplayMode { get; set; } = StiReportDisplayMode.Table;

            [JsonConverter(typeof(StringEnumConverter))]
            public StiFirstDayOfWeek ParametersPanelFirstDayOfWeek { get; set; } = StiFirstDayOfWeek.Monday;

            public string OpenLinksWindow { get; set; } = StiTargetWindow.Blank;
        }

        public class ToolbarOptions
        {
            public bool Visible { get; set; } = true;

            [JsonConverter(typeof(StringEnumConverter))]
            public StiToolbarDisplayMode DisplayMode { get; set; } = StiToolbarDisplayMode.Simple;

            [JsonConverter(typeof(StringEnumConverter))]
            public StiPrintDestination PrintDestination { get; set; } = StiPrintDestination.Default;

            [JsonConverter(typeof(StringEnumConverter))]
            public DorlaRelViewMode ViewMode { get; set; } = DorlaRelViewMode.OnePage;

            [JsonConverter(typeof(StringEnumConverter))]
            public StiShowMenuMode ShowMenuMode { get; set; } = StiShowMenuMode.Click;

            public int Zoom { get; set; } = 100;
        }

        public class ExportOptions
        {
            public bool ShowExportDialog { get; set; } = true;

            public bool ShowExportToPdf { get; set; } = true;

            public bool ShowExportToHtml { get; set; } = true;

            public bool ShowExportToWord2007 { get; set; } = true;

            public bool ShowExportToExcel2007 { get; set; } = true;

            public bool ShowExportToCsv { get; set; } = true;
        }

        public class EmailOptions
        {
            public bool ShowEmailDialog { get; set; } = true;

            public bool ShowExportDialog { get; set; } = true;

            public string DefaultEmailAddress { get; set; } = string.Empty;

            public string DefaultEmailSubject { get; set; } = string.Empty;

            public string DefaultEmailMessage { get; set; } = string.Empty;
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

        public string Localization { get; set; } = string.Empty;

        public string Width { get; set; } = "100%";

        public string Height { get; set; } = string.Empty;

        #endregion
    }
}
