/*
 * Finds a replacement font name when the base font's character map lacks some of the given
 * characters. CheckFontSubstitute loads the base font's data through PdfFonts, reads its cmap with
 * StiFontReader and collects the characters the cmap lacks, skipping invisible formatting marks.
 * Those missing characters pick script-specific candidate lists from a range table, followed by
 * general fallback names. Each candidate is loaded the same way and is accepted only if its cmap
 * covers every non-ignorable character of the whole input. The result is null when nothing is
 * missing, when no candidate fits, or when any step throws.
 */
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Export.Services.Helpers
{
    /// <summary>
    /// The class has no instance fields, and its lookup tables are static readonly.
    /// </summary>
    public sealed class StiFontSubstituteHelper
    {
        #region Methods
        /// <summary>
        /// Each row holds an inclusive start, an inclusive end and an index into
        /// substituteFontNames; for example U+0E01 falls in 0x0E00–0x0E7F and selects index 10.
        /// Several rows share an index (15, 16 and 18), so separate Unicode blocks of one script
        /// reuse one name list.
        /// </summary>
        private static readonly uint[,] substituteFontRanges =
        {
            { 0x0900, 0x097F, 0 },  // Devanagari
            { 0x0980, 0x09FF, 1 },  // Bengali
            { 0x0A00, 0x0A7F, 2 },  // Gurmukhi (Punjabi)
            { 0x0A80, 0x0AFF, 3 },  // Gujarati
            { 0x0B00, 0x0B7F, 4 },  // Oriya
            { 0x0B80, 0x0BFF, 5 },  // Tamil
            { 0x0C00, 0x0C7F, 6 },  // Telugu
            { 0x0C80, 0x0CFF, 7 },  // Kannada
            { 0x0D00, 0x0D7F, 8 },  // Malayalam
            { 0x0D80, 0x0DFF, 9 },  // Sinhala
            { 0x0E00, 0x0E7F, 10 }, // Thai
            { 0x0E80, 0x0EFF, 11 }, // Lao
            { 0x1000, 0x109F, 12 }, // Myanmar
            { 0x1780, 0x17FF, 13 }, // Khmer
            { 0x3040, 0x30FF, 14 }, // Japanese Kana
            { 0x4E00, 0x9FFF, 15 }, // CJK Unified Ideographs
            { 0x3400, 0x4DBF, 15 }, // CJK Extension A
            { 0xAC00, 0xD7AF, 16 }, // Hangul
            { 0x1100, 0x11FF, 16 }, // Hangul Jamo
            { 0x0590, 0x05FF, 17 }, // Hebrew
            { 0x0600, 0x06FF, 18 }, // Arabic
            { 0x0750, 0x077F, 18 }, // Arabic Supplement
            { 0x0870, 0x089F, 18 }, // Arabic Extended-B
            { 0x12A0, 0x12FF, 19 }, // Ethiopic
            { 0x0F00, 0x0FFF, 20 }  // Tibetan
        };

        /// <summary>
        /// Each inner array is in order of preference, and its position must match the index column
        /// of substituteFontRanges, so adding a script needs a new row in both tables.
        /// </summary>
        private static readonly string[][] substituteFontNames =
        [
            ["Nirmala UI", "Mangal", "Noto Sans Devanagari"],              //0 Devanagari
            ["Nirmala UI", "Vrinda", "Noto Sans Bengali"],                 //1 Bengali
            ["Nirmala UI", "Raavi", "Noto Sans Gurmukhi"],                 //2 Punjabi
            ["Nirmala UI", "Shruti", "Noto Sans Gujarati"],                //3 Gujarati
            ["Nirmala UI", "Kalinga", "Noto Sans Oriya"],                  //4 Oriya
            ["Nirmala UI", "Latha", "Noto Sans Tamil"],                    //5 Tamil
            ["Nirmala UI", "Gautami", "Noto Sans Telugu"],                 //6 Telugu
            ["Nirmala UI", "Tunga", "Noto Sans Kannada"],                  //7 Kannada
            ["Nirmala UI", "Kartika", "Noto Sans Malayalam"],              //8 Malayalam
            ["Nirmala UI", "Iskoola Pota", "Noto Sans Sinhala"],           //9 Sinhala
            ["Leelawadee UI", "Tahoma", "Noto Sans Thai"],                 //10 Thai
            ["Leelawadee UI", "DokChampa", "Noto Sans Lao"],               //11 Lao
            ["Myanmar Text", "Noto Sans Myanmar"],                         //12 Myanmar
            ["Leelawadee UI", "Khmer UI", "Noto Sans Khmer"],              //13 Khmer
            ["Yu Gothic UI", "Meiryo", "MS Gothic", "Noto Sans JP"],       //14 Japanese
            ["Microsoft YaHei", "SimSun", "Noto Sans SC"],                 //15 Chinese
            ["Malgun Gothic", "Gulim", "Noto Sans KR"],                    //16 Korean
            ["Segoe UI", "Arial", "Noto Sans Hebrew"],                     //17 Hebrew
            ["Segoe UI", "Tahoma", "Noto Sans Arabic"],                    //18 Arabic/Persian
            ["Ebrima", "Nyala", "Noto Sans Ethiopic"],                     //19 Ethiopic
            ["Microsoft Himalaya", "Noto Sans Tibetan"]                    //20 Tibetan
        ];

        /// <summary>
        /// These names are appended after all script-specific names, so they are tried last.
        /// </summary>
        private static readonly string[] defaultSubstituteFontNames = ["Segoe UI", "Nirmala UI", "Arial Unicode MS"];

        /// <summary>
        /// Checks if the font substitution is required for the current chars array with the current base font.
        /// Returns a name of font for substitution or null.
        /// </summary>
        public string CheckFontSubstitute(Font baseFont, List<char> chars)
        {
            // The catch turns any failure in loading or parsing into null, which callers read as
            // "no substitution".
            try
            {
                var fontUsed = new PdfFonts();
                // The same PdfFonts instance is passed on to SubstituteFont, so candidate fonts
                // are loaded through it as well.
                fontUsed.GetFontDataBuf(baseFont, out var fontData, false, false);
                if (fontData == null || fontData.Length == 0)
                    return null;

                var ttf = StiFontReader.ScanFontFile(fontData, baseFont.Name, baseFont.Style);
                if (ttf == null)
                    return null;

                var cmap = ttf.GetCmapDictionary();
                if (cmap == null || cmap.Count == 0)
                    return null;

                var missingChars = new List<uint>();
                foreach (var ch in chars)
                {
                    // Each UTF-16 code unit is widened to uint and looked up on its own as a code
                    // point.
                    if (cmap.ContainsKey(ch))
                        continue;

                    if (!IsIgnorableChar(ch))
                        missingChars.Add(ch);
                }

                if (missingChars.Count == 0)
                    return null;

                // The full chars list is passed, not only the missing ones, so a candidate must
                // also cover characters the base font already had.
                return SubstituteFont(baseFont, ttf, chars, missingChars, fontUsed);
            }
            catch
            {
                return null;
            }
        }

        private string SubstituteFont(Font oldFont, StiFontReader.TtfInfo ttf, List<char> chars, List<uint> missingChars, PdfFonts pdfFonts)
        {
            var candidates = GetSubstituteCandidates(missingChars);
            foreach (var candidateName in candidates)
            {
                // The base font's name is skipped because its cmap has already failed.
                if (candidateName == oldFont.Name)
                    continue;

                // The Font object exists only to load the candidate's data, and it is disposed on
                // both the reject path and the accept path.
                var newFont = new Font(candidateName, oldFont.Size, oldFont.Style);

                pdfFonts.GetFontDataBuf(newFont, out var candidateData, false, false);
                var candidateTtf = StiFontReader.ScanFontFile(candidateData, candidateName, oldFont.Style);
                var candidateCmap = candidateTtf?.GetCmapDictionary();
                if (candidateCmap == null || !IsFontCoversSymbols(candidateCmap, chars))
                {
                    newFont.Dispose();
                    continue;
                }

                newFont.Dispose();
                return candidateName;
            }

            return null;
        }

        private static List<string> GetSubstituteCandidates(List<uint> missingChars)
        {
            var candidates = new List<string>();

            // For each missing character, the first matching range adds its names in order,
            // skipping duplicates. For example, missing Thai then Arabic gives Leelawadee UI,
            // Tahoma, Noto Sans Thai, Segoe UI, Noto Sans Arabic, then Nirmala UI and Arial
            // Unicode MS.
            foreach (var mc in missingChars)
            {
                for (var i = 0; i < substituteFontRanges.GetLength(0); i++)
                {
                    if (mc >= substituteFontRanges[i, 0] && mc <= substituteFontRanges[i, 1])
                    {
                        foreach (var name in substituteFontNames[substituteFontRanges[i, 2]])
                        {
                            if (!candidates.Contains(name))
                                candidates.Add(name);
                        }

                        // The loop stops at the first matching row; characters outside every range
                        // add nothing, and only the defaults cover them.
                        break;
                    }
                }
            }

            // Defaults are always appended, so the list is never empty even when no missing
            // character matches a range.
            foreach (var name in defaultSubstituteFontNames)
            {
                if (!candidates.Contains(name))
                    candidates.Add(name);
            }

            return candidates;
        }

        /// <summary>
        /// Returns true for an empty list or a list made only of ignorable characters.
        /// </summary>
        private static bool IsFontCoversSymbols(Dictionary<uint, ushort> cmap, List<char> chars)
        {
            foreach (var ch in chars)
            {
                if (IsIgnorableChar(ch))
                    continue;

                if (!cmap.ContainsKey(ch))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// These are the no-break space, soft hyphen, zero-width and direction marks, bidi
        /// embedding and override controls, line and paragraph separators and the BOM. They are
        /// excluded both when collecting missing characters and when checking candidates, so their
        /// absence from a cmap never triggers substitution.
        /// </summary>
        private static bool IsIgnorableChar(uint ch)
        {
            if (ch == 0x00A0 || ch == 0x00AD) //NBSP or SOFT HYPHEN
                return true;

            if (ch >= 0x200B && ch <= 0x200F) //LRM/RLM both
                return true;

            if (ch >= 0x202A && ch <= 0x202E)
                return true;

            if (ch is 0x2028 or 0x2029 or 0xFEFF) //BOM
                return true;

            return false;
        }
        #endregion
    }
}
