using System.Collections.Generic;

namespace Stimulsoft.Base.Drawing;

/// <summary>
/// Myanmar (Burmese) script shaper with syllable segmentation and reordering.
/// Based on HarfBuzz Myanmar shaper specification.
/// </summary>
internal static class StiMyanmarShaper
{
    private const uint DOTTED_CIRCLE = 0x25CC;

    /// <summary>
    /// Returns fully shaped glyph sequence with syllables segmented and reordered.
    /// </summary>
    public static List<StiFontReader.StiGlyphInfo> Shape(List<StiFontReader.StiGlyphInfo> glyphs)
    {
        // Each syllable is reordered by itself; the result is a new list and the input list is not
        // changed.
        var syllables = SegmentSyllablesFSM(glyphs);
        var result = new List<StiFontReader.StiGlyphInfo>();

        foreach (var syllable in syllables)
        {
            var reordered = ReorderSyllable(syllable);
            result.AddRange(reordered);
        }

        return result;
    }

    /// <summary>
    /// Myanmar character classification.
    /// </summary>
    private enum MyanmarCharClass
    {
        Consonant,
        VowelPre,
        VowelPost,
        Medial,
        MedialRa,
        Virama,
        Asat,
        Tone,
        Other
    }

    /// <summary>
    /// Myanmar syllable types.
    /// </summary>
    private enum SyllableType { Consonant, Broken, NonMyanmar }

    /// <summary>
    /// Syllable state machine states.
    /// </summary>
    private enum SyllableState
    {
        Start,              // Start syllable, look for consonant or kinzi
        KinziNga,           // After kinzi Nga
        KinziAsat,          // After kinzi asat
        KinziVirama,        // After kinzi virama
        BaseConsonant,      // Base consonant found
        Medial,             // After medial (ya/ra/wa/ha)
        SubjoinedVirama,    // After subjoined consonant virama
        SubjoinedConsonant, // After subjoined consonant
        Vowel,              // After post-base vowel
        Tone,               // After tone mark
        End                 // Terminal state
    }

    /// <summary>
    /// Insert dotted circle (U+25CC) if syllable contains mark-only sequence.
    /// </summary>
    private static void InsertDottedCircleIfNeeded(List<StiFontReader.StiGlyphInfo> syllable)
    {
        if (NeedsDottedCircle(syllable))
        {
            // Glyph id 0 and cluster 0 are placeholders here; nothing in Shape calls this method.
            syllable.Insert(0, new StiFontReader.StiGlyphInfo(0, 0, DOTTED_CIRCLE));
        }
    }

    /// <summary>
    /// Check if codepoint is a Myanmar consonant.
    /// </summary>
    private static bool IsConsonant(uint cp) => cp >= 0x1000 && cp <= 0x1021;

    /// <summary>
    /// Check if codepoint is a medial consonant (103B-103E).
    /// </summary>
    private static bool IsMedial(uint cp) => cp >= 0x103B && cp <= 0x103E;

    /// <summary>
    /// Check if codepoint is kinzi start: 1004 (Nga) + 103A (asat) + 1039 (virama).
    /// </summary>
    private static bool IsKinziStart(List<StiFontReader.StiGlyphInfo> s, int i) =>
        i + 2 < s.Count &&
        s[i].CodePoint == 0x1004 &&
        s[i + 1].CodePoint == 0x103A &&
        s[i + 2].CodePoint == 0x1039;

    /// <summary>
    /// Return sort order for medial consonant (ya before ra before wa before ha).
    /// </summary>
    private static int MedialOrder(uint cp) => cp switch
    {
        0x103B => 0, // ya
        0x103C => 1, // ra
        0x103D => 2, // wa
        0x103E => 3, // ha
        _ => 10
    };

    /// <summary>
    /// Map a Myanmar codepoint to its category for syllable segmentation.
    /// </summary>
    private static MyanmarCharClass ClassifyFSM(uint cp)
    {
        // Unlike Classify, 0x103C is a plain Medial here, so segmenting treats all four medials
        // alike.
        if (cp >= 0x1000 && cp <= 0x1021) return MyanmarCharClass.Consonant;
        if (cp == 0x1031) return MyanmarCharClass.VowelPre;
        if ((cp >= 0x102B && cp <= 0x1030) ||                                // Post-base vowels
            (cp >= 0x1032 && cp <= 0x1036)) return MyanmarCharClass.VowelPost;
        if (cp >= 0x103B && cp <= 0x103E) return MyanmarCharClass.Medial;
        if (cp == 0x1039) return MyanmarCharClass.Virama;
        if (cp == 0x103A) return MyanmarCharClass.Asat;
        // 0x1037 is Tone here but not in Classify.
        if (cp == 0x1037) return MyanmarCharClass.Tone;
        return MyanmarCharClass.Other;
    }

    /// <summary>
    /// Returns true if a syllable contains vowel/tone marks but no base consonant.
    /// </summary>
    private static bool NeedsDottedCircle(List<StiFontReader.StiGlyphInfo> syllable)
    {
        bool hasConsonant = false, hasMark = false;
        foreach (var g in syllable)
        {
            var cls = ClassifyFSM(g.CodePoint);
            if (cls == MyanmarCharClass.Consonant) hasConsonant = true;
            // Asat alone does not count as a mark.
            if (cls == MyanmarCharClass.VowelPre || cls == MyanmarCharClass.VowelPost ||
                cls == MyanmarCharClass.Medial || cls == MyanmarCharClass.Virama ||
                cls == MyanmarCharClass.Tone)
                hasMark = true;
        }

        return hasMark && !hasConsonant;
    }

    /// <summary>
    /// Returns how many glyphs form one syllable from start; 0 means the first glyph starts none.
    /// </summary>
    private static int ConsumeSyllable(List<StiFontReader.StiGlyphInfo> glyphs, int start,
        out SyllableType type)
    {
        int i = start;
        var state = SyllableState.Start;
        type = SyllableType.NonMyanmar;

        while (i < glyphs.Count)
        {
            var cls = ClassifyFSM(glyphs[i].CodePoint);

            switch (state)
            {
                case SyllableState.Start:
                    // Nga with asat goes to kinzi; if no virama and consonant follow, the syllable
                    // ends after Nga and asat.
                    if (glyphs[i].CodePoint == 0x1004 && i + 1 < glyphs.Count &&
                        ClassifyFSM(glyphs[i + 1].CodePoint) == MyanmarCharClass.Asat) // Nga + asat — possible kinzi
                    {
                        state = SyllableState.KinziNga;
                        type = SyllableType.Consonant;
                        // Only Nga is taken here; KinziNga then takes the asat.
                        i++;
                    }
                    else if (cls == MyanmarCharClass.Consonant)
                    {
                        state = SyllableState.BaseConsonant;
                        type = SyllableType.Consonant;
                        i++;
                    }
                    else if (cls == MyanmarCharClass.VowelPre) // stand-alone vowels
                    {
                        // A leading 0x1031 stays in Start, so the vowel before a consonant joins
                        // its syllable.
                        i++;
                    }
                    else
                    {
                        return i - start;
                    }

                    break;

                case SyllableState.KinziNga:
                    if (cls == MyanmarCharClass.Asat)
                    {
                        state = SyllableState.KinziAsat;
                        i++;
                    }
                    else
                    {
                        return i - start;
                    }

                    break;

                case SyllableState.KinziAsat:
                    if (cls == MyanmarCharClass.Virama)
                    {
                        state = SyllableState.KinziVirama;
                        i++;
                    }
                    else
                    {
                        return i - start;
                    }

                    break;

                case SyllableState.KinziVirama:
                    if (cls == MyanmarCharClass.Consonant)
                    {
                        state = SyllableState.BaseConsonant;
                        i++;
                    }
                    else
                    {
                        return i - start;
                    }

                    break;

                case SyllableState.BaseConsonant:
                    if (cls == MyanmarCharClass.Medial)
                    {
                        state = SyllableState.Medial;
                        i++;
                    }
                    else if (cls == MyanmarCharClass.Virama)
                    {
                        state = SyllableState.SubjoinedVirama;
                        i++;
                    }
                    else if (cls == MyanmarCharClass.VowelPre)
                    {
                        // A pre-base vowel after the base keeps the state unchanged.
                        i++;
                    }
                    else if (cls == MyanmarCharClass.VowelPost)
                    {
                        state = SyllableState.Vowel;
                        i++;
                    }
                    else if (cls == MyanmarCharClass.Tone)
                    {
                        state = SyllableState.Tone;
                        i++;
                    }
                    else
                    {
                        return i - start;
                    }

                    break;

                case SyllableState.Medial:
                    if (cls == MyanmarCharClass.Medial)
                    {
                        i++;
                    }
                    else if (cls == MyanmarCharClass.Virama)
                    {
                        state = SyllableState.SubjoinedVirama;
                        i++;
                    }
                    else if (cls == MyanmarCharClass.VowelPre)
                    {
                        i++;
                    }
                    else if (cls == MyanmarCharClass.VowelPost)
                    {
                        state = SyllableState.Vowel;
                        i++;
                    }
                    else
                    {
                        return i - start;
                    }

                    break;

                case SyllableState.SubjoinedVirama:
                    if (cls == MyanmarCharClass.Consonant)
                    {
                        state = SyllableState.SubjoinedConsonant;
                        i++;
                    }
                    else
                    {
                        return i - start;
                    }

                    break;

                case SyllableState.SubjoinedConsonant:
                    if (cls == MyanmarCharClass.Virama)
                    {
                        state = SyllableState.SubjoinedVirama;
                        i++;
                    }
                    else if (cls == MyanmarCharClass.VowelPre)
                    {
                        i++;
                    }
                    else if (cls == MyanmarCharClass.VowelPost)
                    {
                        state = SyllableState.Vowel;
                        i++;
                    }
                    else
                    {
                        return i - start;
                    }

                    break;

                case SyllableState.Vowel:
                    if (cls == MyanmarCharClass.VowelPost || cls == MyanmarCharClass.Tone)
                    {
                        i++;
                    }
                    else
                    {
                        return i - start;
                    }

                    break;

                case SyllableState.Tone:
                    // A tone mark ends the syllable, so only one follows the base.
                    return i - start;

                default:
                    return i - start;
            }
        }

        return i - start;
    }

    private static List<List<StiFontReader.StiGlyphInfo>> SegmentSyllablesFSM(
        List<StiFontReader.StiGlyphInfo> glyphs)
    {
        var syllables = new List<List<StiFontReader.StiGlyphInfo>>();
        int i = 0;

        while (i < glyphs.Count)
        {
            int len = ConsumeSyllable(glyphs, i, out var type);
            // A zero length means a non-Myanmar or stray glyph; it becomes a syllable of one so
            // the loop always moves on.
            if (len <= 0)
                len = 1;

            var syllable = new List<StiFontReader.StiGlyphInfo>();
            for (int j = 0; j < len; j++)
                syllable.Add(glyphs[i + j]);

            syllables.Add(syllable);
            i += len;
        }

        return syllables;
    }

    /// <summary>
    /// Classify a single Myanmar codepoint.
    /// </summary>
    private static MyanmarCharClass Classify(uint codepoint)
    {
        // Consonants (1000-1021)
        if (codepoint >= 0x1000 && codepoint <= 0x1021)
            return MyanmarCharClass.Consonant;

        // Pre-base vowels (1031)
        if (codepoint == 0x1031)
            return MyanmarCharClass.VowelPre;

        // Post-base vowels (102B-1030, 1032-1036)
        if ((codepoint >= 0x102B && codepoint <= 0x1030) ||
            (codepoint >= 0x1032 && codepoint <= 0x1036))
            return MyanmarCharClass.VowelPost;

        // Medial Ra (103C) — signals reph formation
        if (codepoint == 0x103C)
            return MyanmarCharClass.MedialRa;

        // Other medials (103B, 103D, 103E) — stay in place
        if (codepoint >= 0x103B && codepoint <= 0x103E)
            return MyanmarCharClass.Medial;

        // Virama (1039)
        if (codepoint == 0x1039)
            return MyanmarCharClass.Virama;

        return MyanmarCharClass.Other;
    }

    /// <summary>
    /// Reorder glyphs within a syllable into visual order.
    /// </summary>
    private static List<StiFontReader.StiGlyphInfo> ReorderSyllable(List<StiFontReader.StiGlyphInfo> syllable)
    {
        var preVowel = new List<StiFontReader.StiGlyphInfo>();
        var kinzi = new List<StiFontReader.StiGlyphInfo>();
        var base_ = new List<StiFontReader.StiGlyphInfo>();
        var medials = new List<StiFontReader.StiGlyphInfo>();
        var reph = new List<StiFontReader.StiGlyphInfo>();
        // Any glyph left after the subjoined clusters lands here, whatever its class.
        var postHalant = new List<StiFontReader.StiGlyphInfo>(); // post-base vowels
        var lower = new List<StiFontReader.StiGlyphInfo>(); // subjoined consonants + postHalant

        int i = 0;

        // Step 1: Kinzi (re-order first)
        if (IsKinziStart(syllable, i))
        {
            kinzi.Add(syllable[i]); // nga
            kinzi.Add(syllable[i + 1]); // asat
            kinzi.Add(syllable[i + 2]); // virama
            i += 3;
        }

        // Step 2: Base consonant
        if (i < syllable.Count && IsConsonant(syllable[i].CodePoint))
        {
            base_.Add(syllable[i]);
            i++;
        }

        // Step 3: Medials (ya=103B, ra=103C, wa=103D, ha=103E)
        while (i < syllable.Count && IsMedial(syllable[i].CodePoint))
        {
            // Medial Ra is taken out of the medials and placed after the pre-base vowel and before
            // the base.
            if (Classify(syllable[i].CodePoint) == MyanmarCharClass.MedialRa)
                reph.Add(syllable[i]);
            else
                medials.Add(syllable[i]);
            i++;
        }

        // Sort medials: ya(0) before ra(1), wa(2), ha(3)
        medials.Sort((a, b) => MedialOrder(a.CodePoint).CompareTo(MedialOrder(b.CodePoint)));

        // Step 4: Pre-base vowel
        while (i < syllable.Count && Classify(syllable[i].CodePoint) == MyanmarCharClass.VowelPre)
        {
            preVowel.Add(syllable[i]);
            i++;
        }

        // Step 5: Subjoined consonants ([virama, consonant]*)
        while (i + 1 < syllable.Count &&
               syllable[i].CodePoint == 0x1039 &&
               IsConsonant(syllable[i + 1].CodePoint))
        {
            lower.Add(syllable[i]);
            lower.Add(syllable[i + 1]);
            i += 2;
        }

        // Step 6: Post-base vowels and tone marks
        while (i < syllable.Count)
        {
            // What remains keeps its input order; a pre-base vowel still goes before the base.
            if (Classify(syllable[i].CodePoint) == MyanmarCharClass.VowelPre)
                preVowel.Add(syllable[i]);
            else
                postHalant.Add(syllable[i]);
            i++;
        }

        // Merge lower with post-base vowels to form lower part
        lower.AddRange(postHalant);

        // Final order: preVowel + reph + base + kinzi + medials + lower (rest)
        var result = new List<StiFontReader.StiGlyphInfo>();
        result.AddRange(preVowel);
        result.AddRange(reph);
        result.AddRange(base_);
        result.AddRange(kinzi);
        result.AddRange(medials);
        result.AddRange(lower);
        return result;
    }
}
