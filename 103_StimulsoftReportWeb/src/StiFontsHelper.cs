using System.Collections;
using System.Drawing;
using System.Drawing.Text;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The fonts that the web components offer to their client.
    /// </summary>
    public static class StiFontsHelper
    {
        /// <summary>
        /// The custom fonts (the families that the application added to the font collection) that the client loads;
        /// empty unless their loading to the client is allowed. The system fonts are the client's own.
        /// </summary>
        public static ArrayList GetCustomOpenTypeFontItems(bool allowLoadingCustomFonts, bool allowLoadingSystemFonts)
        {
            var items = new ArrayList();
            if (!allowLoadingCustomFonts) return items;

            foreach (var family in Stimulsoft.Base.StiFontCollection.Instance.Families)
            {
                var item = new Hashtable();
                item["name"] = family.Name;
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// The names of the fonts installed on the server.
        /// </summary>
        public static ArrayList GetFontNames()
        {
            var names = new ArrayList();
            using (var fonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in fonts.Families)
                    names.Add(family.Name);
            }

            return names;
        }
    }
}
