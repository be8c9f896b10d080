/*
 * Runs the request through StiRestV1Helper, which returns a text result and possibly a byte array.
 * Text with no bytes goes out as uncached JSON. When bytes are present, the text result is used as
 * their content type and the bytes are sent as a complete binary response. Exceptions raised while
 * writing are only printed to the console.
 */
using Stimulsoft.Client.Web;
using System;
using System.Text;
using System.Web;

namespace Navigator.Web
{
    public class RestV1Handler : IHttpHandler
    {
        private bool isMimeType(string content)
        {
            // The comparison ignores case, so "Application/PDF" matches.
            content = content.ToLowerInvariant();
            return
                content == "application/json" ||
                content == "application/pdf" ||
                content == "application/octet-stream";
        }

        public void ProcessRequest(HttpContext context)
        {
            string result;
            byte[] streamResult;

            StiRestV1Helper.ProcessRequest(context, out result, out streamResult);
            
            try
            {
                // A text result equal to one of the three listed types, with no bytes, matches
                // neither branch, so nothing is written.
                if (!string.IsNullOrEmpty(result) && streamResult == null && isMimeType(result) == false)
                {
                    context.Response.Cache.SetExpires(DateTime.MinValue);
                    context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    context.Response.BufferOutput = false;
                    context.Response.ContentType = "application/json";
                    context.Response.Write(result);

                }
                else if (streamResult != null)
                {
                    context.Response.StatusCode = 200;
                    context.Response.ClearHeaders();
                    context.Response.Buffer = true;
                    // Here the text result is the MIME type, for example "application/pdf".
                    context.Response.ContentType = result;
                    context.Response.ContentEncoding = Encoding.UTF8;
                    context.Response.AppendHeader("Content-Length", streamResult.Length.ToString());
                    context.Response.BinaryWrite(streamResult);
                    context.Response.Flush();
                    context.Response.End();
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
