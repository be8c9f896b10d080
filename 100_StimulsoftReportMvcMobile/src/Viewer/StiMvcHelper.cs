using System.Drawing;
using System.Web;

namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// The helpers of the MVC mobile viewer's controls: the URLs of its resources (served by the viewer's action under
    /// "stimulsoft_resource"; pictures that no part holds are blank) and HTML colors.
    /// </summary>
    internal static class StiMvcHelper
    {
        public static string GetImageResourceUrl(string imageName) => GetWebResourceUrl(imageName);

        public static string GetWebResourceUrl(string resourceName)
        {
            var path = HttpContext.Current?.Request.Url.AbsolutePath ?? string.Empty;
            return path + "?stimulsoft_resource=" + HttpUtility.UrlEncode(resourceName);
        }

        public static string GetHtmlColor(Color color) => "#" + color.R.ToString("x2") + color.G.ToString("x2") + color.B.ToString("x2");
    }
}
