namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes Main.java of a Java desktop application that shows, designs or exports the report.
    /// </summary>
    public class StiJavaCodeBuilder : StiJavaScriptCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Java";

        protected override string[] ProjectFiles => new[] { "pom.xml" };

        public override string ApplicationFolder => "JavaApp";

        public override string CodeFileName => "src\\main\\java\\Main.java";
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
        }

        protected override void AppendUsings()
        {
            AppendCodeLine("import java.io.*;");
            AppendCodeLine("import com.stimulsoft.report.*;");
            AppendCodeLine("import com.stimulsoft.report.export.*;");
            AppendCodeLine("import com.stimulsoft.viewer.*;");
            AppendCodeLine("import com.stimulsoft.designer.*;");
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            AppendCodeLine("public class Main {");
            AppendCodeLine(1, "public static void main(String[] args) throws Exception {");
            AppendConstructor(2);
            AppendCodeLine(1, "}");
            AppendCodeLine("}");
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendCodeLine(tabs, Options.ReportAction == StiReportActionType.Design
                ? "new StiDesignerFx(report).setVisible(true);"
                : "new StiViewerFx(report).setVisible(true);");
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine(tabs, "report.render();");
            AppendCodeLine(tabs, "StiExportManager.export{0}(report, new FileOutputStream({1}));", Options.ExportFormat, ToJsString(GetExportFileName()));
        }

        protected override void AppendLicenseKeyFile(int tabs)
        {
            AppendCodeLine(tabs, "com.stimulsoft.base.licenses.StiLicense.setFile(\"license.key\");");
        }

        public override void AppendReportLoadFromFile(int tabs)
        {
            AppendCodeLine(tabs, "StiReport report = StiSerializeManager.deserializeReport(new File({0}));", ToJsString(GetReportPath()));
        }

        public override void AppendReportLoadFromHyperlink(int tabs)
        {
            AppendCodeLine(tabs, "StiReport report = StiSerializeManager.deserializeReport(new java.net.URL({0}).openStream());", ToJsString(GetReportHyperlink()));
        }

        public override void AppendReportSaveToFile(int tabs)
        {
            AppendCodeLine(tabs, "StiSerializeManager.serializeReport(report, new FileOutputStream({0}));", ToJsString(GetReportPath()));
        }

        protected override void AppendRemoveConnection(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.getDictionary().getDatabases().removeByName({0});", ToJsString(connection.Name));
        }

        protected override void AppendRegXmlData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.getDictionary().getDatabases().add(new StiXmlDatabase({0}, {1}, {2}));",
                ToJsString(connection.Name), GetDataFilePath(connection.Name + ".xsd"), GetDataFilePath(connection.Name + ".xml"));
        }

        protected override void AppendRegJsonData(int tabs, StiReportConnection connection)
        {
            AppendCodeLine(tabs, "report.getDictionary().getDatabases().add(new StiJsonDatabase({0}, {1}));",
                ToJsString(connection.Name), GetDataFilePath(connection.Name + ".json"));
        }

        protected override void AppendReportParameter(int tabs, StiReportParameter parameter)
        {
            AppendCodeLine(tabs, "report.getDictionary().getVariables().get({0}).setValue({1});", ToJsString(parameter.Name), ToJsString(parameter.Value));
        }
        #endregion

        public StiJavaCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
