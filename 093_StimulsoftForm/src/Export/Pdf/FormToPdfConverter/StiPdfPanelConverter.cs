/*
 * Builds the PDF layout for a panel as a one-cell grid. The cell holds a background rectangle, up
 * to four border lines, and a container that lays out the panel's child elements. Border pen
 * widths and the child container both use StiExportToPDF.ScaleCoefficient.
 */
using Stimulsoft.Form;
using Stimulsoft.Form.Export.Pdf.Page;
using Stimulsoft.Form.Export.Pdf.Pen;
using Stimulsoft.Form.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Export.Pdf.FormToPdfConverter
{
	internal class StiPdfPanelConverter
	{
		internal static StiGridLayout ExportPanel(StiPdfPage pdfPage, StiPanelElement panelElement, StiRectangleD fullPanelSize, StiForm form)
		{
			// The child elements are converted inside the container, which receives the panel's
			// content area width and height, the full panel rectangle and the form.
			StiPdfContainer container = new StiPdfContainer(pdfPage, panelElement.Elements, panelElement.ContentAreaWidth, panelElement.ContentAreaHeight, StiExportToPDF.ScaleCoefficient, fullPanelSize, form);
			StiPdfRectangleDraw stiPdfRectangleDraw = new StiPdfRectangleDraw(pdfPage);
			stiPdfRectangleDraw.FillColor = panelElement.ElementBackgroundColor;
			StiGridLayout stiGridLayout = new StiGridLayout(1, 1);
			stiGridLayout.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
			stiGridLayout.Add(stiPdfRectangleDraw, 0, 0, 1, 1);
			// Each border side is added only if its draw flag is on, the pen color has a non-zero
			// alpha, and the pen width is positive. The width is multiplied by ScaleCoefficient
			// before it reaches the pen.
			if (panelElement.Border.DrawLeft && panelElement.Border.PenColor.A > 0 && panelElement.Border.PenWidth > 0m)
			{
				StiPdfPathLine stiPdfPathLine = new StiPdfPathLine(pdfPage);
				stiPdfPathLine.IsVertical = true;
				stiPdfPathLine.Pen = new StiPdfPen(panelElement.Border.PenColor, panelElement.Border.PenWidth * StiExportToPDF.ScaleCoefficient);
				stiPdfPathLine.Pen.Style = panelElement.Border.PenStyle;
				stiGridLayout.Add(stiPdfPathLine, 0, 0, 1, 1);
			}
			if (panelElement.Border.DrawTop && panelElement.Border.PenColor.A > 0 && panelElement.Border.PenWidth > 0m)
			{
				StiPdfPathLine stiPdfPathLine2 = new StiPdfPathLine(pdfPage);
				stiPdfPathLine2.IsVertical = false;
				stiPdfPathLine2.Pen = new StiPdfPen(panelElement.Border.PenColor, panelElement.Border.PenWidth * StiExportToPDF.ScaleCoefficient);
				stiPdfPathLine2.Pen.Style = panelElement.Border.PenStyle;
				stiGridLayout.Add(stiPdfPathLine2, 0, 0, 1, 1);
			}
			if (panelElement.Border.DrawBottom && panelElement.Border.PenColor.A > 0 && panelElement.Border.PenWidth > 0m)
			{
				StiPdfPathLine stiPdfPathLine3 = new StiPdfPathLine(pdfPage);
				stiPdfPathLine3.IsVertical = false;
				stiPdfPathLine3.Pen = new StiPdfPen(panelElement.Border.PenColor, panelElement.Border.PenWidth * StiExportToPDF.ScaleCoefficient);
				stiPdfPathLine3.Pen.Style = panelElement.Border.PenStyle;
				stiGridLayout.Add(stiPdfPathLine3, 1, 0, 1, 1);
			}
			// The right line is aligned to the right of the cell and given a -1 right margin. It
			// is the only side that sets an alignment or margin.
			if (panelElement.Border.DrawRight && panelElement.Border.PenColor.A > 0 && panelElement.Border.PenWidth > 0m)
			{
				StiPdfPathLine stiPdfPathLine4 = new StiPdfPathLine(pdfPage);
				stiPdfPathLine4.IsVertical = true;
				stiPdfPathLine4.Pen = new StiPdfPen(panelElement.Border.PenColor, panelElement.Border.PenWidth * StiExportToPDF.ScaleCoefficient);
				stiPdfPathLine4.HorizontalAlignment = StiLayoutHorizontalAlignment.Right;
				stiPdfPathLine4.Margin = new StiPadding(0m, 0m, -1m, 0m);
				stiPdfPathLine4.Pen.Style = panelElement.Border.PenStyle;
				stiGridLayout.Add(stiPdfPathLine4, 0, 0, 1, 1);
			}
			// The container is added last, after the background and the borders, in cell (0, 0).
			stiGridLayout.Add(container, 0, 0, 1, 1);
			return stiGridLayout;
		}
	}
}
