namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes Controllers/ViewerController.cs of an ASP.NET Core application with an Angular client: its InitViewer action
    /// gives the Angular viewer the report.
    /// </summary>
    public class StiNetCoreAngularControllerCSharpCodeBuilder : StiNetCoreControllerCSharpCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "NetCore\\Angular";

        protected override string[] ProjectFiles => new[] { "ClientApp\\src\\app\\app.component.html", "ClientApp\\package.json", "Program.cs", "AngularApp.csproj" };

        public override string ApplicationFolder => "AngularApp";

        public override string CodeFileName => "Controllers\\ViewerController.cs";

        public override string NuGetId => "Stimulsoft.Reports.Angular.NetCore";

        protected override string ControllerHeader => "public class ViewerController : Controller";
        #endregion

        #region Methods.Code
        protected override void AppendConstructor(int tabs)
        {
            AppendCodeLine(tabs, "[HttpPost]");
            AppendCodeLine(tabs, "public IActionResult InitViewer()");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "return StiNetCoreViewer.GetReportResult(this, GetReport());");
            AppendCodeLine(tabs, "}");
            AppendCodeLine();
            AppendCodeLine(tabs, "[HttpPost]");
            AppendCodeLine(tabs, "public IActionResult ViewerEvent()");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "return StiNetCoreViewer.ViewerEventResult(this);");
            AppendCodeLine(tabs, "}");
            AppendCodeLine();
            AppendCodeLine(tabs, "private StiReport GetReport()");
            AppendCodeLine(tabs, "{");
            AppendReportPrepare(tabs + 1);
            AppendCodeLine(tabs + 1, "return report;");
            AppendCodeLine(tabs, "}");
        }
        #endregion

        public StiNetCoreAngularControllerCSharpCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
