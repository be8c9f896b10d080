/*
 * Adapts the Blazor Server builder to a Blazor WebAssembly (.NET 5) project, where the page runs
 * in the browser. Every file or data read therefore becomes an HTTP request through an injected
 * HttpClient. Fonts come from a Base64 value instead of a font file, and initialization uses
 * OnInitializedAsync. Report and data paths are rewritten relative to the web root. Report saving
 * only serializes the report to a JSON string.
 */
using System.IO;
using System.Text;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.CodeDom;

namespace Stimulsoft.Report.Publish.Builders
{
    public class StiBlazorNet50WebAssemblyCodeBuilder : StiBlazorNet50ServerCodeBuilder
    {
        #region Properties

        protected override string ProjectFolder => "Blazor\\Net50\\WebAssembly";

        protected override string[] ProjectFiles => new[]
        {
            "Properties\\launchSettings.json",
            "Shared\\MainLayout.razor",
            "wwwroot\\favicon.ico",
            "wwwroot\\index.html",
            "_Imports.razor",
            "App.razor",
            "BlazorWebAssemblyApp.csproj",
            "Fonts.cs",
            "Program.cs",
            "BlazorWebAssemblyApp.sln"
        };

        protected override string[] ProjectReferences => base.ProjectReferences.Where(i => i != "System.IO").ToArray();

        public override string ApplicationFolder => "BlazorWebAssemblyApp";

        /// <summary>
        /// Always under wwwroot, whatever the report source, because the browser app can only fetch
        /// the report over HTTP.
        /// </summary>
        public override string ReportsFolder => "wwwroot\\reports";

        protected override string TargetFramework => "net5.0";

        #endregion

        #region Methods.Code

        /// <summary>
        /// The base method ends with a blank line. That line is removed so the HttpClient injection
        /// joins the directive block, and a blank line is added back afterwards.
        /// </summary>
        protected override void AppendUsings()
        {
            base.AppendUsings();
            RemoveLastCodeLine();
            AppendCodeLine("@inject HttpClient Http");
            AppendCodeLine();
        }

        /// <summary>
        /// The method is async because the report loaders emit awaited Http calls. Unlike the
        /// server version, no report parameters step is emitted here.
        /// </summary>
        protected override void AppendConstructor(int tabs)
        {
            AppendCodeLine();
            AppendCodeLine(tabs, "protected override async Task OnInitializedAsync()");
            AppendCodeLine(tabs, "{");
            AppendLicenseKey(tabs + 1);
            AppendFonts(tabs + 1);
            if (Options.ReportAction != StiReportActionType.Export)
            {
                AppendReportLoad(tabs + 1);
                AppendRemoveConnections(tabs + 1);
                AppendDefineConnections(tabs + 1, false);
            }
            AppendOptions(tabs + 1);
            AppendCodeLine(tabs + 1, "await base.OnInitializedAsync();");
            AppendCodeLine(tabs, "}");
        }

        /// <summary>
        /// Fonts.SegoeUI refers to the Fonts.cs file listed in ProjectFiles. The font is registered
        /// from that string instead of a file path.
        /// </summary>
        protected override void AppendFonts(int tabs)
        {
            AppendCodeLine(tabs, "StiFontCollection.AddFontBase64(Fonts.SegoeUI, \"Segoe UI\");");
            AppendCodeLine();
        }

        /// <summary>
        /// The trailing await gives the async handler at least one await, even when
        /// AppendDefineConnections emits none.
        /// </summary>
        protected override void AppendPreviewReportEvent(int tabs)
        {
            AppendCodeLine();
            AppendCodeLine(tabs, "private async void OnPreviewReport(StiReportDataEventArgs args)");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "var report = args.Report;");
            AppendCodeLine();
            AppendDefineConnections(tabs + 1, true);
            AppendCodeLine();
            AppendCodeLine(tabs + 1, "await Task.CompletedTask;");
            AppendCodeLine(tabs, "}");
        }

        protected override void AppendSaveReportEvent(int tabs)
        {
            AppendCodeLine();
            AppendCodeLine(tabs, "private async void OnSaveReport(StiSaveReportEventArgs args)");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "var report = args.Report;");
            AppendCodeLine(tabs + 1, "var json = report.SaveToJsonString();");
            AppendCodeLine();
            AppendCodeLine(tabs + 1, "await Task.CompletedTask;");
            AppendCodeLine(tabs, "}");
        }

        public override void AppendReportLoadFromFile(int tabs)
        {
            // The load method name is combined with "FromString" on the string path, so the report
            // type and load method must match. CreateNewDashboard or CreateNewReport is chosen by
            // IsDashboardsPresent.
            AppendCodeLine(tabs, "report = StiReport.CreateNew{0}();", IsDashboardsPresent ? "Dashboard" : "Report");
            AppendCodeLine(tabs, "var bytes = await Http.GetByteArrayAsync(\"{0}\");", GetReportPath());
            AppendCodeLine(tabs, "report.{0}(bytes);", GetReportLoadMethodName());
        }

        public override void AppendReportLoadFromStringFile(int tabs)
        {
            AppendCodeLine(tabs, "report = StiReport.CreateNew{0}();", IsDashboardsPresent ? "Dashboard" : "Report");
            AppendCodeLine(tabs, "var bytes = await Http.GetByteArrayAsync(\"{0}\");", GetReportPath());
            AppendCodeLine(tabs, "var str = System.Text.Encoding.UTF8.GetString(bytes);");
            AppendCodeLine(tabs, "report.{0}FromString(str);", GetReportLoadMethodName());
        }

        public override void AppendReportLoadFromHyperlink(int tabs)
        {
            AppendCodeLine(tabs, "report = StiReport.CreateNew{0}();", IsDashboardsPresent ? "Dashboard" : "Report");
            // Unlike the file loaders, this fetches the absolute localhost URL from
            // GetReportHyperlink instead of a web-root-relative path.
            AppendCodeLine(tabs, "var bytes = await Http.GetByteArrayAsync(\"{0}\");", GetReportHyperlink());
            AppendCodeLine(tabs, "report.{0}(bytes);", GetReportLoadMethodName());
        }

        public override void AppendReportSaveToFile(int tabs)
        {
            // The browser app has no server file system; the report JSON is produced but not written anywhere.
            AppendCodeLine(tabs, "var json = report.SaveToJsonString();");
        }

        protected override void AppendRegXmlData(int tabs, StiReportConnection connection)
        {
            // The alias makes the connection name usable inside a variable name. For a connection
            // "Sales", the code reads "Sales.xsd" and "Sales.xml" into dsSales and registers it
            // under the original name "Sales".
            var alias = StiCodeDomSerializator.ReplaceSymbols(connection.Name);
            AppendCodeLine(tabs, "var schemaStream = await Http.GetStreamAsync({0});", GetDataFilePath(connection.Name + ".xsd"));
            AppendCodeLine(tabs, "var dataStream = await Http.GetStreamAsync({0});", GetDataFilePath(connection.Name + ".xml"));
            AppendCodeLine(tabs, "var ds{0} = new DataSet();", alias);
            AppendCodeLine(tabs, "ds{0}.ReadXmlSchema(schemaStream);", alias);
            AppendCodeLine(tabs, "ds{0}.ReadXml(dataStream);", alias);
            AppendCodeLine(tabs, "report.RegData(\"{1}\", ds{0});", alias, connection.Name);
            AppendCodeLine();
        }

        protected override string GetReportPath()
        {
            // Removes the first eight characters, the length of "wwwroot/", so the path is
            // relative to the web root that HttpClient requests against.
            return base.GetReportPath().Substring(8);
        }

        protected override string GetDataFilePath(string fileName)
        {
            // The match includes a leading quote, so the base result is a quoted literal. Only a
            // "Data/" at the start of that literal is lowercased.
            return base.GetDataFilePath(fileName).Replace("\"Data/", "\"data/");
        }

        protected override MemoryStream GetProjectFile(string filePath)
        {
            var fileName = Path.GetFileName(filePath);
            var stream = base.GetProjectFile(filePath);
            // index.html is patched here; launchSettings.json is still handled by the base method.
            // No _Host.cshtml exists in this project's file list.
            if (fileName == "index.html")
                return GetIndexFile(stream);
            return stream;
        }

        private MemoryStream GetIndexFile(MemoryStream stream)
        {
            var fileString = StiBuilder.StreamToString(stream);
            return StiBuilder.StringToStream(
                fileString.Replace("{TITLE}", GetHtmlPageTitle()));
        }

        #endregion

        public StiBlazorNet50WebAssemblyCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
