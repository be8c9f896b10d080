namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes src/App.js of a React application: the component loads the report when it is mounted.
    /// </summary>
    public class StiJavaScriptReactCodeBuilder : StiJavaScriptCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "React";

        protected override string[] ProjectFiles => new[] { "src\\index.js", "public\\index.html", "package.json" };

        public override string ApplicationFolder => "ReactApp";

        public override string CodeFileName => "src\\App.js";

        public override string ReportsFolder => "public\\reports";

        protected override string GetReportPath()
        {
            return base.GetReportPath().Substring("public/".Length);
        }
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
        }

        protected override void AppendUsings()
        {
            AppendCodeLine("import React from 'react';");
            AppendCodeLine("import {{ Stimulsoft }} from 'stimulsoft-reports-js/Scripts/{0}';", ProjectReferences[ProjectReferences.Length - 1]);
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            AppendCodeLine("class App extends React.Component {");
            AppendCodeLine(1, "componentDidMount() {");
            AppendConstructor(2);
            AppendCodeLine(1, "}");
            AppendCodeLine();
            AppendCodeLine(1, "render() {");
            AppendCodeLine(2, "return <div id=\"{0}\"></div>;", ContentElementId);
            AppendCodeLine(1, "}");
            AppendCodeLine("}");
            AppendCodeLine();
            AppendCodeLine("export default App;");
        }
        #endregion

        public StiJavaScriptReactCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
