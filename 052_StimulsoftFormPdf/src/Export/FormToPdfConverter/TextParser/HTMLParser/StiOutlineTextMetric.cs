/*
 * Measures per-character widths for a GDI+ font lazily, one block of 32 consecutive character
 * codes at a time, and keeps them in a 65536-entry table where -1 means not yet measured. All
 * instances measure through one shared 1x1 bitmap Graphics under one shared static lock. The
 * ascent, descent, strikeout and underscore fields are plain values set from outside; only
 * GetWidth computes anything here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Collections;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.HTMLParser
{
    internal class StiOutlineTextMetric
    {
        /// <summary>
        /// Created on first use and shared by every instance; inside GetWidth its use is serialized
        /// by lockOutlineTextMetricsCache.
        /// </summary>
        private static Graphics otmGraphics;

        private static Graphics OtmGraphics
        {
            get
            {
                if (otmGraphics == null)
                {
                    var img = new Bitmap(1, 1);
                    otmGraphics = Graphics.FromImage(img);
                }

                return otmGraphics;
            }
        }

        internal int otmAscent = 0;
        internal int otmDescent = 0;
        internal int otmExternalLeading = 0;
        internal int otmsStrikeoutSize = 0;
        internal int otmsStrikeoutPosition = 0;
        internal int otmsUnderscoreSize = 0;
        internal int otmsUnderscorePosition = 0;
        internal Font BaseFont = null;
        /// <summary>
        /// Indexed by UTF-16 code unit, so sym must be in 0..65535.
        /// </summary>
        internal int[] Widths = null;

        /// <summary>
        /// A miss fills the whole 32-code block that contains sym, so neighbouring characters are
        /// later served straight from the table; for sym 65, codes 64 through 95 are measured.
        /// </summary>
        internal int GetWidth(int sym)
        {
            if (Widths[sym] == -1)
            {
                // The lock is static, so it also serializes instances that measure different
                // fonts, because they all share OtmGraphics.
                lock (lockOutlineTextMetricsCache)
                {
                    using (var sf = new StringFormat(StringFormat.GenericTypographic))
                    {
                        sf.FormatFlags |= StringFormatFlags.NoClip;

                        int blockSize = 32; // блок символов для замера ширены
                        int first = (sym / blockSize) * blockSize;
                        int last = first + blockSize;

                        // With the switch on, each of the 32 characters gets its own one-character
                        // range, and its width is the width of that range's bounds; GDI+ accepts
                        // at most 32 measurable ranges per call, which matches the block size.
                        if (AllowImportSystemLibraries)
                        {
                            var sb = new StringBuilder();
                            for (int index = first; index < last; index++)
                            {
                                sb.Append((char)index);
                            }
                            var str = sb.ToString();

                            var ranges = new CharacterRange[blockSize];
                            for (int index = 0; index < blockSize; index++)
                            {
                                ranges[index].First = index;
                                ranges[index].Length = 1;
                            }
                            sf.SetMeasurableCharacterRanges(ranges);

                            var regions = new Region[blockSize];
                            OtmGraphics.MeasureCharacterRanges(
                                str,
                                this.BaseFont,
                                new RectangleF(0, 0, 10000000, 10000000),
                                sf)
                                .CopyTo(regions, 0);

                            for (int index = first; index < last; index++)
                            {
                                var ev = regions[index - first].GetBounds(OtmGraphics).Width;
                                this.Widths[index] = (int)Math.Round(ev);
                            }
                        }
                        else
                        {
                            // As a fallback, each character is measured between two D's and the
                            // width of DD is subtracted, so the spacing around a lone glyph
                            // cancels out. For example, DD at 20 and DAD at 32 give 12, stored as
                            // Math.Round(11.88) = 12 after the 0.99 factor.
                            double D = OtmGraphics.MeasureString("DD", this.BaseFont, 10000000, sf).Width;

                            for (int index = first; index < last; index++)
                            {
                                double ev = OtmGraphics.MeasureString("D" + ((char)index).ToString() + "D", this.BaseFont, 10000000, sf).Width - D;

                                // Combining marks draw over the previous character and take no
                                // advance of their own, so their width is forced to 0.
                                if (char.GetUnicodeCategory((char)index) == System.Globalization.UnicodeCategory.NonSpacingMark)
                                {
                                    ev = 0;
                                }

                                this.Widths[index] = (int)Math.Round(ev * 0.99);
                            }
                        }
                    }
                }
            }
            return this.Widths[sym];
        }

        private static Hashtable outlineTextMetricsCache = new Hashtable();
        private static object lockOutlineTextMetricsCache = new object();

        /// <summary>
        /// Chooses between MeasureCharacterRanges and the MeasureString fallback in GetWidth; being
        /// static, it affects every instance.
        /// </summary>
        internal static bool AllowImportSystemLibraries { get; set; } = true;

        internal StiOutlineTextMetric()
        {
            // Every entry starts at -1, and GetWidth replaces the entries block by block.
            this.Widths = new int[256 * 256];
            for (int index = 0; index < 256 * 256; index++)
            {
                this.Widths[index] = -1;
            }
        }
    }
}
