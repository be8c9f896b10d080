using System.IO;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace Stimulsoft.System.Web
{
    /// <summary>
    /// Look-alike of System.Web's HttpServerUtility: MapPath maps a site path under the web root (wwwroot),
    /// MapRootPath under the content root (the application's folder).
    /// </summary>
    public class HttpServerUtility
    {
        private readonly Microsoft.AspNetCore.Http.HttpContext context;

        public HttpServerUtility(Microsoft.AspNetCore.Http.HttpContext context)
        {
            this.context = context;
        }

        public string MapPath(string path)
        {
            var environment = context?.RequestServices?.GetService<IWebHostEnvironment>();
            return Map(environment?.WebRootPath ?? environment?.ContentRootPath, path);
        }

        public string MapRootPath(string path)
        {
            var environment = context?.RequestServices?.GetService<IWebHostEnvironment>();
            return Map(environment?.ContentRootPath, path);
        }

        private static string Map(string root, string path)
        {
            path = (path ?? string.Empty).TrimStart('~').TrimStart('/', '\\');
            return Path.Combine(root ?? Directory.GetCurrentDirectory(), path);
        }
    }
}
