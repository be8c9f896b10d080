namespace Navigator.Web
{
    public partial class Designer
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Stimulsoft.Report.Web.DorlaRelDesigner StiCloudReportsDesigner;
    }
}
