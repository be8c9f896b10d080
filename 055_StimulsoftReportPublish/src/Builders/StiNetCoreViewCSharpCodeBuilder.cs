namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes Views/Home/Index.cshtml of an ASP.NET Core MVC application: the viewer (or the designer) of the controller's report.
    /// </summary>
    public class StiNetCoreViewCSharpCodeBuilder : StiMvcViewCSharpCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "NetCore\\Mvc";

        public override string NuGetId => "Stimulsoft.Reports.Web.NetCore";

        protected override string ComponentPrefix => "NetCore";
        #endregion

        #region Methods.Code
        protected override void AppendUsings()
        {
            AppendCodeLine("@using Stimulsoft.Report.Mvc");
            AppendCodeLine();
        }
        #endregion

        public StiNetCoreViewCSharpCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
