namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes HomeController.cs of an ASP.NET MVC application: its GetReport action gives the viewer (or the designer) the
    /// report, or its Index action sends the report exported.
    /// </summary>
    public class StiMvcControllerCSharpCodeBuilder : StiCSharpCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Mvc\\CSharp";

        protected override string[] ProjectFiles => new[] { "Views\\Home\\Index.cshtml", "Web.config", "MvcApp.csproj", "MvcApp.sln" };

        protected override string[] ProjectReferences => new[] { "System.Data", "System.Web.Mvc", "Stimulsoft.Report", "Stimulsoft.Report.Dictionary", "Stimulsoft.Report." + ComponentPrefix };

        public override string ApplicationFolder => ComponentPrefix + "App";

        public override string CodeFileName => "Controllers\\HomeController.cs";

        public override string NuGetId => "Stimulsoft.Reports.Web";

        protected override string TargetFramework => "net472";

        /// <summary>
        /// The prefix of the web components: StiMvcViewer, StiMvcDesigner, StiMvcReportResponse.
        /// </summary>
        protected virtual string ComponentPrefix => "Mvc";

        /// <summary>
        /// The arguments of the components' result methods that come before the report.
        /// </summary>
        protected virtual string ResultArgs => string.Empty;

        protected virtual string ControllerHeader => "public class HomeController : Controller";
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
        }

        protected override void AppendClass()
        {
            AppendCodeLine("namespace {0}.Controllers", ApplicationFolder);
            AppendCodeLine("{");
            AppendCodeLine(1, ControllerHeader);
            AppendCodeLine(1, "{");
            AppendConstructor(2);
            AppendCodeLine(1, "}");
            AppendCodeLine("}");
        }

        protected override void AppendConstructor(int tabs)
        {
            if (Options.ReportAction == StiReportActionType.Export)
            {
                AppendCodeLine(tabs, "public ActionResult Index()");
                AppendCodeLine(tabs, "{");
                AppendReportPrepare(tabs + 1);
                AppendReportExport(tabs + 1);
                AppendCodeLine(tabs, "}");
                return;
            }

            AppendCodeLine(tabs, "public ActionResult Index()");
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "return View();");
            AppendCodeLine(tabs, "}");
            AppendCodeLine();
            AppendCodeLine(tabs, "public ActionResult GetReport()");
            AppendCodeLine(tabs, "{");
            AppendReportPrepare(tabs + 1);
            AppendReportShowOrDesign(tabs + 1);
            AppendCodeLine(tabs, "}");
            AppendCodeLine();
            AppendCodeLine(tabs, "public ActionResult {0}Event()", GetActionComponentName());
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "return Sti{0}{1}.{1}EventResult({2});", ComponentPrefix, GetActionComponentName(), ResultArgs.TrimEnd(' ', ','));
            AppendCodeLine(tabs, "}");
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendCodeLine(tabs, "return Sti{0}{1}.GetReportResult({2}report);", ComponentPrefix, GetActionComponentName(), ResultArgs);
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine(tabs, "return Sti{0}ReportResponse.{1}({2}report);", ComponentPrefix, GetExportResponseMethodName(), ResultArgs);
        }
        #endregion

        public StiMvcControllerCSharpCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
