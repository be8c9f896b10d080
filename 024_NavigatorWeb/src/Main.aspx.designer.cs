namespace Navigator.Web
{
    public partial class Main
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Stimulsoft.Client.Web.StiCloudReportsWebClient StiCloudReportsWebClient;
    }
}
