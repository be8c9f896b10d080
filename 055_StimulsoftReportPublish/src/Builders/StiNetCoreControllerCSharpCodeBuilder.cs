namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes Controllers/HomeController.cs of an ASP.NET Core MVC application (the actions of the MVC controller, on the
    /// .NET Core components).
    /// </summary>
    public class StiNetCoreControllerCSharpCodeBuilder : StiMvcControllerCSharpCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "NetCore\\Mvc";

        protected override string[] ProjectFiles => new[] { "Views\\Home\\Index.cshtml", "Program.cs", "NetCoreApp.csproj", "NetCoreApp.sln" };

        protected override string[] ProjectReferences => new[] { "Microsoft.AspNetCore.Mvc", "Stimulsoft.Report", "Stimulsoft.Report.Dictionary", "Stimulsoft.Report.Mvc" };

        public override string NuGetId => "Stimulsoft.Reports.Web.NetCore";

        protected override string TargetFramework => "net8.0";

        protected override string ComponentPrefix => "NetCore";

        protected override string ResultArgs => "this, ";

        /// <summary>
        /// The reports of the application are in its content root.
        /// </summary>
        protected override string GetReportPath()
        {
            return GetReportFilePath().Replace("\\", "/");
        }
        #endregion

        public StiNetCoreControllerCSharpCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
