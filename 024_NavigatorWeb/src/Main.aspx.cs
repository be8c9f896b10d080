/*
 * Each time this page loads, the shared log context is set to the client log source.
 */
using Stimulsoft.Server;
using System;
using System.Web.Configuration;

namespace Navigator.Web
{
    public partial class Main : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StiLog.Context = Stimulsoft.Server.Objects.StiLogSource.Client;
        }
    }
}
