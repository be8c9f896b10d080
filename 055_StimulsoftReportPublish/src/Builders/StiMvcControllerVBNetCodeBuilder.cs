namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes HomeController.vb of an ASP.NET MVC application: its GetReport action gives the viewer (or the designer) the
    /// report, or its Index action sends the report exported.
    /// </summary>
    public class StiMvcControllerVBNetCodeBuilder : StiVBNetCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Mvc\\VBNet";

        protected override string[] ProjectFiles => new[] { "Views\\Home\\Index.vbhtml", "Web.config", "MvcApp.vbproj", "MvcApp.sln" };

        protected override string[] ProjectReferences => new[] { "System.Data", "System.Web.Mvc", "Stimulsoft.Report", "Stimulsoft.Report.Dictionary", "Stimulsoft.Report.Mvc" };

        public override string ApplicationFolder => "MvcApp";

        public override string CodeFileName => "Controllers\\HomeController.vb";

        public override string NuGetId => "Stimulsoft.Reports.Web";

        protected override string TargetFramework => "net472";
        #endregion

        #region Methods.Code
        protected override void AppendClass()
        {
            AppendCodeLine("Public Class HomeController");
            AppendCodeLine(1, "Inherits Controller");
            AppendCodeLine();
            AppendConstructor(1);
            AppendCodeLine("End Class");
        }

        protected override void AppendConstructor(int tabs)
        {
            AppendCodeLine(tabs, "Function Index() As ActionResult");
            if (Options.ReportAction == StiReportActionType.Export)
            {
                AppendReportPrepare(tabs + 1);
                AppendReportExport(tabs + 1);
                AppendCodeLine(tabs, "End Function");
                return;
            }
            AppendCodeLine(tabs + 1, "Return View()");
            AppendCodeLine(tabs, "End Function");
            AppendCodeLine();
            AppendCodeLine(tabs, "Function GetReport() As ActionResult");
            AppendReportPrepare(tabs + 1);
            AppendReportShowOrDesign(tabs + 1);
            AppendCodeLine(tabs, "End Function");
            AppendCodeLine();
            AppendCodeLine(tabs, "Function {0}Event() As ActionResult", GetActionComponentName());
            AppendCodeLine(tabs + 1, "Return StiMvc{0}.{0}EventResult()", GetActionComponentName());
            AppendCodeLine(tabs, "End Function");
        }

        protected override void AppendReportShowOrDesign(int tabs)
        {
            AppendCodeLine(tabs, "Return StiMvc{0}.GetReportResult(report)", GetActionComponentName());
        }

        protected override void AppendReportExport(int tabs)
        {
            AppendCodeLine(tabs, "Return StiMvcReportResponse.{0}(report)", GetExportResponseMethodName());
        }
        #endregion

        public StiMvcControllerVBNetCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
