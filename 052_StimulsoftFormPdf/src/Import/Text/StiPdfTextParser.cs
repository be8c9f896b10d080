/*
 * Turns a sequence of PDF text operator strings into positioned text elements. The outer loop
 * gathers the operators into runs that each end at a Tj or TJ. It hands every run to the local
 * TextCreator, which resolves the font, colour, position and string for one element and appends it
 * to the shared result list. Position state lives in the enclosing method and persists across
 * runs: the first Td or TD sets an absolute origin, and later moves add to it. Text with no move
 * of its own continues to the right of the previous text. The font name and size chosen in one run
 * carry into later runs through the captured parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Fonts;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.Text
{
    internal class StiPdfTextParser
    {
        internal static List<StiPdfImportTextElement> TextParser(StiPdfImportDocument document, List<string> textOptionsCollection, string previusFontName, float previusFontSize, List<double> previusTextColor)
        {
            var textCollection = new List<StiPdfImportTextElement>();
            var textOptionPart = new List<string>();
            // These are shared by every TextCreator call. fistTextPosition records whether any
            // move has been seen yet, and textPosition holds the running sum of moves.
            // lastTextPosition is the point where the next unmoved text starts, and
            // textWithoutPosition tells whether the current run has had a move.
            bool fistTextPosition = true;
            decimal textPositionX = 0;
            decimal textPositionY = 0;
            decimal lastTextPositionX = 0;
            decimal lastTextPositionY = 0;
            bool textWithoutPosition = true;
            
            // Builds one element from one run. Font options are scanned first. The options are
            // then applied in their order, and each run ends with the Tj or TJ that closed it.
            void TextCreator(List<string> textOptions, List<StiPdfImportTextElement> textCollection)
            {
                var textElement = new StiPdfImportTextElement();
                System.Drawing.Font textFont = new System.Drawing.Font(new System.Drawing.FontFamily("Segoe UI"), 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                StiPdfImportFont importFont = null;
                foreach (string textOption in textOptions)
                {
                    // A Tf option such as "/F1 12 Tf" gives the resource name F1 and the size 12.
                    // If several document fonts share that name, the last one wins. The name and
                    // size are kept for later runs.
                    if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'T' && textOption[textOption.Length - 1] == 'f')
                    {
                        string name = textOption.Split(' ')[0].Remove(0, 1);
                        foreach (StiPdfImportFont importFontS in document.Fonts)
                        {
                            if (importFontS.Name == name)
                            {
                                textFont = new System.Drawing.Font(importFontS.PdfFont.FontFamily, float.Parse(textOption.Split(' ')[1], CultureInfo.InvariantCulture), importFontS.PdfFont.Style);
                                importFont = importFontS;
                                previusFontName = name;
                                previusFontSize = textFont.Size;
                            }
                        }
                        textElement.Font = textFont;
                    }
                }
                // With no Tf in this run, or an unknown name, the most recently matched font name
                // is reused at its kept size. That is either a Tf from earlier in this call or the
                // caller's previous font.
                if (importFont == null)
                {
                    foreach (StiPdfImportFont importFontS in document.Fonts)
                    {
                        if (importFontS.Name == previusFontName)
                        {
                            textFont = new System.Drawing.Font(importFontS.PdfFont.FontFamily, previusFontSize, importFontS.PdfFont.Style);
                            importFont = importFontS;
                        }
                    }
                    textElement.Font = textFont;
                }
                // The final fallback is the document's first font at its own size. An empty Fonts
                // list throws here.
                if (importFont == null)
                {
                    textFont = new System.Drawing.Font(document.Fonts[0].PdfFont.FontFamily, document.Fonts[0].PdfFont.Size, document.Fonts[0].PdfFont.Style);
                    importFont = document.Fonts[0];
                    textElement.Font = textFont;
                }
                foreach (string textOption in textOptions)
                {
                    if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'r' && textOption[textOption.Length - 1] == 'g')
                    {
                        // Drops the trailing " rg" and parses the fill colour components, so "0 0
                        // 1 rg" gives 0, 0, 1. A bad token stops the parsing, and the earlier
                        // values are kept.
                        string[] colors = textOption.Remove(textOption.Length - 3, 3).Split(' ');
                        textElement.ARGBForeground.Clear();
                        try
                        {
                            for (int i = 0; i < colors.Length; i++)
                                textElement.ARGBForeground.Add(double.Parse(colors[i], CultureInfo.InvariantCulture));
                        }
                        catch { }
                    }
                    // This runs for every option, so the previous colour fills in once the first
                    // option of the run sets no rg. A later rg in the same run then replaces the
                    // inherited values.
                    if (textElement.ARGBForeground.Count == 0)
                    {
                        foreach (double color in previusTextColor)
                            textElement.ARGBForeground.Add(color);
                    }
                    if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'T' && textOption[textOption.Length - 1] == 'd')
                    {
                        // The first move in the call is taken as absolute, and each later move is
                        // added to the running total. So "100 700 Td" followed by "0 -14 Td"
                        // places text at 100, 700 and then at 100, 686.
                        string[] coordinates = textOption.Split(' ');
                        textElement.TextPosition.X = decimal.Parse(coordinates[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        textElement.TextPosition.Y = decimal.Parse(coordinates[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        if (fistTextPosition)
                        {
                            textPositionX = textElement.TextPosition.X;
                            textPositionY = textElement.TextPosition.Y;
                            lastTextPositionX = textElement.TextPosition.X;
                            lastTextPositionY = textElement.TextPosition.Y;
                            fistTextPosition = false;
                        }
                        else
                        {
                            textPositionX += textElement.TextPosition.X;
                            textPositionY += textElement.TextPosition.Y;
                            // Td and TD both update the last position, so a later Tj without its
                            // own move starts from the last moved-to point.
                            lastTextPositionX = textPositionX;
                            lastTextPositionY = textPositionY;
                            textElement.TextPosition.X = textPositionX;
                            textElement.TextPosition.Y = textPositionY;
                        }
                        textWithoutPosition = false;
                    }
                    // Uses the same arithmetic as Td, including the cumulative offsets.
                    if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'T' && textOption[textOption.Length - 1] == 'D')
                    {
                        string[] coordinates = textOption.Split(' ');
                        textElement.TextPosition.X = decimal.Parse(coordinates[0].ToString(), CultureInfo.InvariantCulture);
                        textElement.TextPosition.Y = decimal.Parse(coordinates[1].ToString(), CultureInfo.InvariantCulture);
                        if (fistTextPosition)
                        {
                            textPositionX = textElement.TextPosition.X;
                            textPositionY = textElement.TextPosition.Y;
                            lastTextPositionX = textElement.TextPosition.X;
                            lastTextPositionY = textElement.TextPosition.Y;
                            fistTextPosition = false;
                        }
                        else
                        {
                            textPositionX += textElement.TextPosition.X;
                            textPositionY += textElement.TextPosition.Y;
                            lastTextPositionX = textPositionX;
                            lastTextPositionY = textPositionY;
                            textElement.TextPosition.X = textPositionX;
                            textElement.TextPosition.Y = textPositionY;
                        }
                        textWithoutPosition = false;
                    }
                    if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'T' && textOption[textOption.Length - 1] == 'j')
                    {
                        // Removes the last three characters and the first one, so "(Hello)Tj"
                        // gives Hello. The check below handles the spaced form "(Hello) Tj", where
                        // one more character has to go.
                        textElement.Text = textOption.Remove(textOption.Length - 3, 3).Remove(0, 1);
                        if (textOption[textOption.Length - 3] == ' ' && textOption[textOption.Length - 4] == ')')
                        {
                            textElement.Text = textOption.Remove(textOption.Length - 4, 4).Remove(0, 1);
                        }
                        // Text in a run without a move starts at the last point. Each shown string
                        // advances that point by its measured width, so consecutive strings are
                        // laid out left to right.
                        if (textWithoutPosition)
                        {
                            textElement.TextPosition.X = lastTextPositionX;
                            textElement.TextPosition.Y = lastTextPositionY;
                        }
                        textElement.Text = StiPdfImportUtils.TextConverter(document, textElement.Text, importFont);
                        var size = StiPdfImportUtils.MeasureSize(textElement.Text, textElement.Font);
                        // One point is added to the stored width, but the advance below uses the
                        // unpadded measured width.
                        textElement.Geometry.Width = (decimal)size.Width + 1;
                        textElement.Geometry.Height = (decimal)size.Height;
                        lastTextPositionX += (decimal)size.Width;
                        textCollection.Add(textElement);
                        textWithoutPosition = true;
                    }
                    if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'T' && textOption[textOption.Length - 1] == 'J')
                    {
                        bool readText = false;
                        System.Text.StringBuilder text = new System.Text.StringBuilder();
                        // Strips the operator and the array brackets, so "[(Hel) -20 (lo)] TJ"
                        // leaves "(Hel) -20 (lo)".
                        textElement.Text = textOption.Remove(textOption.Length - 3, 3).Remove(0, 1);
                        if (textOption[textOption.Length - 3] == ' ' && textOption[textOption.Length - 4] == ']')
                        {
                            textElement.Text = textOption.Remove(textOption.Length - 4, 4).Remove(0, 1);
                        }
                        int i;
                        System.Drawing.SizeF size;
                        // Collects the characters inside every <...> hex string and joins them.
                        // The numeric spacing adjustments between the strings are dropped.
                        for (i = 0; i < textElement.Text.Length; i++)
                        {
                            if (textElement.Text[i] == '>')
                                readText = false;
                            if (readText)
                                text.Append(textElement.Text[i]);
                            if (textElement.Text[i] == '<')
                                readText = true;
                        }
                        // The (...) literal strings are joined instead only when no hex string was
                        // found, so the example above gives Hello.
                        if (string.IsNullOrEmpty(text.ToString()))
                        {
                            for (i = 0; i < textElement.Text.Length; i++)
                            {
                                if (textElement.Text[i] == ')')
                                    readText = false;
                                if (readText)
                                    text.Append(textElement.Text[i]);
                                if (textElement.Text[i] == '(')
                                    readText = true;
                            }
                        }
                        // Conversion goes through the same helper as Tj, using the font resolved
                        // for this run.
                        textElement.Text = StiPdfImportUtils.TextConverter(document, text.ToString(), importFont);
                        if (textWithoutPosition)
                        {
                            textElement.TextPosition.X = lastTextPositionX;
                            textElement.TextPosition.Y = lastTextPositionY;
                        }
                        // Measures the converted text, like Tj, and advances the last position
                        // in the same way.
                        size = StiPdfImportUtils.MeasureSize(textElement.Text, textElement.Font);
                        textElement.Geometry.Width = (decimal)size.Width + 1;
                        textElement.Geometry.Height = (decimal)size.Height;
                        lastTextPositionX += (decimal)size.Width;
                        textCollection.Add(textElement);
                        textWithoutPosition = true;
                    }
                }
            }

            // A run is everything since the previous Tj or TJ, including the closing operator.
            // Options after the final Tj or TJ are never passed to TextCreator and produce
            // nothing.
            foreach (string textOption in textOptionsCollection)
            {
                textOptionPart.Add(textOption);
                if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'T' && textOption[textOption.Length - 1] == 'j')
                {
                    TextCreator(textOptionPart, textCollection);
                    // The same list is reused for the next run, so it is emptied only after
                    // TextCreator has read it.
                    textOptionPart.Clear();
                }
                if (textOption.Length > 1 && textOption[textOption.Length - 2] == 'T' && textOption[textOption.Length - 1] == 'J')
                {
                    TextCreator(textOptionPart, textCollection);
                    textOptionPart.Clear();
                }
            }
            return textCollection;
        }
    }
}
