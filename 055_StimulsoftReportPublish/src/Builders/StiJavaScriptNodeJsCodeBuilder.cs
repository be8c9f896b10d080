namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes index.js of a Node.js application: it loads the report and writes it exported to a file (Node.js has no viewer:
    /// the show and design actions export it to the chosen format too).
    /// </summary>
    public class StiJavaScriptNodeJsCodeBuilder : StiJavaScriptCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "NodeJs";

        protected override string[] ProjectFiles => new[] { "package.json" };

        public override string ApplicationFolder => "NodeJsApp";

        public override string CodeFileName => "index.js";
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
        }

        protected override void AppendUsings()
        {
            AppendCodeLine("var fs = require(\"fs\");");
            AppendCodeLine("var Stimulsoft = require(\"stimulsoft-reports-js\");");
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            AppendConstructor(0);
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendReportExport(tabs);
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine(tabs, "report.renderAsync(function () {");
            AppendCodeLine(tabs + 1, "var data = report.exportDocument(Stimulsoft.Report.StiExportFormat.{0});", Options.ExportFormat);
            AppendCodeLine(tabs + 1, "fs.writeFileSync({0}, Buffer.from(data));", ToJsString(GetExportFileName()));
            AppendCodeLine(tabs, "});");
        }
        #endregion

        public StiJavaScriptNodeJsCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
