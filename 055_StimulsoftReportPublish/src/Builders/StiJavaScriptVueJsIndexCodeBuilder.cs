namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes public/index.html of a Vue.js application: the page on which the application (src/App.vue) is mounted.
    /// </summary>
    public class StiJavaScriptVueJsIndexCodeBuilder : StiJavaScriptVueJsCodeBuilder
    {
        #region Properties
        public override string CodeFileName => "public\\index.html";
        #endregion

        #region Methods.Code
        protected override void AppendHeader()
        {
            AppendCodeLine("<!DOCTYPE html>");
            AppendCodeLine("<html>");
            AppendCodeLine("<head>");
            AppendCodeLine(1, "<title>{0}</title>", GetHtmlPageTitle());
            AppendCodeLine("</head>");
        }

        protected override void AppendUsings()
        {
        }

        protected override void AppendClass()
        {
            AppendCodeLine("<body>");
            AppendCodeLine(1, "<div id=\"app\"></div>");
            AppendCodeLine("</body>");
            AppendCodeLine("</html>");
        }
        #endregion

        public StiJavaScriptVueJsIndexCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
