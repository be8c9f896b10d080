namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The resources of the Flash viewer's client that a Resource request asks for by name (its script, the swf
    /// files): no part holds them, so they are answered empty with their content type.
    /// </summary>
    public class StiViewerResourcesHelper
    {
        public static DorlaRelActionResult Get(StiRequestParams requestParams)
        {
            var name = requestParams.Resource ?? string.Empty;
            var contentType = name.EndsWith(".swf") ? "application/x-shockwave-flash" : "text/javascript";

            return new DorlaRelActionResult(new byte[0], contentType, name);
        }
    }
}
