using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using RectangleD = Stimulsoft.Base.Drawing.RectangleD;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.TextRenderer;
using Stimulsoft.Form.Pdf.Export.Text;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.HTMLParser
{
    /// <summary>
    /// Lays out the HTML text of a PDF text in the text's width (the width of its form element
    /// less its margins), in pixels.
    /// </summary>
    internal class StiHtmlParser
    {
        #region Methods
        /// <summary>
        /// The runs of the text, placed from the text's top left corner (its margins included),
        /// and the fonts they are drawn with; the text is laid out from the vertical offset.
        /// </summary>
        internal void Parse(StiPdfText textElement, string html, out List<RunInfo> runs, out List<StiFontState> fonts, decimal offsetY, Graphics graphics)
        {
            runs = new List<RunInfo>();
            fonts = new List<StiFontState>();

            var width = textElement.TextElementWidth - textElement.TextMargin.Left - textElement.TextMargin.Right;
            var height = textElement.TextElementHeight - textElement.TextMargin.Top - textElement.TextMargin.Bottom;

            using (var bitmap = new Bitmap(1, 1))
            using (var measureGraphics = Graphics.FromImage(bitmap))
            {
                var g = graphics ?? measureGraphics;
                g.PageUnit = GraphicsUnit.Pixel;

                StiTextRenderer.DrawTextForOutput(g, html, textElement.Font, new RectangleD(0, 0, (double)width, (double)height),
                    textElement.TextColor, Color.Transparent, (double)textElement.LineSpacing, textElement.TextHorizontalAlignment,
                    Utils.StiVertAlignment.Top, true, false, 1, 0, StringTrimming.None, false, true, runs, fonts, null);
            }

            for (var index = 0; index < runs.Count; index++)
            {
                var run = runs[index];
                run.XPos += textElement.TextMargin.Left;
                run.YPos += textElement.TextMargin.Top + offsetY;
                runs[index] = run;
            }
        }

        /// <summary>
        /// The fonts that the HTML text of the PDF text is drawn with.
        /// </summary>
        internal static List<StiFontState> Parse11(StiPdfText textElement)
        {
            new StiHtmlParser().Parse(textElement, textElement.HTMLText, out _, out var fonts, 0, null);
            return fonts.GroupBy(state => state.FontBase).Select(group => group.First()).ToList();
        }
        #endregion
    }
}
