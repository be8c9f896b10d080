using System.Drawing;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Pen;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Export.Border
{
    /// <summary>
    /// Draws the border of an element: its area filled with the fill colour and a line on each of
    /// its sides, as the panels draw theirs.
    /// </summary>
    internal class StiPdfBorderConverter
    {
        internal static StiGridLayout ExportBorder(StiPdfPage pdfPage, Color penColor, decimal penWidth, StiPenStyle penStyle, StiBorderSides sides, Color fillColor)
        {
            var border = new StiGridLayout(1, 1);

            var background = new StiPdfRectangleDraw(pdfPage);
            background.FillColor = fillColor;
            border.Add(background, 0, 0);

            // A transparent or zero-width pen draws no line.
            if (penColor.A == 0 || penWidth <= 0)
                return border;

            if (sides.HasFlag(StiBorderSides.Left))
                border.Add(CreateLine(pdfPage, penColor, penWidth, penStyle, true), 0, 0);

            if (sides.HasFlag(StiBorderSides.Top))
                border.Add(CreateLine(pdfPage, penColor, penWidth, penStyle, false), 0, 0);

            if (sides.HasFlag(StiBorderSides.Bottom))
            {
                var line = CreateLine(pdfPage, penColor, penWidth, penStyle, false);
                line.VerticalAlignment = StiLayoutVerticalAlignment.Bottom;
                border.Add(line, 0, 0);
            }

            if (sides.HasFlag(StiBorderSides.Right))
            {
                var line = CreateLine(pdfPage, penColor, penWidth, penStyle, true);
                // Against the right edge of the cell, as the panels' right lines stand.
                line.HorizontalAlignment = StiLayoutHorizontalAlignment.Right;
                line.Margin = new StiPadding(0, 0, -1, 0);
                border.Add(line, 0, 0);
            }

            return border;
        }

        private static StiPdfPathLine CreateLine(StiPdfPage pdfPage, Color penColor, decimal penWidth, StiPenStyle penStyle, bool isVertical)
        {
            var line = new StiPdfPathLine(pdfPage);
            line.IsVertical = isVertical;
            line.Pen = new StiPdfPen(penColor, penWidth * StiExportToPDF.ScaleCoefficient);
            line.Pen.Style = penStyle;
            line.Margin = new StiPadding(0);
            return line;
        }
    }
}
