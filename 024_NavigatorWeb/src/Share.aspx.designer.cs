namespace Navigator.Web
{
    public partial class Share
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Stimulsoft.Report.Web.DorlaRelViewer StiCloudReportsShareViewer;
    }
}
