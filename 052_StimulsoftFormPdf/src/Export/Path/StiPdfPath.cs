#if STIMULSOFT_FORM
namespace Stimulsoft.Form.Pdf.Export.Path
{
	using Stimulsoft.Form.Pdf.Export.Pen;
	using Stimulsoft.Form.Pdf.Export.Utils;
	using System.Collections.Generic;
	using System.Drawing;

	internal class StiPdfPath
	{
		internal List<StiPdfPathCommand> Commands { get; set; } = new List<StiPdfPathCommand>();

		internal Color FillColor { get; set; } = Color.Empty;

		internal StiPdfPen Pen { get; set; }

		internal void MoveTo(decimal x, decimal y)
		{
			this.Commands.Add(new StiPdfPathCommand("move", x, y));
		}

		internal void LineTo(decimal x, decimal y)
		{
			this.Commands.Add(new StiPdfPathCommand("line", x, y));
		}

		internal void BizieTo(decimal x2, decimal y2, decimal x3, decimal y3)
		{
			this.Commands.Add(new StiPdfPathCommand("bizieFour", x2, y2, x3, y3));
		}

		internal void BizieTo(decimal x2, decimal y2, decimal x3)
		{
			this.Commands.Add(new StiPdfPathCommand("bizieThree", x2, y2, x3));
		}

		internal void BizieTo(decimal x1, decimal y1, decimal x2, decimal y2, decimal x3, decimal y3)
		{
			this.Commands.Add(new StiPdfPathCommand("bizieSix", x1, y1, x2, y2, x3, y3));
		}

		internal void TransformMatrix(decimal x1, decimal y1, decimal x2, decimal y2, decimal x3, decimal y3)
		{
			this.Commands.Add(new StiPdfPathCommand("transformMatrix", x1, y1, x2, y2, x3, y3));
		}

		internal void Rectangle(decimal x2, decimal y2, decimal x3, decimal y3)
		{
			this.Commands.Add(new StiPdfPathCommand("rectangle", x2, y2, x3, y3));
		}

		internal void Close(decimal x, decimal y)
		{
			this.Commands.Add(new StiPdfPathCommand("close", x, y));
		}

		internal void Save(List<byte> data)
		{
			if (!this.FillColor.IsEmpty)
				StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(this.FillColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.FillColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.FillColor.B)} rg", data);

			if (this.Pen != null)
				StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(this.Pen.Color.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.Pen.Color.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.Pen.Color.B)} RG", data);

			StiPdfUtils.AddTextLine($"q", data);

			foreach (StiPdfPathCommand pathCommand in this.Commands)
				pathCommand.Save(data);

			if (!this.FillColor.IsEmpty && this.Pen != null)
				StiPdfUtils.AddTextLine($"B", data);
			else if (!this.FillColor.IsEmpty)
				StiPdfUtils.AddTextLine($"f", data);
			else if (this.Pen != null)
				StiPdfUtils.AddTextLine($"S", data);

			StiPdfUtils.AddTextLine($"Q", data);
		}
	}
}
#endif
