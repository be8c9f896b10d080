namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes app.component.html of the Angular client of an ASP.NET Core application: the Angular viewer that asks the
    /// ViewerController for the report.
    /// </summary>
    public class StiNetCoreAngularCodeBuilder : StiNetCoreAngularControllerCSharpCodeBuilder
    {
        #region Properties
        public override string CodeFileName => "ClientApp\\src\\app\\app.component.html";
        #endregion

        #region Methods.Code
        protected override void AppendUsings()
        {
        }

        protected override void AppendClass()
        {
            AppendCodeLine("<stimulsoft-viewer-angular");
            AppendCodeLine(1, "[requestUrl]=\"'/Viewer/{action}'\"");
            AppendCodeLine(1, "[action]=\"'InitViewer'\"");
            AppendCodeLine(1, "[height]=\"'100vh'\">");
            AppendCodeLine("</stimulsoft-viewer-angular>");
        }
        #endregion

        public StiNetCoreAngularCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
