namespace Navigator.Web
{
    public partial class MobileViewer
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::Stimulsoft.Report.Mobile.StiMobileViewer StiCloudReportsMobileViewer;
    }
}
