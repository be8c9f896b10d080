/*
 * Holds the stroke settings for PDF drawing: an RGB color, a line width, and an optional dash
 * style.
 */
using System;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfPen
    {
        internal Color Color { get; set; }

        internal Decimal Width { get; set; }

        internal StiPenStyle Style { get; set; }

        internal StiPdfPen(Color color, Decimal width)
        {
            this.Color = color;
            this.Width = width;
        }

        /// <summary>
        /// Style is only assigned by this overload; the two-argument constructor leaves it at the
        /// enum's default value.
        /// </summary>
        internal StiPdfPen(Color color, Decimal width, StiPenStyle style)
        {
            this.Color = color;
            this.Width = width;
            this.Style = style;
        }
    }
}
