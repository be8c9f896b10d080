using System.Drawing;
using System.Globalization;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The export of a rendered report to HTML.
    /// </summary>
    public partial class StiHtmlExportService
    {
        #region Methods.Static
        /// <summary>
        /// Gives the CSS form of a color: #RRGGBB when opaque, otherwise rgba(r,g,b,a) with the alpha from 0 to 1.
        /// </summary>
        public static string FormatColor(Color color)
        {
            if (color.A == 255)
                return $"#{color.R:X2}{color.G:X2}{color.B:X2}";

            var alpha = (color.A / 255d).ToString("0.###", CultureInfo.InvariantCulture);
            return $"rgba({color.R},{color.G},{color.B},{alpha})";
        }
        #endregion
    }
}
