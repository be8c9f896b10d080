/*
 * Passes each request to StiNavigatorActionsHelper and writes the string it returns as unbuffered
 * plain text.
 */
using Stimulsoft.Client.Web;
using System.Web;

namespace Navigator.Web
{
    public class ActionsHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var result = StiNavigatorActionsHelper.ProcessRequest(context);

            context.Response.BufferOutput = false;
            context.Response.ContentType = "text/plain";
            context.Response.Write(result);
        }

        /// <summary>
        /// False makes ASP.NET create a new handler for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
