using System.Collections.Generic;

namespace Stimulsoft.Base.Drawing;

/// <summary>
/// Khmer script shaping: decompose split vowels and reorder pre-base vowels.
/// </summary>
internal static class StiKhmerShaper
{
    private const uint Coeng = 0x17D2;
    private const uint Ro = 0x179A;
    private const uint VowelE = 0x17C1;
    private const uint DottedCircle = 0x25CC;
    /// <summary>
    /// One more Coeng than this is still counted, because the check uses &lt;=.
    /// </summary>
    private const int MaxCoengs = 2; // HB_KHMER_MAX_COENGS

    // Dotted circle is a valid base for rendering mark-only sequences.
    private static bool IsConsonant(uint ch) =>
        ch is >= 0x1780 and <= 0x17A2;

    private static bool IsIndependentVowel(uint ch) =>
        ch is >= 0x17A3 and <= 0x17B3 or 0x17DC;

    private static bool IsBase(uint ch) =>
        IsConsonant(ch) || IsIndependentVowel(ch) || ch == DottedCircle;

    private static bool IsPreBaseVowel(uint ch) =>
        ch is >= 0x17C1 and <= 0x17C3;

    private static bool IsSplitVowel(uint ch) =>
        ch is 0x17BE or 0x17BF or 0x17C0 or 0x17C4 or 0x17C5;

    private static bool IsSyllableMark(uint ch) =>
        ch is >= 0x17B4 and <= 0x17D1 or 0x17D3 or 0x17DD or
            0x200C or 0x200D; // ZWNJ, ZWJ — OT_M

    /// <summary>
    /// Inserts VowelE before each split vowel, using the glyph id
    /// that the font's cmap gives for VowelE.
    /// </summary>
    private static void DecomposeSplitVowels(List<StiFontReader.StiGlyphInfo> glyphs,
        Dictionary<uint, ushort> cmap)
    {
        // If there is no cmap or the font has no VowelE glyph, split vowels stay whole.
        if (cmap == null || !cmap.TryGetValue(VowelE, out ushort gidVowelE))
            return;

        for (int i = 0; i < glyphs.Count; i++)
        {
            var gi = glyphs[i];
            // Glyph id 0 is missing in the font, so it is not split.
            if (gi.GlyphId == 0)
                continue;

            if (!IsSplitVowel(gi.CodePoint))
                continue;

            // Insert pre-VowelE before the split vowel (stays at same position;
            // the vowel shifts right by one).
            glyphs.Insert(i, new StiFontReader.StiGlyphInfo(gidVowelE, gi.Cluster, VowelE));
            // The increment plus the loop step move past both VowelE and the split vowel, so it is
            // not split twice.
            i++; // skip over the inserted component
        }
    }

    /// <summary>
    /// Find the end of the current syllable starting at <paramref name="start" />.
    /// Returns the index one past the last glyph that belongs to this syllable.
    /// </summary>
    private static int FindSyllableEnd(List<StiFontReader.StiGlyphInfo> glyphs, int start)
    {
        int length = glyphs.Count;
        // The glyph at start is the base and always belongs to the syllable.
        int end = start + 1;

        while (end < length)
        {
            uint ch = glyphs[end].CodePoint;

            if (ch == Coeng)
            {
                // If the Coeng is not followed by a base, end syllable.
                if (end + 1 >= length || !IsBase(glyphs[end + 1].CodePoint))
                {
                    // A Coeng with no base after it still ends this syllable.
                    end++;
                    break;
                }
                // Coeng + Base
                end += 2;
            }
            else if (IsSyllableMark(ch))
            {
                end++;
            }
            else
            {
                break;
            }
        }

        return end;
    }

    /// <summary>
    /// Move pre-base vowels (0x17C1–0x17C3) to the beginning of their syllable
    /// and move Coeng+Ro pairs to the front when pref can be formed.
    /// </summary>
    private static void ReorderSyllable(List<StiFontReader.StiGlyphInfo> glyphs, int start, int end,
        bool canFormPref)
    {
        // Set the syllable feature bits (0x38) on the glyphs after the base.
        for (int i = start + 1; i < end; i++)
        {
            var gi = glyphs[i];
            gi.FeatureMask |= 0x38;
            glyphs[i] = gi;
        }

        int coengCount = 0;

        for (int i = start + 1; i < end; i++)
        {
            uint ch = glyphs[i].CodePoint;

            if (ch == Coeng)
            {
                // Coeng as the last glyph of the syllable is not counted.
                if (coengCount <= MaxCoengs && i + 1 < end)
                {
                    coengCount++;

                    if (canFormPref && glyphs[i + 1].CodePoint == Ro)
                    {
                        // Pref: move Coeng+Ro to the start of the syllable.
                        var coeng = glyphs[i];
                        var ro = glyphs[i + 1];
                        coeng.FeatureMask |= 2;
                        ro.FeatureMask |= 2;
                        // The pair is put at the syllable start ahead of the base, so start+2..
                        // are shifted, while i+2 now refers to glyphs after the pair.
                        glyphs.RemoveRange(i, 2);
                        glyphs.Insert(start, ro);
                        glyphs.Insert(start, coeng);

                        for (int j = i + 2; j < end; j++)
                        {
                            var gi = glyphs[j];
                            gi.FeatureMask |= 0x40;
                            glyphs[j] = gi;
                        }

                        // No further Coeng is counted or moved after a pref is formed.
                        coengCount = MaxCoengs;
                    }
                }
            }
            else if (IsPreBaseVowel(ch))
            {
                // Move to the start of the syllable.
                var gi = glyphs[i];
                // Removing at i and inserting at start keeps the later indices of the syllable as
                // they were; the glyph now at i was already seen.
                glyphs.RemoveAt(i);
                glyphs.Insert(start, gi);
            }
        }
    }

    /// <summary>
    /// Apply Khmer-specific shaping: decompose split vowels and reorder pre-base vowels.
    /// </summary>
    public static void Shape(List<StiFontReader.StiGlyphInfo> glyphs, Dictionary<uint, ushort> cmap,
        bool canFormPref)
    {
        // Splitting comes before segmenting so the inserted VowelE falls inside its syllable and
        // is reordered to the front.
        DecomposeSplitVowels(glyphs, cmap);

        int i = 0;
        while (i < glyphs.Count)
        {
            // Glyphs with no base before them are left where they are.
            if (!IsBase(glyphs[i].CodePoint))
            {
                i++;
                continue;
            }

            int end = FindSyllableEnd(glyphs, i);
            ReorderSyllable(glyphs, i, end, canFormPref);
            i = end;
        }
    }
}
