using System.IO;

namespace Stimulsoft.System.Web
{
    /// <summary>
    /// Look-alike of System.Web's HttpContext over the ASP.NET Core context of a request: the Fx components read the
    /// request and map paths through it.
    /// </summary>
    public class HttpContext
    {
        public HttpContext(Microsoft.AspNetCore.Http.HttpContext context)
        {
            this.CoreContext = context;
            this.Server = new HttpServerUtility(context);
        }

        public Microsoft.AspNetCore.Http.HttpContext CoreContext { get; }

        public HttpServerUtility Server { get; }
    }
}
