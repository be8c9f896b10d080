/*
 * Generates a Blazor Server (.NET 5) project around a single report: it lists the template files
 * to copy, emits the Razor page Pages/Index.razor, and fills placeholders in several templates.
 * The page is written through the overridden Append hooks: directives first, then the component
 * markup, then an @code block holding the report field, OnInitialized and any event handlers.
 * Options.ReportAction picks show, design or export output. The markup attributes and the handler
 * methods are chosen by the same conditions, so each attribute refers to a method that is emitted.
 * Template text is patched in GetProjectFile and GetApplicationProjectFile.
 */
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Publish.Builders
{
    public class StiBlazorNet50ServerCodeBuilder : StiCSharpCodeBuilder
    {
        #region Properties

        protected override string ProjectFolder => "Blazor\\Net50\\Server";

        /// <summary>
        /// Relative paths under ProjectFolder that are copied into the generated application. Each
        /// entry uses Windows separators.
        /// </summary>
        protected override string[] ProjectFiles => new string[]
        {
            "Fonts\\MicrosoftSansSerif.ttf",
            "Pages\\_Host.cshtml",
            "Properties\\launchSettings.json",
            "Shared\\MainLayout.razor",
            "wwwroot\\favicon.ico",
            "_Imports.razor",
            "App.razor",
            "appsettings.Development.json",
            "appsettings.json",
            "BlazorServerApp.csproj",
            "Program.cs",
            "Startup.cs",
            "BlazorServerApp.sln"
        };

        protected override string[] ProjectReferences
        {
            get
            {
                var references = new []
                {
                    "System.Data",
                    "System.IO",
                    "Stimulsoft.Base",
                    "Stimulsoft.Report",
                    "Stimulsoft.Report.Blazor",
                    "Stimulsoft.Report.Dictionary",
                    "Stimulsoft.Report.Web"
                };
                // The export settings namespace is only needed when the generated export method
                // builds a settings object. Dashboards take their settings type from a different
                // namespace than reports.
                if (Options.ReportAction == StiReportActionType.Export && Options.ChangeExportSettings)
                    references = references.Concat(new[]
                    {
                        IsDashboardsPresent ? "Stimulsoft.Dashboard.Export.Settings" : "Stimulsoft.Report.Export",
                    }).ToArray();
                return references;
            }
        }

        public override string ApplicationFolder => "BlazorServerApp";

        public override string LicenseKeyFolder => "Secure";

        /// <summary>
        /// Hyperlink-loaded reports must be served over HTTP, so they go under wwwroot, the web
        /// root. GetReportHyperlink's "/reports/" URL relies on this folder.
        /// </summary>
        public override string ReportsFolder => (Options.LoadReportSource == StiReportSourceType.Hyperlink) ? "wwwroot\\reports" : "Reports";

        public override string NuGetId => "Stimulsoft.Reports.Blazor";

        public override string CodeFileName => "Pages\\Index.razor";

        protected override bool IsStaticReport => true;

        protected override string TargetFramework => "net5.0";

        #endregion

        #region Methods.Code

        protected override void AppendHeader()
        {
            AppendCodeLine("@page \"/\"");
        }

        /// <summary>
        /// In export mode, IJSRuntime is injected because the emitted OnClickExport passes it to
        /// StiBlazorHelper.Initialize.
        /// </summary>
        protected override void AppendUsings()
        {
            foreach (var sourceReference in ProjectReferences)
            {
                AppendCodeLine(string.Format("@using {0}", sourceReference));
            }
            if (Options.ReportAction == StiReportActionType.Export)
            {
                AppendCodeLine("@inject IJSRuntime JSRuntime");
            }
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            AppendReportAction(0);
            AppendCodeLine();
            AppendCodeLine("@code");
            AppendCodeLine("{");
            AppendCodeLine(1, "private StiReport report;");
            if (Options.FullScreenViewer) AppendCodeLine(1, "private StiBlazorViewerOptions options;");
            AppendConstructor(1);
            AppendEvents(1);
            AppendCodeLine("}");
        }

        /// <summary>
        /// In export mode, loading, connections and parameters are skipped here and emitted inside
        /// OnClickExport instead, so the report is built only when the button is clicked.
        /// </summary>
        protected override void AppendConstructor(int tabs)
        {
            AppendCodeLine();
            AppendCodeLine(tabs, "protected override void OnInitialized()");
            AppendCodeLine(tabs, "{");
            AppendLicenseKey(tabs + 1);
            AppendFonts(tabs + 1);
            if (Options.ReportAction != StiReportActionType.Export)
            {
                AppendReportLoad(tabs + 1);
                AppendRemoveConnections(tabs + 1);
                AppendDefineConnections(tabs + 1, false);
                AppendReportParameters(tabs + 1);
            }
            AppendOptions(tabs + 1);
            AppendCodeLine(tabs + 1, "base.OnInitialized();");
            AppendCodeLine(tabs, "}");
        }

        /// <summary>
        /// Writes a self-closing component tag with one attribute per line. The " /&gt;" is
        /// appended to whichever line was written last, so it must stay the final step.
        /// </summary>
        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendCodeLine(tabs, "<StiBlazor{0} Report=\"@report\"", GetActionComponentName());
            if (Options.FullScreenViewer) AppendCodeToLastLine(" Options=\"@options\"");
            if (Options.IncludeLocalization && !Options.AutoLocalization)
                AppendCodeLine(tabs + 1, "Localization=\"Localization/{0}.xml\"", Options.Localization);
            if (Options.IncludeUITheme)
                AppendCodeLine(tabs + 1, "Theme=\"Sti{0}Theme.Office2013{1}{2}\"", GetActionComponentName(), Options.ThemeBackground, Options.ThemeStyle);
            // The OnPreviewReport attribute uses the same IsRegDataForReport test as AppendEvents.
            // If the two disagree, the page refers to a handler that does not exist.
            if (Options.ReportAction == StiReportActionType.Design)
            {
                if (IsRegDataForReport)
                    AppendCodeLine(tabs + 1, "OnPreviewReport=\"@OnPreviewReport\"");
                AppendCodeLine(tabs + 1, "OnSaveReport=\"@OnSaveReport\"");
            }
            AppendCodeToLastLine(" />");
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine("<button @onclick=\"@OnClickExport\">Export {0}</button>", IsDashboardsPresent ? "Dashboard" : "Report");
        }

        /// <summary>
        /// The TTF file from ProjectFiles is registered under the family name "Segoe UI" and loaded
        /// from a relative path at run time.
        /// </summary>
        protected virtual void AppendFonts(int tabs)
        {
            AppendCodeLine(tabs, "StiFontCollection.AddFontFile(\"Fonts/MicrosoftSansSerif.ttf\", \"Segoe UI\");");
            AppendCodeLine();
        }

        /// <summary>
        /// Runs only when FullScreenViewer is set, which matches the options field declaration in
        /// AppendClass and the Options attribute in AppendReportShowOrDesign.
        /// </summary>
        protected void AppendOptions(int tabs)
        {
            if (Options.FullScreenViewer)
            {
                AppendCodeLine(tabs, "options = new StiBlazorViewerOptions();");
                AppendCodeLine(tabs, "options.Appearance.FullScreenMode = true;");
                AppendCodeLine();
            }
        }

        /// <summary>
        /// Design mode gets a save handler and, when data must be registered, a preview handler.
        /// Export mode gets the button click handler. Show mode gets no handlers.
        /// </summary>
        private void AppendEvents(int tabs)
        {
            if (Options.ReportAction == StiReportActionType.Design)
            {
                if (IsRegDataForReport)
                    AppendPreviewReportEvent(tabs);
                AppendSaveReportEvent(tabs);
            }

            if (Options.ReportAction == StiReportActionType.Export)
                AppendExportEvent(tabs);
        }

        /// <summary>
        /// The generated handler registers data on the report passed in args (the local "report"
        /// shadows the page field). It passes true to AppendDefineConnections.
        /// </summary>
        protected virtual void AppendPreviewReportEvent(int tabs)
        {
            AppendCodeLine();
            AppendCodeLine(tabs, "private void OnPreviewReport(StiReportDataEventArgs args)");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "var report = args.Report;");
            AppendCodeLine();
            AppendDefineConnections(tabs + 1, true);
            AppendCodeLine(tabs, "}");
        }

        protected virtual void AppendSaveReportEvent(int tabs)
        {
            AppendCodeLine();
            AppendCodeLine(tabs, "private void OnSaveReport(StiSaveReportEventArgs args)");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "var report = args.Report;");
            AppendCodeLine();
            AppendReportSave(tabs + 1);
            AppendCodeLine(tabs, "}");
        }

        /// <summary>
        /// Produces the body that OnClickExport runs: initialize the JS helper, load the report,
        /// replace its connections, set parameters, then send the export response. The settings
        /// type and response method names come from helpers that depend on the export format.
        /// </summary>
        private void AppendExportEvent(int tabs)
        {
            AppendCodeLine();
            AppendCodeLine(tabs, "private void OnClickExport()");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "StiBlazorHelper.Initialize(JSRuntime);");
            AppendCodeLine();
            AppendReportLoad(tabs + 1);
            AppendRemoveConnections(tabs + 1);
            AppendDefineConnections(tabs + 1);
            AppendReportParameters(tabs + 1);
            if (Options.ChangeExportSettings)
                AppendCodeLine(tabs + 1, "var settings = new {0}();", GetExportSettingsMethodName());
            // The report is passed alone, or followed by ", settings" when export settings were
            // created on the preceding line.
            AppendCodeLine(tabs + 1, "StiReportResponse.{0}(report{1});", GetExportResponseMethodName(), Options.ChangeExportSettings ? ", settings" : "");
            AppendCodeLine(tabs, "}");
        }

        protected override void AppendLicenseKeyFile(int tabs)
        {
            // Path.Combine uses the platform separator, so it is normalized to "/". For example,
            // "Secure" and "license.key" become "Secure/license.key".
            AppendCodeLine(tabs, "Stimulsoft.Base.StiLicense.LoadFromFile(\"{0}\");", Path.Combine(LicenseKeyFolder, "license.key").Replace("\\", "/"));
        }

        protected override string GetReportPath()
        {
            return GetReportFilePath().Replace("\\", "/");
        }

        protected override string GetReportHyperlink()
        {
            return string.Format("http://localhost:{0}/reports/{1}", GetWebApplicationPort(), GetReportFileName());
        }

        protected override string GetDataFilePath(string fileName)
        {
            // Backslashes become "/" first, and any "//" left after that becomes "/". For example,
            // "Data\\\\file.xml" ends as "Data/file.xml".
            return string.Format("{0}", base.GetDataFilePath(fileName).Replace("\\", "/").Replace("//", "/"));
        }

        /// <summary>
        /// Returns true for XML, JSON or business-object usage. Otherwise it returns true only when
        /// the database's exact runtime type is one of the listed file-based types; subclasses of
        /// those types do not match.
        /// </summary>
        protected override bool CheckReportConnection(PriviVel database)
        {
            var connectionUsage = CheckReportConnectionUsage(database);
            if (connectionUsage == StiConnectionUsageType.Xml ||
                connectionUsage == StiConnectionUsageType.Json ||
                connectionUsage == StiConnectionUsageType.BusinessObject)
                return true;

            return
                database.GetType() == typeof(StiXmlDatabase) ||
                database.GetType() == typeof(StiJsonDatabase) ||
                database.GetType() == typeof(StiCsvDatabase) ||
                database.GetType() == typeof(StiExcelDatabase) ||
                database.GetType() == typeof(StiODataDatabase);
        }

        /// <summary>
        /// Only the file name is compared, so a file with either name in any folder is rewritten.
        /// All other files are returned as the base produced them.
        /// </summary>
        protected override MemoryStream GetProjectFile(string filePath)
        {
            var fileName = Path.GetFileName(filePath);
            var stream = base.GetProjectFile(filePath);
            if (fileName == "launchSettings.json")
                return GetLaunchSettingsFile(stream);
            if (fileName == "_Host.cshtml")
                return GetHostFile(stream);
            return stream;
        }

        /// <summary>
        /// Fills two placeholders in the .csproj template: {FRAMEWORK} and {ITEMGROUP}. The
        /// {ITEMGROUP} text is built below.
        /// </summary>
        protected override MemoryStream GetApplicationProjectFile(MemoryStream stream)
        {
            var fileString = StiBuilder.StreamToString(stream);

            // Add Target Framework
            fileString = fileString.Replace("{FRAMEWORK}", TargetFramework);

            var nuGetBuilder = new StringBuilder();

            // Add data files
            if (Options.LoadReportSource == StiReportSourceType.Resource)
            {
                nuGetBuilder.AppendLine("  <ItemGroup>");
                nuGetBuilder.AppendLine(string.Format("    <None Remove=\"{0}\" />", GetReportFilePath()));
                nuGetBuilder.AppendLine("  </ItemGroup>");
                nuGetBuilder.AppendLine();

                nuGetBuilder.AppendLine("  <ItemGroup>");
                nuGetBuilder.AppendLine(string.Format("    <EmbeddedResource Include=\"{0}\" />", GetReportFilePath()));
                nuGetBuilder.AppendLine("  </ItemGroup>");
                nuGetBuilder.AppendLine();
            }

            // Add NuGet product packages
            var packages = GetNuGetPackages(NuGetId);
            var databasepackages = GetDatabasePackages();
            // Product packages and database packages go into one shared ItemGroup, in that order.
            // Each dictionary key is the package id and each value is its version.
            nuGetBuilder.AppendLine("  <ItemGroup>");
            foreach (var package in packages)
            {
                nuGetBuilder.AppendLine("    <PackageReference Include=\"" + package.Key + "\" Version=\"" + package.Value + "\" />");
            }
            foreach (var package in databasepackages)
            {
                nuGetBuilder.AppendLine("    <PackageReference Include=\"" + package.Key + "\" Version=\"" + package.Value + "\" />");
            }
            nuGetBuilder.Append("  </ItemGroup>");
            fileString = fileString.Replace("{ITEMGROUP}", nuGetBuilder.ToString());

            return StiBuilder.StringToStream(fileString);
        }

        /// <summary>
        /// Replaces {PORT} so the app launches on the port that GetReportHyperlink targets.
        /// </summary>
        private MemoryStream GetLaunchSettingsFile(MemoryStream stream)
        {
            var port = GetWebApplicationPort();
            var fileString = StiBuilder.StreamToString(stream);
            return StiBuilder.StringToStream(
                fileString.Replace("{PORT}", port.ToString()));
        }

        /// <summary>
        /// Replaces {TITLE} in the host page with the generated HTML page title.
        /// </summary>
        private MemoryStream GetHostFile(MemoryStream stream)
        {
            var fileString = StiBuilder.StreamToString(stream);
            return StiBuilder.StringToStream(
                fileString.Replace("{TITLE}", GetHtmlPageTitle()));
        }

        #endregion

        public StiBlazorNet50ServerCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
