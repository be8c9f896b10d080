using System.Drawing;
using System.Globalization;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// What the Flash components on ASP.NET Core need of the report helpers of the web components.
    /// </summary>
    public class StiReportHelper
    {
        /// <summary>
        /// The color as the HTML color of the client ("#rrggbb", or "rgba(r,g,b,a)" when it is not opaque).
        /// </summary>
        public static string GetHtmlColor(Color color)
        {
            if (color.A == 255) return ColorTranslator.ToHtml(Color.FromArgb(color.R, color.G, color.B));

            return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3:0.###})", color.R, color.G, color.B, color.A / 255d);
        }
    }
}
