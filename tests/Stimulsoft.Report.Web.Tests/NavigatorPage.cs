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

    /// <summary>
    /// The Navigator site's viewer page (Viewer.aspx): its head and the web viewer, as the site's markup puts them.
    /// </summary>
    public class NavigatorViewerPage : global::Navigator.Web.Viewer
    {
        protected override void OnInit(EventArgs e)
        {
            Controls.Add(new HtmlHead());
            form1 = new HtmlForm { ID = "form1" };
            Controls.Add(form1);
            StiCloudReportsWebViewer = new DorlaRelViewer { ID = "StiCloudReportsWebViewer" };
            form1.Controls.Add(StiCloudReportsWebViewer);
            base.OnInit(e);
        }
    }

    /// <summary>
    /// The Navigator site's share page (Share.aspx): its head and the web viewer with the page's GetReport handler.
    /// </summary>
    public class NavigatorSharePage : global::Navigator.Web.Share
    {
        protected override void OnInit(EventArgs e)
        {
            Controls.Add(new HtmlHead());
            form1 = new HtmlForm { ID = "form1" };
            Controls.Add(form1);
            StiCloudReportsShareViewer = new DorlaRelViewer { ID = "StiCloudReportsShareViewer" };
            StiCloudReportsShareViewer.GetReport += StiCloudReportsShareViewer_GetReport;
            form1.Controls.Add(StiCloudReportsShareViewer);
            base.OnInit(e);
        }
    }
}
