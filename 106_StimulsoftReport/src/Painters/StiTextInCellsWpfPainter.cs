/*
 * Paints a text-in-cells component in WPF, where each character sits in its own boxed cell. While
 * the component is being designed outside the page designer, border and background painting are
 * skipped and PaintText draws the whole cell grid itself. In every other case all three calls go
 * to the base text painter. In the grid path, cell size and spacing are scaled by the page zoom
 * and everything is clipped to the component rectangle. The text is either split into lines,
 * word-wrapped and aligned to a fixed grid, or poured one character per cell, row after row.
 */
using System;
using System.Collections;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Drawing;
using System.Windows.Media;
using System.Windows;
using System.Globalization;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	public class StiTextInCellsWpfPainter : StiTextWpfPainter
	{
        #region StiTextWpfPainter override
        /// <summary>
        /// In the designer outside the page designer nothing is drawn here; in that case PaintText
        /// frames each cell itself.
        /// </summary>
        public override void PaintBorder(StiText textComp, DrawingContext dc, Rect rect)
        {
            if (!(textComp.IsDesigning && !textComp.Report.IsPageDesigner))
                base.PaintBorder(textComp, dc, rect);
        }

        /// <summary>
        /// Same condition as PaintBorder; in that designer case each cell gets its own fill from
        /// the component's Brush.
        /// </summary>
        public override void PaintBackground(StiText textComp, DrawingContext dc, Rect rect)
        {
            if (!(textComp.IsDesigning && !textComp.Report.IsPageDesigner))
                base.PaintBackground(textComp, dc, rect);
        }

        /// <summary>
        /// Draws the cell grid only in the designer case. Otherwise the base painter renders the
        /// text and the method returns before any clip is pushed.
        /// </summary>
        public override void PaintText(StiText textComp, DrawingContext dc, Rect rect)
        {
            if (!(textComp.IsDesigning && !textComp.Report.IsPageDesigner))
            {
                base.PaintText(textComp, dc, rect);
                return;
            }

            //Painting TextInCells in designer
            StiTextInCells textInCellsComp = textComp as StiTextInCells;

            // Half the border width, scaled by zoom, insets the first cell from the component's
            // left and top edges.
            double border_size = textInCellsComp.Border.Size / 2 * textInCellsComp.Page.Zoom;

            // Cells that spill over the right or bottom edge are cut off by this clip; the Pop at
            // the end of the method must stay paired with it.
            dc.PushClip(new RectangleGeometry(rect));

            string txt = textInCellsComp.GetTextForPaint();

            StiUnit unit = textInCellsComp.Page.Unit;
            // Spacing and cell size are multiplied by zoom and passed through the page unit's
            // ConvertToHInches.
            double offsetX = unit.ConvertToHInches(textInCellsComp.HorSpacing * textInCellsComp.Page.Zoom);
            double offsetY = unit.ConvertToHInches(textInCellsComp.VertSpacing * textInCellsComp.Page.Zoom);
            double offsetDx = unit.ConvertToHInches(textInCellsComp.CellWidth * textInCellsComp.Page.Zoom);
            double offsetDy = unit.ConvertToHInches(textInCellsComp.CellHeight * textInCellsComp.Page.Zoom);

            // A zero cell size falls back to 1.5 times the font height, scaled by zoom. For
            // example, a font height of 10 at zoom 1 gives cells 15 across.
            if (textInCellsComp.CellWidth == 0) offsetDx = textInCellsComp.Font.GetHeight() * 1.5 * textInCellsComp.Page.Zoom;
            if (textInCellsComp.CellHeight == 0) offsetDy = textInCellsComp.Font.GetHeight() * 1.5 * textInCellsComp.Page.Zoom;

            double textSize = textInCellsComp.Font.Size * textInCellsComp.Page.Zoom;

            // Fixed-grid mode: the text is broken into lines first, and each line fills one row of
            // cells.
            if (!textInCellsComp.ContinuousText)
            {

                // Both counts start at one because the first cell is always placed, even when it
                // does not fit.
                System.Drawing.Size size = new System.Drawing.Size(1, 1);	// init size of number of cells

                #region Calculate cell count
                // x is the right edge of the last placed cell, and another cell is counted while
                // its right edge stays left of rect.Right. Example: left 0, no border, right 100,
                // cell 20 and spacing 5 give right edges 20, 45, 70 and 95, so Width is 4.
                double x = rect.X + border_size + offsetDx;
                while ((x + offsetX + offsetDx < rect.Right))
                {
                    x += offsetX + offsetDx;
                    size.Width++;
                }

                double y = rect.Y + border_size + offsetDy;
                while ((y + offsetY + offsetDy < rect.Bottom))
                {
                    y += offsetY + offsetDy;
                    size.Height++;
                }

                // If no word wrap -> 1 row only!
                if (!textInCellsComp.WordWrap) size.Height = 1;
                #endregion

                #region Divide the text by a cell sets
                // Decomposition of text to measure
                ArrayList strArray = new ArrayList();// string array for holding all lines text
                // Control characters other than '\n' are dropped. Each '\n' closes a line, and the
                // helper trims that line's end.
                string subStr = string.Empty;// Substring in while loop
                // если txt окажется null, то функция foreach (char ch in txt) вызовет исключение 
                if (txt == null) txt = string.Empty;
                foreach (char ch in txt)
                {
                    if (Char.IsControl(ch))
                    {
                        if (ch == '\n')
                        {
                            strArray.Add(StiTextInCellsHelper.TrimEndWhiteSpace(subStr));
                            subStr = string.Empty;
                        }
                    }
                    else
                    {
                        subStr += ch;
                    }
                }
                // A final fragment is kept only when non-empty, so a trailing newline adds no
                // extra line. If nothing was collected, one empty line is added so the list is
                // never empty.
                if (subStr != string.Empty) strArray.Add(StiTextInCellsHelper.TrimEndWhiteSpace(subStr));
                if (strArray.Count == 0) strArray.Add(subStr);
                #endregion

                #region Word wrap
                // A line longer than the row width is split, and its remainder is inserted right
                // after it. The same loop visits that remainder next and keeps splitting until
                // every piece fits.
                if (textInCellsComp.WordWrap)
                {
                    // Emergency division if more than one line
                    for (int i = 0; i < strArray.Count; i++)
                    {
                        string str = (string)strArray[i];
                        if (str.Length > size.Width)
                        {
                            // spaces[k] counts the whitespace characters from the first non-blank
                            // character through k. Leading blanks count as zero, so indentation
                            // never serves as a break point.
                            int[] spaces = new int[str.Length];	// for counting spaces
                            int spaceCount = 0;					// counter of spaces
                            int j = 0;							// counter
                            while (j < str.Length && Char.IsWhiteSpace(str[j]))// spaces at the begin of the string
                            {
                                spaces[j] = spaceCount;
                                j++;
                            }
                            // Spaces inside string
                            for (int k = j; k < str.Length; k++)
                            {
                                if (Char.IsWhiteSpace(str[k])) spaceCount++;
                                spaces[k] = spaceCount;
                            }

                            // curIndex is the first character that does not fit and endIndex the
                            // last that does. If no inner whitespace lies at or before curIndex,
                            // the line is cut hard at the row width.
                            int curIndex = size.Width; // current
                            int endIndex = curIndex - 1;// end of current word
                            // Differing counts at curIndex and endIndex mean curIndex is itself
                            // whitespace: the line ends at endIndex and the next piece starts
                            // after the run of blanks. Otherwise the break falls inside a word.
                            // curIndex then steps back to the preceding blank, the next piece
                            // starts after it, and endIndex steps back over blanks to the end of
                            // the previous word. Example: width 5 and "ab cdefg" split at index 2
                            // into "ab" and "cdefg".
                            if (spaces[curIndex] > 0)
                            {
                                // спец алгоритм переноса длинных слов
                                if (spaces[curIndex] != spaces[endIndex]) 
                                {
                                    while (Char.IsWhiteSpace(str[curIndex])) curIndex++;
                                }
                                else
                                {
                                    while (!Char.IsWhiteSpace(str[curIndex])) curIndex--;
                                    endIndex = curIndex++;
                                    while (Char.IsWhiteSpace(str[endIndex])) endIndex--;
                                }
                            }
                            strArray[i] = str.Substring(0, endIndex + 1);
                            strArray.Insert(i + 1, str.Substring(curIndex, str.Length - curIndex));
                        }
                    }
                }
                #endregion

                // Only size.Height rows are drawn. Lines beyond that are not shown, and rows past
                // the last line are drawn as empty cells.
                y = rect.Y + border_size;
                for (int k = 0; k < size.Height; k++)
                {
                    string str = k < strArray.Count ? (string)strArray[k] : string.Empty;

                    #region Align
                    // Alignment pads the line with leading spaces, and integer division rounds
                    // Center down. For example, width 5 and "ab" give one space for Center and
                    // three for Right; a line as long as the row gets none.
                    int space = 0;
                    if (textInCellsComp.HorAlignment == StiTextHorAlignment.Center)
                    {
                        space = (size.Width - str.Length) / 2;
                    }
                    if (textInCellsComp.HorAlignment == StiTextHorAlignment.Right)
                    {
                        space = size.Width - str.Length;
                    }
                    if (space > 0) str = new string(' ', space) + str;
                    #endregion

                    x = rect.X + border_size;
                    for (int j = 0; j < size.Width; j++)
                    {
                        Rect r = new Rect(x, y, offsetDx, offsetDy);
                        Brush brush = StiBrushHelper.BrushToWpfBrush(textInCellsComp.Brush);
                        StiWpfDrawing.DrawRectangle(dc, brush, null, r);
                        // With RightToLeft, cell j shows character Width - j - 1, so the padded
                        // line reads from the rightmost cell leftwards.
                        int index = textInCellsComp.RightToLeft ? size.Width - j - 1 : j;
                        if (index < str.Length)
                        {
                            Brush textBrush = StiBrushHelper.BrushToWpfBrush(textInCellsComp.TextBrush);
                            FormattedText ft = new FormattedText(new string(str[index], 1), CultureInfo.InvariantCulture, FlowDirection.LeftToRight, StiTextHelper.GetTypeface(textInCellsComp.Font), textSize, textBrush);
                            StiTextHelper.SetTextDecorations(ft, textInCellsComp.Font);
                            // Bounding the text to the cell width with centered alignment places
                            // the glyph in the middle horizontally. The vertical offset centers
                            // its measured height.
                            ft.MaxTextWidth = r.Width;
                            ft.MaxTextHeight = r.Height;
                            ft.TextAlignment = TextAlignment.Center;
                            Point pLoc = new Point(r.Left, r.Top + (r.Height - ft.Height) / 2);
                            dc.DrawText(ft, pLoc);
                        }
                        ((StiComponentWpfPainter)this).PaintBorder(textInCellsComp, dc, r);
                        x += offsetDx + offsetX;
                    }
                    y += offsetDy + offsetY;
                }
            }
            else
            {
                // Continuous mode pours the raw text one character per cell, left to right and row
                // after row. Newlines and control characters each take a cell, and there is no
                // line splitting or alignment.
                double x = rect.X + border_size;
                double y = rect.Y + border_size;
                bool isFirstPaint = true;
                int textIndex = 0;
                while (true)
                {
                    Rect r = new Rect(x, y, offsetDx, offsetDy);
                    // The first cell of a row is always drawn. Later cells are drawn only while
                    // their right edge plus spacing stays left of rect.Right.
                    if (r.Right + offsetX < rect.Right || isFirstPaint)
                    {
                        Brush brush = StiBrushHelper.BrushToWpfBrush(textInCellsComp.Brush);
                        StiWpfDrawing.DrawRectangle(dc, brush, null, r);
                        // Once the text runs out, the remaining cells are drawn empty.
                        if (txt != null && textIndex < txt.Length)
                        {
                            Brush textBrush = StiBrushHelper.BrushToWpfBrush(textInCellsComp.TextBrush);
                            FormattedText ft = new FormattedText(new string(txt[textIndex], 1), CultureInfo.InvariantCulture, FlowDirection.LeftToRight, StiTextHelper.GetTypeface(textInCellsComp.Font), textSize, textBrush);
                            StiTextHelper.SetTextDecorations(ft, textInCellsComp.Font);
                            ft.MaxTextWidth = r.Width;
                            ft.MaxTextHeight = r.Height;
                            ft.TextAlignment = TextAlignment.Center;
                            Point pLoc = new Point(r.Left, r.Top + (r.Height - ft.Height) / 2);
                            dc.DrawText(ft, pLoc);
                        }
                        ((StiComponentWpfPainter)this).PaintBorder(textInCellsComp, dc, r);
                        x += offsetDx + offsetX;
                        textIndex++;
                        isFirstPaint = false;
                    }
                    else
                    {
                        // At the end of a row, painting moves down one cell plus spacing and
                        // restarts at the left edge. It stops after the first row when WordWrap is
                        // off, or when the next row's bottom plus spacing would pass rect.Bottom.
                        y += offsetDy + offsetY;
                        x = rect.X + border_size;
                        isFirstPaint = true;
                        if (!textInCellsComp.WordWrap || rect.Bottom < y + offsetDy + offsetY) break;
                    }
                }
            }

            // Removes the clip pushed before painting the cells.
            dc.Pop();
        }
        #endregion
    }
}
