/*
 * Turns color text into a Color and caches each result per exact input string under a lock,
 * including Transparent for text it cannot parse. Text is tried first as a known color name, then
 * as comma-separated integers, then as an HTML hex string. ToHex formats a color back and leaves
 * out alpha when the color is opaque.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Base.Drawing
{
    public static class StiColor
    {
        private static Dictionary<string, Color> colorCache = new Dictionary<string, Color>();

        /// <summary>
        /// Gets the color with the given text.
        /// </summary>
        public static Color Get(string text)
        {
            if (text == null) return Color.Transparent;

            Color color;

            lock (colorCache)
            {
                // The cache key is the untrimmed text, so " Red" and "Red" become separate
                // entries.
                if (!colorCache.TryGetValue(text, out color))
                {
                    color = PrivateGet(text);
                    colorCache.Add(text, color);
                }
            }

            return color;
        }

        private static Color PrivateGet(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return Color.Transparent;

            text = text.Trim();

            // The name check normalizes case, so "RED" is looked up as "Red".
            if (StiColors.NameColors.Contains(CapitalFirstLetter(text)))
                return Color.FromName(text);

            if (StringExt.IndexOfInvariant(text, ",") != -1)
            {
                try
                {
                    var values = text.Split(',');

                    // With four parts the first is alpha, so "128,255,0,0" gives half-transparent
                    // red. Any other count reads the first three parts as R,G,B. Too few parts or
                    // values outside 0–255 throw and fall through to Transparent.
                    if (values.Length == 4)
                        return Color.FromArgb(int.Parse(values[0].Trim()), int.Parse(values[1].Trim()), int.Parse(values[2].Trim()), int.Parse(values[3].Trim()));

                    else
                        return Color.FromArgb(int.Parse(values[0].Trim()), int.Parse(values[1].Trim()), int.Parse(values[2].Trim()));
                }
                catch
                {
                    return Color.Transparent;
                }
            }
            else
            {
                try
                {
                    // A bare value such as "FF0000" gets a "#" prefix so that FromHtml reads it as
                    // hex.
                    if (!text.StartsWith("#"))
                        text = "#" + text;

                    return ColorTranslator.FromHtml(text);
                }
                catch
                {
                }
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Gets the colors array with given texts.
        /// </summary>
        public static Color[] Get(params string[] colors)
        {
            return colors.ToList().Select(Get).ToArray();
        }

        private static string CapitalFirstLetter(string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;
            else return str.Substring(0, 1).ToUpper() + str.Substring(1).ToLower();
        }

        public static string ToHex(this Color c)
        {
            // Opaque red gives "#FF0000", while alpha 128 gives "#80FF0000".
            return c.A != 255
                ? "#" + c.A.ToString("X2") + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2")
                : "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }
    }
}
