namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Writes Views/Home/Index.vbhtml of an ASP.NET MVC application: the viewer (or the designer) that asks the controller's
    /// GetReport action for the report.
    /// </summary>
    public class StiMvcViewVBNetCodeBuilder : StiMvcControllerVBNetCodeBuilder
    {
        #region Properties
        public override string CodeFileName => "Views\\Home\\Index.vbhtml";
        #endregion

        #region Methods.Code
        protected override void AppendUsings()
        {
            AppendCodeLine("@Imports Stimulsoft.Report.Mvc");
            AppendCodeLine();
        }

        protected override void AppendClass()
        {
            var component = "Mvc" + GetActionComponentName();
            AppendCodeLine("<!DOCTYPE html>");
            AppendCodeLine("<html>");
            AppendCodeLine("<body>");
            AppendCodeLine(1, "@Html.Stimulsoft().Sti{0}(New Sti{0}Options() With {{", component);
            AppendCodeLine(2, ".Actions = New Sti{0}Options.ActionOptions() With {{ .GetReport = \"GetReport\", .{1}Event = \"{1}Event\" }}", component, GetActionComponentName());
            AppendCodeLine(1, "})");
            AppendCodeLine("</body>");
            AppendCodeLine("</html>");
        }
        #endregion

        public StiMvcViewVBNetCodeBuilder(StiReport report, StiBuilderOptions options) : base(report, options)
        {
        }
    }
}
