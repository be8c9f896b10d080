namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes src/App.vue of a Vue.js application: the component loads the report when it is mounted.
    /// </summary>
    public class StiJavaScriptVueJsCodeBuilder : StiJavaScriptCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "VueJs";

        protected override string[] ProjectFiles => new[] { "src\\main.js", "public\\index.html", "package.json" };

        public override string ApplicationFolder => "VueJsApp";

        public override string CodeFileName => "src\\App.vue";

        public override string ReportsFolder => "public\\reports";

        protected override string GetReportPath()
        {
            return base.GetReportPath().Substring("public/".Length);
        }
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
            AppendCodeLine("<template>");
            AppendCodeLine(1, "<div id=\"{0}\"></div>", ContentElementId);
            AppendCodeLine("</template>");
            AppendCodeLine();
        }

        protected override void AppendUsings()
        {
            AppendCodeLine("<script>");
            AppendCodeLine("import {{ Stimulsoft }} from 'stimulsoft-reports-js/Scripts/{0}';", ProjectReferences[ProjectReferences.Length - 1]);
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            AppendCodeLine("export default {");
            AppendCodeLine(1, "mounted() {");
            AppendConstructor(2);
            AppendCodeLine(1, "}");
            AppendCodeLine("};");
            AppendCodeLine("</script>");
        }
        #endregion

        public StiJavaScriptVueJsCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
