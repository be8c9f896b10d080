namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes index.php of a PHP application: the page loads the report and shows it in the viewer, designs it in the designer
    /// or exports it (the PHP components write the scripts of the page).
    /// </summary>
    public class StiPhpCodeBuilder : StiJavaScriptCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Php";

        protected override string[] ProjectFiles => new[] { "composer.json" };

        public override string ApplicationFolder => "PhpApp";

        public override string CodeFileName => "index.php";

        /// <summary>
        /// The text as a PHP string literal.
        /// </summary>
        protected static string ToPhpString(string text)
        {
            return "'" + (text ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'") + "'";
        }

        protected override string GetDataFilePath(string fileName)
        {
            return ToPhpString("data/" + fileName);
        }
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
            AppendCodeLine("<?php");
        }

        protected override void AppendUsings()
        {
            AppendCodeLine("require_once 'vendor/autoload.php';");
            AppendCodeLine();
            AppendCodeLine("use Stimulsoft\\Report\\StiReport;");
            AppendCodeLine("use Stimulsoft\\{0}\\Sti{0};", GetActionComponentName());
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            AppendConstructor(0);
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            var component = GetActionComponentName();
            AppendCodeLine(tabs, "${0} = new Sti{1}();", component.ToLowerInvariant(), component);
            AppendCodeLine(tabs, "${0}->report = $report;", component.ToLowerInvariant());
            AppendCodeLine(tabs, "${0}->process();", component.ToLowerInvariant());
            AppendCodeLine(tabs, "${0}->printHtml();", component.ToLowerInvariant());
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine(tabs, "$report->render();");
            AppendCodeLine(tabs, "$report->exportDocument(\\Stimulsoft\\Export\\Enums\\StiExportFormat::{0}, null, true);", Options.ExportFormat);
        }

        protected override void AppendLicenseKeyFile(int tabs)
        {
            AppendCodeLine(tabs, "\\Stimulsoft\\StiLicense::setFile('license.key');");
        }

        public override void AppendReportLoadFromFile(int tabs)
        {
            AppendCodeLine(tabs, "$report = new StiReport();");
            AppendCodeLine(tabs, "$report->loadFile({0});", ToPhpString(GetReportPath()));
        }

        public override void AppendReportLoadFromHyperlink(int tabs)
        {
            AppendCodeLine(tabs, "$report = new StiReport();");
            AppendCodeLine(tabs, "$report->loadFile({0});", ToPhpString(GetReportHyperlink()));
        }

        public override void AppendReportSaveToFile(int tabs)
        {
            AppendCodeLine(tabs, "$report->saveFile({0});", ToPhpString(GetReportFileName()));
        }

        protected override void AppendRemoveConnection(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "$report->dictionary->databases->remove({0});", ToPhpString(connection.Name));
        }

        protected override void AppendRegXmlData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "$report->regData({0}, file_get_contents({1}));", ToPhpString(connection.Name), GetDataFilePath(connection.Name + ".xml"));
        }

        protected override void AppendRegJsonData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "$report->regData({0}, file_get_contents({1}));", ToPhpString(connection.Name), GetDataFilePath(connection.Name + ".json"));
        }

        protected override void AppendRegBusinessObjectData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "//$report->regData({0}, $businessObject);", ToPhpString(connection.Name));
        }

        protected override void AppendReportParameter(int tabs, StiReportParameter parameter)
        {
            AppendCodeLine(tabs, "$report->dictionary->variables->add({0}, {1});", ToPhpString(parameter.Name), ToPhpString(parameter.Value));
        }
        #endregion

        public StiPhpCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
