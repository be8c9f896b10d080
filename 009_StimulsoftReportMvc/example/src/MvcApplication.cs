using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Mvc.Example
{
    /// <summary>
    /// The example's application (site/Global.asax): one route, controller and action, the viewer's page by default.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}", new { controller = "Viewer", action = "Index" });
        }
    }
}
