namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes src/app/app.component.ts of an Angular application: the component loads the report when it starts.
    /// </summary>
    public class StiJavaScriptAngularCodeBuilder : StiJavaScriptCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Angular";

        protected override string[] ProjectFiles => new[] { "src\\app\\app.component.html", "src\\main.ts", "package.json", "angular.json" };

        public override string ApplicationFolder => "AngularApp";

        public override string CodeFileName => "src\\app\\app.component.ts";

        public override string ReportsFolder => "src\\assets\\reports";

        protected override string GetReportPath()
        {
            return base.GetReportPath().Substring("src/".Length);
        }
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
        }

        protected override void AppendUsings()
        {
            AppendCodeLine("import { Component, OnInit } from '@angular/core';");
            AppendCodeLine("import {{ Stimulsoft }} from 'stimulsoft-reports-js/Scripts/{0}';", ProjectReferences[ProjectReferences.Length - 1]);
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            AppendCodeLine("@Component({");
            AppendCodeLine(1, "selector: 'app-root',");
            AppendCodeLine(1, "templateUrl: './app.component.html'");
            AppendCodeLine("})");
            AppendCodeLine("export class AppComponent implements OnInit {");
            AppendCodeLine(1, "ngOnInit() {");
            AppendConstructor(2);
            AppendCodeLine(1, "}");
            AppendCodeLine("}");
        }
        #endregion

        public StiJavaScriptAngularCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
