using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Form.Pdf.Export.Utils;
using BaseTextRenderer = Stimulsoft.Base.Drawing.StiTextRenderer;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.TextRenderer
{
    /// <summary>
    /// Lays out a text (with its HTML tags) in a rectangle by the text renderer of the base layer
    /// and gives its runs as the PDF writer draws them: positions and widths in the units of the
    /// graphics, relative to the rectangle's top left corner, and glyphs still to be looked up
    /// (-1) in the fonts of the document.
    /// </summary>
    internal static class StiTextRenderer
    {
        internal static void DrawTextForOutput(Graphics g, string text, Font font, RectangleD rect, Color textColor, Color backColor,
            double lineSpacing, Stimulsoft.Form.StiTextHorAlignment horAlignment, Utils.StiVertAlignment vertAlignment, bool wordWrap, bool rightToLeft,
            double scale, double angle, StringTrimming trimming, bool lineLimit, bool allowHtmlTags,
            List<RunInfo> runs, List<StiFontState> fonts, StiTextOptions textOptions)
        {
            var baseRuns = new ArrayList();
            var baseFonts = new ArrayList();

            BaseTextRenderer.DrawTextForOutput(g, text, font, rect, textColor, backColor, lineSpacing,
                (Stimulsoft.Base.Drawing.StiTextHorAlignment)(int)horAlignment, (Stimulsoft.Base.Drawing.StiVertAlignment)(int)vertAlignment,
                wordWrap, rightToLeft, scale, (float)angle, trimming, lineLimit, allowHtmlTags, baseRuns, baseFonts, textOptions);

            fonts.AddRange(baseFonts.Cast<BaseTextRenderer.StiFontState>().Select(state => new StiFontState { FontBase = state.FontBase }));

            foreach (BaseTextRenderer.RunInfo run in baseRuns)
            {
                if (string.IsNullOrEmpty(run.Text))
                    continue;

                var widths = run.Widths.Select(width => (int)Math.Round(width)).ToArray();
                runs.Add(new RunInfo
                {
                    Text = run.Text,
                    XPos = (decimal)run.XPos,
                    YPos = (decimal)run.YPos,
                    Widths = widths,
                    GlyphWidths = widths,
                    TextColor = run.TextColor,
                    BackColor = run.BackColor,
                    FontIndex = run.FontIndex,
                    GlyphIndexList = Enumerable.Repeat(-1, run.Text.Length).ToArray(),
                    ScaleList = Enumerable.Repeat(1m, run.Text.Length).ToArray(),
                    TextAlign = horAlignment
                });
            }
        }
    }
}
