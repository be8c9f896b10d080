namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes app.py of a Python (Flask) application: its page loads the report and shows it in the viewer, designs it in the
    /// designer or exports it.
    /// </summary>
    public class StiPythonCodeBuilder : StiPhpCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Python";

        protected override string[] ProjectFiles => new[] { "requirements.txt" };

        public override string ApplicationFolder => "PythonApp";

        public override string CodeFileName => "app.py";

        public override string ReportsFolder => "static\\reports";
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
        }

        protected override void AppendUsings()
        {
            AppendCodeLine("from flask import Flask, request");
            AppendCodeLine("from stimulsoft_reports.report import StiReport");
            AppendCodeLine("from stimulsoft_reports.{0} import Sti{1}", GetActionComponentName().ToLowerInvariant(), GetActionComponentName());
            if (Options.ReportAction == StiReportActionType.Export)
                AppendCodeLine("from stimulsoft_reports.export.enums import StiExportFormat");
            AppendCodeLine();
            AppendCodeLine("app = Flask(__name__)");
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            AppendCodeLine("@app.route('/', methods=['GET', 'POST'])");
            AppendCodeLine("def index():");
            AppendConstructor(1);
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            var component = GetActionComponentName();
            AppendCodeLine(tabs, "{0} = Sti{1}()", component.ToLowerInvariant(), component);
            AppendCodeLine(tabs, "if {0}.processRequest(request):", component.ToLowerInvariant());
            AppendCodeLine(tabs + 1, "return {0}.getFrameworkResponse()", component.ToLowerInvariant());
            AppendCodeLine(tabs, "{0}.report = report", component.ToLowerInvariant());
            AppendCodeLine(tabs, "return {0}.getFrameworkResponse()", component.ToLowerInvariant());
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine(tabs, "report.render()");
            AppendCodeLine(tabs, "report.exportDocument(StiExportFormat.{0})", Options.ExportFormat.ToString().ToUpperInvariant());
            AppendCodeLine(tabs, "return report.getFrameworkResponse()");
        }

        protected override void AppendLicenseKeyFile(int tabs)
        {
            AppendCodeLine(tabs, "StiLicense.setFile('license.key')");
        }

        public override void AppendReportLoadFromFile(int tabs)
        {
            AppendCodeLine(tabs, "report = StiReport()");
            AppendCodeLine(tabs, "report.loadFile({0})", ToPhpString(GetReportPath()));
        }

        public override void AppendReportLoadFromHyperlink(int tabs)
        {
            AppendCodeLine(tabs, "report = StiReport()");
            AppendCodeLine(tabs, "report.loadFile({0})", ToPhpString(GetReportHyperlink()));
        }

        public override void AppendReportSaveToFile(int tabs)
        {
            AppendCodeLine(tabs, "report.saveFile({0})", ToPhpString(GetReportFileName()));
        }

        protected override void AppendRemoveConnection(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.dictionary.databases.remove({0})", ToPhpString(connection.Name));
        }

        protected override void AppendRegXmlData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.regData({0}, open({1}).read())", ToPhpString(connection.Name), GetDataFilePath(connection.Name + ".xml"));
        }

        protected override void AppendRegJsonData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.regData({0}, open({1}).read())", ToPhpString(connection.Name), GetDataFilePath(connection.Name + ".json"));
        }

        protected override void AppendRegBusinessObjectData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "# report.regData({0}, businessObject)", ToPhpString(connection.Name));
        }

        protected override void AppendReportParameter(int tabs, StiReportParameter parameter)
        {
            AppendCodeLine(tabs, "report.dictionary.variables.add({0}, {1})", ToPhpString(parameter.Name), ToPhpString(parameter.Value));
        }
        #endregion

        public StiPythonCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
