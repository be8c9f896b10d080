namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes Pages/Index.cshtml.cs of an ASP.NET Core Razor Pages application: its handlers give the viewer (or the designer)
    /// of the page the report, or send the report exported.
    /// </summary>
    public class StiRazorPageCodeBuilder : StiNetCoreControllerCSharpCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "NetCore\\RazorPages";

        protected override string[] ProjectFiles => new[] { "Pages\\Index.cshtml", "Program.cs", "RazorApp.csproj", "RazorApp.sln" };

        protected override string[] ProjectReferences => new[] { "Microsoft.AspNetCore.Mvc", "Microsoft.AspNetCore.Mvc.RazorPages", "Stimulsoft.Report", "Stimulsoft.Report.Mvc" };

        public override string ApplicationFolder => "RazorApp";

        public override string CodeFileName => "Pages\\Index.cshtml.cs";
        #endregion

        #region Methods.Code
        protected override void AppendClass()
        {
            AppendCodeLine("namespace RazorApp.Pages");
            AppendCodeLine("{");
            AppendCodeLine(1, "public class IndexModel : PageModel");
            AppendCodeLine(1, "{");
            AppendCodeLine(2, "public IActionResult OnPostGetReport()");
            AppendCodeLine(2, "{");
            AppendReportPrepare(3);
            AppendReportAction(3);
            AppendCodeLine(2, "}");
            AppendCodeLine();
            AppendCodeLine(2, "public IActionResult OnPost{0}Event()", GetActionComponentName());
            AppendCodeLine(2, "{");
            AppendCodeLine(3, "return StiNetCore{0}.{0}EventResult(this);", GetActionComponentName());
            AppendCodeLine(2, "}");
            AppendCodeLine(1, "}");
            AppendCodeLine("}");
        }
        #endregion

        public StiRazorPageCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
