/*
 * Turns text into PDF content-stream operators and appends the resulting bytes to a caller's list.
 * RenderText takes plain text, measures it with the font's width table, wraps it at word-break
 * characters, aligns it vertically and horizontally, and writes one text object with a relative Td
 * move per line, optional TJ justification, synthetic bold and underlines. RenderText2 takes runs
 * already laid out by the HTML text renderer and places each run on its own, stretching glyph
 * spacing to the layout width and adding background, underline, strikeout, synthetic italic and
 * bold. Both read the shared StiPdfFonts state: RenderTextFont and RenderText2 set CurrentFont,
 * and RenderText names that font in its Tf operator.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Fonts.Structures;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.HTMLParser;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.TextRenderer;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.Utils;
using RectangleD = Stimulsoft.Base.Drawing.RectangleD;
using StiTextOptions = Stimulsoft.Base.Drawing.StiTextOptions;
using Stimulsoft.Form.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Fonts
{
    /// <summary>
    /// Static helper with no instance state; every call writes into a private MemoryStream and
    /// copies the finished bytes into the caller's list at the end.
    /// </summary>
    internal class StiPdfTextRender
    {
        #region Fields
        /// <summary>
        /// Shear factor for synthetic italic: RenderText2 puts it in the c element of the text
        /// matrix, so x moves right by 0.325 of y.
        /// </summary>
        private const float italicAngleTanValue = 0.325f;
        /// <summary>
        /// Default number of decimals for numbers written into the content stream.
        /// </summary>
        private const int precision_digits_font = 3;

        /// <summary>
        /// Shared static setting. RenderText2 passes it to StiTextRenderer only when it measures
        /// text through a Graphics object rather than through the HTML output renderer.
        /// </summary>
        internal static StiTextOptions TextOptions { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Rounds to three decimals and prints in "G" format. Commas become dots, so a culture that
        /// uses a comma as decimal separator still yields valid PDF numbers, e.g. 12.34567 -&gt;
        /// "12.346".
        /// </summary>
        private static string ConvertToString(decimal Value)
        {
            int precision = precision_digits_font;
            return Math.Round(Value, precision).ToString("G").Replace(",", ".");
        }

        /// <summary>
        /// Same as the overload above but with a caller-chosen precision; the text matrix uses 7
        /// digits for its rotation terms and 6 for its translation terms.
        /// </summary>
        private static string ConvertToString(decimal Value, int precision)
        {
            return Math.Round(Value, precision).ToString("G").Replace(",", ".");
        }

        /// <summary>
        /// Escapes a string for a PDF literal string: parentheses and backslash get a leading
        /// backslash, and CR, LF, backspace and form feed become \r, \n, \b and \f. For example,
        /// "a(b" becomes "a\(b". A null input yields an empty string.
        /// </summary>
        private static string ConvertToEscapeSequence(string value)
        {
            // The two strings are parallel: the character at position n in charsToEscape is
            // written as a backslash plus the character at position n in replacedChars.
            string charsToEscape = "()\\\r\n\b\f";
            string replacedChars = "()\\rnbf";

            if (value == null)
                return "";

            bool isEscape;
            string result = string.Empty;
            for (int index = 0; index < value.Length; index++)
            {
                isEscape = false;

                for (int tempIndex = 0; tempIndex < charsToEscape.Length; tempIndex++)
                {
                    if (value[index] == charsToEscape[tempIndex])
                    {
                        result += "\\" + replacedChars[tempIndex];
                        isEscape = true;
                        break;
                    }
                }

                if (!isEscape)
                    result = result + value[index];
            }

            return result;
        }

        /// <summary>
        /// Decides whether a line may break before position index. A break is allowed at the
        /// character itself when it is in the range 0x3000 to 0xD7AF, is whitespace other than the
        /// no-break space (160), or is an opening parenthesis or brace. A break is also allowed
        /// after a character from the set ! % ) } - ?, so "a-b" can break before "b".
        /// </summary>
        private static bool IsWordWrapSymbol(StringBuilder sb, int index)
        { 
            char c = sb[index];
            if ((c >= 0x3000 && c <= 0xD7AF) || (char.IsWhiteSpace(c) && c != (char)160) || c == '(' || c == '{')
            {
                return true;
            }
            // Index 0 has no previous character, so only the first test can mark it.
            if (index > 0)
            {
                switch (sb[index - 1])
                {
                    case '!':
                    case '%':
                    case ')':
                    case '}':
                    case '-':
                    case '?':
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same escaping as ConvertToEscapeSequence but also turns tab into \t. RenderText2 uses it
        /// for single characters in non-Unicode runs, building the result in a StringBuilder.
        /// </summary>
        private static string ConvertToEscapeSequencePlusTabs(string value)
        {
            string charsToEscape = "()\\\r\n\t\b\f";
            string replacedChars = "()\\rntbf";

            if (value == null)
                return string.Empty;

            bool isEscape;
            StringBuilder result = new StringBuilder();

            for (int index = 0; index < value.Length; index++)
            {
                isEscape = false;

                for (int tempIndex = 0; tempIndex < charsToEscape.Length; tempIndex++)
                {
                    if (value[index] == charsToEscape[tempIndex])
                    {
                        result.Append("\\" + replacedChars[tempIndex]);
                        isEscape = true;
                        break;
                    }
                }

                if (!isEscape)
                    result.Append(value[index]);
            }

            return result.ToString();
        }
        #endregion

        /// <summary>
        /// Makes mFont the font that later text operators use: it looks up or assigns the font
        /// number in pdfFont and stores it in CurrentFont, which RenderText writes into its Tf
        /// operator. A null font leaves CurrentFont unchanged. The data list is not touched.
        /// </summary>
        internal static void RenderTextFont(Font mFont, StiPdfFonts pdfFont, List<byte> data)
        {
            if (mFont != null)
            {
                int currFontIndex = pdfFont.GetFontNumber(mFont);
                pdfFont.CurrentFont = currFontIndex;
            }
        }
                
        #region Fields
        /// <summary>
        /// Multiplies margins and run positions; 0.75 maps the source units to the values written
        /// into the PDF.
        /// </summary>
        private static readonly decimal hiToTwips = 0.75m;
        /// <summary>
        /// Stroke width of synthetic bold as a fraction of the font size, e.g. 0.031 * 10 pt =
        /// 0.31.
        /// </summary>
        private static readonly decimal boldFontStrokeWidthValue = 0.031m;
        /// <summary>
        /// Multiplies every font size and metric; at 1.0 it leaves them unchanged.
        /// </summary>
        private static readonly decimal fontCorrectValue = 1.0m;
        #endregion

        /// <summary>
        /// Writes plain text into rect. rect.Y is the bottom edge in PDF's upward y axis, because
        /// line baselines are stacked upward from rectY. Lines are wrapped when wordWrap is set,
        /// positioned by vertAlignment only when needVerticalAlignment is set (otherwise
        /// alignCenter chooses between two fixed offsets), and drawn in TextColor with mFont. mFont
        /// must not be null, because its size is read without a null check. With onlyText set, no
        /// clip is written and positions are relative to the rectangle's origin.
        /// </summary>
        internal static void RenderText(
            StiPdfPage page, StiPadding margin, string text, StiTextHorAlignment mTextHorAlign, Color TextColor, Font mFont,
            StiRectangleD rect, bool wordWrap, bool onlyText, bool alignCenter, StiPdfFonts pdfFont,
            List<byte> byteData,
            StiVertAlignment vertAlignment = StiVertAlignment.Top, bool needVerticalAlignment = false, bool needTransparency = false)
        {
            // Null, empty or whitespace-only text writes nothing, not even the clip save and
            // restore.
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            bool rightToLeft = false;
            bool needTruncateText = false;

            int lineCount = 0;
            float angle = 0;

            bool useUnicode = pdfFont.UseUnicode;
            bool clip = true;
            bool isComb = false;
            // Operators go through the writer, while finished glyph bytes are written straight
            // into pageStream. The writer is flushed before each raw write so that both kinds of
            // output stay in order.
            MemoryStream pageStream = new MemoryStream();
            StreamWriter writer = new StreamWriter(pageStream);

            // Only width and height shrink by the margins; rectX and rectY are not moved by the
            // left or bottom margin here.
            decimal leftMarginPix = hiToTwips * margin.Left;
            decimal rightMarginPix = hiToTwips * margin.Right;
            decimal topMarginPix = hiToTwips * margin.Top;
            decimal bottomMarginPix = hiToTwips * margin.Bottom;

            decimal rectX = rect.X;
            decimal rectY = rect.Y;
            decimal rectWidth = rect.Width - leftMarginPix - rightMarginPix;
            decimal rectHeight = rect.Height - topMarginPix - bottomMarginPix;

            // Saves the graphics state and clips to the rectangle ("re W n"). The matching "Q"
            // near the end of the method restores it. onlyText skips both.
            if (clip && !onlyText)
            {
                writer.WriteLine("q");
                writer.WriteLine("{0} {1} {2} {3} re W n", ConvertToString(rectX), ConvertToString(rectY), ConvertToString(rectWidth), ConvertToString(rectHeight));
            }

            // With DPI font scaling on, every vertical metric below is multiplied by the graphics
            // scale; otherwise scaleY is 1.
            decimal fontSize = (decimal)mFont.SizeInPoints;
            decimal scaleY = StiDpiHelper.NeedFontScaling ? (decimal)StiDpiHelper.GraphicsScale : 1;

            decimal fontCorrect = fontCorrectValue * fontSize;

            // Font metrics are in thousandths of an em, so each one is multiplied by the point
            // size and divided by 1000; e.g. tmASC 900 at 10 pt gives 9.
            decimal ascender = fontCorrect * fontCorrectValue * pdfFont.ASC / 1000 * scaleY;
            decimal descender = fontCorrect * fontCorrectValue * pdfFont.DESC / 1000 * scaleY;
            decimal tmAscender = fontCorrect * fontCorrectValue * pdfFont.tmASC / 1000 * scaleY;
            // The extra factor of -1 makes tmDescender negative for a positive tmDESC, e.g. 200 at
            // 10 pt gives -2. The subtraction in lineHeight then adds its size.
            decimal tmDescender = fontCorrect * fontCorrectValue * pdfFont.tmDESC / 1000 * -1 * scaleY;
            decimal tmExternal = fontCorrect * fontCorrectValue * pdfFont.tmExternal / 1000 * scaleY;
            decimal lineGap = fontCorrect * fontCorrectValue * pdfFont.LineGap / 1000 * scaleY;
            decimal underscoreSize = fontCorrect * fontCorrectValue * pdfFont.UnderscoreSize / 1000 * scaleY;
            decimal underscorePosition = fontCorrect * fontCorrectValue * pdfFont.UnderscorePosition / 1000 * scaleY;
            decimal strikeoutSize = fontCorrect * fontCorrectValue * pdfFont.StrikeoutSize / 1000 * scaleY;
            decimal strikeoutPosition = fontCorrect * fontCorrectValue * pdfFont.StrikeoutPosition / 1000 * scaleY;


            // Line advance = ascent - descent + external leading, e.g. 9 - (-2) + 0 = 11 at 10 pt.
            // ascStart is the distance from a line's top to its baseline.
            decimal lineHeight = tmAscender - tmDescender + tmExternal;
            decimal ascStart = tmAscender;
            decimal descStart = tmDescender;

            // When bit 0x80 of the OpenType fsSelection field (USE_TYPO_METRICS) is set, the ASC,
            // DESC and LineGap values replace the tm values for line height and baseline offset.
            if ((pdfFont.fsSelection & 0x80) > 0)
            {
                lineHeight = ascender - descender + lineGap;
                ascStart = ascender;
                descStart = descender;
            }

            bool isMCPRef = false;
            // Subtracting the rect origin leaves rectX and rectY at zero, so the text is
            // positioned relative to the rectangle.
            if (onlyText)
            {
                rectX -= rect.X;
                rectY -= rect.Y;
            }

            decimal spaceUnderlineDelta = fontSize * 0.45m;

            decimal deltaY;
            deltaY = default(decimal);
            decimal deltaX;
            deltaX = default(decimal);
            if (isMCPRef)
            {
                rectY += deltaY + deltaX;
                rectHeight -= (deltaY + deltaX) * 2;
            }
            else
            {
                rectX += deltaY + deltaX;
                rectWidth -= (deltaY + deltaX) * 2;
            }

            // Removing CR and 0x1F before splitting on LF means a "\r\n" pair yields a single line
            // break.
            var sb = new StringBuilder(text);
            sb.Replace("\r", "");
            sb.Replace("\x1F", "");

            // When the margins leave no positive width, nothing is drawn inside the clip, but the
            // q/Q pair is still written.
            if (rectWidth > 0 && sb.Length > 0)
            {
                decimal posX = rectX;
                decimal posY = rectY;
                decimal width = rectWidth;
                decimal height = rectHeight;

                // For a rotated text the origin moves to minus half the width and height, because
                // the rotation matrix below translates to the rectangle's centre.
                if(angle != 0)
                {
                    if (isMCPRef)
                    {
                        decimal tempDecimal = rectWidth;
                        rectWidth = rectHeight;
                        rectHeight = tempDecimal;
                    }
                    rectX = -rectWidth / 2;
                    rectY = -rectHeight / 2;
                }
                
                // Soft hyphens (0xAD) are removed, so they neither print nor count toward line
                // width.
                sb.Replace("\xAD", "");              
                var lineList = new List<string>();
                lineList.AddRange(sb.ToString().Split('\n'));
                // Wrapping works on the list in place: when a line is too wide, it is cut and the
                // remainder is inserted as the next entry. The same loop reaches that entry next,
                // so one long paragraph can be cut several times.
                if (wordWrap)
                {
                    for (int i = 0; i < lineList.Count; i++)
                    {
                        var line = lineList[i];
                        var sb2 = new StringBuilder();

                        #region Insert trail characters
                        // Builds sb2 as a shaped copy of the line. Each whitespace-separated word
                        // passes through the bidirectional converter, and when shaping shortens a
                        // word, NUL characters pad the gap. This keeps sb2 indices aligned with
                        // line indices for the width and break tables.
                        int strlen2 = 0;
                        while (strlen2 < line.Length)
                        {
                            if (char.IsWhiteSpace(line[strlen2]))
                            {
                                sb2.Append(line[strlen2]);
                                strlen2++;
                            }
                            else
                            {
                                var sb4 = new StringBuilder();
                                while (strlen2 < line.Length && !char.IsWhiteSpace(line[strlen2]))
                                {
                                    sb4.Append(line[strlen2]);
                                    strlen2++;
                                }
                                var str = StiBidirectionalConvert2.ConvertStringBuilder(sb4, false, true, false, pdfFont);
                                sb2.Append(str);
                                int insertCharCount = sb4.Length - str.Length;
                                if (insertCharCount > 0)
                                {
                                    sb2.Append('\x0000', insertCharCount);
                                }
                            }
                        }
                        #endregion

                        // UnicodeMap turns each shaped character into the font's code. Widths is
                        // indexed by that code minus 32, so codes below 32 add no width.
                        int[] charList = new int[line.Length];
                        for (int index = 0; index < line.Length; index++)
                        {
                            charList[index] = pdfFont.UnicodeMap[sb2[index]];
                        }

                        // lengthList holds the running width in font units up to and including
                        // each character. wordList holds the word number, which goes up at each
                        // break position that IsWordWrapSymbol allows after the first character.
                        int[] lengthList = new int[line.Length];
                        int[] wordList = new int[line.Length];

                        int wordIndex = 0;
                        decimal lineWidth = 0;
                        for (int index = 0; index < charList.Length; index++)
                        {
                            if (charList[index] >= 32)
                            {
                                lineWidth += pdfFont.Widths[charList[index] - 32];
                            }
                            lengthList[index] = (int)lineWidth;

                            if (IsWordWrapSymbol(sb2, index) && index > 0)
                            {
                                wordIndex++;
                            }
                            wordList[index] = wordIndex;
                        }

                        // Converts font units to points, e.g. 3250 units at 10 pt = 32.5 pt.
                        decimal strLength = lineWidth * fontCorrect / 1000;

                        // Example: "aaa bbb" with a = b = 500 units, space = 250, 10 pt and
                        // rectWidth 20 gives maxLength 2000 and running widths 500, 1000, 1500,
                        // 1750, 2250, 2750, 3250. The backward walk stops at the space (1750).
                        // That space starts word 1, the same word as the next "b", so the else
                        // branch finds the break at the space. The line keeps "aaa", and "bbb"
                        // moves to the next line.
                        if (strLength > rectWidth)
                        {
                            int index = line.Length - 1;
                            // Available width in font units, the same scale as lengthList:
                            // rectWidth * 1000 / size.
                            int maxLength = (int)(rectWidth * 1000 / fontCorrect);

                            // Walks back to the last character whose running width still fits; it
                            // stops at index 0 even if nothing fits.
                            while (lengthList[index] > maxLength && index > 0)
                            {
                                index--;
                            }
                            int index2 = index;
                            if (wordList[index] > 0)
                            {
                                // When the next character starts a new word, the break comes right
                                // after index. The new line then begins past any following spaces,
                                // but a tab is kept.
                                if (wordList[index] != wordList[index + 1])
                                { 
                                    index2 = index++;
                                    while (index < line.Length && char.IsWhiteSpace(sb2[index]) && sb2[index] != '\t')
                                    {
                                        index++;
                                    }
                                }
                                else
                                {
                                    // Otherwise the fitting character is inside a word, so the
                                    // walk goes back to that word's break position. The kept part
                                    // ends before it, trimmed of trailing whitespace, and the
                                    // remainder begins at it, with leading non-tab whitespace
                                    // skipped.
                                    while (!IsWordWrapSymbol(sb2, index))
                                    { 
                                        index--;
                                    }
                                    index2 = index - 1;
                                    while (char.IsWhiteSpace(sb2[index2]) && index2 > 0)
                                    {
                                        index2--;
                                    }
                                    while (index < line.Length && char.IsWhiteSpace(sb2[index]) && sb2[index] != '\t')
                                    {
                                        index++;
                                    }
                                }
                            }
                            else
                            {
                                // The fitting part is still in the first word, so the word is cut
                                // between characters: the kept part ends at index and the
                                // remainder starts right after it.
                                index++;
                            }

                            // The cut line replaces the current entry; the remainder, with leading
                            // spaces trimmed, is inserted right after it and measured on a later
                            // pass.
                            lineList[i] = line.Substring(0, index2 + 1);
                            lineList.Insert(i + 1, line.Substring(index, line.Length - index).TrimStart(' '));
                        }
                    }
                }
                
                lineCount = lineList.Count;

                // After wrapping, every line is shaped again and mapped through UnicodeMap, so
                // from here on the line strings hold font codes rather than Unicode. Widths and
                // GlyphList are indexed with these codes.
                for (int j = 0; j < lineList.Count; j++)
                {
                    string line = lineList[j];
                    StringBuilder sb3 = StiBidirectionalConvert2.ConvertStringBuilder(new StringBuilder(line), rightToLeft, true, false, pdfFont);
                    for (int i = 0; i < sb3.Length; i++)
                    {
                        sb3[i] = (char)pdfFont.UnicodeMap[sb3[i]];
                    }
                    lineList[j] = sb3.ToString();
                }

                // Text height = lineCount * lineHeight. Example for Top with rectHeight 50, two
                // lines, lineHeight 11 and ascStart 9: rectY grows by 50 - 22 + 2 = 30. The first
                // baseline then lies 41 above the bottom edge, and its ascent reaches exactly 50.
                if (needVerticalAlignment)
                {
                    decimal lineSpacing = lineHeight;
                    decimal textHeight = lineCount * lineSpacing;

                    // For an angle that is not a multiple of 90 degrees, vertAlignment is set to
                    // Center and rectY is not shifted by this block.
                    if(angle != 0 && angle != 90 && angle != 180 && angle != 270)
                    {
                        vertAlignment = StiVertAlignment.Center;
                    }
                    else
                    {
                        switch (vertAlignment)
                        {
                            case StiVertAlignment.Top:
                                rectY += rectHeight - textHeight + (lineSpacing - ascStart);
                                break;
                            case StiVertAlignment.Center:
                                rectY += (rectHeight - textHeight) / 2 + (lineSpacing - ascStart);
                                break;
                            case StiVertAlignment.Bottom:
                                // Bottom lifts the last baseline by lineHeight - ascStart, which
                                // is the descent plus the external leading.
                                rectY += lineSpacing - ascStart;
                                break;
                        }
                    }
                }
                else
                {
                    decimal lineSpacing = lineHeight;
                    decimal textHeight = lineCount * lineSpacing;

                    // Without explicit vertical alignment, alignCenter centres the block with the
                    // baseline offset scaled by 1.2. Otherwise the last line sits 1.4 times that
                    // offset above the bottom edge.
                    if (alignCenter)
                    {
                        rectY += (rectHeight - textHeight) / 2 + (lineSpacing - ascStart) * 1.2m;
                    }
                    else
                    {
                        rectY += (lineSpacing - ascStart) * 1.4m;
                    }
                }

                // All lines share one text object; the matching ET follows the line loop.
                writer.WriteLine("BT");

                // Td moves relative to the start of the previous line, so the last written
                // position is kept and each line writes only the difference.
                decimal prevX = 0;
                decimal prevY = 0;
                // Each row holds a line's x, baseline y and width in points; the underline pass
                // after ET reads them.
                decimal[,] lineCoords = new decimal[lineList.Count, 3];

                Matrix matrix = null;
                // A non-zero angle builds a rotation about the rectangle's centre and writes it as
                // the text matrix. The Tm is not written when synthetic italic applies to an
                // italic font.
                if (angle != 0)
                {
                    double radians = angle * Math.PI / 180;
                    matrix = new Matrix(
                        (float)Math.Cos(radians),
                        (float)Math.Sin(radians),
                        (float)-Math.Sin(radians),
                        (float)Math.Cos(radians),
                        (float)(posX + (width / 2)),
                        (float)(posY + (height / 2)));

                    if (!(pdfFont.NeedSyntItalic && mFont != null && mFont.Italic))
                    {
                        writer.WriteLine("{0} {1} {2} {3} {4} {5} Tm", ConvertToString((decimal)matrix.Elements[0]),
                            ConvertToString((decimal)matrix.Elements[1]), ConvertToString((decimal)matrix.Elements[2]),
                            ConvertToString((decimal)matrix.Elements[3]), ConvertToString((decimal)matrix.Elements[4]),
                            ConvertToString((decimal)matrix.Elements[5]));
                    }
                }
                // Synthetic bold uses text render mode 2 (fill, then stroke) with a stroke width
                // proportional to the size and a stroke colour equal to the text colour. "0 Tr"
                // after the line loop switches it off.
                if (pdfFont.NeedSyntBold && mFont != null && mFont.Bold)
                { 
                    
                    writer.WriteLine("{0} w 2 Tr", ConvertToString(boldFontStrokeWidthValue * fontSize, precision_digits_font));
                    writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextColor.R)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextColor.G)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextColor.B)} RG");

                    // The transparency graphics state is selected only when the caller asks for it
                    // and the document is none of PDF/A-1, PDF/A-2 or PDF/A-3.
                    if (needTransparency && !page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
                    {
                        writer.WriteLine($"/GS{TextColor.A}N gs");
                    }
                }

                for (int index = 0; index < lineCount; index++)
                {
                    string line = lineList[index];
                    decimal[] coords = new decimal[line.Length];
                    int coordIndex = 0;
                    decimal lineLength = 0;
                    decimal lineRealLength = 0;
                    // availLength is the rect width in font units, used with the width of the '…'
                    // character in the loop below.
                    decimal availLength = rectWidth * 1000 / fontCorrect;
                    int spaceLength = pdfFont.Widths[pdfFont.UnicodeMap['…']];
                    int availIndex = 0;

                    #region Get Availiable Length
                    for (int i = 0; i < line.Length; i++)
                    {
                        int c2 = line[i];
                        if (c2 >= 32)
                        {
                            lineLength += pdfFont.Widths[c2 - 32];
                        }

                        if (lineLength + spaceLength < availLength)
                        {
                            lineRealLength = lineLength;
                            availIndex = i;
                        }
                    }
                    #endregion

                    // From here on lineLength is in points, the unit used for alignment and the
                    // underline.
                    lineLength = lineLength * fontCorrect / 1000;

                    // With a Unicode font, each code becomes its glyph id as four hex digits, and
                    // a GlyphList entry of 65535 is replaced by glyph 0. Spaces, tabs and '\a'
                    // stay as raw characters so that justification can still find them; later they
                    // are replaced with hex. A '\r' is inserted before every 121st code, which
                    // later splits the line into several show operations.
                    if (useUnicode)
                    {
                        var sb3 = new StringBuilder();
                        for (int i = 0; i < line.Length; i++)
                        {
                            if (i % 121 == 120)
                                sb3.Append('\r');

                            int c = line[i];
                            if (c == ' ' || c == '\t' || c == '\a')
                            {
                                sb3.Append((char)c);
                            }
                            else
                            {
                                int glyph = pdfFont.GlyphList[c];
                                if (glyph == 65535)
                                {
                                    glyph = 0;
                                }
                                sb3.Append(glyph.ToString("X4"));
                            }
                        }
                        line = sb3.ToString();
                    }
                    else
                    {
                        // A single-byte font writes the codes as an escaped PDF literal string.
                        line = ConvertToEscapeSequence(line);
                    }

                    decimal tdx = rectX;
                    decimal tdy = rectY + (lineHeight * (lineCount - index - 1));

                    bool needJustify = false;
                    bool isJustified = false;

                    #region Horizontal alignment
                    if (text != null)
                    {
                        StiTextHorAlignment localTextHorAlign = mTextHorAlign;
                        if (isComb)
                        {
                            if (line.Length > 0 && line[line.Length - 1] == '\a')
                            {
                                line = line.Substring(0, line.Length - 1);
                            }
                            else
                            {
                                localTextHorAlign = StiTextHorAlignment.Left;
                            }
                        }

                        if (rightToLeft)
                        {
                            if (localTextHorAlign == StiTextHorAlignment.Left)
                            {
                                localTextHorAlign = StiTextHorAlignment.Right;
                            }
                            else if (localTextHorAlign == StiTextHorAlignment.Right)
                            {
                                localTextHorAlign = StiTextHorAlignment.Left;
                            }
                        }

                        if (needTruncateText && lineLength > rectWidth)
                        {
                            localTextHorAlign = StiTextHorAlignment.Width;
                        }

                        // Example with rectWidth 100 and lineLength 60: Center shifts x by 20 and
                        // Right by 40.
                        if (localTextHorAlign == StiTextHorAlignment.Center)
                        {
                            tdx += (rectWidth - lineLength) / 2;
                        }
                        if (localTextHorAlign == StiTextHorAlignment.Right)
                        {
                            tdx += rectWidth - lineLength;
                        }

                        // Justification works by replacing each space with a negative TJ number,
                        // which moves the next glyph right by a space plus its share of the free
                        // width. The last line is not justified unless it is being truncated or in
                        // comb mode.
                        if (localTextHorAlign == StiTextHorAlignment.Width)
                        {
                            int spaceCount = 0;
                            for (int i = 0; i < line.Length; i++)
                            {
                                if (line[i] == ' ')
                                {
                                    spaceCount++;
                                }
                            }

                            if (spaceCount > 0)
                            {
                                if (index != lineList.Count - 1 || needTruncateText && lineLength > rectWidth || isComb)
                                {
                                    isJustified = true;
                                    // Free width per gap in font units, e.g. (100 - 90) / 2 spaces
                                    // * 1000 / 10 pt = 500. Adding a 250-unit space width gives
                                    // 750, and the value never drops below half a space width.
                                    decimal wordLength = (rectWidth - lineLength) / spaceCount * 1000 / fontCorrect;
                                    if (wordLength > 0 || needTruncateText)
                                    {
                                        needJustify = true;
                                        wordLength += pdfFont.Widths[' ' - 32];

                                        if (wordLength < pdfFont.Widths[' ' - 32] * 0.5m)
                                            wordLength = pdfFont.Widths[' ' - 32] * 0.5m;

                                        // The line is wrapped in its own string delimiters here,
                                        // and isJustified tells the tab step below not to add them
                                        // again.
                                        StringBuilder builder = new StringBuilder(useUnicode ? "<" : "(");
                                        for (int tempIndex = 0; tempIndex < line.Length; tempIndex++)
                                        {
                                            if (line[tempIndex] == ' ')
                                            {
                                                if (useUnicode)
                                                {
                                                    builder.Append(">-" + ConvertToString(wordLength) + "<");
                                                }
                                                else
                                                {
                                                    builder.Append(")-" + ConvertToString(wordLength) + "(");
                                                }
                                            }
                                            else
                                            {
                                                builder.Append(line[tempIndex]);
                                            }
                                        }
                                        builder.Append(useUnicode ? ">" : ")");
                                        line = builder.ToString();
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    if (coordIndex > 0)
                    {
                        int ci = 0;
                        StringBuilder sb3 = new StringBuilder();
                        if (!isJustified)
                        {
                            sb3.Append(useUnicode ? "<" : "(");
                        }

                        for (int i = 0; i < line.Length; i++)
                        {
                            if (line[i] == '\t')
                            {
                                decimal coor = coords[ci++];
                                if (useUnicode)
                                {
                                    sb3.Append(">-" + ConvertToString(coor) + "<");
                                }
                                else
                                {
                                    sb3.Append(")-" + ConvertToString(coor) + "(");
                                }
                            }
                            else
                            {
                                sb3.Append(line[i]);
                            }
                        }

                        if (!isJustified)
                        {
                            sb3.Append(useUnicode ? ">" : ")");
                        }
                        line = sb3.ToString();
                    }

                    // Spaces and '\a' left by the Unicode step become hex only now, after
                    // justification has replaced the spaces it needed. '\a' becomes glyph 0000.
                    if (useUnicode)
                    {
                        line = line.Replace(" ", pdfFont.GlyphList[' '].ToString("X4")).Replace("\x0007", "0000");
                    }

                    // A composite font spreads its glyphs over child fonts. Each character is
                    // looked up through UnicodeMapBack and ChildFontsMap, and each change of child
                    // font starts a new segment with its own Tf operator.
                    bool isComposite = pdfFont.ChildFontsMap != null;
                    byte currentFont = 0;
                    // Each character is narrowed to a byte, since the line at this point holds
                    // ASCII hex digits or single-byte codes. buf is written to the stream
                    // unchanged.
                    byte[] buf = new byte[line.Length];
                    ArrayList indexList = new ArrayList();

                    for (int i = 0; i < line.Length; i++)
                    {
                        char c = line[i];
                        buf[i] = (byte)c;
                        bool isCR = false;

                        // '\r' positions split the line into segments; the writer loop later skips
                        // the '\r' byte itself.
                        if (c == '\r')
                        {
                            indexList.Add(i);
                            isCR = true;
                        }

                        if (isComposite)
                        {
                            uint k = pdfFont.UnicodeMapBack[c];
                            // For an escaped character, the child font is chosen by the character
                            // after the backslash, and the backslash byte keeps its value.
                            if (c == '\\')
                            {
                                k = pdfFont.UnicodeMapBack[line[i + 1]];
                            }

                            byte newFont = pdfFont.ChildFontsMap[k];
                            // Codes below 64 keep the previous character's child font; at the
                            // start of a line they take the font of the second character.
                            if (k < 64)
                            {
                                if (i > 0)
                                {
                                    newFont = currentFont;
                                }
                                else
                                {
                                    if (line.Length > 1)
                                        newFont = pdfFont.ChildFontsMap[pdfFont.UnicodeMapBack[line[1]]];
                                }
                            }

                            if (c != '\\')
                            {
                                buf[i] = (byte)pdfFont.fonts[newFont].UnicodeMap[k];
                            }

                            if (newFont != currentFont && !isCR && i != 0)
                            {
                                indexList.Add(i);
                            }

                            currentFont = newFont;
                        }
                    }
                    // The line length closes the last segment, so indexList always holds at least
                    // one end position.
                    indexList.Add(line.Length);

                    lineCoords[index, 0] = tdx;
                    lineCoords[index, 1] = tdy;
                    lineCoords[index, 2] = lineLength;
                    
                    // Fill colour ("rg") is written again for every line; RGB channels go through
                    // the same converter as elsewhere.
                    writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextColor.R)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextColor.G)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextColor.B)} rg");

                    if (needTransparency && !page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
                    {
                        writer.WriteLine($"/GS{TextColor.A}N gs");
                    }

                    var tTextRenderFontSize = (decimal)mFont.SizeInPoints * fontCorrectValue;

                    // Names the font resource stored in CurrentFont, so the font must be selected
                    // in pdfFont before this method runs.
                    writer.WriteLine(string.Format("/F{0} {1} Tf", pdfFont.CurrentFont, ConvertToString(tTextRenderFontSize, 3)));

                    writer.WriteLine("{0} {1} Td", ConvertToString(tdx - prevX), ConvertToString(tdy - prevY));
                    prevX = tdx;
                    prevY = tdy;

                    // Writes buf one segment at a time between positions k1 and k2. Justified or
                    // tabbed lines use a TJ array, and a segment gets its missing opening or
                    // closing delimiter depending on whether it comes first or last. Other lines
                    // use Tj with both delimiters.
                    int k1 = 0;
                    for (int i = 0; i < indexList.Count; i++)
                    {
                        if (isComposite && line.Length > 0)
                        {
                            int ki = line[k1] < 64 && line.Length > k1 + 1 ? k1 + 1 : k1;
                                
                            byte newFont = pdfFont.ChildFontsMap[pdfFont.UnicodeMapBack[line[ki]]];
                            writer.WriteLine("/F{0} {1} Tf", newFont, ConvertToString(fontSize * fontCorrectValue, precision_digits_font));
                        }
                        int k2 = (int)indexList[i];
                        int length = k2 - k1;
                        if (length > 0)
                        {
                            if (needJustify || coordIndex > 0)
                            {
                                writer.Write("[");
                                if (i > 0)
                                {
                                    writer.Write(useUnicode ? "<" : "(");
                                }
                                // The writer is flushed before the raw buffer write so that its
                                // buffered text lands in the stream ahead of the bytes.
                                writer.Flush();
                                pageStream.Write(buf, k1, length);

                                if (i < indexList.Count - 1)
                                {
                                    writer.Write(useUnicode ? ">" : ")");
                                }
                                writer.WriteLine("] TJ");
                            }
                            else
                            {
                                writer.Write(useUnicode ? "<" : "(");
                                writer.Flush();
                                pageStream.Write(buf, k1, length);
                                writer.WriteLine((useUnicode ? ">" : ")") + "Tj");

                            }
                        }
                        k1 = k2;
                        // When a segment ends at a '\r', the next one starts after it, so the
                        // marker never reaches the output.
                        if(k2 < buf.Length - 1 && buf[k2] == '\r')
                        {
                            k1++;
                        }
                    }
                }

                if (pdfFont.NeedSyntBold && mFont != null && mFont.Bold)
                {
                    writer.WriteLine("0 Tr");
                }

                writer.WriteLine("ET");

                #region Underline
                // Underlines are drawn as stroked paths after the text object, inside their own
                // q/Q. The default thickness is 0.09 * size at 0.115 * size below the baseline;
                // the font's underscore metrics replace these when UnderscoreSize is non-zero.
                // Thickness never drops below 0.1.
                if (mFont != null && mFont.Underline)
                {
                    writer.WriteLine("q");
                    decimal lineWidth = (decimal)fontSize * 0.09m;
                    decimal position = (decimal)-fontSize * 0.115m;

                    if (pdfFont.UnderscoreSize != 0)
                    {
                        lineWidth = underscoreSize;
                        position = underscorePosition;
                    }

                    if ((double)lineWidth < 0.1f)
                    {
                        lineWidth = new decimal(0.1f);
                    }

                    writer.WriteLine("{0} w", ConvertToString(lineWidth));

                    // For rotated text, the same rotation about the rectangle's centre is applied
                    // with "cm" before the lines are drawn.
                    if (angle != 0)
                    {
                        double radians = angle * Math.PI / 180;

                        writer.WriteLine("{0} {1} {2} {3} {4} {5} cm",
                            ConvertToString((decimal)Math.Cos(radians)),
                            ConvertToString((decimal)Math.Sin(radians)),
                            ConvertToString((decimal)-Math.Sin(radians)),
                            ConvertToString((decimal)Math.Cos(radians)),
                            ConvertToString(posX + (width / 2)),
                            ConvertToString(posY + (height / 2)));
                    }

                    writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextColor.R)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextColor.G)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextColor.B)} RG");

                    if (needTransparency && !page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
                    {
                        // This graphics state name ends in S rather than the N used for filled
                        // text, matching the stroked underline.
                        writer.WriteLine($"/GS{TextColor.A}S gs");
                    }

                    for (int index = 0; index < lineList.Count; index++)
                    {
                        // Lines with zero width get no underline segment.
                        if (lineCoords[index, 2] != 0)
                        {
                            writer.WriteLine("{0} {1} m", ConvertToString(lineCoords[index, 0]), ConvertToString(lineCoords[index, 1] + position));
                            writer.WriteLine("{0} {1} l S", ConvertToString(lineCoords[index, 0] + lineCoords[index, 2]), ConvertToString(lineCoords[index, 1] + position));
                        }
                    }
                    writer.WriteLine("Q");
                }
                #endregion
            }

            if (clip && !onlyText)
            {
                writer.WriteLine("Q");
            }

            // Flushes the writer, copies everything written to the caller's list, then closes the
            // writer.
            writer.Flush();
            byteData.AddRange(pageStream.ToArray());
            writer.Close();
        }

        /// <summary>
        /// Renders rich text: HTMLText is laid out into runs, and each run is written as its own
        /// text object at an absolute position with a TJ array. Per-glyph offsets in that array
        /// make the PDF width match the layout width. Here rect.Y is the top edge, since run
        /// positions are subtracted from it. Runs with a non-blank Href that does not start with
        /// "javascript:" become link objects when pageNumber is not -1.
        /// </summary>
        internal static void RenderText2(StiPdfPage page, StiPdfText textElement, StiRectangleD rect, StiPdfFonts pdfFont, List<byte> byteData, int pageNumber = -1)
        {
            bool isOutputRender = true;
            if (string.IsNullOrWhiteSpace(textElement.HTMLText))
            {
                return;
            }

            float angle = 0;

            bool useUnicode = pdfFont.UseUnicode;
            bool clip = false;
            MemoryStream pageStream = new MemoryStream();
            StreamWriter writer = new StreamWriter(pageStream);

            bool isHeaderOrFooter = false;

            ArrayList links = new ArrayList();
            var sb = new StringBuilder(textElement.HTMLText);
            var textHorAlignment = textElement.TextHorizontalAlignment;
            var vertAlignment = StiVertAlignment.Top;
            Graphics g = null;
            bool rtl = false;
            bool useDefaultCharSet = true;

            double lineSpacing = 1.0;
            double charSpacing = 0;
            bool noClip = false;
            bool standardTabs = true;

            if (sb.Length == 0)
            {
                return;
            }

            // As in RenderText, the margins shrink only width and height.
            decimal leftMarginPix = hiToTwips * textElement.Margin.Left;
            decimal rightMarginPix = hiToTwips * textElement.Margin.Right;
            decimal topMarginPix = hiToTwips * textElement.Margin.Top;
            decimal bottomMarginPix = hiToTwips * textElement.Margin.Bottom;

            decimal rectX = rect.X;
            decimal rectY = rect.Y;
            decimal rectWidth = rect.Width - leftMarginPix - rightMarginPix;
            decimal rectHeight = rect.Height - topMarginPix - bottomMarginPix;

            if (clip && !isHeaderOrFooter)
            {
                writer.WriteLine("q");
                writer.WriteLine("{0} {1} {2} {3} re W n", ConvertToString(rectX), ConvertToString(rectY - rect.Height), ConvertToString(rectWidth), ConvertToString(rectHeight));
            }

            if (isHeaderOrFooter)
            {
                rectX = 0;
                rectY = 0;
            }

            decimal posX = rectX;
            decimal posY = rectY;
            decimal width = rectWidth;
            decimal height = rectHeight;

            // For a rotated text, width and height swap for angles strictly between 45 and 135 or
            // between 225 and 315 degrees, and the origin moves to minus half the size.
            if (angle != 0)
            {
                if ((angle > 45 && angle < 135) || (angle > 225 && angle < 315))
                {
                    decimal tempDecimal = rectWidth;
                    rectWidth = rectHeight;
                    rectHeight = tempDecimal;
                }
                rectX = -rectWidth / 2;
                rectY = -rectHeight / 2;
            }

            // Filled by the layout renderer: each run's FontIndex points into renderTableFonts.
            List<RunInfo> runInfos = new List<RunInfo>();
            List<StiFontState> renderTableFonts = new List<StiFontState>();

            var replaced = sb.ToString();

            Color clTransparent = Color.Transparent;
            bool showBackground = false;

            var rectangleF = new RectangleD();
            rectangleF.X = (double)rect.X;
            rectangleF.Y = (double)rect.Y;
            rectangleF.Width = (double)rect.Width;
            rectangleF.Height = (double)rect.Height;

            var layoutRect = new RectangleD();
            layoutRect.X = rectangleF.X;
            layoutRect.Y = rectangleF.Y;
            layoutRect.Width = rectangleF.Width;
            layoutRect.Height = rectangleF.Height;

            // The HTML renderer lays out the text element into runs. The other branch measures
            // with a Graphics taken from a 1x1 bitmap through StiTextRenderer and passes
            // TextOptions along.
            if (isOutputRender)
            {
                StiHtmlTextRender.DrawTextForOutput(textElement, out runInfos, out renderTableFonts);
            }
            else
            {
                var bmp = new Bitmap(1, 1);
                g = Graphics.FromImage(bmp);

                StiTextRenderer.DrawTextForOutput(g, replaced,
                     textElement.Font, layoutRect, textElement.TextColor, clTransparent,
                     (double)textElement.LineSpacing * lineSpacing, textHorAlignment, vertAlignment, useDefaultCharSet, rtl, StiDpiHelper.NeedFontScaling ? StiDpiHelper.GraphicsScale : 1, charSpacing, StringTrimming.Word, noClip, standardTabs, runInfos, renderTableFonts, TextOptions);
            }

            foreach (var runInfo in runInfos)
            {
                #region Translate Text
                var runInfo2 = runInfo;
                // The layout y axis points down while PDF's points up, so the run's YPos is
                // subtracted from the top edge. Both offsets are scaled by hiToTwips.
                decimal posX2 = rectX + hiToTwips * runInfo2.XPos;
                decimal posY2 = rectY - hiToTwips * runInfo2.YPos;

                Font mFont = renderTableFonts[runInfo2.FontIndex].FontBase;
                decimal fontSize = (decimal)mFont.SizeInPoints;

                // The graphics scale is divided out of the size only for the Graphics-based
                // layout, and only when both DPI flags are set.
                if (StiDpiHelper.NeedGraphicsScale && StiDpiHelper.NeedFontScaling)
                {
                    if (!isOutputRender)
                    {
                        fontSize /= (decimal)StiDpiHelper.GraphicsScale;
                    }
                }

                decimal scaleY = StiDpiHelper.NeedFontScaling ? (decimal)StiDpiHelper.GraphicsScale : 1;

                // Metrics are scaled per run because each run can have its own font size. The
                // fsSelection switch below works as in RenderText.
                decimal ascender = fontSize * fontCorrectValue * pdfFont.ASC / 1000 * scaleY;
                decimal descender = fontSize * fontCorrectValue * pdfFont.DESC / 1000 * scaleY;
                decimal lineGap = fontSize * fontCorrectValue * pdfFont.LineGap / 1000 * scaleY;

                decimal tmAscender = fontSize * fontCorrectValue * pdfFont.tmASC / 1000 * scaleY;
                decimal tmDescender = fontSize * fontCorrectValue * pdfFont.tmDESC / 1000 * -1 * scaleY;
                decimal tmExternal = fontSize * fontCorrectValue * pdfFont.tmExternal / 1000 * scaleY;

                decimal underscoreSize = fontSize * fontCorrectValue * pdfFont.UnderscoreSize / 1000 * scaleY;
                decimal underscorePosition = fontSize * fontCorrectValue * pdfFont.UnderscorePosition / 1000 * scaleY;
                decimal strikeoutSize = fontSize * fontCorrectValue * pdfFont.StrikeoutSize / 1000 * scaleY;
                decimal strikeoutPosition = fontSize * fontCorrectValue * pdfFont.StrikeoutPosition / 1000 * scaleY;

                decimal lineHeight = tmAscender - tmDescender + tmExternal;
                decimal ascStart = tmAscender;
                decimal descStart = tmDescender;

                if ((pdfFont.fsSelection & 0x80) > 0)
                {
                    lineHeight = ascender - descender + lineGap;
                    ascStart = ascender;
                    descStart = descender;
                }

                bool needCharCorrection = false;
                // When a Unicode run arrives with glyph index -1 in its first slot, every glyph
                // index is filled from the run's text through UnicodeMap and GlyphList.
                if (isOutputRender && useUnicode && runInfo2.GlyphIndexList[0] == -1)
                {
                    needCharCorrection = false;
                    for (int tempIndex = 0; tempIndex < runInfo2.Text.Length; tempIndex++)
                    {
                        runInfo2.GlyphIndexList[tempIndex] = pdfFont.GlyphList[pdfFont.UnicodeMap[runInfo2.Text[tempIndex]]];
                    }
                }
                #endregion

                // posY2 moves from the top of the run down to its baseline, e.g. 9 pt lower for
                // ascStart 9.
                posY2 -= ascStart;

                #region Calculate Width

                // Sums two widths over the run. glyphWidth is the layout's width (in Unicode mode
                // only glyphs with a positive layout width count). index is the font's natural
                // width in font units, scaled by ScaleList. A code below 32 counts as 1000 units,
                // or takes GlyphWidths when the character is 0 and that table exists.
                int glyphWidth = 0;
                int symbolWidth = 0;
                int index = 0;
                for (int i = 0; i < runInfo2.GlyphIndexList.Length; i++)
                {
                    int tempChar = 0;
                    if (i < runInfo2.Text.Length)
                    {
                        tempChar = runInfo2.Text[i];
                    }

                    if (useUnicode && needCharCorrection)
                    {
                        tempChar = runInfo2.GlyphIndexList[i];
                        tempChar = pdfFont.GlyphBackList[tempChar];
                    }

                    int ci = pdfFont.UnicodeMap[tempChar];

                    int charWidth = 1000;
                    if (ci >= 32)
                    {
                        charWidth = pdfFont.Widths[ci - 32];
                    }

                    if (tempChar == 0 && pdfFont.GlyphWidths != null)
                    {
                        charWidth = pdfFont.GlyphWidths[runInfo2.GlyphIndexList[i]];
                    }
                    charWidth = (int)(charWidth * runInfo2.ScaleList[i]);

                    if (useUnicode)
                    {
                        if (runInfo2.GlyphWidths[i] > 0)
                        {
                            glyphWidth += runInfo2.GlyphWidths[i];
                            index += charWidth;
                        }
                    }
                    else
                    {
                        glyphWidth += runInfo2.Widths[i];
                        index += charWidth;
                    }
                }

                // scaleFactor is layout width over natural width. Example: glyphWidth 100 gives
                // width2 75 pt; at 10 pt that is 7500 units, and a natural sum of 7000 gives about
                // 1.0714.
                decimal width2 = glyphWidth * hiToTwips;
                decimal scaleFactor = width2 / (fontSize * fontCorrectValue / 1000) / index;
                #endregion

                #region Background
                // Once any run has a non-transparent BackColor, showBackground stays true for
                // later runs. A rectangle is filled only for runs whose BackColor alpha is
                // non-zero, covering the run's width and one line height from the descender up.
                if (!showBackground && !runInfo2.BackColor.Equals(clTransparent))
                {
                    showBackground = true;
                }

                if (showBackground && runInfo2.BackColor.A != 0)
                {
                    writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.BackColor.R)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.BackColor.G)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.BackColor.B)} rg");
                    writer.WriteLine("{0} {1} {2} {3} re f", ConvertToString(posX2), ConvertToString(posY2 + tmDescender), ConvertToString(width2), ConvertToString(lineHeight));
                }
                #endregion

                #region Text
                bool useJustify = false;
                var runText = new StringBuilder();
                glyphWidth = 0;
                index = 0;
                int correctedWidth = 0;
                runText.Append(useUnicode ? "<" : "(");
                for (int i = 0; i < runInfo2.GlyphIndexList.Length; i++)
                {
                    int tempChar = 0;
                    if (i < runInfo2.Text.Length)
                    {
                        tempChar = runInfo2.Text[i];
                    }

                    if (useUnicode && needCharCorrection)
                    {
                        tempChar = runInfo2.GlyphIndexList[i];
                        tempChar = pdfFont.GlyphBackList[tempChar];
                    }

                    int ci = pdfFont.UnicodeMap[tempChar];

                    int charWidth = 1000;
                    if (ci >= 32)
                    {
                        charWidth = pdfFont.Widths[ci - 32];
                    }

                    // Each glyph is followed by a TJ number, where a negative value moves the next
                    // glyph right in thousandths of an em.
                    decimal offset = 0;
                    if (useJustify)
                    {
                        glyphWidth += runInfo2.GlyphWidths[i];
                        index += charWidth;
                        offset = -(glyphWidth * hiToTwips / (fontSize * fontCorrectValue / 1000) - index);
                        index += -(int)offset;
                    }
                    else if ((useUnicode ? runInfo2.GlyphWidths[i] : runInfo2.Widths[i]) > 0)
                    {
                        index += (int)(charWidth * runInfo2.ScaleList[i]);
                        correctedWidth += charWidth;
                        offset = -(index * scaleFactor - correctedWidth);
                        correctedWidth += -(int)offset;
                    }
                    else
                    {
                        // A glyph with no layout width gets an offset equal to its own width,
                        // which pulls the next glyph back so this one takes no advance.
                        offset = charWidth;
                    }

                    if (useUnicode)
                    {
                        int glyph = runInfo2.GlyphIndexList[i];
                        if (glyph == 65535)
                        {
                            glyph = 0;
                        }
                        runText.Append(glyph.ToString("X4"));
                        // No offset follows the last glyph; the closing delimiter does.
                        if (i < runInfo2.GlyphIndexList.Length - 1)
                        {
                            runText.Append(">" + ConvertToString(offset) + "<");
                        }
                    }
                    else
                    {
                        runText.Append(ConvertToEscapeSequencePlusTabs(((char)ci).ToString()));
                        if (i < runInfo2.GlyphIndexList.Length - 1)
                        {
                            runText.Append(")" + ConvertToString(offset) + "(");
                        }
                    }
                }
                runText.Append(useUnicode ? ">" : ")");

                // runText holds only ASCII, hex digits or escaped single-byte codes, so narrowing
                // each char to a byte keeps it unchanged.
                byte[] runBuffer = new byte[runText.Length];
                for (int i = 0; i < runText.Length; i++)
                {
                    runBuffer[i] = (byte)runText[i];
                }

                writer.WriteLine("BT");
                writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.R)} " +
                                 $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.G)} " +
                                 $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.B)} rg");

                // Unlike RenderText, the run's alpha graphics state is selected for every run,
                // skipped only in PDF/A-1, PDF/A-2 and PDF/A-3 documents.
                if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
                {
                    writer.WriteLine($"/GS{runInfo2.TextColor.A}N gs");
                }

                var fNumber = pdfFont.GetFontNumber(mFont);
                var tTextRenderFontSize = (decimal)mFont.SizeInPoints * fontCorrectValue;

                if (StiDpiHelper.NeedGraphicsScale && StiDpiHelper.NeedFontScaling)
                {
                    if (!isOutputRender)
                    {
                        tTextRenderFontSize /= (decimal)StiDpiHelper.GraphicsScale;
                    }
                }

                writer.WriteLine("/F{0} {1} Tf", fNumber, ConvertToString(tTextRenderFontSize, 3));
                // Stores this run's font as CurrentFont, so it stays selected in pdfFont after the
                // call.
                pdfFont.CurrentFont = fNumber;

                // A rotation about the rectangle's centre, with the run's position prepended,
                // gives the full text matrix. Synthetic italic prepends a shear; without rotation
                // the shear matrix carries the position itself. Without either, a plain Td from
                // the origin places the run, since every run opens its own BT.
                Matrix matrix = null;
                if (angle != 0)
                {
                    double radians = angle * Math.PI / 180;
                    matrix = new Matrix(
                        (float)Math.Cos(radians),
                        (float)Math.Sin(radians),
                        (float)-Math.Sin(radians),
                        (float)Math.Cos(radians),
                        (float)(posX + (width / 2)),
                        (float)(posY + (height / 2)));

                    var matrix2 = new Matrix(1, 0, 0, 1, (float)posX2, (float)posY2);
                    matrix.Multiply(matrix2, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                }

                if (pdfFont.NeedSyntItalic && mFont.Italic)
                {
                    if (matrix != null)
                    {
                        var matrix2 = new Matrix(1, 0, italicAngleTanValue, 1, 0, 0);
                        matrix.Multiply(matrix2, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    }
                    else
                    {
                        var matrix2 = new Matrix(1, 0, italicAngleTanValue, 1, (float)posX2, (float)posY2);
                        matrix = matrix2;
                    }
                }

                if (matrix != null)
                {
                    writer.WriteLine("{0} {1} {2} {3} {4} {5} Tm", ConvertToString((decimal)matrix.Elements[0], 7),
                        ConvertToString((decimal)matrix.Elements[1], 7), ConvertToString((decimal)matrix.Elements[2], 7),
                        ConvertToString((decimal)matrix.Elements[3], 7), ConvertToString((decimal)matrix.Elements[4], 6),
                        ConvertToString((decimal)matrix.Elements[5], 6));
                }
                else
                {
                    writer.WriteLine("{0} {1} Td", ConvertToString(posX2), ConvertToString(posY2));
                }
                
                if (pdfFont.NeedSyntBold && mFont.Bold)
                {
                    // Synthetic bold works as in RenderText, but the render mode is reset after
                    // ET.
                    writer.WriteLine("{0} w 2 Tr", ConvertToString(boldFontStrokeWidthValue * fontSize * fontCorrectValue, precision_digits_font));
                    writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.R)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.G)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.B)} RG");

                    if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
                    {
                        writer.WriteLine($"/GS{runInfo2.TextColor.A}N gs");
                    }
                }

                // The writer is flushed before the raw run bytes are written, so "[" comes before
                // them and "] TJ" after.
                writer.Write("[");
                writer.Flush();
                pageStream.Write(runBuffer, 0, runBuffer.Length);

                writer.WriteLine("] TJ");
                writer.WriteLine("ET");

                if (pdfFont.NeedSyntBold && mFont.Bold)
                {
                    writer.WriteLine("0 Tr");
                }
                #endregion

                #region Underline
                // Underline and strikeout cover the run's layout width at its baseline. Each sets
                // fill and stroke colour and alpha inside its own q/Q, so line width and colour
                // changes do not carry over to later runs.
                if (mFont.Underline)
                {
                    writer.WriteLine("q");
                    writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.R)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.G)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.B)} rg");

                    if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
                    {
                        writer.WriteLine($"/GS{runInfo2.TextColor.A}N gs");
                    }

                    decimal lineWidth = fontSize * 0.09m;
                    decimal position = -fontSize * 0.115m;
                    if (pdfFont.UnderscoreSize != 0)
                    {
                        lineWidth = underscoreSize;
                        position = underscorePosition;
                    }

                    if (lineWidth < 0.1m)
                    {
                        lineWidth = 0.1m;
                    }
                    writer.WriteLine("{0} w", ConvertToString(lineWidth));

                    if (angle != 0)
                    {
                        double radians = angle * Math.PI / 180;

                        writer.WriteLine("{0} {1} {2} {3} {4} {5} cm",
                            ConvertToString((decimal)Math.Cos(radians), 7),
                            ConvertToString((decimal)Math.Sin(radians), 7),
                            ConvertToString((decimal)-Math.Sin(radians), 7),
                            ConvertToString((decimal)Math.Cos(radians), 7),
                            ConvertToString(posX + (width / 2), 6),
                            ConvertToString(posY + (height / 2), 6));
                    }

                    writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.R)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.G)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.B)} RG");

                    if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
                    {
                        writer.WriteLine($"/GS{runInfo2.TextColor.A}N gs");
                    }

                    writer.WriteLine("{0} {1} m", ConvertToString(posX2), ConvertToString(posY2 + position));
                    writer.WriteLine("{0} {1} l S", ConvertToString(posX2 + width2), ConvertToString(posY2 + position));

                    writer.WriteLine("Q");

                }
                #endregion
                #region Strikeout
                if (mFont.Strikeout)
                {
                    writer.WriteLine("q");

                    writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.R)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.G)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.B)} rg");

                    if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
                    {
                        writer.WriteLine($"/GS{runInfo2.TextColor.A}N gs");
                    }

                    decimal lineWidth = fontSize * 0.09m;
                    // Default strikeout is 0.09 * size thick at 0.4 * size above the baseline; the
                    // font's strikeout metrics replace these when StrikeoutSize is non-zero.
                    decimal position = fontSize * 0.4m;
                    if (pdfFont.StrikeoutSize != 0)
                    {
                        lineWidth = strikeoutSize;
                        position = strikeoutPosition;
                    }

                    if (lineWidth < 0.1m)
                    {
                        lineWidth = 0.1m;
                    }
                    writer.WriteLine("{0} w", ConvertToString(lineWidth));

                    if (angle != 0)
                    {
                        double radians = angle * Math.PI / 180;

                        writer.WriteLine("{0} {1} {2} {3} {4} {5} cm",
                            ConvertToString((decimal)Math.Cos(radians), 7),
                            ConvertToString((decimal)Math.Sin(radians), 7),
                            ConvertToString((decimal)-Math.Sin(radians), 7),
                            ConvertToString((decimal)Math.Cos(radians), 7),
                            ConvertToString(posX + (width / 2), 6),
                            ConvertToString(posY + (height / 2), 6));
                    }

                    writer.WriteLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.R)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.G)} " +
                                     $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(runInfo2.TextColor.B)} RG");
                    
                    if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
                    {
                        writer.WriteLine($"/GS{runInfo2.TextColor.A}N gs");
                    }

                    writer.WriteLine("{0} {1} m", ConvertToString(posX2), ConvertToString(posY2 + position));
                    writer.WriteLine("{0} {1} l S", ConvertToString(posX2 + width2), ConvertToString(posY2 + position));

                    writer.WriteLine("Q");
                }
                #endregion
                
                // The link rectangle starts at descStart below the baseline and is one line high.
                // Its destination page and y are set to -1.
                if (pageNumber != -1 && !string.IsNullOrWhiteSpace(runInfo2.Href) && !runInfo2.Href.Trim().StartsWith("javascript:"))
                {
                    var linkObject = new StiLinkObject();
                    linkObject.Link = runInfo2.Href;
                    linkObject.X = (double)posX2;
                    linkObject.Y = (double)posY2 + (double)descStart;
                    linkObject.Width = (double)width2;
                    linkObject.Height = (double)lineHeight;
                    linkObject.Page = pageNumber;
                    linkObject.DestPage = -1;
                    linkObject.DestY = -1;
                    links.Add(linkObject);
                }
            }

            if (clip && !isHeaderOrFooter)
            {
                writer.WriteLine("Q");
            }

            // Flushes, copies the written bytes to the caller's list, then closes the writer.
            writer.Flush();
            byteData.AddRange(pageStream.ToArray());
            writer.Close();
        }
    }
}
