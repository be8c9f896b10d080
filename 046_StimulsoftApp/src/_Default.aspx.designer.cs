namespace StimulsoftApp
{
    public partial class _Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Stimulsoft.Report.Web.DorlaRelViewer DorlaRelViewer1;
    }
}
