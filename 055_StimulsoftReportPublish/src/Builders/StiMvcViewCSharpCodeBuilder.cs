namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes Views/Home/Index.cshtml of an ASP.NET MVC application: the viewer (or the designer) that asks the controller's
    /// GetReport action for the report.
    /// </summary>
    public class StiMvcViewCSharpCodeBuilder : StiMvcControllerCSharpCodeBuilder
    {
        #region Properties
        public override string CodeFileName => "Views\\Home\\Index.cshtml";
        #endregion

        #region Methods.Code
        protected override void AppendUsings()
        {
            AppendCodeLine("@using Stimulsoft.Report.{0}", ComponentPrefix);
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            AppendCodeLine("<!DOCTYPE html>");
            AppendCodeLine("<html>");
            AppendCodeLine("<head>");
            AppendCodeLine(1, "<title>{0}</title>", GetHtmlPageTitle());
            AppendCodeLine("</head>");
            AppendCodeLine("<body>");
            AppendComponent(1);
            AppendCodeLine("</body>");
            AppendCodeLine("</html>");
        }

        /// <summary>
        /// The viewer or the designer, with the actions of the controller.
        /// </summary>
        protected virtual void AppendComponent(int tabs)
        {
            var component = ComponentPrefix + GetActionComponentName();
            AppendCodeLine(tabs, "@Html.{0}Sti{1}(new Sti{1}Options", ComponentPrefix == "Mvc" ? "Stimulsoft()." : string.Empty, component);
            AppendCodeLine(tabs, "{");
            AppendCodeLine(tabs + 1, "Actions =");
            AppendCodeLine(tabs + 1, "{");
            AppendCodeLine(tabs + 2, "GetReport = \"GetReport\",");
            AppendCodeLine(tabs + 2, "{0}Event = \"{0}Event\"", GetActionComponentName());
            AppendCodeLine(tabs + 1, "}");
            AppendCodeLine(tabs, "})");
        }
        #endregion

        public StiMvcViewCSharpCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
