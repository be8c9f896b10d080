using System.Text;

namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes index.html of a JavaScript application: the page loads the report and shows it in the viewer, designs it in the
    /// designer or exports it; the base of the builders of the JavaScript frameworks, which write the same statements.
    /// </summary>
    public class StiJavaScriptCodeBuilder : StiCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "JavaScript";

        protected override string[] ProjectFiles => new[] { "scripts\\stimulsoft.reports.js", "scripts\\stimulsoft.viewer.js", "scripts\\stimulsoft.designer.js" };

        protected override string[] ProjectReferences => Options.ReportAction == StiReportActionType.Design
            ? new[] { "stimulsoft.reports", "stimulsoft.viewer", "stimulsoft.designer" }
            : new[] { "stimulsoft.reports", "stimulsoft.viewer" };

        public override string ApplicationFolder => "JavaScriptApp";

        public override string CodeFileName => "index.html";

        public override string ReportsFolder => "reports";

        public override string NuGetId => null;

        protected override string TargetFramework => null;

        /// <summary>
        /// The id of the element that holds the viewer or the designer.
        /// </summary>
        protected virtual string ContentElementId => "content";
        #endregion

        #region Methods
        /// <summary>
        /// The text as a JavaScript string literal.
        /// </summary>
        protected static string ToJsString(string text)
        {
            var sb = new StringBuilder("\"");
            foreach (var c in text ?? string.Empty)
            {
                if (c == '\\' || c == '"') sb.Append('\\');
                if (c == '\n') sb.Append("\\n");
                else if (c != '\r') sb.Append(c);
            }
            return sb.Append('"').ToString();
        }

        protected override string GetReportPath()
        {
            return base.GetReportPath().Replace("\\", "/");
        }

        protected override string GetDataFilePath(string fileName)
        {
            return ToJsString("data/" + fileName);
        }
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
            AppendCodeLine("<!DOCTYPE html>");
            AppendCodeLine("<html>");
            AppendCodeLine("<head>");
            AppendCodeLine(1, "<title>{0}</title>", GetHtmlPageTitle());
        }

        protected override void AppendUsings()
        {
            foreach (var reference in ProjectReferences)
            {
                AppendCodeLine(1, "<script src=\"scripts/{0}.js\" type=\"text/javascript\"></script>", reference);
            }
        }

        protected override void AppendClass()
        {
            AppendCodeLine(1, "<script type=\"text/javascript\">");
            AppendCodeLine(2, "function onLoad() {");
            AppendConstructor(3);
            AppendCodeLine(2, "}");
            AppendCodeLine(1, "</script>");
            AppendCodeLine("</head>");
            AppendCodeLine("<body onload=\"onLoad();\">");
            AppendCodeLine(1, "<div id=\"{0}\"></div>", ContentElementId);
            AppendCodeLine("</body>");
            AppendCodeLine("</html>");
        }

        protected override void AppendConstructor(int tabs)
        {
            AppendReportPrepare(tabs);
            AppendReportAction(tabs);
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            var component = GetActionComponentName();
            AppendCodeLine(tabs, "var {0} = new Stimulsoft.{1}.Sti{1}(null, \"Sti{1}\", false);", component.ToLowerInvariant(), component);
            AppendCodeLine(tabs, "{0}.report = report;", component.ToLowerInvariant());
            AppendCodeLine(tabs, "{0}.renderHtml(\"{1}\");", component.ToLowerInvariant(), ContentElementId);
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine(tabs, "report.renderAsync(function () {");
            AppendCodeLine(tabs + 1, "var data = report.exportDocument(Stimulsoft.Report.StiExportFormat.{0});", Options.ExportFormat);
            AppendCodeLine(tabs + 1, "Stimulsoft.System.StiObject.saveAs(data, {0});", ToJsString(GetExportFileName()));
            AppendCodeLine(tabs, "});");
        }

        protected override void AppendLicenseKeyFile(int tabs)
        {
            AppendCodeLine(tabs, "Stimulsoft.Base.StiLicense.loadFromFile(\"license.key\");");
        }

        public override void AppendReportLoadFromFile(int tabs)
        {
            AppendCodeLine(tabs, "var report = Stimulsoft.Report.StiReport.createNew{0}();", IsDashboardsPresent ? "Dashboard" : "Report");
            AppendCodeLine(tabs, "report.loadFile({0});", ToJsString(GetReportPath()));
        }

        public override void AppendReportLoadFromStringFile(int tabs)
        {
            AppendReportLoadFromFile(tabs);
        }

        public override void AppendReportLoadFromHyperlink(int tabs)
        {
            AppendCodeLine(tabs, "var report = Stimulsoft.Report.StiReport.createNew{0}();", IsDashboardsPresent ? "Dashboard" : "Report");
            AppendCodeLine(tabs, "report.loadFile({0});", ToJsString(GetReportHyperlink()));
        }

        public override void AppendReportSaveToFile(int tabs)
        {
            AppendCodeLine(tabs, "report.saveFile({0});", ToJsString(GetReportFileName()));
        }

        protected override void AppendRemoveConnection(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.dictionary.databases.remove(report.dictionary.databases.getByName({0}));", ToJsString(connection.Name));
        }

        protected override void AppendRegXmlData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "var dataSet = new Stimulsoft.System.Data.DataSet({0});", ToJsString(connection.Name));
            AppendCodeLine(tabs, "dataSet.readXmlSchemaFile({0});", GetDataFilePath(connection.Name + ".xsd"));
            AppendCodeLine(tabs, "dataSet.readXmlFile({0});", GetDataFilePath(connection.Name + ".xml"));
            AppendCodeLine(tabs, "report.regData({0}, {0}, dataSet);", ToJsString(connection.Name));
            AppendCodeLine();
        }

        protected override void AppendRegJsonData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "var dataSet = new Stimulsoft.System.Data.DataSet({0});", ToJsString(connection.Name));
            AppendCodeLine(tabs, "dataSet.readJsonFile({0});", GetDataFilePath(connection.Name + ".json"));
            AppendCodeLine(tabs, "report.regData({0}, {0}, dataSet);", ToJsString(connection.Name));
            AppendCodeLine();
        }

        protected override void AppendRegBusinessObjectData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "//report.regBusinessObject({0}, businessObject);", ToJsString(connection.Name));
            AppendCodeLine();
        }

        protected override void AppendReportParameter(int tabs, StiReportParameter parameter)
        {
            AppendCodeLine(tabs, "report.dictionary.variables.getByName({0}).valueObject = {1};", ToJsString(parameter.Name), ToJsString(parameter.Value));
        }
        #endregion

        public StiJavaScriptCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
