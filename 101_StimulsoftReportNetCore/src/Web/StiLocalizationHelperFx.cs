using System.IO;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Answers the localization request of the Flash components: the XML file that the request names, looked for
    /// beside the application, under the web root and in its Localization folder.
    /// </summary>
    internal class StiLocalizationHelperFx
    {
        public static DorlaRelActionResult GetLocalizationResult(StiRequestParams requestParams)
        {
            if (string.IsNullOrEmpty(requestParams.Localization)) return new DorlaRelActionResult();

            var fileName = requestParams.Localization;
            if (!fileName.ToLower().EndsWith(".xml")) fileName += ".xml";

            // Rooted, drive-qualified or ".." names are refused, so every candidate stays under the site's folders.
            if (fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || fileName.IndexOf(':') >= 0 || Path.IsPathRooted(fileName)) return new DorlaRelActionResult();
            foreach (var part in fileName.Split('/', '\\'))
            {
                if (part.Trim() == "..") return new DorlaRelActionResult();
            }

            var server = requestParams.HttpContext.Server;
            foreach (var path in new[] { fileName, server.MapPath(fileName), server.MapPath(Path.Combine("Localization", fileName)),
                server.MapRootPath(fileName), server.MapRootPath(Path.Combine("Localization", fileName)) })
            {
                if (File.Exists(path)) return DorlaRelActionResult.StringResult(requestParams, File.ReadAllText(path));
            }

            return new DorlaRelActionResult();
        }
    }
}
