/*
 * Splits a string into runs that each use one font, so characters the base TrueType font has no
 * glyph for can be drawn with a fallback font. GetFontSegments walks the text by code point and
 * looks each one up in the base font's cmap. Only when a glyph is missing does it ask
 * StiFontManager for a matching font index, and it closes a run whenever that index changes.
 * GetTextWithFontSegments turns those runs into markup, wrapping fallback runs in font tags that
 * also name the base face.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Stimulsoft.Base.Drawing;
using static Stimulsoft.Base.Drawing.StiFontReader;

namespace Stimulsoft.Report.Export
{
    internal class StiFontFallbackHelper
    {
        #region Methods
        /// <summary>
        /// Returns null when no font switching is needed, so the caller can keep the plain text.
        /// Otherwise each run's text goes through ConvertSymbolsToTags, and only runs whose font
        /// name differs from the base name are wrapped in a font tag.
        /// </summary>
        public static string GetTextWithFontSegments(Font baseFont, TtfInfo ttf, string text)
        {
            var segments = GetFontSegments(baseFont, ttf, text);

            // If only one segment of the original font — return null (no tags needed)
            if (segments == null || (segments.Count == 1 && baseFont.Name.Equals(segments[0].FontName)))
                return null;

            var originalName = baseFont.Name;
            var sb = new StringBuilder();

            foreach (var seg in segments)
            {
                var segText = text.Substring(seg.Start, seg.Length);
                var segTextWithTags = StiTextRenderer.ConvertSymbolsToTags(segText);

                if (!originalName.Equals(seg.FontName))
                    sb.Append($"<font face=\"{seg.FontName}\" baseface=\"{originalName}\">");

                sb.Append(segTextWithTags);

                if (!originalName.Equals(seg.FontName))
                    sb.Append("</font>");
            }

            return sb.ToString();
        }

        public static List<StiFontSegment> GetFontSegments(Font baseFont, TtfInfo ttf, string text)
        {
            // A null result here also makes GetTextWithFontSegments return null.
            if (ttf == null || string.IsNullOrWhiteSpace(text))
                return null;

            var segments = new List<StiFontSegment>();

            var originalName = baseFont.Name;
            var bold = baseFont.Bold;
            var italic = baseFont.Italic;

            // The key is built once and reused for every MatchCharacter lookup in the loop below.
            var key = StiFontManager.BuildKey(originalName, bold, italic, null);

            // A value of -1 means no non-whitespace character has been seen yet, and index 0
            // stands for the base font. Because fallbackStart stays 0 until the first switch,
            // leading whitespace joins the first run.
            var currentSystemFontIndex = -1;
            var fallbackStart = 0;

            // Get cmap dictionary of the base font
            var cmapDict = ttf.GetCmapDictionary();

            var len = text.Length;
            for (var i = 0; i < len; i++)
            {
                var codePoint = (uint)text[i];

                // Check whether it's a surrogate pair (UTF-16 encoding for code points > U + FFFF)
                if (codePoint >= 0xD800 && codePoint <= 0xDBFF && i + 1 < len)
                {
                    var low = (uint)text[i + 1];
                    if (low >= 0xDC00 && low <= 0xDFFF)
                    {
                        // Collect a real code point from a surrogate pair
                        codePoint = (uint)((codePoint - 0xD800 << 10) + (low - 0xDC00) + 0x10000);
                        i++;
                    }
                }

                // Ignore neutral symbols — they are not rendered by the font, but are needed to wrap BidiRtl
                if (!IsNeutral(codePoint))
                {
                    // Get glyph id from the basic font
                    if (!cmapDict.TryGetValue(codePoint, out var glyphId))
                        glyphId = 0;

                    var matchIndex = 0;
                    // Only characters the base font lacks are matched, so every covered character
                    // keeps index 0.
                    if (glyphId == 0)
                        matchIndex = StiFontManager.MatchCharacter(originalName, bold, italic, null, (int)codePoint, key);

                    if (currentSystemFontIndex < 0)
                    {
                        currentSystemFontIndex = matchIndex;
                        continue;
                    }

                    // Switching to backup font
                    if (matchIndex != currentSystemFontIndex)
                    {
                        // By this point i has already moved past the low surrogate, so a
                        // supplementary character starts one position earlier. Whitespace before
                        // it stays in the run being closed. Example: in "ab X", where X exists
                        // only in the font at index 3, the runs are (base, 0, 3) and
                        // (FontNames[3], 3, 1).
                        var charStart = codePoint > 0xFFFF ? i - 1 : i;
                        segments.Add(new StiFontSegment()
                        {
                            FontName = currentSystemFontIndex == 0 ? originalName : StiFontManager.FontNames[currentSystemFontIndex],
                            Start = fallbackStart,
                            Length = charStart - fallbackStart
                        });

                        fallbackStart = charStart;
                        currentSystemFontIndex = matchIndex;
                    }
                }
            }

            // The run still open at the end extends to the end of the text, so trailing whitespace
            // is included in it.
            segments.Add(new StiFontSegment()
            {
                FontName = currentSystemFontIndex == 0 ? originalName : StiFontManager.FontNames[currentSystemFontIndex],
                Start = fallbackStart,
                Length = len - fallbackStart
            });

            return segments;
        }

        private static bool IsNeutral(uint codePoint)
        {
            // Only BMP whitespace counts as neutral, so supplementary code points never do.
            return codePoint <= 0xFFFF && char.IsWhiteSpace((char)codePoint);
        }
        #endregion

        #region Methods.Helpers
        internal class StiFontSegment
        {
            public string FontName { get; set; }
            public int Start { get; set; }
            public int Length { get; set; }
        }
        #endregion
    }
}
