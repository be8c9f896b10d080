/*
 * Each time the page loads, the designer control's request timeout is set from the server's
 * designer timeout setting, before the control handles the request.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Web;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;

namespace Navigator.Web
{
    public partial class Designer : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StiCloudReportsDesigner.RequestTimeout = StiServerConfig.System.RequestTimeoutDesigner;
        }
    }
}
