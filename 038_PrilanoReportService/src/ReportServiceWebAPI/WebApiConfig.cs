using System.Web.Http;

namespace ReportServiceWebAPI
{
    /// <summary>
    /// The Web API routes of the report service: the controllers' own routes and the default route api/{controller}/{id}.
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });
        }
    }
}
