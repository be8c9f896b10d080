using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.NetCore
{
    /// <summary>
    /// The options of the designer: sent to the client script as camel-case JSON by StiNetCoreDesigner.RenderOptions.
    /// The actions name the controller's methods that answer the client's requests.
    /// </summary>
    public class StiNetCoreDesignerOptions
    {
        #region Classes

        public class ActionOptions
        {
            public string GetReport { get; set; } = string.Empty;

            public string OpenReport { get; set; } = string.Empty;

            public string CreateReport { get; set; } = string.Empty;

            public string SaveReport { get; set; } = string.Empty;

            public string PreviewReport { get; set; } = string.Empty;

            public string DesignerEvent { get; set; } = string.Empty;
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
            public StiReportUnitType DefaultUnit { get; set; } = StiReportUnitType.Centimeters;

            [JsonConverter(typeof(StringEnumConverter))]
            public StiInterfaceType InterfaceType { get; set; } = StiInterfaceType.Auto;

            public bool ShowTooltips { get; set; } = true;
        }

        public class ToolbarOptions
        {
            public bool ShowFileMenu { get; set; } = true;

            public bool ShowPreviewReportTab { get; set; } = true;

            public bool ShowSaveButton { get; set; } = true;
        }

        /// <summary>The permissions of the designer's groups of bands, cross-bands, components and dictionary items.</summary>
        public class PermissionOptions
        {
            [JsonConverter(typeof(StringEnumConverter))]
            public StiDesignerPermissions Permissions { get; set; } = StiDesignerPermissions.All;
        }

        #endregion

        #region Properties

        public ActionOptions Actions { get; set; } = new ActionOptions();

        public ServerOptions Server { get; set; } = new ServerOptions();

        public AppearanceOptions Appearance { get; set; } = new AppearanceOptions();

        public ToolbarOptions Toolbar { get; set; } = new ToolbarOptions();

        public PermissionOptions Bands { get; set; } = new PermissionOptions();

        public PermissionOptions CrossBands { get; set; } = new PermissionOptions();

        public PermissionOptions Components { get; set; } = new PermissionOptions();

        public PermissionOptions Dictionary { get; set; } = new PermissionOptions();

        public StiDesignerTheme Theme { get; set; } = StiDesignerTheme.Office2013WhiteBlue;

        public string Localization { get; set; } = string.Empty;

        public string[] LocalizationList { get; set; }

        public string Width { get; set; } = "100%";

        public string Height { get; set; } = "800px";

        #endregion
    }
}
