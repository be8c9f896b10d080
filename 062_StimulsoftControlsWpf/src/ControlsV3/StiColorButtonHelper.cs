/*
 * Maps a WPF Color to the name of a predefined Colors property that has the same value, or to a
 * hex string when none matches. The name table is built once by reflection in the static
 * constructor.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public static class StiColorButtonHelper
    {
        static Dictionary<string, Color> cacheColors;

        static StiColorButtonHelper()
        {
            cacheColors = new Dictionary<string, Color>();

            var colors = typeof(Colors).GetProperties();
            foreach (var color in colors)
            {
                if (color.PropertyType == typeof(Color))
                {
                    cacheColors.Add(color.Name, (Color)color.GetValue(null));
                }
            }
        }

        public static string GetColorName(Color color)
        {
            // The first match found while enumerating is returned. For colors that share a value,
            // such as Aqua and Cyan, only one of the names comes back.
            foreach(var col in cacheColors)
            {
                if (col.Value == color)
                {
                    return col.Key;
                }
            }

            // Alpha is left out of the fallback, so an unmatched half-transparent red (A 128, R
            // 255, G 0, B 0) gives "#FF0000".
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
    }
}
