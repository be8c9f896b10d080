/*
 * Converts text that may contain right-to-left scripts from logical order into the visual order a
 * PDF page draws, shaping Arabic letters along the way. ConvertString strips a trailing '\a'
 * marker, passes the text through ConvertArabicHebrew for contextual forms and ligatures, then
 * through LogicalToVisual, which runs the Unicode bidirectional algorithm: characters are
 * classified from a lookup table, explicit levels come from a directional stack, isolating run
 * sequences resolve weak, neutral and implicit types, and each line is reversed by level with
 * mirroring at odd levels. ConvertToRunes runs the same resolution but returns the equal-level
 * substrings in logical order instead. The nested Bidi_Types static constructor builds the lookup
 * tables once, and two static properties switch digit substitution for every call.
 */
namespace Stimulsoft.Form.Pdf.Export.Fonts
{
    /// <summary>
    /// All persistent state is static: the two properties and the Bidi_Types tables are shared by
    /// every caller, while each call to LogicalToVisual allocates its own working arrays.
    /// </summary>
    internal static class StiBidirectionalConvert2
    {
        #region Fields
        /// <summary>
        /// Highest explicit embedding level; an embedding or isolate that would go above it is
        /// counted as overflow instead of being pushed. MAX_DEPTH + 2 also sizes the directional
        /// stack and seeds the lowest-odd-level search in ComputeReorderingIndexes.
        /// </summary>
        private const int MAX_DEPTH = 125;
        /// <summary>
        /// Capacity of the bracket stack used by rule N0 in ResolveNeutrals; once this many openers
        /// are pending, bracket scanning for that sequence stops and only the pairs found so far
        /// are resolved.
        /// </summary>
        private const int MAX_NESTED_BRACKET_PAIRS = 63;
        #region Brackets
        /// <summary>
        /// Opening brackets recognised by IsBracketTypeOpen for N0 pairing. A closer is not matched
        /// by its position in these lists: ResolveNeutrals maps the closer through MirrorChars and
        /// looks for that character on the stack.
        /// </summary>
        private const string LeftBracketsList = "([{" +
            "\u0f3a" + //Tibetan Mark Gug Rtags Gyon
            "\u0f3c" + //Tibetan Mark Ang Khang Gyon
            "\u169b" + //Ogham Feather Mark
            "\u2045" + //Left Square Bracket With Quill
            "\u207d" + //Superscript Left Parenthesis
            "\u208d" + //Subscript Left Parenthesis
            "\u2308" + //Left Ceiling
            "\u230a" + //Left Floor
            "\u2329" + //Left-Pointing Angle Bracket
            "\u2768" + //Medium Left Paren Ornament
            "\u276a" + //Medium Flattened Left Paren Ornament
            "\u276c" + //Medium Left-Pointing Angle Bracket Ornament
            "\u276e" + //Heavy Left-Pointing Angle Quotation Mark Ornament
            "\u2770" + //Heavy Left-Pointing Angle Bracket Ornament
            "\u2772" + //Light Left Tortoise Shell Bracket
            "\u2774" + //Medium Left Curly Bracket Ornament
            "\u27c5" + //Left S-Shaped Bag Delimiter
            "\u27e6" + //Mathematical Left White Square Bracket
            "\u27e8" + //Mathematical Left Angle Bracket
            "\u27ea" + //Mathematical Left Double Angle Bracket
            "\u27ec" + //Mathematical Left White Tortoise Shell Bracket
            "\u27ee" + //Mathematical Left Flattened Parenthesis
            "\u2983" + //Left White Curly Bracket
            "\u2985" + //Left White Parenthesis
            "\u2987" + //Z Notation Left Image Bracket
            "\u2989" + //Z Notation Left Binding Bracket
            "\u298b" + //Left Square Bracket With Underbar
            "\u298d" + //Left Square Bracket With Tick In Top Corner
            "\u298f" + //Left Square Bracket With Tick In Bottom Corner
            "\u2991" + //Left Angle Bracket With Dot
            "\u2993" + //Left Arc Less-Than Bracket
            "\u2995" + //Double Left Arc Greater-Than Bracket
            "\u2997" + //Left Black Tortoise Shell Bracket
            "\u29d8" + //Left Wiggly Fence
            "\u29da" + //Left Double Wiggly Fence
            "\u29fc" + //Left-Pointing Curved Angle Bracket
            "\u2e22" + //Top Left Half Bracket
            "\u2e24" + //Bottom Left Half Bracket
            "\u2e26" + //Left Sideways U Bracket
            "\u2e28" + //Left Double Parenthesis
            "\u3008" + //Left Angle Bracket
            "\u300a" + //Left Double Angle Bracket
            "\u300c" + //Left Corner Bracket
            "\u300e" + //Left White Corner Bracket
            "\u3010" + //Left Black Lenticular Bracket

            "\u3014" + //Left Tortoise Shell Bracket
            "\u3016" + //Left White Lenticular Bracket
            "\u3018" + //Left White Tortoise Shell Bracket
            "\u301a" + //Left White Square Bracket
            "\ufe59" + //Small Left Parenthesis
            "\ufe5b" + //Small Left Curly Bracket
            "\ufe5d" + //Small Left Tortoise Shell Bracket
            "\uff08" + //Fullwidth Left Parenthesis
            "\uff3b" + //Fullwidth Left Square Bracket
            "\uff5b" + //Fullwidth Left Curly Bracket
            "\uff5f" + //Fullwidth Left White Parenthesis
            "\uff62"; //Halfwidth Left Corner Bracket

        /// <summary>
        /// Closing brackets recognised by IsBracketTypeClose. A closer whose MirrorChars entry is
        /// zero maps to '\0' and so pairs with no opener.
        /// </summary>
        private const string RightBracketsList = ")]}" +
            "\u0f3b" + //Tibetan Mark Gug Rtags Gyas
            "\u0f3d" + //Tibetan Mark Ang Khang Gyas
            "\u169c" + //Ogham Reversed Feather Mark
            "\u2046" + //Right Square Bracket With Quill
            "\u207e" + //Superscript Right Parenthesis
            "\u208e" + //Subscript Right Parenthesis
            "\u2309" + //Right Ceiling
            "\u230b" + //Right Floor
            "\u232a" + //Right-Pointing Angle Bracket
            "\u2769" + //Medium Right Paren Ornament
            "\u276b" + //Medium Flattened Right Paren Ornament
            "\u276d" + //Medium Right-Pointing Angle Bracket Ornament
            "\u276f" + //Heavy Right-Pointing Angle Quotation Mark Ornament
            "\u2771" + //Heavy Right-Pointing Angle Bracket Ornament
            "\u2773" + //Light Right Tortoise Shell Bracket
            "\u2775" + //Medium Right Curly Bracket Ornament
            "\u27c6" + //Right S-Shaped Bag Delimiter
            "\u27e7" + //Mathematical Right White Square Bracket
            "\u27e9" + //Mathematical Right Angle Bracket
            "\u27eb" + //Mathematical Right Double Angle Bracket
            "\u27ed" + //Mathematical Right White Tortoise Shell Bracket
            "\u27ef" + //Mathematical Right Flattened Parenthesis
            "\u2984" + //Right White Curly Bracket
            "\u2986" + //Right White Parenthesis
            "\u2988" + //Z Notation Right Image Bracket
            "\u298a" + //Z Notation Right Binding Bracket
            "\u298c" + //Right Square Bracket With Underbar
            "\u298e" + //Right Square Bracket With Tick In Bottom Corner
            "\u2990" + //Right Square Bracket With Tick In Top Corner
            "\u2992" + //Right Angle Bracket With Dot
            "\u2994" + //Right Arc Greater-Than Bracket
            "\u2996" + //Double Right Arc Less-Than Bracket
            "\u2998" + //Right Black Tortoise Shell Bracket
            "\u29d9" + //Right Wiggly Fence
            "\u29db" + //Right Double Wiggly Fence
            "\u29fd" + //Right-Pointing Curved Angle Bracket
            "\u2e23" + //Top Right Half Bracket
            "\u2e25" + //Bottom Right Half Bracket
            "\u2e27" + //Right Sideways U Bracket
            "\u2e29" + //Right Double Parenthesis
            "\u3009" + //Right Angle Bracket
            "\u300b" + //Right Double Angle Bracket
            "\u300d" + //Right Corner Bracket
            "\u300f" + //Right White Corner Bracket
            "\u3011" + //Right Black Lenticular Bracket

            "\u3015" + //Right Tortoise Shell Bracket
            "\u3017" + //Right White Lenticular Bracket
            "\u3019" + //Right White Tortoise Shell Bracket
            "\u301b" + //Right White Square Bracket
            "\ufe5a" + //Small Right Parenthesis
            "\ufe5c" + //Small Right Curly Bracket
            "\ufe5e" + //Small Right Tortoise Shell Bracket
            "\uff09" + //Fullwidth Right Parenthesis
            "\uff3d" + //Fullwidth Right Square Bracket
            "\uff5d" + //Fullwidth Right Curly Bracket
            "\uff60" + //Fullwidth Right White Parenthesis
            "\uff63"; //Halfwidth Right Corner Bracket
        #endregion
        #endregion
        #region Properties
        /// <summary>
        /// Process-wide switch read by ConvertString; when true, right-to-left output in PDF mode
        /// has its ASCII digits replaced after reordering. Because it is static, setting it affects
        /// all later conversions, not one document.
        /// </summary>
        public static bool NeedConvertDigitsToArabic { get; set; }
        /// <summary>
        /// Digit style passed to ConvertDigitsToArabic; only the Eastern value adds the extra
        /// offset there.
        /// </summary>
        public static Stimulsoft.Form.Pdf.Export.Utils.StiArabicDigitsType ArabicDigitsType { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Converts the builder's text with ConvertString and wraps the result in a new builder;
        /// the input builder itself is left as it was.
        /// </summary>
        public static System.Text.StringBuilder ConvertStringBuilder(System.Text.StringBuilder input, bool rightToLeft, bool modePdf = true, bool paddingWithSpaces = false, StiPdfFonts pdfFont = null)
        {
            return new System.Text.StringBuilder(ConvertString(input.ToString(), rightToLeft, modePdf, paddingWithSpaces, pdfFont));
        }

        /// <summary>
        /// Steps run in a fixed order: strip the '\a' marker, shape with ConvertArabicHebrew,
        /// reorder with LogicalToVisual, substitute digits, pad, and finally put the marker back.
        /// Shaping has to come before reordering because ConvertArabicHebrew chooses joining forms
        /// from each letter's logical neighbours.
        /// </summary>
        public static string ConvertString(string input, bool rightToLeft, bool modePdf = true, bool paddingWithSpaces = false, StiPdfFonts pdfFont = null)
        {
            #region SubstitutionDots
            bool lastSymbolIsSubstitutionDot = false;
            // Null gives an empty string rather than an exception, while whitespace-only text is
            // returned as the same instance, untouched.
            if (input == null)
            {
                return string.Empty;
            }
            if (string.IsNullOrWhiteSpace(input))
            {
                return input;
            }
            // A trailing '\a' is kept out of shaping and reordering so it stays last; it is
            // re-appended at the very end. Example: "abc\a" converts "abc" and returns that result
            // followed by "\a".
            if (input[input.Length - 1] == '\a')
            {
                lastSymbolIsSubstitutionDot = true;
                input = input.Substring(0, input.Length - 1);
            }
            #endregion
            #region PaddingWithSpaces
            // Length is taken after the marker is removed but before shaping, so padding restores
            // the length the caller passed in, minus the marker. Ligature replacement and dropped
            // control characters can both shorten the text.
            int inputLength = input.Length;
            #endregion

            // Shaping runs without keepSize, so ligatures really shrink the string; when a font is
            // given, it decides per letter whether the presentation form or the base letter is
            // written.
            input = ConvertArabicHebrew(input, false, pdfFont).ToString();

            string output = LogicalToVisual(input, rightToLeft);

            // Digits are converted only after reordering, so their placement is resolved while
            // they are still ASCII European numbers. Left-to-right text and non-PDF mode keep
            // ASCII digits.
            if (modePdf && NeedConvertDigitsToArabic && rightToLeft)
            {
                output = ConvertDigitsToArabic(output, ArabicDigitsType);
            }
            #region PaddingWithSpaces
            if (paddingWithSpaces && output.Length < inputLength)
            {
                output += new string('\u200B', inputLength - output.Length); // Padding with '\u200B'
            }
            #endregion
            #region SubstitutionDots
            if (lastSymbolIsSubstitutionDot)
            {
                return output + "\a";
            }
            #endregion
            return output;
        }

        /// <summary>
        /// Splits text into runs of equal resolved level, in logical order, for callers that lay
        /// out each run themselves. Returns null for blank text, for left-to-right text with no R,
        /// AL or AN character, and when only one run results, so a non-null list always has at
        /// least two entries. firstIsRtl is true when the first character's level is exactly 1.
        /// </summary>
        public static System.Collections.Generic.List<string> ConvertToRunes(string input, bool rightToLeft, out bool firstIsRtl)
        {
            firstIsRtl = false;
            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }
            var runes = new System.Collections.Generic.List<string>();
            // Passing a list switches LogicalToVisual into run-collection mode; its return value
            // then only signals the first level, string.Empty for level 1 and null otherwise. When
            // LogicalToVisual exits early it returns the input itself and adds no runs, so the
            // count check below yields null.
            string visual = LogicalToVisual(input, rightToLeft, null, runes);
            if (runes.Count > 1)
            {
                firstIsRtl = visual != null;
                return runes;
            }
            return null;
        }

        /// <summary>
        /// Core of the algorithm, shared by both modes. It classifies characters, resolves explicit
        /// levels, splits the text into level runs and isolating run sequences, resolves each
        /// sequence and writes the results back, then either collects runs (when runes is given) or
        /// reorders and mirrors. lineBreaks lists exclusive end offsets of lines; null means one
        /// line covering the whole text.
        /// </summary>
        private static string LogicalToVisual(string input, bool rightToLeft, int[] lineBreaks = null, System.Collections.Generic.List<string> runes = null)
        {
            // For left-to-right paragraphs the full algorithm runs only when an R, AL or AN
            // character is present; other text, including European digits, is returned unchanged.
            // Example: "Total 42" with rightToLeft false comes back as is.
            var needEmbeddingLevels = rightToLeft;
            if (!needEmbeddingLevels)
            {
                foreach (var c in input)
                {
                    var bidiCharType = (BidiClass)Bidi_Types.BidiCharTypes[c];
                    switch (bidiCharType)
                    {
                        case BidiClass.R:
                        case BidiClass.AL:
                        case BidiClass.AN:
                            needEmbeddingLevels = true;
                            break;
                    }
                    if (needEmbeddingLevels)
                    {
                        break;
                    }
                }
            }
            if (!needEmbeddingLevels)
            {
                return input;
            }

            int length = input.Length;

            // One byte per UTF-16 code unit: the bidi class, later rewritten as rules resolve it,
            // and the embedding level. A surrogate pair is classified as two separate units.
            var characterTypes = new byte[input.Length];
            var characterEmbeddingLevels = new byte[input.Length];
            // Resolve paragraph direction of text.P2.3
            ClassifyCharacters(input, ref characterTypes);
            // matchingPDI maps each isolate initiator to its closing PDI (or the text length if
            // unmatched) and other positions to -1; matchingIsolateInitiator maps each matched PDI
            // back to its initiator. Both feed the paragraph-level search, FSI resolution and the
            // chaining of isolating run sequences.
            GetMatchingPDI(characterTypes, out var matchingPDI, out var matchingIsolateInitiator);
            var paragraphEmbeddingLevel = GetParagraphEmbeddingLevel(characterTypes, matchingPDI);
            // 8.3.2 P2:
            // If the resolved paragraph direction is right-to-left, set the paragraph embedding level to 1;
            // otherwise, set the paragraph embedding level to 0.
            paragraphEmbeddingLevel = (byte)(rightToLeft == true ? 1 : 0);
            // Every character starts at the paragraph level, set just above from rightToLeft (1
            // for right-to-left, 0 otherwise). GetExplicitEmbeddingLevels overwrites positions
            // inside embeddings and isolates but leaves LRE, RLE, LRO, RLO and PDF characters at
            // this value.
            SetLevels(ref characterEmbeddingLevels, paragraphEmbeddingLevel);
            // Determine explicit embedding levels and directions.X1-5,X5a-c
            GetExplicitEmbeddingLevels(paragraphEmbeddingLevel, characterTypes, ref characterEmbeddingLevels, matchingPDI);
            // Remove explicit formatting charactersX9
            RemoveX9Characters(ref characterTypes);
            // Compute the level runs.X10
            var runList = GetLevelRuns(characterEmbeddingLevels);
            // Position to level-run number, used to find the run holding a matched PDI when
            // sequences are chained.
            int[] runForCharacter = GetRunForCharacter(runList, length);
            // Produces one sequence per level run, except for runs that start with a matched PDI,
            // which are appended to their initiator's sequence instead.
            var isolatingRunSequences = GetIsolatingRunSequences(paragraphEmbeddingLevel, characterTypes, characterEmbeddingLevels, runList, matchingIsolateInitiator, matchingPDI, runForCharacter);
            // Order inside the loop matters: weak types must be final before neutrals look at
            // their neighbours, and implicit levels read the types the neutral rules leave.
            // ApplyTypesAndLevels then copies the sequence's types and levels back into the
            // whole-text arrays by original index.
            foreach (var isolatingRunSeuence in isolatingRunSequences)
            {
                isolatingRunSeuence.ResolveWeaks();
                isolatingRunSeuence.ResolveNeutrals(input);
                isolatingRunSeuence.ResolveImplicit();
                isolatingRunSeuence.ApplyTypesAndLevels(ref characterTypes, ref characterEmbeddingLevels);
            }
            // Without explicit breaks the text is treated as a single line ending at its length.
            var defaultLineBreaks = new int[] { characterTypes.Length };
            if (runes != null)
            {
                // GetTextLevels writes into characterEmbeddingLevels and returns that same array,
                // so textLevels and the embedding levels are one buffer.
                var textLevels = GetTextLevels(paragraphEmbeddingLevel, characterTypes, characterEmbeddingLevels, lineBreaks ?? defaultLineBreaks);
                // Cuts the levels into maximal equal-level runs and takes the matching substrings
                // in logical order. Example: levels [0,0,0,1,1] on a five-character text give two
                // runes, characters 0–2 and 3–4.
                for (int runEnd = 0, levelsCount = textLevels.Length; runEnd < levelsCount;)
                {
                    byte runLevel;
                    var runStart = runEnd;
                    runLevel = textLevels[runEnd++];
                    for (; runEnd < levelsCount && textLevels[runEnd] == runLevel;)
                        runEnd++;
                    runes.Add(input.Substring(runStart, runEnd - runStart));
                }
                // The return value is only a flag for ConvertToRunes: non-null when the first
                // character's level is 1.
                return (textLevels[0] == 1) ? string.Empty : null;
            }
            // levels comes back as the L1-adjusted array, so mirroring in GetOrderedString uses
            // the final levels.
            var newIndexes = GetReorderedIndexes(paragraphEmbeddingLevel, characterTypes, characterEmbeddingLevels, lineBreaks ?? defaultLineBreaks, out byte[] levels);
            // The ordered string drops bidi control characters, so it can be shorter than input.
            var output = GetOrderedString(input, newIndexes, levels);
            return output;
        }

        /// <summary>
        /// Convenience overload: shapes without length preservation and without a font check.
        /// </summary>
        public static System.Text.StringBuilder ConvertArabicHebrew(System.Text.StringBuilder inputSB)
        {
            return ConvertArabicHebrew(inputSB.ToString(), keepSize: false, pdfFont: null);
        }

        /// <summary>
        /// Replaces letters by contextual forms taken from Bidi_Types.ArabicTable, then applies the
        /// ligature table. Letters are grouped in logical order: a run of class-3 characters plus
        /// one following class-2 character forms one joined group. Shaping runs only when a
        /// character with high byte 0x05, 0x06 or 0xFB occurs; ligatures run for those and also for
        /// high byte 0xFE. keepSize adds a zero-width space after each inserted ligature.
        /// </summary>
        public static System.Text.StringBuilder ConvertArabicHebrew(string inputSB, bool keepSize, StiPdfFonts pdfFont = null)
        {
            var outputString = new System.Text.StringBuilder();
            // Null input yields an empty builder.
            if (inputSB == null)
            {
                return outputString;
            }
            var embeddedLanguageHebrew = false;
            var embeddedLanguageArabic = false;

            string breviature = inputSB;
            foreach (char c in breviature)
            {
                // High byte of the UTF-16 unit. Example: U+0628 gives 6 and U+FE8F gives 0xFE.
                // High byte 0xFE sets only the second flag, so text already made of presentation
                // forms is not reshaped but still gets ligature replacement.
                int arabicNum = c >> 8 & 0xFF;
                if (arabicNum == 5 || arabicNum == 6 || arabicNum == 0xFB)
                {
                    embeddedLanguageHebrew = true;
                }
                switch (arabicNum)
                {
                    case 5:
                    case 0xFB:
                    case 0xFE:
                        embeddedLanguageArabic = true;
                        break;
                }
            }
            // The first flag implies the second, so whenever shaping runs, ligature replacement
            // runs too.
            if (embeddedLanguageHebrew)
            {
                embeddedLanguageArabic = true;
            }

            if (embeddedLanguageHebrew)
            {
                for (int i = 0; i < inputSB.Length; i++)
                {
                    // Column 0 of the table is the joining class. A class-1 or class-2 character
                    // reached here is not attached to a preceding group; class 0, which covers
                    // every character outside the filled rows, goes to the default branch and is
                    // copied unchanged.
                    switch (Bidi_Types.GetArabicTableValue(inputSB[i]))
                    {
                        case 1: //U_ARABIC_C
                        case 2: //U_ARABIC_R
                            // Column 1 is the lone form. Example: U+0627 (class 2) becomes 0xFE8D.
                            // Hebrew rows store the letter itself, so Hebrew letters pass through
                            // unchanged.
                            char gliph = (char)Bidi_Types.GetArabicTableValue(inputSB[i], 1);
                            if (null != pdfFont)
                            {
                                int glyphIndex = pdfFont.UnicodeMap[gliph];
                                if (glyphIndex < pdfFont.GlyphList.Length && pdfFont.GlyphList[glyphIndex] == '\uffff')
                                {
                                    gliph = inputSB[i];
                                }
                            }
                            outputString.Append(gliph);
                            break;
                        case 3: //U_ARABIC_D
                            var glyphesArabic = new System.Text.StringBuilder();
                            glyphesArabic.Append(inputSB[i]);
                            // Gathers the run of consecutive class-3 characters after the current
                            // one. The rows 0x064B–0x065F are class 3 with every form equal to the
                            // character itself, so they continue a run rather than break it.
                            while (i + 1 < inputSB.Length && Bidi_Types.GetArabicTableValue(inputSB[i + 1]) == 3)
                            {
                                ++i;
                                glyphesArabic.Append(inputSB[i]);
                            }
                            // One class-2 character may close the group; it takes the
                            // last-position form but cannot extend the run further.
                            if (i + 1 < inputSB.Length && Bidi_Types.GetArabicTableValue(inputSB[i + 1]) == 2)
                            {
                                ++i;
                                glyphesArabic.Append(inputSB[i]);
                            }
                            // A lone class-3 character gets its lone form with the same font
                            // fallback as classes 1 and 2; continue moves straight on to the next
                            // character.
                            if (glyphesArabic.Length == 1)
                            {
                                char glyphSingle = (char)Bidi_Types.GetArabicTableValue(glyphesArabic[0], 1);
                                if (null != pdfFont)
                                {
                                    int glyphIndex = pdfFont.UnicodeMap[glyphSingle];
                                    if (glyphIndex < pdfFont.GlyphList.Length && pdfFont.GlyphList[glyphIndex] == '\uffff')
                                    {
                                        glyphSingle = glyphesArabic[0];
                                    }
                                }
                                outputString.Append(glyphSingle);
                                continue;
                            }
                            // Joined group: the first character uses column 3, inner ones column 4
                            // and the last one column 2. Example: class-3 letters A and B followed
                            // by class-2 letter C give A's column-3, B's column-4 and C's column-2
                            // forms. These forms are written without the font fallback check.
                            outputString.Append((char)Bidi_Types.GetArabicTableValue(glyphesArabic[0], 3));
                            if (glyphesArabic.Length > 2)
                            {
                                for (int j = 1; j < glyphesArabic.Length - 1; ++j)
                                {
                                    outputString.Append((char)Bidi_Types.GetArabicTableValue(glyphesArabic[j], 4));
                                }
                            }
                            outputString.Append((char)Bidi_Types.GetArabicTableValue(glyphesArabic[glyphesArabic.Length - 1], 2));
                            break;
                        default:
                            outputString.Append(inputSB[i]);
                            break;
                    }
                }
            }
            else
            {
                // No shaping needed: the text is copied as is, though ligatures may still be
                // applied below.
                outputString.Append(inputSB);
            }

            // Each table row replaces every occurrence of its source sequence with its target;
            // rows are applied in table order, so a later row sees the output of earlier ones.
            if (embeddedLanguageArabic)
            {
                for (int i = 0; i < Bidi_Types.LigaturesTable.GetLength(0); ++i)
                {
                    if (keepSize)
                    {
                        outputString = outputString.Replace(Bidi_Types.LigaturesTable[i, 0], Bidi_Types.LigaturesTable[i, 1] + "\u200B");
                    }
                    else
                    {
                        outputString = outputString.Replace(Bidi_Types.LigaturesTable[i, 0], Bidi_Types.LigaturesTable[i, 1]);
                    }
                }
            }
            return outputString;
        }
        #endregion
        #region BidiChar
        /// <summary>
        /// Bidi classes in the order of their byte values; BidiCharTypes and every type array here
        /// are cast to this enum, so the order must not change. L is 0, which
        /// GetParagraphEmbeddingLevel relies on.
        /// </summary>
        private enum BidiClass : byte
        {
            L, LRE, LRO,
            R, AL, RLE, RLO, PDF,
            EN, ES, ET, AN, CS, NSM, BN,
            B, S, WS, ON, LRI, RLI, FSI, PDI
        }
        #endregion
        #region BidiChar
        /// <summary>
        /// Looks up each UTF-16 unit in BidiCharTypes. The method replaces the array it receives
        /// with a new one of the text's length.
        /// </summary>
        private static void ClassifyCharacters(string text, ref byte[] typesList)
        {
            typesList = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                int ch = System.Convert.ToInt32(text[i]);
                typesList[i] = Bidi_Types.BidiCharTypes[ch];
            }
        }

        /// <summary>
        /// Finds the direction of the first strong character between si and ei (the whole array
        /// when both are -1): L gives 0, R or AL gives 1, none gives 0. Text inside an isolate is
        /// skipped by jumping to its matching PDI; an unmatched initiator jumps to the end.
        /// Example: types [ON, LRI, R, PDI, AL] skip the R and return 1 for the AL.
        /// </summary>
        private static byte GetParagraphEmbeddingLevel(byte[] types, int[] matchingPDI, int si = -1, int ei = -1)
        {
            int start = si != -1 ? si : 0;
            int end = ei != -1 ? ei : types.Length;
            for (int i = start; i < end; i++)
            {
                BidiClass currentType = (BidiClass)types[i];
                switch (currentType)
                {
                    case BidiClass.L:
                    case BidiClass.AL:
                    case BidiClass.R:
                        return (byte)currentType == 0 ? (byte)0 : (byte)1;
                }
                if (currentType is BidiClass.LRI or BidiClass.RLI or BidiClass.FSI)
                {
                    i = matchingPDI[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// Applies explicit rules in one pass with a stack of DirectionalStatus entries, the bottom
        /// one for the paragraph. Each embedding, override or isolate initiator pushes an entry
        /// with the next odd (RL…) or even (LR…) level; PDF and PDI pop; ordinary characters take
        /// the top entry's level and, under an override, its forced type. types is modified in
        /// place for overridden characters.
        /// </summary>
        private static void GetExplicitEmbeddingLevels(byte level, byte[] types, ref byte[] levels, int[] matchingPDI)
        {
            // Capacity MAX_DEPTH + 2 covers the paragraph entry plus the deepest valid level.
            var directionalStack = new System.Collections.Generic.Stack<DirectionalStatus>(MAX_DEPTH + 2);
            // Bottom entry: the paragraph level with no override and no isolate; a B character
            // restores the stack to just this entry.
            var paraEntry = new DirectionalStatus { paragraphEmbeddingLevel = level, directionalOverrideStatus = (byte)BidiClass.ON, directionalIsolateStatus = false };
            directionalStack.Push(paraEntry);
            // overflowEmbeddingCount counts initiators rejected because the level would pass
            // MAX_DEPTH, so their PDFs are absorbed without popping valid entries;
            // validIsolateCount lets a PDI know whether an isolate entry is open to pop.
            int overflowIsolateCount = 0, overflowEmbeddingCount = 0, validIsolateCount = 0;
            for (int i = 0; i < types.Length; i++)
            {
                var characterType = (BidiClass)types[i];
                switch (characterType)
                {
                    case BidiClass.LRE:
                    case BidiClass.LRO:
                    case BidiClass.RLE:
                    case BidiClass.RLO:
                    case BidiClass.LRI:
                    case BidiClass.RLI:
                    case BidiClass.FSI:
                        byte newLevel;
                        var isIsolate = (characterType is BidiClass.RLI or BidiClass.LRI or BidiClass.FSI);
                        // RLI, LRI etc. retain their initial value.X5a
                        if (isIsolate)
                        {
                            // Isolate initiators take the level outside the isolate they open, so
                            // it is read before the push.
                            levels[i] = directionalStack.Peek().paragraphEmbeddingLevel;
                        }
                        // FSI becomes RLI or LRI depending on the first strong character between
                        // it and its matching PDI.
                        if (characterType == BidiClass.FSI)
                        {
                            byte captParagraphEmbeddingLevel = GetParagraphEmbeddingLevel(types, matchingPDI, i + 1, matchingPDI[i]);
                            characterType = captParagraphEmbeddingLevel == 1 ? BidiClass.RLI : BidiClass.LRI;
                        }
                        // Example: from level 0, RLE gives 1 and LRE gives 2; from level 1, RLE
                        // gives 3 and LRE gives 2.
                        if (characterType is BidiClass.RLE or BidiClass.RLO or BidiClass.RLI)
                        {
                            newLevel = (byte)LeastGreaterOdd(directionalStack.Peek().paragraphEmbeddingLevel);
                        }
                        else
                        {
                            newLevel = (byte)LeastGreaterEven(directionalStack.Peek().paragraphEmbeddingLevel);
                        }
                        // The push happens only if the level fits and no overflow is pending;
                        // otherwise the initiator is counted as overflow, which later PDFs consume
                        // first.
                        if (newLevel <= MAX_DEPTH && overflowIsolateCount == 0 && overflowEmbeddingCount == 0)
                        {
                            // Counts isolate pushes so that a PDI pops only while one is open.
                            validIsolateCount = isIsolate ? ++validIsolateCount : validIsolateCount;
                            var newLevelEntry = new DirectionalStatus
                            {
                                paragraphEmbeddingLevel = newLevel,
                                directionalOverrideStatus = characterType switch
                                {
                                    BidiClass.RLO => (byte)BidiClass.R,
                                    BidiClass.LRO => (byte)BidiClass.L,
                                    _ => (byte)BidiClass.ON
                                },
                                directionalIsolateStatus = isIsolate
                            };
                            directionalStack.Push(newLevelEntry);
                        }
                        else
                        {
                            if (overflowIsolateCount == 0)
                            {
                                ++overflowEmbeddingCount;
                            }
                        }
                        break;
                    // A PDI with an open valid isolate clears pending embedding overflow, discards
                    // every embedding opened inside the isolate, then pops the isolate entry
                    // itself. With no open isolate it leaves the stack as it is. Either way it
                    // takes the level of the entry then on top.
                    case BidiClass.PDI:
                        if (overflowIsolateCount > 0)
                        {
                            --overflowIsolateCount;
                        }
                        else if (validIsolateCount != 0)
                        {
                            overflowEmbeddingCount = 0;
                            while (!directionalStack.Peek().directionalIsolateStatus)
                            {
                                directionalStack.Pop();
                            }
                            directionalStack.Pop();
                            validIsolateCount--;
                        }
                        levels[i] = directionalStack.Peek().paragraphEmbeddingLevel;
                        break;
                    // A PDF first cancels a pending overflow; otherwise it pops one embedding
                    // entry, never an isolate entry and never the paragraph entry.
                    case BidiClass.PDF:
                        if (overflowIsolateCount > 0)
                        {
                            continue;
                        }
                        if (overflowEmbeddingCount > 0)
                        {
                            --overflowEmbeddingCount;
                            continue;
                        }
                        if (!directionalStack.Peek().directionalIsolateStatus && directionalStack.Count >= 2)
                        {
                            directionalStack.Pop();
                        }
                        break;
                    // A paragraph separator resets the stack and all counters, and takes the
                    // paragraph level.
                    case BidiClass.B:
                        overflowEmbeddingCount = 0;
                        overflowIsolateCount = 0;
                        validIsolateCount = 0;
                        directionalStack.Clear();
                        directionalStack.Push(paraEntry);
                        levels[i] = level;
                        break;
                    // Ordinary characters, including BN and weak types. Under LRO or RLO the type
                    // is replaced by L or R, so later rules see the overridden class.
                    default:
                        levels[i] = directionalStack.Peek().paragraphEmbeddingLevel;
                        if (directionalStack.Peek().directionalOverrideStatus != (byte)BidiClass.ON)
                        {
                            types[i] = directionalStack.Peek().directionalOverrideStatus;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Applies weak rules W1–W7 to one isolating run sequence, each as a separate pass over
        /// sequence.types so that every rule sees the previous rule's results. sos stands in for
        /// the type before the first character.
        /// </summary>
        private static void ResolveWeaks(this IsolatingRunSequence sequence)
        {
            for (int i = 0; i < sequence.length; i++)
            {
                var currentType = (BidiClass)sequence.types[i];
                // W1: an NSM takes the type of the character before it (sos at the start), or ON
                // after an isolate initiator or PDI. Types are updated in place, so a chain of
                // NSMs all resolve alike.
                var previousType = (BidiClass)(i == 0 ? (byte)sequence.sos : sequence.types[i - 1]);
                if (currentType == BidiClass.NSM)
                {
                    var isolateFlag = previousType is BidiClass.LRI or BidiClass.RLI or BidiClass.FSI or BidiClass.PDI;
                    sequence.types[i] = (byte)(isolateFlag ? BidiClass.ON : previousType);
                }
            }

            // W2
            for (int i = 0; i < sequence.length; i++)
            {
                var currentType = (BidiClass)sequence.types[i];
                if (currentType == BidiClass.EN)
                {
                    // W2: an EN becomes AN when the nearest strong type before it is AL. Example:
                    // AL ON EN becomes AL ON AN. If no strong type precedes it, the EN stays.
                    for (int j = i - 1; j >= 0; j--)
                    {
                        var previousType = (BidiClass)sequence.types[j];
                        if (previousType is BidiClass.R or BidiClass.AL or BidiClass.L)
                        {
                            if (previousType == BidiClass.AL)
                            {
                                sequence.types[i] = (byte)BidiClass.AN;
                            }
                            break;
                        }
                    }
                }
            }

            // W3
            for (int i = 0; i < sequence.length; i++)
            {
                // W3 runs after W2 so that AL still marks Arabic context while numbers are
                // checked.
                if (sequence.types[i] == (byte)BidiClass.AL)
                {
                    sequence.types[i] = (byte)BidiClass.R;
                }
            }

            // W4
            for (int i = 1; i < sequence.length - 1; i++)
            {
                // W4: a single ES between two ENs becomes EN, and a single CS between two ENs or
                // two ANs takes their type. Example: EN CS EN, as in "1,5", becomes EN EN EN. The
                // loop skips the first and last positions, which lack a neighbour on one side.
                var currentType = (BidiClass)sequence.types[i];
                var previousType = (BidiClass)sequence.types[i - 1];
                var nextType = (BidiClass)sequence.types[i + 1];
                if (currentType == BidiClass.ES && previousType == BidiClass.EN && nextType == BidiClass.EN)
                {
                    sequence.types[i] = (byte)BidiClass.EN;
                }
                else
                {
                    if (currentType == BidiClass.CS)
                    {
                        if ((previousType == BidiClass.EN && nextType == BidiClass.EN) ||
                            (previousType == BidiClass.AN && nextType == BidiClass.AN))
                        {
                            sequence.types[i] = (byte)previousType;
                        }
                    }
                }
            }

            // Set used by GetRunLimit to find the end of a run of ET.
            var runTypes = new[] { BidiClass.ET };
            // W5
            for (int i = 0; i < sequence.length; i++)
            {
                // W5: a run of ET next to an EN, before or after it, becomes EN. Example: ET ET EN
                // becomes EN EN EN. sos and eos stand in at the ends of the sequence.
                if (sequence.types[i] == (byte)BidiClass.ET)
                {
                    int runStart = i;
                    int runLimit = sequence.GetRunLimit(runStart, sequence.length, runTypes);
                    BidiClass prev = runStart > 0 ? (BidiClass)sequence.types[runStart - 1] : sequence.sos;
                    if (prev != BidiClass.EN)
                    {
                        prev = runLimit < sequence.length ? (BidiClass)sequence.types[runLimit] : sequence.eos;
                    }
                    if (prev == BidiClass.EN)
                    {

                        sequence.SetRunTypes(runStart, runLimit, BidiClass.EN);
                    }
                    // Jumps to the end of the run so its characters are not examined again.
                    i = runLimit;
                }
            }
            // W6
            for (int i = 0; i < sequence.length; i++)
            {
                var currentType = (BidiClass)sequence.types[i];
                // W6: separators and terminators still unresolved become ON, so the neutral rules
                // handle them.
                if (currentType is BidiClass.ET or BidiClass.ES or BidiClass.CS)
                {
                    sequence.types[i] = (byte)BidiClass.ON;
                }
            }
            // W7
            for (int i = 0; i < sequence.length; i++)
            {
                // W7: an EN whose nearest preceding strong type, or sos if there is none, is L
                // becomes L. Example: L ON EN becomes L ON L, while R ON EN keeps its EN.
                if (sequence.types[i] == (byte)BidiClass.EN)
                {
                    var prev = sequence.sos;
                    for (int j = i - 1; j >= 0; j--)
                    {
                        var previousType = (BidiClass)sequence.types[j];
                        if (previousType is BidiClass.L or BidiClass.R or BidiClass.AL)
                        {
                            prev = previousType;
                            break;
                        }
                    }
                    if (prev == BidiClass.L)
                    {
                        sequence.types[i] = (byte)BidiClass.L;
                    }
                }
            }
        }
        /// <summary>
        /// Resolves neutral types in one isolating run sequence: first bracket pairs under N0, then
        /// runs of neutrals under N1 and N2. input is needed because bracket identity comes from
        /// the characters, not from their types.
        /// </summary>
        private static void ResolveNeutrals(this IsolatingRunSequence sequence, string input)
        {
            // N0
            var openingTagsStack = new int[MAX_NESTED_BRACKET_PAIRS, 2];
            int depth = 0;
            // Each entry pairs the sequence positions of an opener and its closer, in the order
            // closers are met.
            var matchingBracketsList = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>>();
            for (int i = 0; i < sequence.length; i++)
            {
                char sourceChar = (input[sequence.indexes[i]]);
                // Openers are pushed with their character and their position within the sequence.
                if (IsBracketTypeOpen(sourceChar))
                {
                    // Check the depth
                    if (depth >= MAX_NESTED_BRACKET_PAIRS)
                    {
                        // Exceeding the depth ends bracket scanning for the rest of the sequence;
                        // pairs already found are still resolved.
                        break;
                    }
                    openingTagsStack[depth, 0] = sourceChar;
                    openingTagsStack[depth, 1] = i;
                    depth++;
                }
                else if (IsBracketTypeClose(sourceChar) && depth > 0)
                {
                    // A closer searches the stack from the top for its mirrored opener; on success
                    // the stack is cut back below that opener, dropping any unclosed openers above
                    // it. A closer with no match is ignored. Example: "( [ )" pairs the
                    // parentheses and discards the bracket.
                    int j = depth - 1;
                    char matchChar = (char)Bidi_Types.MirrorChars[sourceChar];
                    for (; j >= 0; j--)
                    {
                        if (openingTagsStack[j, 0] == matchChar)
                        {
                            depth = j;
                            matchingBracketsList.Add(new System.Collections.Generic.KeyValuePair<int, int>(openingTagsStack[j, 1], i));
                            break;
                        }
                    }
                }
            }
            // Each pair gets one strong type for both brackets. Inside the pair EN and AN count as
            // R, and a strong type equal to sos is taken at once. Otherwise the last strong type
            // inside is kept if the same type occurs before the opener; if nothing settles it, sos
            // is used. Only the bracket positions change, not the text between them.
            foreach (var pair in matchingBracketsList)
            {
                bool foundMatch = false;
                var newType = BidiClass.ON;
                for (int j = pair.Key + 1; j < pair.Value; j++)
                {
                    var currentType = (BidiClass)sequence.types[j];
                    if (currentType is BidiClass.EN or BidiClass.AN)
                    {
                        currentType = BidiClass.R;
                    }
                    if (currentType == BidiClass.L || currentType == BidiClass.R)
                    {
                        newType = currentType;
                        if (sequence.sos == currentType)
                        {
                            foundMatch = true;
                            break;
                        }
                    }
                }
                if (!foundMatch)
                {
                    for (int j = pair.Key - 1; j >= 0; j--)
                    {
                        var currentType = (BidiClass)sequence.types[j];
                        if (currentType is BidiClass.EN or BidiClass.AN)
                        {
                            currentType = BidiClass.R;
                        }
                        if (currentType == BidiClass.L || currentType == BidiClass.R)
                        {

                            if (newType == currentType)
                            {
                                foundMatch = true;
                                break;
                            }
                        }
                    }
                }
                if (!foundMatch)
                {
                    newType = sequence.sos;
                }
                sequence.types[pair.Key] = (byte)newType;
                sequence.types[pair.Value] = (byte)newType;
            }
            // Neutral and isolate classes grouped by N1 and N2; the test below must list the same
            // classes.
            var niTypes = new[] { BidiClass.B, BidiClass.S, BidiClass.WS, BidiClass.ON, BidiClass.LRI, BidiClass.RLI, BidiClass.FSI, BidiClass.PDI };
            // N1, N2
            for (int i = 0; i < sequence.length; i++)
            {
                var currentType = (BidiClass)sequence.types[i];
                bool isNiTypeChar = currentType is BidiClass.B or BidiClass.S or BidiClass.WS or BidiClass.ON or
                        BidiClass.LRI or BidiClass.RLI or BidiClass.FSI or BidiClass.PDI;
                if (isNiTypeChar)
                {
                    // For a run of neutrals, the type before it (sos at the start) and after it
                    // (eos at the end) are compared with EN and AN counted as R. Equal sides give
                    // the run that type (N1); otherwise it takes the sequence's embedding
                    // direction (N2). Example at level 0: R WS R becomes R R R, and L WS R becomes
                    // L L R.
                    var leadingType = BidiClass.L;
                    var trailingType = BidiClass.L;
                    int runStart = i;
                    int runLimit = sequence.GetRunLimit(runStart, sequence.length, niTypes);
                    if (runStart == 0)
                    {
                        leadingType = sequence.sos;
                    }
                    else
                    {
                        leadingType = (BidiClass)sequence.types[runStart - 1];
                        if (leadingType is BidiClass.EN or BidiClass.AN)
                        {
                            leadingType = BidiClass.R;
                        }
                    }
                    if (runLimit == sequence.length)
                    {
                        trailingType = sequence.eos;
                    }
                    else
                    {
                        trailingType = (BidiClass)sequence.types[runLimit];
                        if (trailingType is BidiClass.EN or BidiClass.AN)
                        {
                            trailingType = BidiClass.R;
                        }
                    }
                    if (leadingType == trailingType)
                    {
                        sequence.SetRunTypes(runStart, runLimit, leadingType);
                    }
                    else
                    {
                        var newType = GetTypeForLevel(sequence.level);
                        sequence.SetRunTypes(runStart, runLimit, newType);
                    }
                    // Skips past the run just set.
                    i = runLimit;
                }
            }
        }

        /// <summary>
        /// Applies I1 and I2: each character starts at the sequence level and is raised by its
        /// resolved type. On an even level R rises by 1, AN and EN by 2; on an odd level L, AN and
        /// EN rise by 1. Example: at level 0, R then EN give levels 1 and 2; at level 1 an L gets
        /// 2.
        /// </summary>
        private static void ResolveImplicit(this IsolatingRunSequence sequence)
        {
            byte seqLevel = sequence.level;
            sequence.resolvedLevels = new byte[sequence.length];
            SetLevels(ref sequence.resolvedLevels, sequence.level);
            for (int i = 0; i < sequence.length; i++)
            {
                var currentType = (BidiClass)sequence.types[i];
                if (!IsOdd(seqLevel) == true)
                {
                    switch (currentType)
                    {
                        case BidiClass.R:
                            ++sequence.resolvedLevels[i];
                            continue;
                        case BidiClass.AN:
                        case BidiClass.EN:
                            sequence.resolvedLevels[i] += 2;
                            break;
                    }
                    continue;
                }
                switch (currentType)
                {
                    case BidiClass.L:
                    case BidiClass.AN:
                    case BidiClass.EN:
                        ++sequence.resolvedLevels[i];
                        break;
                }
            }
        }
        /// <summary>
        /// Copies resolved types and levels of the sequence back into the whole-text arrays through
        /// sequence.indexes, which is how results reach LogicalToVisual.
        /// </summary>
        private static void ApplyTypesAndLevels(this IsolatingRunSequence sequence, ref byte[] typesList, ref byte[] levelsList)
        {
            for (int i = 0; i < sequence.length; i++)
            {
                var originalIndex = sequence.indexes[i];
                typesList[originalIndex] = sequence.types[i];
                levelsList[originalIndex] = sequence.resolvedLevels[i];
            }
        }

        /// <summary>
        /// Applies L1 to the levels, then computes the visual order per line; levels is returned
        /// too, so GetOrderedString can mirror characters at odd levels.
        /// </summary>
        private static int[] GetReorderedIndexes(byte level, byte[] typesList, byte[] levelsList, int[] lineBreaks, out byte[] levels)
        {
            // L1
            levels = GetTextLevels(level, typesList, levelsList, lineBreaks);
            // L2
            var result = GetMultiLineReordered(levels, lineBreaks);
            return result;
        }

        /// <summary>
        /// Pairs each isolate initiator with its PDI by counting nesting depth forward. Example:
        /// types LRI RLI PDI PDI at 0–3 give matchingPDI[0]=3 and matchingPDI[1]=2, with
        /// matchingIsolateInitiator[3]=0 and [2]=1. Unmatched initiators get types.Length;
        /// unmatched PDIs stay at -1. The forward scan makes the worst case quadratic in text
        /// length.
        /// </summary>
        private static void GetMatchingPDI(byte[] types, out int[] outMatchingPDI, out int[] outMatchingIsolateInitiator)
        {
            var matchingPDI = new int[types.Length];
            var matchingIsolateInitiator = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(-1, types.Length));
            for (int i = 0; i < types.Length; i++)
            {
                BidiClass currentType = (BidiClass)types[i];
                if (currentType == BidiClass.LRI || currentType == BidiClass.RLI || currentType == BidiClass.FSI)
                {
                    int isolateDepth = 1;
                    bool matchFound = false;
                    for (int j = i + 1; j < types.Length; j++)
                    {
                        var characterType = (BidiClass)types[j];
                        if (characterType is BidiClass.LRI or BidiClass.RLI or BidiClass.FSI)
                        {
                            isolateDepth++;
                        }
                        else if (characterType == BidiClass.PDI)
                        {
                            isolateDepth--;
                            if (isolateDepth == 0)
                            {
                                matchFound = true;
                                matchingPDI[i] = j;
                                matchingIsolateInitiator[j] = i;
                                break;
                            }
                        }
                    }
                    if (!matchFound)
                    {
                        matchingPDI[i] = types.Length;
                    }
                }
                else
                {
                    matchingPDI[i] = -1;
                    if (currentType != BidiClass.PDI)
                    {
                        matchingIsolateInitiator[i] = -1;
                    }
                }
            }
            outMatchingPDI = matchingPDI;
            outMatchingIsolateInitiator = matchingIsolateInitiator;

        }

        /// <summary>
        /// X9: embedding and override initiators become BN in place; they stay in the arrays, so
        /// positions still line up with the text.
        /// </summary>
        private static void RemoveX9Characters(ref byte[] buffer)
        {
            for (int i = 0; i < buffer.Length; i++)
            {
                var currentType = (BidiClass)buffer[i];
                switch (currentType)
                {
                    case BidiClass.LRE:
                    case BidiClass.RLE:
                    case BidiClass.LRO:
                    case BidiClass.RLO:
                        buffer[i] = (byte)BidiClass.BN;
                        break;
                }
            }
        }

        /// <summary>
        /// Groups consecutive positions with equal level into lists of indices. Example: levels
        /// [0,0,1,1,0] give [[0,1],[2,3],[4]]. An empty array gives an empty list.
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<int>> GetLevelRuns(byte[] levels)
        {
            var runs = new System.Collections.Generic.List<int>();
            var runList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();
            // Starts at -1 so the first character always opens a run.
            sbyte levelRun = -1;
            for (int i = 0; i < levels.Length; i++)
            {
                if (levels[i] != levelRun)
                {
                    if (levelRun >= 0)
                    {
                        runList.Add(runs);
                        runs = new System.Collections.Generic.List<int>();
                    }
                    levelRun = (sbyte)levels[i];
                }
                runs.Add(i);
            }
            if (runs.Count > 0)
            {
                runList.Add(runs);
            }
            return runList;
        }

        /// <summary>
        /// Inverse of GetLevelRuns: each position maps to the number of the run containing it.
        /// </summary>
        private static int[] GetRunForCharacter(System.Collections.Generic.List<System.Collections.Generic.List<int>> levelRuns, int length)
        {
            int[] runCharsArray = new int[length];
            for (int runNumber = 0; runNumber < levelRuns.Count; runNumber++)
            {
                for (int j = 0; j < levelRuns[runNumber].Count; j++)
                {
                    int run = levelRuns[runNumber][j];
                    runCharsArray[run] = runNumber;
                }
            }
            return runCharsArray;
        }

        /// <summary>
        /// Builds isolating run sequences. A level run starting with a PDI that has an initiator is
        /// skipped, because it was already appended to the sequence ending with that initiator. A
        /// run ending in a matched isolate initiator is followed by the run holding its PDI,
        /// repeatedly, so the text around an isolate is resolved as one sequence. Example: runs [a
        /// LRI] [x y] [PDI b] give sequences [a LRI PDI b] and [x y].
        /// </summary>
        private static System.Collections.Generic.List<IsolatingRunSequence> GetIsolatingRunSequences(
            byte pLevel, byte[] types, byte[] levels,
            System.Collections.Generic.List<System.Collections.Generic.List<int>> levelRuns,
            int[] matchingIsolateInitiator, int[] matchingPDI, int[] runCharsArray)
        {
            var isolatingRunsSequences = new System.Collections.Generic.List<IsolatingRunSequence>(levelRuns.Count);
            foreach (var level in levelRuns)
            {
                var runSequenceIndexList = new System.Collections.Generic.List<int>();
                int runIndex = level[0];
                if (types[runIndex] == (int)BidiClass.PDI && matchingIsolateInitiator[runIndex] != -1)
                {
                    continue;
                }
                runSequenceIndexList = new System.Collections.Generic.List<int>(level);
                int lastElementIndex = runSequenceIndexList[runSequenceIndexList.Count - 1];
                var lastCharType = (BidiClass)types[lastElementIndex];
                var endsWithIsolateInitiator = lastCharType is BidiClass.RLI or BidiClass.LRI or BidiClass.FSI;
                var nextLevelIndex = matchingPDI[lastElementIndex];
                // Chaining stops when the last character is not an initiator or its PDI is missing
                // (matchingPDI equals the text length).
                while (endsWithIsolateInitiator && nextLevelIndex != types.Length)
                {
                    var nextLevelRunIndex = runCharsArray[nextLevelIndex];
                    var nextLevel = levelRuns[nextLevelRunIndex];
                    runSequenceIndexList.AddRange(nextLevel);
                    lastElementIndex = runSequenceIndexList[runSequenceIndexList.Count - 1];
                    lastCharType = (BidiClass)types[lastElementIndex];
                    endsWithIsolateInitiator = lastCharType is BidiClass.RLI or BidiClass.LRI or BidiClass.FSI;
                    nextLevelIndex = matchingPDI[lastElementIndex];
                }
                // The constructor computes types, level, sos and eos for the gathered indices.
                isolatingRunsSequences.Add(new IsolatingRunSequence(pLevel, runSequenceIndexList, types, levels));
            }
            return isolatingRunsSequences;
        }
        /// <summary>
        /// Fills a sequence from the whole-text arrays. Its level is the first character's level.
        /// sos is the direction of the higher of that level and the level of the character just
        /// before the sequence, or the paragraph level at the text start; eos is found likewise
        /// from the character just after the last one, using the paragraph level at the text end or
        /// when the last character is a PDI. Example: level 1 after a level-0 character gives max
        /// 1, so sos is R.
        /// </summary>
        private static void ComputeIsolatingRunSequence(this IsolatingRunSequence sequence, byte pLevel, System.Collections.Generic.List<int> indexList, byte[] typesList, byte[] levels)
        {
            sequence.length = indexList.Count;
            sequence.indexes = indexList.ToArray();
            sequence.types = new byte[indexList.Count];
            for (int i = 0; i < sequence.length; i++)
            {
                sequence.types[i] = typesList[indexList[i]];
            }
            // sos determination
            byte fLevel = levels[indexList[0]];
            sequence.level = fLevel;
            int precLevelIndex = indexList[0] - 1;

            byte precLevel = precLevelIndex >= 0 ? levels[precLevelIndex] : pLevel;
            sequence.sos = GetTypeForLevel(System.Math.Max(fLevel, precLevel));
            // eos determination
            var lastCaracterType = (BidiClass)sequence.types[sequence.length - 1];
            int seqLevelIndex = indexList[sequence.length - 1];
            byte seqLevel = levels[seqLevelIndex];

            int succLevelIndex = indexList[sequence.length - 1] + 1;
            byte succLevel = succLevelIndex < typesList.Length && lastCaracterType != BidiClass.PDI ? levels[succLevelIndex] : pLevel;
            sequence.eos = GetTypeForLevel(System.Math.Max(seqLevel, succLevel));
        }
        /// <summary>
        /// Fills the whole array with one level.
        /// </summary>
        private static void SetLevels(ref byte[] levels, byte newLevel)
        {
            for (int j = 0; j < levels.Length; j++)
            {
                levels[j] = newLevel;
            }
        }
        /// <summary>
        /// Returns the first position from index up to limit whose type is not in typesSet, or
        /// limit if the run reaches it.
        /// </summary>
        private static int GetRunLimit(this IsolatingRunSequence sequence, int index, int limit, BidiClass[] typesSet)
        {
            while (index < limit)
            {
                var currentType = (BidiClass)sequence.types[index];
                // Find matching type from set. If there's no match for this char, the run ends here.
                bool isInSet = false;
                for (int i = 0; i < typesSet.Length; i++)
                {
                    if (currentType == typesSet[i])
                    {
                        isInSet = true;
                        break;
                    }
                }
                if (!isInSet)
                {
                    return index;
                }
                index++;
            }
            return limit;
        }
        /// <summary>
        /// Sets every type in the half-open range [start, limit).
        /// </summary>
        private static void SetRunTypes(this IsolatingRunSequence sequence, int start, int limit, BidiClass newType)
        {
            for (int k = start; k < limit; k++)
            {
                sequence.types[k] = (byte)newType;
            }
        }
        /// <summary>
        /// Next odd level above l: 0 gives 1, 1 gives 3; LeastGreaterEven gives 2 for both 0 and 1.
        /// </summary>
        private static int LeastGreaterOdd(int l) => !IsOdd(l) ? l + 1 : l + 2;
        private static int LeastGreaterEven(int l) => IsOdd(l) ? l + 1 : l + 2;
        private static bool IsOdd(int n) => (n & 1) != 0;
        /// <summary>
        /// Odd levels are right-to-left and even ones left-to-right; used for sos, eos and N2.
        /// </summary>
        private static BidiClass GetTypeForLevel(byte level) => (level & 1) != 0 ? BidiClass.R : BidiClass.L;
        /// <summary>
        /// L1 reset. Segment and paragraph separators get the paragraph level. For each position,
        /// the run of isolate initiators right before it is reset too; as every position is
        /// visited, this reaches all such initiators except a trailing run, which the line-end pass
        /// covers. levels is the caller's array, so embedding levels are changed in place and
        /// returned.
        /// </summary>
        private static byte[] GetTextLevels(byte paragraphEmbeddingLevel, byte[] typesList, byte[] levelsList, int[] lineBreaks)
        {
            var levels = levelsList;
            // L1
            for (int i = 0; i < levels.Length; i++)
            {
                var charType = (BidiClass)typesList[i];
                if (charType is BidiClass.S or BidiClass.B)
                {
                    levels[i] = paragraphEmbeddingLevel;
                }
                for (int j = i - 1; j >= 0; j--)
                {
                    charType = (BidiClass)typesList[j];
                    if (charType is not (BidiClass.LRI or BidiClass.RLI or BidiClass.FSI or BidiClass.FSI))
                    {
                        break;
                    }
                    levels[j] = paragraphEmbeddingLevel;
                }
            }
            // Second pass: isolate initiators at the end of each line take the paragraph level.
            int lineStartIndex = 0;
            for (int i = 0; i < lineBreaks.Length; i++)
            {
                int lineEndIndex = lineBreaks[i];
                for (int j = lineEndIndex - 1; j >= lineStartIndex; j--)
                {
                    var characterType = (BidiClass)typesList[j];
                    if (characterType is not (BidiClass.LRI or BidiClass.RLI or BidiClass.FSI or BidiClass.FSI))
                    {
                        break;
                    }
                    levels[j] = paragraphEmbeddingLevel;
                }
                lineStartIndex = lineEndIndex;
            }
            return levels;
        }

        /// <summary>
        /// Reorders each line independently and shifts its local indices by the line start.
        /// Example: breaks [3,5] reorder positions 0–2 and 3–4 separately, so local index 1 in the
        /// second line becomes 4. Result[i] is the logical index shown at visual position i.
        /// </summary>
        private static int[] GetMultiLineReordered(byte[] levels, int[] lineBreaks)
        {
            var reorderedIndices = new int[levels.Length];
            int lineStartIndex = 0;
            for (int i = 0; i < lineBreaks.Length; i++)
            {
                int lineEndIndex = lineBreaks[i];
                byte[] lineArray = new byte[lineEndIndex - lineStartIndex];
                System.Array.Copy(levels, lineStartIndex, lineArray, 0, lineArray.Length);
                var lineReorderedIndices = ComputeReorderingIndexes(lineArray);
                for (int j = 0; j < lineReorderedIndices.Length; j++)
                {
                    reorderedIndices[lineStartIndex + j] = lineReorderedIndices[j] + lineStartIndex;
                }
                lineStartIndex = lineEndIndex;
            }
            return reorderedIndices;
        }

        /// <summary>
        /// L2: from the highest level down to the lowest odd level, every maximal run at or above
        /// the current level is reversed. Example: levels [0,1,1,2] reverse only position 3 at
        /// level 2, then positions 1–3 at level 1, giving order [0,3,2,1].
        /// </summary>
        private static int[] ComputeReorderingIndexes(byte[] levels)
        {
            int length = levels.Length;
            var outputOrder = new int[length];
            for (int i = 0; i < length; i++)
            {
                outputOrder[i] = i;
            }
            byte highestLevel = 0;
            // Seeded above any level an odd level could take, so the first odd level found
            // replaces it.
            byte lowestLevelOdd = MAX_DEPTH + 2;
            foreach (byte level in levels)
            {
                if (level > highestLevel)
                {
                    highestLevel = level;
                }
                if (IsOdd(level) && level < lowestLevelOdd)
                {
                    lowestLevelOdd = level;
                }
            }
            for (int level = highestLevel; level >= lowestLevelOdd; level--)
            {
                for (int i = 0; i < length; i++)
                {
                    if (levels[i] >= level)
                    {
                        int start = i;
                        int limit = i + 1;
                        while (limit < length && levels[limit] >= level)
                        {
                            ++limit;
                        }
                        // Reverses the run in outputOrder in place by swapping from both ends.
                        for (int j = start, k = limit - 1; j < k; ++j, --k)
                        {
                            int temp = outputOrder[j];
                            outputOrder[j] = outputOrder[k];
                            outputOrder[k] = temp;
                        }
                        // Continues after the run; the loop increment then also passes the
                        // character at limit, whose level is below the current one.
                        i = limit;
                    }
                }
            }
            return outputOrder;
        }

        /// <summary>
        /// Builds the visual string, where newIndexes[i] is the logical index shown at position i.
        /// Characters at odd levels are replaced by their MirrorChars partner when one exists, so
        /// '(' at level 1 is written as ')'. The eleven directional marks and embedding, override
        /// and isolate controls listed below are dropped.
        /// </summary>
        private static string GetOrderedString(string input, int[] newIndexes, byte[] levels)
        {
            var output = new System.Text.StringBuilder(input.Length);
            for (int i = 0; i < newIndexes.Length; i++)
            {
                int newIndex = newIndexes[i];
                char ch = input[newIndex];
                if (levels[newIndex] % 2 == 1)
                {
                    char mirroredChar = (char)Bidi_Types.MirrorChars[ch];
                    if (mirroredChar != '\0')
                    {
                        ch = mirroredChar;
                    }
                }
                if (ch != '\u200e' &&
                    ch != '\u200f' &&
                    ch != '\u2066' &&
                    ch != '\u2067' &&
                    ch != '\u2068' &&
                    ch != '\u202a' &&
                    ch != '\u202b' &&
                    ch != '\u202d' &&
                    ch != '\u202e' &&
                    ch != '\u2069' &&
                    ch != '\u202c')
                {
                    output.Append(ch);
                }
            }
            return output.ToString();
        }

        /// <summary>
        /// Linear search in the constant list, done once per character of each isolating run
        /// sequence.
        /// </summary>
        private static bool IsBracketTypeOpen(char ch)
        {
            return LeftBracketsList.IndexOf(ch) != -1;
        }

        private static bool IsBracketTypeClose(char ch)
        {
            return RightBracketsList.IndexOf(ch) != -1;
        }
        #endregion
        #region ConvertDigitsToArabic
        /// <summary>
        /// Wraps the StringBuilder overload for plain strings.
        /// </summary>
        public static string ConvertDigitsToArabic(string outputString, Stimulsoft.Form.Pdf.Export.Utils.StiArabicDigitsType digitsType)
        {
            var sb = new System.Text.StringBuilder(outputString);
            sb = ConvertDigitsToArabic(sb, digitsType);
            return sb.ToString();
        }

        /// <summary>
        /// Replaces ASCII digits in place and returns the same builder. '0'–'9' are shifted by
        /// 1584, plus 144 more for Eastern. Example: '5' (53) becomes 1637, or 1781 for Eastern.
        /// Other characters, including non-ASCII digits, are untouched.
        /// </summary>
        public static System.Text.StringBuilder ConvertDigitsToArabic(System.Text.StringBuilder outputString, Stimulsoft.Form.Pdf.Export.Utils.StiArabicDigitsType digitsType)
        {
            for (int i = 0; i < outputString.Length; i++)
            {
                int chr = outputString[i];
                if (chr >= '0' && chr <= '9')
                {
                    chr += 1584; //Arabic
                    if (digitsType == Utils.StiArabicDigitsType.Eastern)
                    {
                        chr += 144;
                    }
                    outputString[i] = (char)chr;
                }
            }
            return outputString;
        }
        #endregion
        #region Bidi_Types
        /// <summary>
        /// Lookup tables shared by all conversions, built once by the static constructor.
        /// </summary>
        private static class Bidi_Types
        {
            /// <summary>
            /// Bidi class byte per UTF-16 code unit, indexed by the unit's value and cast to
            /// BidiClass.
            /// </summary>
            public static byte[] BidiCharTypes;

            /// <summary>
            /// Mirror partner per UTF-16 unit, with 0 meaning none. Used for odd-level output and
            /// to find the opener that matches a closer.
            /// </summary>
            public static ushort[] MirrorChars;
            /// <summary>
            /// Rows indexed by code unit minus 0x500 for 0x05xx and 0x06xx and minus 0xF900 for
            /// 0xFBxx. Column 0 is the joining class; columns 1–4 hold the lone, last, first and
            /// middle forms as ConvertArabicHebrew uses them.
            /// </summary>
            public static ushort[,] ArabicTable;

            /// <summary>
            /// Rows of source sequence and replacement, applied in order by ConvertArabicHebrew.
            /// </summary>
            public static string[,] LigaturesTable;

            /// <summary>
            /// Row counts read by the copy loops; they must match the declared tables.
            /// </summary>
            private const int arabicTableSize = 97;
            private const int ligaturesTableSize = 40;

            /// <summary>
            /// Builds all four tables; the runtime runs it once, before the first access to any
            /// Bidi_Types member.
            /// </summary>
            static Bidi_Types()
            {
                #region BidiCharTypes
                var data = System.Convert.FromBase64String("eJzt3Yt6myAYgOF/022Rimm4/4udiijgATVq0vZ722XK6QdE6+qepHI+75+PexW43+s0Y5RSplGURVneemWbaGTWmvwuUDWrbMK38evyVdOZ263ZNDdZan4h7Kp8vLv+0JvAeN8vEmXW9MWCrovr3tXr8eJwy7yZ+cm6Y6K3yOov++1ayeYN+V7Uj1qzAnOl8jIPzodcJM/r77WmOti2b6mPj6ZQfoUu+ocbSZ1g7Mbw82uqnlSpDup5smGuNvKi5BLI1uubyLLmyuevgh/siQtPW3M4+jbBbQ+llgPsDz/EDxJGpaJUpRazN+jiu1fbkURzozLPx2/iDvM/LhWmhqOXJ+dfT8//lgE+0QGJaq9ryt74qCPuAdzY7SHoR6rT43c3ZM+IG56OFKWaI8bt2Xz+nWWYfC0nhtTi37C5s8m/Cp6rjx+vsmPDL7bVTLDeuXx1ILh8+dlRuWlDo3KJNmYX2l7xF4p2FcYZUZrXzkXDAC6yeUUPv5kQ4Nt7zGe96BTQevmkTecvZifzV4luAIabMi9VTV194uvLsN/8gmThaLzaEbO2g3Y3MkNKkNFMo3nba7VJmqmoXzTdlxvdjq7Q37V3eyvF52eXKAm2hl4d5jxD/9+hN2jodWZrC76u9nmmvx9dz9P78hhUVSXZ3M+Jx/3Xn3+//5bKPY73lGbWo32I3wazz/Nv9ZZ9/lIUdb4Mz2PsfkxNklmpEyFe8N0z4eBn+DCtdhBivyT85bEtYgu4La9SRzYyL1fEhxcjcoSF5s3htnciMFfdr5/KX3SbIIcy+HLCozY6hOJddffqG15eIWuWj7iGpC++b9nJfLUoIzj/lurNkR/OAEdx60nwVszEUTFTid9P6p9DZis51kIgc5Z18b8ymRWXenQbZk5fs1svXSuuMTlLszRFzvyfyic2fR2zguy1o+qW2Lu6ttB+Kt4buairySCpfAAAAAAAAAAAAFzMPEkAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAD+C2UdwgPMncvgIWek/4vWlTJJc4qIwE3T3x75MF9GHfmCpOXhW5zt+FPdp2ckCS2W+Njc498fLGW0AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACslemsV2Q+6V4l676d/HSpTkuOq4zfxzR/0t4WZKWgkgneuLQVv+9t/KamJqE0pdQvjjKmKOq/xShl+vg7x3g4kaoekKq71ijKoixvvW4QMmtdfqLQ2dqxKSWjjtjd/2GsGxo=")!;
                #endregion
                using var sourceBytes = new System.IO.MemoryStream();
                // DeflateStream reads raw deflate data, so the two leading bytes are not passed to
                // it.
                sourceBytes.Write(data, 2, data.Length - 2);
                sourceBytes.Seek(0, System.IO.SeekOrigin.Begin);
                using var decompressedStream = new System.IO.Compression.DeflateStream(sourceBytes, System.IO.Compression.CompressionMode.Decompress);

                // 65535 entries, one per code unit value below 0xFFFF.
                BidiCharTypes = new byte[65535];
                int totalRead = 0;
                // Read may return fewer bytes than requested, so reading loops until the table is
                // full or the stream ends; a short stream leaves the remaining entries 0, which is
                // class L.
                while (totalRead < BidiCharTypes.Length)
                {
                    int read = decompressedStream.Read(BidiCharTypes, totalRead, BidiCharTypes.Length - totalRead);
                    if (read == 0)
                    {
                        break;
                    }
                    totalRead += read;
                }

                // Each row: code point, joining class, then four forms; zero forms sit in columns
                // that their class never reads.
                ushort[,] arabicTableNative =
                {
                    #region ArabicTableNative
                                { 0x0621, 1, 0xFE80, 0x0000, 0x0000, 0x0000 },
                                { 0x0622, 2, 0xFE81, 0xFE82, 0x0000, 0x0000 },
                                { 0x0623, 2, 0xFE83, 0xFE84, 0x0000, 0x0000 },
                                { 0x0624, 2, 0xFE85, 0xFE86, 0x0000, 0x0000 },
                                { 0x0625, 2, 0xFE87, 0xFE88, 0x0000, 0x0000 },
                                { 0x0626, 3, 0xFE89, 0xFE8A, 0xFE8B, 0xFE8C },
                                { 0x0627, 2, 0xFE8D, 0xFE8E, 0x0000, 0x0000 },
                                { 0x0628, 3, 0xFE8F, 0xFE90, 0xFE91, 0xFE92 },
                                { 0x0629, 2, 0xFE93, 0xFE94, 0x0000, 0x0000 },
                                { 0x062A, 3, 0xFE95, 0xFE96, 0xFE97, 0xFE98 },
                                { 0x062B, 3, 0xFE99, 0xFE9A, 0xFE9B, 0xFE9C },
                                { 0x062C, 3, 0xFE9D, 0xFE9E, 0xFE9F, 0xFEA0 },
                                { 0x062D, 3, 0xFEA1, 0xFEA2, 0xFEA3, 0xFEA4 },
                                { 0x062E, 3, 0xFEA5, 0xFEA6, 0xFEA7, 0xFEA8 },
                                { 0x062F, 2, 0xFEA9, 0xFEAA, 0x0000, 0x0000 },
                                { 0x0630, 2, 0xFEAB, 0xFEAC, 0x0000, 0x0000 },
                                { 0x0631, 2, 0xFEAD, 0xFEAE, 0x0000, 0x0000 },
                                { 0x0632, 2, 0xFEAF, 0xFEB0, 0x0000, 0x0000 },
                                { 0x0633, 3, 0xFEB1, 0xFEB2, 0xFEB3, 0xFEB4 },
                                { 0x0634, 3, 0xFEB5, 0xFEB6, 0xFEB7, 0xFEB8 },
                                { 0x0635, 3, 0xFEB9, 0xFEBA, 0xFEBB, 0xFEBC },
                                { 0x0636, 3, 0xFEBD, 0xFEBE, 0xFEBF, 0xFEC0 },
                                { 0x0637, 3, 0xFEC1, 0xFEC2, 0xFEC3, 0xFEC4 },
                                { 0x0638, 3, 0xFEC5, 0xFEC6, 0xFEC7, 0xFEC8 },
                                { 0x0639, 3, 0xFEC9, 0xFECA, 0xFECB, 0xFECC },
                                { 0x063A, 3, 0xFECD, 0xFECE, 0xFECF, 0xFED0 },
                                { 0x0641, 3, 0xFED1, 0xFED2, 0xFED3, 0xFED4 },
                                { 0x0642, 3, 0xFED5, 0xFED6, 0xFED7, 0xFED8 },
                                { 0x0643, 3, 0xFED9, 0xFEDA, 0xFEDB, 0xFEDC },
                                { 0x0644, 3, 0xFEDD, 0xFEDE, 0xFEDF, 0xFEE0 },
                                { 0x0645, 3, 0xFEE1, 0xFEE2, 0xFEE3, 0xFEE4 },
                                { 0x0646, 3, 0xFEE5, 0xFEE6, 0xFEE7, 0xFEE8 },
                                { 0x0647, 3, 0xFEE9, 0xFEEA, 0xFEEB, 0xFEEC },
                                { 0x0648, 2, 0xFEED, 0xFEEE, 0x0000, 0x0000 },
                                { 0x0649, 3, 0xFEEF, 0xFEF0, 0xFBE8, 0xFBE9 },
                                { 0x064A, 3, 0xFEF1, 0xFEF2, 0xFEF3, 0xFEF4 },
                                { 0x0671, 2, 0xFB50, 0xFB51, 0x0000, 0x0000 },
                                { 0x0677, 2, 0xFBDD, 0x0677, 0x0000, 0x0000 },
                                { 0x0679, 3, 0xFB66, 0xFB67, 0xFB68, 0xFB69 },
                                { 0x067A, 3, 0xFB5E, 0xFB5F, 0xFB60, 0xFB61 },
                                { 0x067B, 3, 0xFB52, 0xFB53, 0xFB54, 0xFB55 },
                                { 0x067E, 3, 0xFB56, 0xFB57, 0xFB58, 0xFB59 },
                                { 0x067F, 3, 0xFB62, 0xFB63, 0xFB64, 0xFB65 },
                                { 0x0680, 3, 0xFB5A, 0xFB5B, 0xFB5C, 0xFB5D },
                                { 0x0683, 3, 0xFB76, 0xFB77, 0xFB78, 0xFB79 },
                                { 0x0684, 3, 0xFB72, 0xFB73, 0xFB74, 0xFB75 },
                                { 0x0686, 3, 0xFB7A, 0xFB7B, 0xFB7C, 0xFB7D },
                                { 0x0687, 3, 0xFB7E, 0xFB7F, 0xFB80, 0xFB81 },
                                { 0x0688, 2, 0xFB88, 0xFB89, 0x0000, 0x0000 },
                                { 0x068C, 2, 0xFB84, 0xFB85, 0x0000, 0x0000 },
                                { 0x068D, 2, 0xFB82, 0xFB83, 0x0000, 0x0000 },
                                { 0x068E, 2, 0xFB86, 0xFB87, 0x0000, 0x0000 },
                                { 0x0691, 2, 0xFB8C, 0xFB8D, 0x0000, 0x0000 },
                                { 0x0698, 2, 0xFB8A, 0xFB8B, 0x0000, 0x0000 },
                                { 0x06A4, 3, 0xFB6A, 0xFB6B, 0xFB6C, 0xFB6D },
                                { 0x06A6, 3, 0xFB6E, 0xFB6F, 0xFB70, 0xFB71 },
                                { 0x06A9, 3, 0xFB8E, 0xFB8F, 0xFB90, 0xFB91 },
                                { 0x06AD, 3, 0xFBD3, 0xFBD4, 0xFBD5, 0xFBD6 },
                                { 0x06AF, 3, 0xFB92, 0xFB93, 0xFB94, 0xFB95 },
                                { 0x06B1, 3, 0xFB9A, 0xFB9B, 0xFB9C, 0xFB9D },
                                { 0x06B3, 3, 0xFB96, 0xFB97, 0xFB98, 0xFB99 },
                                { 0x06BA, 2, 0xFB9E, 0xFB9F, 0x0000, 0x0000 },
                                { 0x06BB, 3, 0xFBA0, 0xFBA1, 0xFBA2, 0xFBA3 },
                                { 0x06BE, 3, 0xFBAA, 0xFBAB, 0xFBAC, 0xFBAD },
                                { 0x06C0, 2, 0xFBA4, 0xFBA5, 0x0000, 0x0000 },
                                { 0x06C1, 3, 0xFBA6, 0xFBA7, 0xFBA8, 0xFBA9 },
                                { 0x06C5, 2, 0xFBE0, 0xFBE1, 0x0000, 0x0000 },
                                { 0x06C6, 2, 0xFBD9, 0xFBDA, 0x0000, 0x0000 },
                                { 0x06C7, 2, 0xFBD7, 0xFBD8, 0x0000, 0x0000 },
                                { 0x06C8, 2, 0xFBDB, 0xFBDC, 0x0000, 0x0000 },
                                { 0x06C9, 2, 0xFBE2, 0xFBE3, 0x0000, 0x0000 },
                                { 0x06CB, 2, 0xFBDE, 0xFBDF, 0x0000, 0x0000 },
                                { 0x06CC, 3, 0xFBFC, 0xFBFD, 0xFBFE, 0xFBFF },
                                { 0x06D0, 3, 0xFBE4, 0xFBE5, 0xFBE6, 0xFBE7 },
                                { 0x06D2, 2, 0xFBAE, 0xFBAF, 0x0000, 0x0000 },
                                { 0x06D3, 2, 0xFBB0, 0xFBB1, 0x0000, 0x0000 },
                                { 0x064B, 3, 0x064B, 0x064B, 0x064B, 0x064B },
                                { 0x064C, 3, 0x064C, 0x064C, 0x064C, 0x064C },
                                { 0x064D, 3, 0x064D, 0x064D, 0x064D, 0x064D },
                                { 0x064E, 3, 0x064E, 0x064E, 0x064E, 0x064E },
                                { 0x064F, 3, 0x064F, 0x064F, 0x064F, 0x064F },
                                { 0x0650, 3, 0x0650, 0x0650, 0x0650, 0x0650 },
                                { 0x0651, 3, 0x0651, 0x0651, 0x0651, 0x0651 },
                                { 0x0652, 3, 0x0652, 0x0652, 0x0652, 0x0652 },
                                { 0x0653, 3, 0x0653, 0x0653, 0x0653, 0x0653 },
                                { 0x0654, 3, 0x0654, 0x0654, 0x0654, 0x0654 },
                                { 0x0655, 3, 0x0655, 0x0655, 0x0655, 0x0655 },
                                { 0x0656, 3, 0x0656, 0x0656, 0x0656, 0x0656 },
                                { 0x0657, 3, 0x0657, 0x0657, 0x0657, 0x0657 },
                                { 0x0658, 3, 0x0658, 0x0658, 0x0658, 0x0658 },
                                { 0x0659, 3, 0x0659, 0x0659, 0x0659, 0x0659 },
                                { 0x065A, 3, 0x065A, 0x065A, 0x065A, 0x065A },
                                { 0x065B, 3, 0x065B, 0x065B, 0x065B, 0x065B },
                                { 0x065C, 3, 0x065C, 0x065C, 0x065C, 0x065C },
                                { 0x065D, 3, 0x065D, 0x065D, 0x065D, 0x065D },
                                { 0x065E, 3, 0x065E, 0x065E, 0x065E, 0x065E },
                                { 0x065F, 3, 0x065F, 0x065F, 0x065F, 0x065F }
                    #endregion
                };

                // 768 rows cover offsets 0x000–0x2FF: 0x05xx and 0x06xx map to 0x000–0x1FF, and
                // 0xFBxx to 0x200–0x2FF. Row 0 is never filled, so characters outside these ranges
                // read class 0.
                ArabicTable = new ushort[768, 5];

                for (int index = 0; index < arabicTableSize; index++)
                {
                    // Example: 0x0628 lands in row 0x128 with class 3 and forms 0xFE8F, 0xFE90,
                    // 0xFE91 and 0xFE92.
                    uint number = arabicTableNative[index, 0] - 0x500u;
                    ArabicTable[number, 0] = arabicTableNative[index, 1];
                    ArabicTable[number, 1] = arabicTableNative[index, 2];
                    ArabicTable[number, 2] = arabicTableNative[index, 3];
                    ArabicTable[number, 3] = arabicTableNative[index, 4];
                    ArabicTable[number, 4] = arabicTableNative[index, 5];
                }

                // Units 0x0590–0x05FF become class 1 whose lone form is the unit itself, so
                // shaping writes them back unchanged through the class-1 path.
                for (ushort index = 0x0590; index <= 0x05FF; index++)
                {
                    ArabicTable[index - 0x500, 0] = 0x0001;
                    ArabicTable[index - 0x500, 1] = index;
                }

                // Same for 0xFB1D–0xFB4F, stored at rows 0x21D–0x24F.
                for (ushort index = 0xFB1D; index <= 0xFB4F; index++)
                {
                    ArabicTable[index - 0xF900, 0] = 0x0001;
                    ArabicTable[index - 0xF900, 1] = index;
                }

                // Each row pairs a source sequence with the text that replaces it.
                string[,] ligaturesTableNative =
                {
                    {"ﻟﺂ", "ﻵ"},
                    {"ﻠﺂ", "ﻶ"},
                    {"ﻟﺄ", "ﻷ"},
                    {"ﻠﺄ", "ﻸ"},
                    {"ﻟﺈ", "ﻹ"},
                    {"ﻠﺈ", "ﻺ"},
                    {"ﻟﺎ", "ﻻ"},
                    {"ﻠﺎ", "ﻼ"},
                    {"שׁ", "שׁ"},
                    {"שׂ", "שׂ"},
                    {"שּׁ", "שּׁ"},
                    {"שּׂ", "שּׂ"},
                    {"אַ", "אַ"},
                    {"אָ", "אָ"},
                    {"אּ", "אּ"},
                    {"בּ", "בּ"},
                    {"גּ", "גּ"},
                    {"דּ", "דּ"},
                    {"הּ", "הּ"},
                    {"וּ", "וּ"},
                    {"זּ", "זּ"},
                    {"טּ", "טּ"},
                    {"יּ", "יּ"},
                    {"ךּ", "ךּ"},
                    {"כּ", "כּ"},
                    {"לּ", "לּ"},
                    {"מּ", "מּ"},
                    {"נּ", "נּ"},
                    {"סּ", "סּ"},
                    {"ףּ", "ףּ"},
                    {"פּ", "פּ"},
                    {"צּ", "צּ"},
                    {"קּ", "קּ"},
                    {"רּ", "רּ"},
                    {"שּ", "שּ"},
                    {"תּ", "תּ"},
                    {"וֹ", "וֹ"},
                    {"בֿ", "בֿ"},
                    {"כֿ", "כֿ"},
                    {"פֿ", "פֿ"},
                };

                // Copy of the rows declared above, sized to ligaturesTableSize.
                LigaturesTable = new string[40, 2];

                for (int j = 0; j < ligaturesTableSize; j++)
                {
                    LigaturesTable[j, 0] = ligaturesTableNative[j, 0];
                    LigaturesTable[j, 1] = ligaturesTableNative[j, 1];
                }

                // Full 65536-entry table, so any char can index it; unlisted characters stay 0.
                MirrorChars = new ushort[65536];
                #region MirrorChars
                MirrorChars['('] = ')';
                MirrorChars[')'] = '(';
                MirrorChars['<'] = '>';
                MirrorChars['>'] = '<';
                MirrorChars['['] = ']';
                MirrorChars[']'] = '[';
                MirrorChars['{'] = '}';
                MirrorChars['}'] = '{';
                MirrorChars['«'] = '»';
                MirrorChars['»'] = '«';
                MirrorChars['‹'] = '›';
                MirrorChars['›'] = '‹';
                MirrorChars['⁅'] = '⁆';
                MirrorChars['⁆'] = '⁅';
                MirrorChars['⁽'] = '⁾';
                MirrorChars['⁾'] = '⁽';
                MirrorChars['₍'] = '₎';
                MirrorChars['₎'] = '₍';
                MirrorChars['∈'] = '∋';
                MirrorChars['∉'] = '∌';
                MirrorChars['∊'] = '∍';
                MirrorChars['∋'] = '∈';
                MirrorChars['∌'] = '∉';
                MirrorChars['∍'] = '∊';
                MirrorChars['∕'] = '⧵';
                MirrorChars['∼'] = '∽';
                MirrorChars['∽'] = '∼';
                MirrorChars['\u2243'] = '\u22cd';
                MirrorChars['≒'] = '≓';
                MirrorChars['≓'] = '≒';
                MirrorChars['≔'] = '≕';
                MirrorChars['≕'] = '≔';
                MirrorChars['≤'] = '≥';
                MirrorChars['≥'] = '≤';
                MirrorChars['≦'] = '≧';
                MirrorChars['≧'] = '≦';
                MirrorChars['≨'] = '≩';
                MirrorChars['≩'] = '≨';
                MirrorChars['≪'] = '≫';
                MirrorChars['≫'] = '≪';
                MirrorChars['≮'] = '≯';
                MirrorChars['≯'] = '≮';
                MirrorChars['≰'] = '≱';
                MirrorChars['≱'] = '≰';
                MirrorChars['≲'] = '≳';
                MirrorChars['≳'] = '≲';
                MirrorChars['≴'] = '≵';
                MirrorChars['≵'] = '≴';
                MirrorChars['≶'] = '≷';
                MirrorChars['≷'] = '≶';
                MirrorChars['≸'] = '≹';
                MirrorChars['≹'] = '≸';
                MirrorChars['≺'] = '≻';
                MirrorChars['≻'] = '≺';
                MirrorChars['≼'] = '≽';
                MirrorChars['≽'] = '≼';
                MirrorChars['≾'] = '≿';
                MirrorChars['≿'] = '≾';
                MirrorChars['⊀'] = '⊁';
                MirrorChars['⊁'] = '⊀';
                MirrorChars['⊂'] = '⊃';
                MirrorChars['⊃'] = '⊂';
                MirrorChars['⊄'] = '⊅';
                MirrorChars['⊅'] = '⊄';
                MirrorChars['⊆'] = '⊇';
                MirrorChars['⊇'] = '⊆';
                MirrorChars['⊈'] = '⊉';
                MirrorChars['⊉'] = '⊈';
                MirrorChars['⊊'] = '⊋';
                MirrorChars['⊋'] = '⊊';
                MirrorChars['⊏'] = '⊐';
                MirrorChars['⊐'] = '⊏';
                MirrorChars['⊑'] = '⊒';
                MirrorChars['⊒'] = '⊑';
                MirrorChars['\u2298'] = '\u29b8';
                MirrorChars['⊣'] = '⊢';
                MirrorChars['⊢'] = '⊣';
                MirrorChars['\u22a6'] = '\u2ade';
                MirrorChars['\u22a8'] = '\u2ae4';
                MirrorChars['\u22a9'] = '\u2ae3';
                MirrorChars['\u22ab'] = '\u2ae5';
                MirrorChars['⊰'] = '⊱';
                MirrorChars['⊱'] = '⊰';
                MirrorChars['⊲'] = '⊳';
                MirrorChars['⊳'] = '⊲';
                MirrorChars['⊴'] = '⊵';
                MirrorChars['⊵'] = '⊴';
                MirrorChars['\u22b6'] = '\u22b7';
                MirrorChars['\u22b7'] = '\u22b6';
                MirrorChars['⋉'] = '⋊';
                MirrorChars['⋊'] = '⋉';
                MirrorChars['⋋'] = '⋌';
                MirrorChars['⋌'] = '⋋';
                MirrorChars['\u22cd'] = '\u2243';
                MirrorChars['⋐'] = '⋑';
                MirrorChars['⋑'] = '⋐';
                MirrorChars['⋖'] = '⋗';
                MirrorChars['⋗'] = '⋖';
                MirrorChars['⋘'] = '⋙';
                MirrorChars['⋙'] = '⋘';
                MirrorChars['⋚'] = '⋛';
                MirrorChars['⋛'] = '⋚';
                MirrorChars['⋜'] = '⋝';
                MirrorChars['⋝'] = '⋜';
                MirrorChars['⋞'] = '⋟';
                MirrorChars['⋟'] = '⋞';
                MirrorChars['⋠'] = '⋡';
                MirrorChars['⋡'] = '⋠';
                MirrorChars['⋢'] = '⋣';
                MirrorChars['⋣'] = '⋢';
                MirrorChars['⋤'] = '⋥';
                MirrorChars['⋥'] = '⋤';
                MirrorChars['⋦'] = '⋧';
                MirrorChars['⋧'] = '⋦';
                MirrorChars['⋨'] = '⋩';
                MirrorChars['⋩'] = '⋨';
                MirrorChars['⋪'] = '⋫';
                MirrorChars['⋫'] = '⋪';
                MirrorChars['⋬'] = '⋭';
                MirrorChars['⋭'] = '⋬';
                MirrorChars['⋰'] = '⋱';
                MirrorChars['\u22f1'] = '\u22f0';
                MirrorChars['⋲'] = '⋺';
                MirrorChars['\u22f3'] = '\u22fb';
                MirrorChars['\u22f4'] = '\u22fc';
                MirrorChars['\u22f6'] = '\u22fd';
                MirrorChars['\u22f7'] = '\u22fe';
                MirrorChars['⋺'] = '⋲';
                MirrorChars['\u22fb'] = '\u22f3';
                MirrorChars['\u22fc'] = '\u22f4';
                MirrorChars['\u22fd'] = '\u22f6';
                MirrorChars['\u22fe'] = '\u22f7';
                MirrorChars['⌈'] = '⌉';
                MirrorChars['⌉'] = '⌈';
                MirrorChars['⌊'] = '⌋';
                MirrorChars['⌋'] = '⌊';
                MirrorChars['\u2329'] = '\u232a';
                MirrorChars['\u232a'] = '\u2329';
                MirrorChars['❨'] = '❩';
                MirrorChars['❩'] = '❨';
                MirrorChars['❪'] = '❫';
                MirrorChars['❫'] = '❪';
                MirrorChars['❬'] = '❭';
                MirrorChars['❭'] = '❬';
                MirrorChars['❮'] = '❯';
                MirrorChars['❯'] = '❮';
                MirrorChars['❰'] = '❱';
                MirrorChars['❱'] = '❰';
                MirrorChars['❲'] = '❳';
                MirrorChars['❳'] = '❲';
                MirrorChars['❴'] = '❵';
                MirrorChars['❵'] = '❴';
                MirrorChars['\u27d5'] = '\u27d6';
                MirrorChars['\u27d6'] = '\u27d5';
                MirrorChars['\u27dd'] = '\u27de';
                MirrorChars['\u27de'] = '\u27dd';
                MirrorChars['\u27e2'] = '\u27e3';
                MirrorChars['\u27e3'] = '\u27e2';
                MirrorChars['\u27e4'] = '\u27e5';
                MirrorChars['\u27e5'] = '\u27e4';
                MirrorChars['⟦'] = '⟧';
                MirrorChars['⟧'] = '⟦';
                MirrorChars['⟨'] = '⟩';
                MirrorChars['⟩'] = '⟨';
                MirrorChars['⟪'] = '⟫';
                MirrorChars['⟫'] = '⟪';
                MirrorChars['⦃'] = '⦄';
                MirrorChars['⦄'] = '⦃';
                MirrorChars['⦅'] = '⦆';
                MirrorChars['⦆'] = '⦅';
                MirrorChars['\u2987'] = '\u2988';
                MirrorChars['\u2988'] = '\u2987';
                MirrorChars['⦉'] = '⦊';
                MirrorChars['⦊'] = '⦉';
                MirrorChars['⦋'] = '⦌';
                MirrorChars['⦌'] = '⦋';
                MirrorChars['\u298d'] = '\u2990';
                MirrorChars['\u298e'] = '\u298f';
                MirrorChars['\u298f'] = '\u298e';
                MirrorChars['\u2990'] = '\u298d';
                MirrorChars['⦑'] = '⦒';
                MirrorChars['⦒'] = '⦑';
                MirrorChars['⦓'] = '⦔';
                MirrorChars['⦔'] = '⦓';
                MirrorChars['⦕'] = '⦖';
                MirrorChars['⦖'] = '⦕';
                MirrorChars['⦗'] = '⦘';
                MirrorChars['⦘'] = '⦗';
                MirrorChars['\u29b8'] = '\u2298';
                MirrorChars['\u29c0'] = '\u29c1';
                MirrorChars['\u29c1'] = '\u29c0';
                MirrorChars['\u29c4'] = '\u29c5';
                MirrorChars['\u29c5'] = '\u29c4';
                MirrorChars['⧏'] = '⧐';
                MirrorChars['⧐'] = '⧏';
                MirrorChars['⧑'] = '⧒';
                MirrorChars['⧒'] = '⧑';
                MirrorChars['⧔'] = '⧕';
                MirrorChars['⧕'] = '⧔';
                MirrorChars['\u29d8'] = '\u29d9';
                MirrorChars['\u29d9'] = '\u29d8';
                MirrorChars['\u29da'] = '\u29db';
                MirrorChars['\u29db'] = '\u29da';
                MirrorChars['\u29f5'] = '\u2215';
                MirrorChars['\u29f8'] = '\u29f9';
                MirrorChars['\u29f9'] = '\u29f8';
                MirrorChars['⧼'] = '⧽';
                MirrorChars['⧽'] = '⧼';
                MirrorChars['\u2a2b'] = '\u2a2c';
                MirrorChars['\u2a2c'] = '\u2a2b';
                MirrorChars['\u2a2d'] = '\u2a2c';
                MirrorChars['\u2a2e'] = '\u2a2d';
                MirrorChars['\u2a34'] = '\u2a35';
                MirrorChars['\u2a35'] = '\u2a34';
                MirrorChars['\u2a3c'] = '\u2a3d';
                MirrorChars['\u2a3d'] = '\u2a3c';
                MirrorChars['⩤'] = '⩥';
                MirrorChars['⩥'] = '⩤';
                MirrorChars['\u2a79'] = '\u2a7a';
                MirrorChars['\u2a7a'] = '\u2a79';
                MirrorChars['\u2a7d'] = '\u2a7e';
                MirrorChars['\u2a7e'] = '\u2a7d';
                MirrorChars['\u2a7f'] = '\u2a80';
                MirrorChars['\u2a80'] = '\u2a7f';
                MirrorChars['\u2a81'] = '\u2a82';
                MirrorChars['\u2a82'] = '\u2a81';
                MirrorChars['\u2a83'] = '\u2a84';
                MirrorChars['\u2a84'] = '\u2a83';
                MirrorChars['\u2a8b'] = '\u2a8c';
                MirrorChars['\u2a8c'] = '\u2a8b';
                MirrorChars['\u2a91'] = '\u2a92';
                MirrorChars['\u2a92'] = '\u2a91';
                MirrorChars['\u2a93'] = '\u2a94';
                MirrorChars['\u2a94'] = '\u2a93';
                MirrorChars['\u2a95'] = '\u2a96';
                MirrorChars['\u2a96'] = '\u2a95';
                MirrorChars['\u2a97'] = '\u2a98';
                MirrorChars['\u2a98'] = '\u2a97';
                MirrorChars['\u2a99'] = '\u2a9a';
                MirrorChars['\u2a9a'] = '\u2a99';
                MirrorChars['\u2a9b'] = '\u2a9c';
                MirrorChars['\u2a9c'] = '\u2a9b';
                MirrorChars['\u2aa1'] = '\u2aa2';
                MirrorChars['\u2aa2'] = '\u2aa1';
                MirrorChars['⪦'] = '⪧';
                MirrorChars['⪧'] = '⪦';
                MirrorChars['⪨'] = '⪩';
                MirrorChars['⪩'] = '⪨';
                MirrorChars['⪪'] = '⪫';
                MirrorChars['⪫'] = '⪪';
                MirrorChars['⪬'] = '⪭';
                MirrorChars['⪭'] = '⪬';
                MirrorChars['⪯'] = '⪰';
                MirrorChars['⪰'] = '⪯';
                MirrorChars['\u2ab3'] = '\u2ab4';
                MirrorChars['\u2ab4'] = '\u2ab3';
                MirrorChars['⪻'] = '⪼';
                MirrorChars['⪼'] = '⪻';
                MirrorChars['\u2abd'] = '\u2abe';
                MirrorChars['\u2abe'] = '\u2abd';
                MirrorChars['\u2abf'] = '\u2ac0';
                MirrorChars['\u2ac0'] = '\u2abf';
                MirrorChars['\u2ac1'] = '\u2ac2';
                MirrorChars['\u2ac2'] = '\u2ac1';
                MirrorChars['\u2ac3'] = '\u2ac4';
                MirrorChars['\u2ac4'] = '\u2ac3';
                MirrorChars['⫅'] = '⫆';
                MirrorChars['⫆'] = '⫅';
                MirrorChars['⫍'] = '⫎';
                MirrorChars['⫎'] = '⫍';
                MirrorChars['⫏'] = '⫐';
                MirrorChars['⫐'] = '⫏';
                MirrorChars['⫑'] = '⫒';
                MirrorChars['⫒'] = '⫑';
                MirrorChars['⫔'] = '⫓';
                MirrorChars['⫓'] = '⫔';
                MirrorChars['⫕'] = '⫖';
                MirrorChars['⫖'] = '⫕';
                MirrorChars['\u2ade'] = '\u22a6';
                MirrorChars['\u2ae3'] = '\u22a9';
                MirrorChars['\u2ae4'] = '\u22a8';
                MirrorChars['\u2ae5'] = '\u22ab';
                MirrorChars['\u2aec'] = '\u2aed';
                MirrorChars['\u2aed'] = '\u2aec';
                MirrorChars['⫷'] = '⫸';
                MirrorChars['⫸'] = '⫷';
                MirrorChars['⫹'] = '⫺';
                MirrorChars['⫺'] = '⫹';
                MirrorChars['\u3008'] = '\u3009';
                MirrorChars['\u3009'] = '\u3008';
                MirrorChars['《'] = '》';
                MirrorChars['\u300b'] = '\u300a';
                MirrorChars['「'] = '」';
                MirrorChars['\u300d'] = '\u300c';
                MirrorChars['『'] = '』';
                MirrorChars['\u300f'] = '\u300e';
                MirrorChars['【'] = '】';
                MirrorChars['\u3011'] = '\u3010';
                MirrorChars['〔'] = '〕';
                MirrorChars['\u3015'] = '\u3014';
                MirrorChars['〖'] = '〗';
                MirrorChars['\u3017'] = '\u3016';
                MirrorChars['〘'] = '〙';
                MirrorChars['\u3019'] = '\u3018';
                MirrorChars['〚'] = '〛';
                MirrorChars['\u301b'] = '\u301a';
                MirrorChars['（'] = '）';
                MirrorChars['\uff09'] = '\uff08';
                MirrorChars['\uff1c'] = '\uff1e';
                MirrorChars['\uff1e'] = '\uff1c';
                MirrorChars['［'] = '］';
                MirrorChars['\uff3d'] = '\uff3b';
                MirrorChars['｛'] = '｝';
                MirrorChars['\uff5d'] = '\uff5b';
                MirrorChars['｟'] = '｠';
                MirrorChars['\uff60'] = '\uff5f';
                MirrorChars['｢'] = '｣';
                MirrorChars['\uff63'] = '\uff62';
                #endregion
            }
            #region GetArabicTableValue
            /// <summary>
            /// Returns one column of the row for sym. Characters outside 0x05xx, 0x06xx and 0xFBxx
            /// use row 0, which is all zeros, so their class is 0. Example: 0xFB1D reads row 0x21D.
            /// </summary>
            internal static ushort GetArabicTableValue(int sym, int column = 0)
            {
                int tableIndex = 0;
                // 1280 equals 0x500, the same offset used when the table was filled.
                if ((sym & 0xFF00) == 0x500 || (sym & 0xFF00) == 0x600)
                {
                    tableIndex = sym - 1280;
                }

                if ((sym & 0xFF00) == 0xFB00)
                {
                    tableIndex = sym - 0xF900;
                }
                return ArabicTable[tableIndex, column];
            }
            #endregion
        }
        #endregion
        /// <summary>
        /// One directional stack entry: the level of the embedding or isolate, its forced type (ON
        /// for none), and whether an isolate initiator opened it.
        /// </summary>
        private struct DirectionalStatus
        {
            /// <summary>
            /// Holds this entry's embedding level, not only the paragraph's.
            /// </summary>
            internal byte paragraphEmbeddingLevel;
            internal byte directionalOverrideStatus;
            internal bool directionalIsolateStatus;
        }
        /// <summary>
        /// Working state for one isolating run sequence. The extension methods mutate types in
        /// place and fill resolvedLevels; ApplyTypesAndLevels then writes both back through
        /// indexes.
        /// </summary>
        private class IsolatingRunSequence
        {
            public byte level;
            /// <summary>
            /// sos and eos are L or R, standing in for the types just outside the sequence.
            /// </summary>
            public BidiClass sos;
            public BidiClass eos;
            public int length;
            /// <summary>
            /// Original text positions of the sequence, in order; they are not contiguous when an
            /// isolate's content was skipped.
            /// </summary>
            public int[] indexes = null!;
            public byte[] types = null!;
            public byte[] resolvedLevels = null!;
            /// <summary>
            /// ComputeIsolatingRunSequence fills every field except resolvedLevels, which
            /// ResolveImplicit sets.
            /// </summary>
            public IsolatingRunSequence(byte paragraphEmbeddingLevel, System.Collections.Generic.List<int> runIndexList, byte[] types, byte[] levels)
            {
                ComputeIsolatingRunSequence(this, paragraphEmbeddingLevel, runIndexList, types, levels);
            }
        }
    }
}
