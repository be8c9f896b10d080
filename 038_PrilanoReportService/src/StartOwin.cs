/*
 * OWIN startup used by WebApp.Start, which allows CORS from any origin and then mounts Web API
 * configured by WebApiConfig.Register.
 */
using System.Web.Http;
using ReportServiceWebAPI;

using Owin;
using Microsoft.Owin.Cors;

namespace Prilano.ReportService
{
    public class StartOwin
    {
        public void Configuration(IAppBuilder appBuilder)
        {

            // Added first so it comes before Web API in the pipeline.
            appBuilder.UseCors(CorsOptions.AllowAll);
            HttpConfiguration configuration = new HttpConfiguration();

            WebApiConfig.Register(configuration);
            
            appBuilder.UseWebApi(configuration);
        }
    }
}
