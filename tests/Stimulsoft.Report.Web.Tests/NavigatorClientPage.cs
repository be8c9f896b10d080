using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Stimulsoft.Client.Web;

namespace Stimulsoft.Report.Web.Tests
{
    /// <summary>
    /// A web form with the navigator's web client, as the navigator site's main page holds it.
    /// </summary>
    public class NavigatorClientPage : Page
    {
        protected override void OnInit(EventArgs e)
        {
            Controls.Add(new HtmlHead());
            var form = new HtmlForm { ID = "form1" };
            Controls.Add(form);
            form.Controls.Add(new StiCloudReportsWebClient { ID = "StiCloudReportsWebClient" });
            base.OnInit(e);
        }
    }
}
