/*
 * Checks a System.Drawing Font's own font data to find which characters of a text it has no glyphs
 * for, and which requested bold or italic styles the face itself lacks. Every public method goes
 * through GetTtf. GetTtf pulls the font bytes via PdfFonts, parses them with StiFontReader, and
 * caches the result in a shared dictionary under a lock. If the cmap or OS/2 table is absent, the
 * methods return an empty list or no styles.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Export;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Helpers
{
    public static class StiFontGlyphsHelper
    {
        public static bool IsFontDataAvailable(Font font)
        {
            return GetTtf(font) != null;
        }

        public static List<char> GetMissingChars(Font font, string text)
        {
            var checkedChars = new List<char>();
            if (string.IsNullOrEmpty(text)) return checkedChars;

            var ttf = GetTtf(font);

            var cmap = ttf?.GetCmapDictionary();
            if (cmap == null || cmap.Count == 0) return checkedChars;
            foreach (var ch in text)
            {
                // Characters below 128 always count as present. Lone surrogate halves are skipped.
                // A repeated missing character is reported once.
                if (ch >= 128 &&
                    !char.IsSurrogate(ch) &&
                    !IsIgnorableChar(ch) &&
                    !cmap.ContainsKey(ch) && 
                    !checkedChars.Contains(ch)) checkedChars.Add(ch);
            }

            return checkedChars;
        }

        public static FontStyle GetEmulatedStyles(Font font)
        {
            var emulatedStyles = (FontStyle)0;
            if (!font.Bold && !font.Italic) return emulatedStyles;

            var ttf = GetTtf(font);
            if (ttf?.OS2 == null)
                return emulatedStyles;

            // For example, a Bold Italic request on a face with fsSelection 0x20 gives Italic
            // alone, since only the bold bit is set.
            var fsSelection = ttf.OS2.FsSelection;
            // OS/2 fsSelection: bit 5 - bold, bit 0 - italic
            if (font.Bold && (fsSelection & 0x20) == 0)
                emulatedStyles |= FontStyle.Bold;
            if (font.Italic && (fsSelection & 0x01) == 0)
                emulatedStyles |= FontStyle.Italic;

            return emulatedStyles;
        }

        private static StiFontReader.TtfInfo GetTtf(Font font)
        {
            // Style is part of the key, so the regular and bold faces of one family are parsed and
            // cached separately.
            var fontKey = font.Name + "_" + font.Style;
            lock (ttfCache)
            {
                if (ttfCache.TryGetValue(fontKey, out var cached))
                    return cached;
            }

            // Parsing runs outside the lock, so two threads may parse the same font at once; the
            // later write to the cache wins.
            var pdfFonts = new PdfFonts();

            pdfFonts.GetFontDataBuf(font, out var fontBytes, false, false);
            pdfFonts.Clear();

            var ttf = StiFontReader.ScanFontFile(fontBytes, font.Name, font.Style);

            lock (ttfCache)
            {
                ttfCache[fontKey] = ttf;
            }

            return ttf;
        }

        private static bool IsIgnorableChar(uint ch)
        {
            // Non-breaking space / soft hyphen
            if (ch == 0x00A0 || ch == 0x00AD) return true;
            // Invisible formatting: ZERO WIDTH SPACE, JOINERS, DIRECTION MARKS
            if (ch >= 0x200B && ch <= 0x200F) return true;
            // Bidi embedding/override controls
            if (ch >= 0x202A && ch <= 0x202E) return true;
            // LINE SEPARATOR, PARAGRAPH SEPARATOR
            if (ch == 0x2028 || ch == 0x2029) return true;
            // BOM / Zero Width No-Break Space
            if (ch == 0xFEFF) return true;
            return false;
        }

        private static Dictionary<string, StiFontReader.TtfInfo> ttfCache = new Dictionary<string, StiFontReader.TtfInfo>();
    }
}
