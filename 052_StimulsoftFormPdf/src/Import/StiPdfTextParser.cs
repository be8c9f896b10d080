/*
 * Turns a sequence of PDF text operator strings into positioned text elements. TextParser cuts the
 * list into batches that each end at the first Tj or TJ. Each batch goes to the local TextCreator,
 * which reads font (Tf), fill colour (rg), position (Td, TD) and the shown string, measures the
 * string and adds one element. The running position, the last end position and the previous font
 * name and size live in the enclosing method and carry over between batches, so a run without its
 * own Tf or Td inherits them. Options after the last Tj or TJ are never read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Stimulsoft.Form.Pdf.Import
{
    internal class StiPdfTextParser
    {
        #region Methods

        /// <summary>
        /// Each entry of textOptionsCollection holds one operator with its operands, such as "/F1
        /// 12 Tf" or "(Hello) Tj", and the operator is recognised by the entry's last two
        /// characters. previusFontName, previusFontSize and previusTextColor are the fallbacks for
        /// batches that set no font or colour.
        /// </summary>
        internal static List<StiPdfImportTextElement> TextParser(StiPdfImportDocument document, List<string> textOptionsCollection, string previusFontName, float previusFontSize, List<double> previusTextColor)
        {
            List<StiPdfImportTextElement> textCollection = new List<StiPdfImportTextElement>();
            List<string> constructionOptionsCollection = new List<string>();
            // fistTextPosition stays true until the first Td or TD of the whole call.
            // textPositionX/Y is the running sum of Td and TD offsets. lastTextPositionX/Y is
            // where the next run without its own position starts. textWithoutPosition is true when
            // no Td or TD has come since the last shown string.
            bool fistTextPosition = true;
            decimal textPositionX = 0;
            decimal textPositionY = 0;
            decimal lastTextPositionX = 0;
            decimal lastTextPositionY = 0;
            bool textWithoutPosition = true;

            // The outer loop hands this function every option up to and including the first Tj or
            // TJ, so each call adds one element. It writes the captured position variables and
            // previusFontName/previusFontSize, so batches must be processed in list order.
            void TextCreator(List<string> textEditingOptionsCollection, List<StiPdfImportTextElement> textCollection)
            {
                StiPdfImportTextElement text = new StiPdfImportTextElement();
                Font tempFont = new Font(new FontFamily("Segoe UI"), (float)9, FontStyle.Regular, GraphicsUnit.Point);
                StiPdfImportFont tempPdfFont = null;

                foreach (string textEditingOption in textEditingOptionsCollection)
                {
                    // For "/F1 12 Tf", the first token without its leading slash, "F1", is looked
                    // up by name in document.Fonts, and the second token, 12, becomes the size.
                    // When several fonts share the name, the last one wins because the loop does
                    // not stop. A match also updates the previous name and size for later batches.
                    if (textEditingOption.Length > 1 && textEditingOption[textEditingOption.Length - 2] == 'T'
                        && textEditingOption[textEditingOption.Length - 1] == 'f')
                    {
                        string tempFontName = textEditingOption.Split(' ')[0].Remove(0, 1);

                        foreach (StiPdfImportFont pdfFont in document.Fonts)
                        {
                            if (pdfFont.Name == tempFontName)
                            {
                                // The size is parsed with the invariant culture, like the other
                                // numbers.
                                tempFont = new Font(pdfFont.PdfFont.FontFamily, float.Parse(textEditingOption.Split(' ')[1], CultureInfo.InvariantCulture), pdfFont.PdfFont.Style);
                                tempPdfFont = pdfFont;
                                previusFontName = tempFontName;
                                previusFontSize = tempFont.Size;
                            }
                        }

                        text.Font = tempFont;
                    }
                }

                // No Tf matched in this batch, so the font last chosen by name is reused at the
                // last size. That choice may come from an earlier batch or from the caller's
                // arguments.
                if (tempPdfFont == null)
                {
                    foreach (StiPdfImportFont pdfFont in document.Fonts)
                    {
                        if (pdfFont.Name == previusFontName)
                        {
                            tempFont = new Font(pdfFont.PdfFont.FontFamily, previusFontSize, pdfFont.PdfFont.Style);
                            tempPdfFont = pdfFont;
                        }
                    }

                    text.Font = tempFont;
                }

                // The final fallback is the document's first font at its own size, which needs
                // document.Fonts to hold at least one entry.
                if (tempPdfFont == null)
                {
                    tempFont = new Font(document.Fonts[0].PdfFont.FontFamily, document.Fonts[0].PdfFont.Size, document.Fonts[0].PdfFont.Style);
                    tempPdfFont = document.Fonts[0];

                    text.Font = tempFont;
                }

                // One pass over the batch handles colour, position and the shown string, so the
                // order inside the batch matters. A Tj takes the colour and position set by the
                // options before it.
                foreach (string textEditingOption in textEditingOptionsCollection)//color
                {
                    if (textEditingOption.Length > 1 && textEditingOption[textEditingOption.Length - 2] == 'r' && textEditingOption[textEditingOption.Length - 1] == 'g')
                    {
                        // For "0 0 1 rg", the trailing " rg" is cut and the rest gives 0, 0 and 1.
                        // The list is cleared first, so the last rg in the batch wins, and a token
                        // that fails to parse ends the list where it stands.
                        string[] textColorCollection = textEditingOption.Remove(textEditingOption.Length - 3, 3).Split(' ');
                        text.ARGBForeground.Clear();
                        try
                        {
                            for (int i = 0; i < textColorCollection.Length; i++)
                            {
                                text.ARGBForeground.Add(double.Parse(textColorCollection[i], CultureInfo.InvariantCulture));
                            }
                        }
                        catch { }
                    }

                    // Until an rg is met, the caller's colour is copied in, and a later rg in the
                    // same batch replaces it.
                    if (text.ARGBForeground.Count == 0)
                    {
                        foreach (double clr in previusTextColor)
                        {
                            text.ARGBForeground.Add(clr);
                        }
                    }

                    if (textEditingOption.Length > 1 && textEditingOption[textEditingOption.Length - 2] == 'T' && textEditingOption[textEditingOption.Length - 1] == 'd')
                    {
                        // The first Td or TD of the whole call is an absolute position, and later
                        // ones are offsets added to the running sum. For example, "100 700 Td"
                        // followed by "0 -14 Td" in a later batch places the runs at 100,700 and
                        // 100,686.
                        string[] textPositionCollection = textEditingOption.Split(' ');//get tx, ty position

                        //single text position
                        text.TextPosition.X = decimal.Parse(textPositionCollection[0].ToString(), CultureInfo.InvariantCulture);
                        text.TextPosition.Y = decimal.Parse(textPositionCollection[1].ToString(), CultureInfo.InvariantCulture);
                        if (fistTextPosition)
                        {
                            textPositionX = text.TextPosition.X;
                            textPositionY = text.TextPosition.Y;
                            lastTextPositionX = text.TextPosition.X;
                            lastTextPositionY = text.TextPosition.Y;

                            fistTextPosition = false;
                        }
                        else
                        {
                            textPositionX += text.TextPosition.X;
                            textPositionY += text.TextPosition.Y;
                            lastTextPositionX = textPositionX;
                            lastTextPositionY = textPositionY;

                            text.TextPosition.X = textPositionX;
                            text.TextPosition.Y = textPositionY;
                        }

                        textWithoutPosition = false;
                    }

                    // TD moves the running sum like Td and updates the last position that a Tj
                    // without its own position falls back to.
                    if (textEditingOption.Length > 1 && textEditingOption[textEditingOption.Length - 2] == 'T' && textEditingOption[textEditingOption.Length - 1] == 'D')
                    {
                        string[] textPositionCollection = textEditingOption.Split(' ');//get tx, ty position

                        //single text position
                        text.TextPosition.X = decimal.Parse(textPositionCollection[0].ToString(), CultureInfo.InvariantCulture);
                        text.TextPosition.Y = decimal.Parse(textPositionCollection[1].ToString(), CultureInfo.InvariantCulture);
                        if (fistTextPosition)
                        {
                            textPositionX = text.TextPosition.X;
                            textPositionY = text.TextPosition.Y;
                            lastTextPositionX = text.TextPosition.X;
                            lastTextPositionY = text.TextPosition.Y;

                            fistTextPosition = false;
                        }
                        else
                        {
                            textPositionX += text.TextPosition.X;
                            textPositionY += text.TextPosition.Y;
                            lastTextPositionX = textPositionX;
                            lastTextPositionY = textPositionY;

                            text.TextPosition.X = textPositionX;
                            text.TextPosition.Y = textPositionY;
                        }

                        textWithoutPosition = false;
                    }

                    if (textEditingOption.Length > 1 && textEditingOption[textEditingOption.Length - 2] == 'T' && textEditingOption[textEditingOption.Length - 1] == 'j')
                    {
                        // "(Hello) Tj" loses its last four characters and its first one, giving
                        // Hello. When the character before " Tj" is not ')', only the last three
                        // characters are cut.
                        text.Text = textEditingOption.Remove(textEditingOption.Length - 3, 3).Remove(0, 1);
                        if (textEditingOption[textEditingOption.Length - 3] == ' ' && textEditingOption[textEditingOption.Length - 4] == ')')
                            text.Text = textEditingOption.Remove(textEditingOption.Length - 4, 4).Remove(0, 1);

                        // With no Td or TD in this batch, the run starts at the last end position,
                        // which the previous run advanced by its measured width.
                        if (textWithoutPosition)
                        {
                            text.TextPosition.X = lastTextPositionX;
                            text.TextPosition.Y = lastTextPositionY;
                        }

                        // The raw string is decoded with the chosen PDF font before it is measured
                        // in text.Font. One unit is added to the stored width, while
                        // lastTextPositionX moves by the unpadded width.
                        text.Text = StiPdfImportUtils.TextConverter(document, text.Text, tempPdfFont);

                        SizeF textSize = StiPdfImportUtils.MeasureSize(text.Text, text.Font);

                        text.Geometry.Width = (decimal)textSize.Width + decimal.One;
                        text.Geometry.Height = (decimal)textSize.Height;

                        lastTextPositionX += (decimal)textSize.Width;

                        textCollection.Add(text);
                        // Reset so the next batch follows on from this run unless it brings its
                        // own Td or TD.
                        textWithoutPosition = true;
                    }

                    if (textEditingOption.Length > 1 && textEditingOption[textEditingOption.Length - 2] == 'T' && textEditingOption[textEditingOption.Length - 1] == 'J')
                    {
                        bool textParserHelper = false;
                        StringBuilder textParserHelperBuilder = new StringBuilder();

                        // For "[(Hel) -20 (lo)] TJ", the trailing "] TJ" and the leading '[' are
                        // cut, leaving "(Hel) -20 (lo)".
                        text.Text = textEditingOption.Remove(textEditingOption.Length - 3, 3).Remove(0, 1);
                        if (textEditingOption[textEditingOption.Length - 3] == ' ' && textEditingOption[textEditingOption.Length - 4] == ']')
                            text.Text = textEditingOption.Remove(textEditingOption.Length - 4, 4).Remove(0, 1);

                        // Characters between '<' and '>' are collected first. Only when that
                        // yields nothing are characters between '(' and ')' collected, so the
                        // example gives "Hello" with the spacing number dropped, and an array
                        // mixing both kinds keeps only the angle-bracket parts.
                        for (int i = 0; i < text.Text.Length; i++)
                        {
                            if (text.Text[i] == '>') textParserHelper = false;
                            if (textParserHelper) textParserHelperBuilder.Append(text.Text[i]);
                            if (text.Text[i] == '<') textParserHelper = true;
                        }

                        if (string.IsNullOrEmpty(textParserHelperBuilder.ToString()))
                            for (int i = 0; i < text.Text.Length; i++)
                            {
                                if (text.Text[i] == ')') textParserHelper = false;
                                if (textParserHelper) textParserHelperBuilder.Append(text.Text[i]);
                                if (text.Text[i] == '(') textParserHelper = true;
                            }

                        text.Text = StiPdfImportUtils.TextConverter(document, textParserHelperBuilder.ToString(), tempPdfFont);

                        // Like Tj, a run without its own position starts where the previous one
                        // ended, and TJ moves lastTextPositionX by its width.
                        if (textWithoutPosition)
                        {
                            text.TextPosition.X = lastTextPositionX;
                            text.TextPosition.Y = lastTextPositionY;
                        }

                        SizeF textSize = StiPdfImportUtils.MeasureSize(text.Text, text.Font);

                        text.Geometry.Width = (decimal)textSize.Width + decimal.One;
                        text.Geometry.Height = (decimal)textSize.Height;
                        lastTextPositionX += (decimal)textSize.Width;

                        textCollection.Add(text);
                        textWithoutPosition = true;
                    }
                }
            }

            // Options are gathered until one ends in Tj or TJ. The batch then goes to TextCreator
            // and is cleared, so every batch holds one shown string as its last entry.
            foreach (string textOption in textOptionsCollection)
            {
                constructionOptionsCollection.Add(textOption);

                if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'T' 
                    && textOption[textOption.Length - 1] == 'j')
                {
                    TextCreator(constructionOptionsCollection, textCollection);
                    constructionOptionsCollection.Clear();
                }

                if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'T' 
                    && textOption[textOption.Length - 1] == 'J')
                {
                    TextCreator(constructionOptionsCollection, textCollection);
                    constructionOptionsCollection.Clear();
                }
            }

            return textCollection;
        }
        #endregion
    }
}
