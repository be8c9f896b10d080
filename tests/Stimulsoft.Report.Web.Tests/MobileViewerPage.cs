using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Stimulsoft.Report.Mobile;

namespace Stimulsoft.Report.Web.Tests
{
    /// <summary>
    /// A web form with the mobile viewer: the page gives it the report on the first request.
    /// </summary>
    public class MobileViewerPage : Page
    {
        private StiMobileViewer viewer;

        protected override void OnInit(EventArgs e)
        {
            var form = new HtmlForm { ID = "form1" };
            Controls.Add(form);
            viewer = new StiMobileViewer { ID = "mobile" };
            form.Controls.Add(viewer);
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Request.QueryString["stimulsoft_action"] == null)
                viewer.Report = ViewerPage.OrdersReport();
        }
    }
}
