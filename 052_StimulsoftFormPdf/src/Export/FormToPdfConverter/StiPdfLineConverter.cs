/*
 * Converts a form line element into a PDF path line. The pen takes the element's color and a
 * thickness scaled into PDF units, and dash style and vertical alignment are mapped across enum
 * types.
 */
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Pen;
using Stimulsoft.Form.Pdf.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Items.Elements;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    internal class StiPdfLineConverter
    {
        internal static StiPdfPathLine ExportLine(StiPdfPage pdfPage, StiLineElement line)
        {
            StiPdfPathLine pdfLine = new StiPdfPathLine(pdfPage);
            // Thickness is multiplied by the export scale coefficient, so a thickness of 2 is
            // drawn as 2 times that coefficient.
            pdfLine.Pen = new StiPdfPen(line.LineColor, (decimal)line.LineThickness * StiExportToPDF.ScaleCoefficient);

            // Only Solid, Dot and Dash are mapped; any other style leaves the pen's style as the
            // pen constructor set it.
            switch (line.Style)
            {
                case StiLineStyle.Solid:
                    pdfLine.Pen.Style = StiPenStyle.Solid;
                    break;
                case StiLineStyle.Dot:
                    pdfLine.Pen.Style = StiPenStyle.Dot;
                    break;
                case StiLineStyle.Dash:
                    pdfLine.Pen.Style = StiPenStyle.Dash;
                    break;
            }

            // Alignments other than Top, Center and Bottom leave the line's default vertical
            // alignment.
            switch (line.VerticalAlignment)
            {
                case StiVerticalAlignment.Top:
                    pdfLine.VerticalAlignment = StiLayoutVerticalAlignment.Top;
                    break;
                case StiVerticalAlignment.Center:
                    pdfLine.VerticalAlignment = StiLayoutVerticalAlignment.Center;
                    break;
                case StiVerticalAlignment.Bottom:
                    pdfLine.VerticalAlignment = StiLayoutVerticalAlignment.Bottom;
                    break;
            }

            // A zero margin lets the line occupy its whole cell.
            pdfLine.Margin = new StiPadding(0.0M, 0.0M, 0.0M, 0.0M);

            return pdfLine;
        }
    }
}
