/*
 * Builds the Avalonia visual for text in cells, where each character gets its own filled cell on a
 * grid. Cell size and spacing come from the component, with a font-based size when a cell
 * dimension is zero. In the default mode the text is split on newlines, optionally word-wrapped to
 * the column count, aligned with space padding and placed one character per cell. In continuous
 * mode characters simply flow across rows in order. Children are clipped to the visual's bounds,
 * and the border is drawn last.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals;

internal sealed class StiTextInCellsVisual : StiComponentVisual
{
    StiTextInCells textInCells;
    #region Methods
    private void DrawTextInCells()
    {
        // Half the border thickness, scaled by page zoom; the first cell starts this far in from
        // the top-left corner.
        double border = (textInCells.Border.Size / 2.0 * textInCells.Page.Zoom);
        string text = textInCells.GetTextForPaint();

        var unit = textInCells.Page.Unit;
        double horSpacing = unit.ConvertToHInches(textInCells.HorSpacing);
        double vertSpacing = unit.ConvertToHInches(textInCells.VertSpacing);
        double cellWidth = unit.ConvertToHInches(textInCells.CellWidth);
        double cellHeight = unit.ConvertToHInches(textInCells.CellHeight);

        // A zero cell size in the component means automatic: one and a half times the font height,
        // scaled by StiAvaloniaScale.ScaleThickness.
        if (textInCells.CellWidth == 0) cellWidth = textInCells.Font.GetHeight() * 1.5 * StiAvaloniaScale.ScaleThickness;
        if (textInCells.CellHeight == 0) cellHeight = textInCells.Font.GetHeight() * 1.5 * StiAvaloniaScale.ScaleThickness;

        // Rounded to whole units, then capped at the visual's size so a single cell never exceeds
        // it.
        cellWidth = System.Math.Round(cellWidth);
        cellHeight = System.Math.Round(cellHeight);

        if (cellWidth > Width) cellWidth = Width;
        if (cellHeight > Height) cellHeight = Height;

        double fontSizeFirst = textInCells.Font.Size;

        if (!textInCells.ContinuousText)
        {
            Size count = new(1, 1);

            // The first column always exists; another is added while its right edge plus spacing
            // stays strictly under Width. Example: border 1, cell 20, spacing 5, Width 100 gives
            // right edges 21, 46, 71 and 96, so 4 columns, because a fifth cell would end at 121.
            for (var xTemp = border + cellWidth; xTemp + horSpacing + cellWidth < Width; xTemp += horSpacing + cellWidth)
                count = count.SetWidth(count.Width + 1);

            for (var yTemp = border + cellHeight; yTemp + vertSpacing + cellHeight < Height; yTemp += vertSpacing + cellHeight)
                count = count.SetHeight(count.Height + 1);

            // Without word wrap, only one row is drawn however many rows fit.
            if (!textInCells.WordWrap) count = count.SetHeight(1);

            #region Split
            var lines = new List<string>();
            var line = "";
            // Splits on '\n' and trims trailing whitespace from each line. Every other control
            // character, such as '\r' or a tab, is dropped. A trailing newline adds no empty line,
            // and empty text still yields one empty line.
            for (var index = 0; index < (text ?? string.Empty).Length; index++)
            {
                var chr = (text ?? string.Empty)[index];
                if (char.IsControl(chr))
                {
                    switch (chr)
                    {
                        case '\n':
                            lines.Add(StiTextInCellsHelper.TrimEndWhiteSpace(line));
                            line = "";
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    line += chr;
                }
            }

            if (line != "")
                lines.Add(StiTextInCellsHelper.TrimEndWhiteSpace(line));

            if (lines.Count == 0)
                lines.Add(line);
            #endregion

            #region WordWrap
            // The remainder of a broken line is inserted right after it, so the loop visits it
            // next and breaks it again if it is still too long.
            if (textInCells.WordWrap)
            {
                for (var index = 0; index < lines.Count; index++)
                {
                    var lineStr = lines[index];
                    if (lineStr.Length > count.Width)
                    {
                        // Leading whitespace and the first word get index 0. Each later whitespace
                        // character increments the index before it is stored, so a space carries
                        // the number of the word that follows it.
                        int[] numWords = new int[lineStr.Length];
                        int numWord = 0;
                        int i = 0;
                        for (; i < lineStr.Length && char.IsWhiteSpace(lineStr[i]); i++)
                            numWords[i] = numWord;

                        for (int j = i; j < lineStr.Length; j++)
                        {
                            if (char.IsWhiteSpace(lineStr[j])) numWord++;
                            numWords[j] = numWord;
                        }

                        int breakPos = (int)count.Width;
                        int breakEnd = breakPos - 1;
                        // Index 0 at the break column means the first word alone overflows the
                        // row, so it is cut at the column count: "abcdef" in 4 columns becomes
                        // "abcd" and "ef".
                        if (numWords[breakPos] > 0)
                        {
                            // Equal indices mean the break falls inside a word, so it backs up to
                            // the preceding space and ends this line at the last non-space: "ab
                            // cd" in 3 columns becomes "ab" and "cd". Otherwise the break sits on
                            // a space before a new word, and the spaces are skipped: "abc de"
                            // becomes "abc" and "de".
                            if (numWords[breakPos] == numWords[breakEnd])
                            {
                                while (!char.IsWhiteSpace(lineStr[breakPos])) breakPos--;
                                breakEnd = breakPos++;
                                while (char.IsWhiteSpace(lineStr[breakEnd])) breakEnd--;
                            }
                            else
                            {
                                while (char.IsWhiteSpace(lineStr[breakPos])) breakPos++;
                            }
                        }

                        lines[index] = lineStr[..(breakEnd + 1)];
                        lines.Insert(index + 1, lineStr[breakPos..]);
                    }
                }
            }
            #endregion

            var y = border;
            // Lines beyond the row count are not drawn; rows without a line still get empty cells.
            for (int cy = 0; cy < count.Height; cy++)
            {
                string lineStr = cy < lines.Count ? lines[cy] : string.Empty;
                int tabs = 0;
                // Alignment pads with leading spaces. In 4 columns, "ab" becomes " ab" when
                // centred (integer halving) and "  ab" when right-aligned. A line as wide as the
                // grid or wider gets no padding.
                if (textInCells.HorAlignment == StiTextHorAlignment.Center)
                    tabs = ((int)count.Width - lineStr.Length) / 2;

                if (textInCells.HorAlignment == StiTextHorAlignment.Right)
                    tabs = (int)count.Width - lineStr.Length;

                if (tabs > 0)
                    lineStr = new string(' ', tabs) + lineStr;

                var x = border;
                for (int cx = 0; cx < count.Width; cx++)
                {
                    var rect = new Rect(x, y, cellWidth, cellHeight);

                    // Every grid cell gets a background rectangle, even when no character lands in
                    // it.
                    Children.Add(new Rectangle()
                    {
                        Width = rect.Width,
                        Height = rect.Height,
                        RenderTransform = new TranslateTransform(rect.X, rect.Y),
                        Fill = textInCells.Brush.ToBrush(false)
                    });

                    // Right-to-left reads the padded line backwards, so column 0 shows the
                    // character at index count.Width - 1 if the line reaches that far.
                    int letterPosition = textInCells.RightToLeft ? (int)count.Width - cx - 1 : cx;
                    if (letterPosition < lineStr.Length)
                    {
                        var lbl = new TextBlock()
                        {
                            Text = new string(lineStr[letterPosition], 1),
                            Width = rect.Width,
                            TextAlignment = TextAlignment.Center,
                            FontFamily = new FontFamily(textInCells.Font.Name),
                            FontSize = fontSizeFirst * 4 / 3.0,
                            Foreground = textInCells.TextBrush.ToBrush(false),
                        };
                        if (textInCells.Font.Bold) lbl.FontWeight = FontWeight.SemiBold;
                        if (textInCells.Font.Italic) lbl.FontStyle = FontStyle.Italic;
                        if (textInCells.Font.Strikeout) lbl.AddTextDecorations(TextDecorations.Strikethrough);
                        if (textInCells.Font.Underline) lbl.AddTextDecorations(TextDecorations.Underline);
                        // Measuring against a large bound gives DesiredSize before layout, so the
                        // label can be centred vertically in its cell immediately.
                        lbl.Measure(new Size(999, 999));
                        lbl.InvalidateArrange();
                        lbl.RenderTransform = new TranslateTransform(rect.Left, rect.Top + ((rect.Height - lbl.DesiredSize.Height) / 2.0));

                        Children.Add(lbl);
                    }

                    x += cellWidth + horSpacing;
                }
                y += cellHeight + vertSpacing;
            }
        }
        else
        {
            double firstX = border;
            double firstY = border;
            bool newLine = true;
            int ctr = 0;

            // Continuous mode puts text[ctr] in each successive cell, with no splitting on
            // newlines and no word breaking.
            while (true)
            {
                var rect = new Rect(firstX, firstY, cellWidth, cellHeight);
                // The first cell of a row is always drawn; later cells are drawn only while their
                // right edge plus spacing is under Width. Cells keep coming after the text runs
                // out, filling the area.
                if (rect.Right + horSpacing < Width || newLine)
                {
                    Children.Add(new Rectangle()
                    {
                        Width = rect.Width,
                        Height = rect.Height,
                        RenderTransform = new TranslateTransform(rect.X, rect.Y),
                        Fill = textInCells.Brush.ToBrush(false)
                    });

                    if (text != null && ctr < text.Length)
                    {
                        var lbl = new TextBlock()
                        {
                            Text = new string(text[ctr], 1),
                            Width = rect.Width,
                            TextAlignment = TextAlignment.Center,
                            FontFamily = new FontFamily(textInCells.Font.Name),
                            FontSize = fontSizeFirst * 4 / 3.0,
                            Foreground = textInCells.TextBrush.ToBrush(false)
                        };
                        if (textInCells.Font.Bold) lbl.FontWeight = FontWeight.SemiBold;
                        if (textInCells.Font.Italic) lbl.FontStyle = FontStyle.Italic;
                        if (textInCells.Font.Strikeout) lbl.AddTextDecorations(TextDecorations.Strikethrough);
                        if (textInCells.Font.Underline) lbl.AddTextDecorations(TextDecorations.Underline);
                        lbl.Measure(new Size(999, 999));
                        lbl.InvalidateArrange();
                        lbl.RenderTransform = new TranslateTransform(rect.Left, rect.Top + ((rect.Height - lbl.DesiredSize.Height) / 2.0));

                        Children.Add(lbl);
                    }

                    firstX = firstX + cellWidth + horSpacing;
                    ctr++;
                    newLine = false;
                }
                else
                {
                    firstY = firstY + cellHeight + vertSpacing;
                    firstX = border;
                    newLine = true;

                    // Without word wrap only the first row is drawn. Otherwise rows stop once the
                    // next row plus its spacing would pass Height.
                    if (!textInCells.WordWrap || Height < firstY + cellHeight + vertSpacing)
                        break;
                }
            }
        }
    }
    #endregion

    public StiTextInCellsVisual(StiPageVisual pageVisual, StiTextInCells comp) : base(pageVisual, comp)
    {
        textInCells = comp;
        InitSize(comp, StiMargins.Empty);
        IsHitTestVisible = false;

        if (rectComp.Width < 1 || rectComp.Height < 1)
            return;

        // Clipping keeps cells and glyphs that overflow the visual from drawing outside it.
        ClipToBounds = true;
        DrawTextInCells();
        DrawBorder(comp);
    }
}
