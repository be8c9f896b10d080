namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes index.html of a PHP application whose page loads the report in the browser: the JavaScript page, with the
    /// application's handler.php as the server of its requests.
    /// </summary>
    public class StiPhpHtmlCodeBuilder : StiJavaScriptCodeBuilder
    {
        #region Properties
        protected override string ProjectFolder => "Php";

        protected override string[] ProjectFiles => new[] { "handler.php", "composer.json" };

        public override string ApplicationFolder => "PhpApp";
        #endregion

        #region Methods.Code
        protected override void AppendUsings()
        {
            base.AppendUsings();
            AppendCodeLine(1, "<script type=\"text/javascript\">Stimulsoft.StiOptions.WebServer.url = \"handler.php\";</script>");
        }
        #endregion

        public StiPhpHtmlCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
