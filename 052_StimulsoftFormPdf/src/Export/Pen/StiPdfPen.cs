#if STIMULSOFT_FORM
namespace Stimulsoft.Form.Pdf.Export.Pen
{
	using System.Drawing;

	internal class StiPdfPen
	{
		internal Color Color { get; set; }

		internal decimal Width { get; set; }

		internal StiPenStyle Style { get; set; }

		internal StiPdfPen(Color color, decimal width)
		{
			this.Color = color;
			this.Width = width;
		}

		internal StiPdfPen(Color color, decimal width, StiPenStyle style)
		{
			this.Color = color;
			this.Width = width;
			this.Style = style;
		}
	}
}

#endif
