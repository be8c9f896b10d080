// Stand-in for the OWIN extensions the service's startup calls (Microsoft.Owin.Cors's UseCors and
// Microsoft.AspNet.WebApi.Owin's UseWebApi; NuGet serves neither in a version that restores): CORS as a handler, then
// Web API's own server for the configuration.
using System.Web.Http;
using Microsoft.Owin.Cors;

namespace Owin
{
    public static class AppBuilderExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            return app.Use(new CorsHandler());
        }

        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            return app.Use(new HttpServer(configuration));
        }
    }
}
