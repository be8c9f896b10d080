/*
 * Reorders the glyphs of Indic text in place before font features are applied. Shape runs up to
 * four passes over one list: pre-base matras move in front of their consonant cluster, an implicit
 * reph (Ra + virama) moves to the cluster's end, glyphs are tagged with FeatureMask bits, and
 * old-spec viramas move after their cluster. StiIndicScriptConfig decides which passes run.
 * FeatureMask bit 1 is state shared between passes: it marks the moved Ra, and later passes test
 * it.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.Drawing;

/// <summary>
/// Indic script reordering logic based on HarfBuzz.
/// Handles pre-base matra reordering, reph formation, and marks physical shape forms.
/// </summary>
internal static class StiIndicShaper
{
    /// <summary>
    /// Exact list of matras moved in front of their cluster; other matras stay where they are.
    /// </summary>
    private static bool IsIndicPreBaseMatra(uint ch) =>
        ch is 0x093F or 0x09BF or 0x09C7 or 0x09C8
           or 0x0A3F or 0x0ABF or 0x0B47 or 0x0BC6
           or 0x0BC7 or 0x0BC8 or 0x0D46 or 0x0D47 or 0x0D48;

    /// <summary>
    /// Every Indic block has 128 code points in the same layout, so the role is read from ch &amp;
    /// 0x7F; e.g. 0x0915 and 0x0B95 both give offset 0x15, a consonant.
    /// </summary>
    private static bool IsIndicConsonant(uint ch) =>
        ch >= 0x0900 && ch <= 0x0D7F && (ch & 0x7F) is >= 0x15 and <= 0x39
                                                         or >= 0x58 and <= 0x5F;

    private static bool IsIndicVirama(uint ch) =>
        ch >= 0x0900 && ch <= 0x0D7F && (ch & 0x7F) == 0x4D;

    private static bool IsIndicNukta(uint ch) =>
        ch >= 0x0900 && ch <= 0x0D7F && (ch & 0x7F) == 0x3C;

    private static bool IsIndicRa(uint ch)
    {
        if (ch < 0x0900 || ch > 0x0D7F)
            return false;
        uint offset = ch & 0x7F;
        return offset == 0x30;
    }

    private static bool IsIndicMatra(uint ch) =>
        ch >= 0x0900 && ch <= 0x0D7F && (ch & 0x7F) is >= 0x3E and <= 0x4C
                                                         or 0x57;

    /// <summary>
    /// Starts at index 1 because a matra at 0 has nothing to move before. Example: [C1, virama, C2,
    /// matra] walks j from 3 to 0 and gives [matra, C1, virama, C2].
    /// </summary>
    private static void ReorderIndicPreBaseMatras(List<StiFontReader.StiGlyphInfo> glyphs)
    {
        for (int i = 1; i < glyphs.Count; i++)
        {
            if (!IsIndicPreBaseMatra(glyphs[i].CodePoint))
                continue;

            int j = i;
            while (j > 0)
            {
                uint cp = glyphs[j - 1].CodePoint;
                if (IsIndicNukta(cp))
                {
                    j--;
                    continue;
                }
                if (IsIndicConsonant(cp))
                {
                    j--;
                    // A consonant preceded by a virama is part of the same conjunct, so the walk
                    // goes on past both.
                    if (j > 0 && IsIndicVirama(glyphs[j - 1].CodePoint))
                    {
                        j--;
                        continue;
                    }
                    break;
                }
                break;
            }

            if (j < i)
            {
                var matra = glyphs[i];
                glyphs.RemoveAt(i);
                glyphs.Insert(j, matra);
            }
        }
    }

    /// <summary>
    /// Skips a Ra preceded by a virama, since that Ra ends a conjunct instead of starting one; the
    /// Count - 2 bound keeps i + 2 in range.
    /// </summary>
    private static void ReorderIndicRephs(List<StiFontReader.StiGlyphInfo> glyphs, bool rephAfterMatras)
    {
        for (int i = 0; i < glyphs.Count - 2; i++)
        {
            if (!IsIndicRa(glyphs[i].CodePoint))
                continue;
            if (!IsIndicVirama(glyphs[i + 1].CodePoint))
                continue;
            if (!IsIndicConsonant(glyphs[i + 2].CodePoint))
                continue;
            if (i > 0 && IsIndicVirama(glyphs[i - 1].CodePoint))
                continue;

            // j ends on the cluster's last glyph: the consonant, its nuktas and any following
            // virama+consonant pairs.
            int j = i + 2;
            while (j + 1 < glyphs.Count && IsIndicNukta(glyphs[j + 1].CodePoint))
                j++;

            while (j + 2 < glyphs.Count &&
                   IsIndicVirama(glyphs[j + 1].CodePoint) &&
                   IsIndicConsonant(glyphs[j + 2].CodePoint))
            {
                j += 2;
                while (j + 1 < glyphs.Count && IsIndicNukta(glyphs[j + 1].CodePoint))
                    j++;
            }

            if (rephAfterMatras)
            {
                while (j + 1 < glyphs.Count && IsIndicMatra(glyphs[j + 1].CodePoint))
                    j++;
            }

            var ra = glyphs[i];
            var virama = glyphs[i + 1];

            // Bit 1 stops MarkFeatureCandidates and MoveOldSpecHalants from treating this Ra as an
            // ordinary consonant.
            ra.FeatureMask |= 1;

            // After removing two glyphs, the old glyph at j is at j - 2, so Ra and virama land
            // right after it. Example: [Ra, virama, C1, virama, C2, matra] with matras allowed
            // gives j = 5 and [C1, virama, C2, matra, Ra, virama].
            glyphs.RemoveRange(i, 2);
            glyphs.Insert(j - 1, ra);
            glyphs.Insert(j, virama);

            // The loop's i++ resumes scanning just after the moved virama.
            i = j;
        }
    }

    /// <summary>
    /// Bit 4 goes on a consonant, an optional nukta and a virama when another consonant follows;
    /// bit 2 goes on each virama+Ra pair.
    /// </summary>
    private static void MarkFeatureCandidates(List<StiFontReader.StiGlyphInfo> glyphs)
    {
        for (int i = 0; i < glyphs.Count; i++)
        {
            var gi = glyphs[i];

            if (IsIndicConsonant(gi.CodePoint) && (gi.FeatureMask & 1) ==
                0)
            {
                int j = i + 1;
                if (j < glyphs.Count && IsIndicNukta(glyphs[j].CodePoint))
                    j++;

                if (j + 1 < glyphs.Count &&
                    IsIndicVirama(glyphs[j].CodePoint) &&
                    IsIndicConsonant(glyphs[j + 1].CodePoint))
                {
                    for (int k = i; k <= j; k++)
                    {
                        var g = glyphs[k];
                        g.FeatureMask |= 4;
                        glyphs[k] = g;
                    }
                }
            }

            // gi is still current here because no code point passes both the consonant and virama
            // tests, so the bit-4 loop never rewrote glyphs[i] when this branch runs.
            if (IsIndicVirama(gi.CodePoint) && i + 1 < glyphs.Count && IsIndicRa(glyphs[i + 1].CodePoint))
            {
                gi.FeatureMask |= 2;
                glyphs[i] = gi;

                var raGi = glyphs[i + 1];
                raGi.FeatureMask |= 2;
                glyphs[i + 1] = raGi;
            }
        }
    }

    /// <summary>
    /// Skips the virama right after a bit-1 Ra, which belongs to the reph. Example: [C1, virama,
    /// C2, matra] becomes [C1, C2, virama, matra].
    /// </summary>
    private static void MoveOldSpecHalants(List<StiFontReader.StiGlyphInfo> glyphs, bool disallowDoubleHalants)
    {
        for (int i = 0; i < glyphs.Count - 1; i++)
        {
            if (!IsIndicVirama(glyphs[i].CodePoint))
                continue;
            if (!IsIndicConsonant(glyphs[i + 1].CodePoint))
                continue;
            if (i > 0 && (glyphs[i - 1].FeatureMask & 1) != 0)
                continue;

            int j = i + 1;
            while (j + 1 < glyphs.Count && IsIndicNukta(glyphs[j + 1].CodePoint))
                j++;

            while (j + 2 < glyphs.Count &&
                   IsIndicVirama(glyphs[j + 1].CodePoint) &&
                   IsIndicConsonant(glyphs[j + 2].CodePoint))
            {
                j += 2;
                while (j + 1 < glyphs.Count && IsIndicNukta(glyphs[j + 1].CodePoint))
                    j++;
            }

            // The cluster is left as is and scanning jumps past it.
            if (disallowDoubleHalants && j + 1 < glyphs.Count && IsIndicVirama(glyphs[j + 1].CodePoint))
            {
                i = j;
                continue;
            }

            // Removing first shifts the cluster end to j - 1, so inserting at j puts the virama
            // right after it.
            var virama = glyphs[i];
            glyphs.RemoveAt(i);
            glyphs.Insert(j, virama);

            i = j;
        }
    }

    /// <summary>
    /// Applies all Indic reorder and mark steps to the glyph list in-place.
    /// Reference: HarfBuzz hb-ot-shaper-indic.cc — reorder() and final_reordering().
    /// </summary>
    public static void Shape(List<StiFontReader.StiGlyphInfo> glyphs, StiIndicScriptConfig config,
        bool canFormReph, bool isOldSpec)
    {
        // Runs first so that pre-base matras have left the cluster before a reph that may move
        // past matras is placed.
        ReorderIndicPreBaseMatras(glyphs);

        // A null config throws here when canFormReph is true, and at the halant check when
        // isOldSpec is true; GetConfig returns null for unlisted scripts.
        if (canFormReph && config.RephMode == StiIndicRephMode.Implicit)
        {
            ReorderIndicRephs(glyphs, config.RephPosition == StiIndicRephPosition.AfterPost);
        }

        // Runs after the reph pass so bit 1 excludes the moved Ra, and before halant moving, which
        // breaks the virama+consonant adjacency this pass looks for.
        MarkFeatureCandidates(glyphs);

        if (isOldSpec && config.OldSpecMoveHalants)
        {
            MoveOldSpecHalants(glyphs, config.DisallowDoubleHalants);
        }
    }
}
