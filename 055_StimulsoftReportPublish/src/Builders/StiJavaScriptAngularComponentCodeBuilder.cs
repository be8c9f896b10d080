namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes src/app/app.component.html of an Angular application: the element in which the component shows the report.
    /// </summary>
    public class StiJavaScriptAngularComponentCodeBuilder : StiJavaScriptAngularCodeBuilder
    {
        #region Properties
        public override string CodeFileName => "src\\app\\app.component.html";
        #endregion

        #region Methods.Code
        protected override void AppendUsings()
        {
        }

        protected override void AppendClass()
        {
            AppendCodeLine("<div id=\"{0}\"></div>", ContentElementId);
        }
        #endregion

        public StiJavaScriptAngularComponentCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
