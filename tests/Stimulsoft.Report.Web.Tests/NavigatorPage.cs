using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Stimulsoft.Client.Web;

namespace Stimulsoft.Report.Web.Tests
{
    /// <summary>
    /// A web form with the Navigator's web client, as the Navigator site's Main.aspx puts it on its page.
    /// </summary>
    public class NavigatorPage : global::Navigator.Web.Main
    {
        protected override void OnInit(EventArgs e)
        {
            var form = new HtmlForm { ID = "form1" };
            Controls.Add(form);
            form.Controls.Add(new StiCloudReportsWebClient { ID = "StiCloudReportsWebClient" });
            base.OnInit(e);
        }
    }
}
