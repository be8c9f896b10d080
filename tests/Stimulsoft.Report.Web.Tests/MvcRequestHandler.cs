using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Stimulsoft.Report.Web.Tests
{
    /// <summary>
    /// The route of the test MVC application: the request goes to the action of the viewer's controller that the query
    /// names ("mvcaction"), through the MVC handler, as the routing module of an MVC application sends it.
    /// </summary>
    public class MvcRequestHandler : IHttpHandler
    {
        public bool IsReusable => false;

        public void ProcessRequest(HttpContext context)
        {
            var routeData = new RouteData(new Route("{controller}/{action}", new MvcRouteHandler()), new MvcRouteHandler());
            routeData.Values["controller"] = "MvcViewer";
            routeData.Values["action"] = context.Request.QueryString["mvcaction"];

            IHttpHandler handler = new MvcHandler(new RequestContext(new HttpContextWrapper(context), routeData));
            handler.ProcessRequest(context);
        }
    }
}
