using System.Collections.Generic;
using System.Drawing.Text;
using System.Linq;

namespace Stimulsoft.Form.Web
{
    /// <summary>
    /// Helpers of the forms' request service.
    /// </summary>
    public static class DorlaRelFormHelper
    {
        /// <summary>
        /// The names of the font families installed on the system, for the designer's font lists.
        /// </summary>
        public static List<string> GetSystemFontFamilies()
        {
            using (var fonts = new InstalledFontCollection())
                return fonts.Families.Select(family => family.Name).ToList();
        }
    }
}
