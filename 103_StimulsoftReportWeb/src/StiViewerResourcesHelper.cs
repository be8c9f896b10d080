using System.IO;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The resources of the viewers' clients (scripts, styles, the Flash viewer's files) that a Resource request asks
    /// for by name: those that this assembly holds (src/Scripts, src/Styles); the client files that no part holds (the
    /// JavaScript viewer's script and styles, the Flash viewer's files) are answered empty.
    /// </summary>
    public class StiViewerResourcesHelper
    {
        public static DorlaRelActionResult Get(StiRequestParams requestParams)
        {
            var name = requestParams.Resource ?? string.Empty;
            var extension = Path.GetExtension(name).ToLowerInvariant();
            // "scripts" and "styles" name the script and the styles of the JavaScript viewer, which no part holds.
            if (extension.Length == 0) extension = name == "styles" ? ".css" : ".js";

            var folder = extension == ".css" ? "Styles" : "Scripts";
            var contentType = extension == ".css" ? "text/css" : extension == ".js" ? "text/javascript" : "application/octet-stream";

            using (var stream = typeof(StiViewerResourcesHelper).Assembly.GetManifestResourceStream("Stimulsoft.Report.Web." + folder + "." + name))
            {
                if (stream == null) return new DorlaRelActionResult(new byte[0], contentType, name);

                var data = new MemoryStream();
                stream.CopyTo(data);
                return new DorlaRelActionResult(data.ToArray(), contentType, name);
            }
        }
    }
}
