/*
 * Builds the PDF layout for a form panel as a one-cell grid. The grid gets a background rectangle
 * filled with the panel colour, then up to four border lines, then a container holding the panel's
 * child elements, which is added last. StiPdfPathLine is the layout item used for each border. On
 * Arrange it turns the rectangle it is given into two path points in PDF coordinates, flipping Y
 * against the page height, and adds itself to the page's drawing list.
 */
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    internal class StiPdfPanelConverter
    {
        internal static StiGridLayout ExportPanel(StiPdfPage pdfPage, StiPanelElement panelElement, StiRectangleD fullPanelSize, StiForm form)
        {
			var panelContainer = new StiPdfContainer(pdfPage, panelElement.Elements, panelElement.ContentAreaWidth, panelElement.ContentAreaHeight, Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient, fullPanelSize, form);

			var panelBackgroundRect = new StiPdfRectangleDraw(pdfPage);
			panelBackgroundRect.FillColor = panelElement.BackgroundColor;

            var panel = new StiGridLayout(1, 1);
            panel.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
            panel.Add(panelBackgroundRect, 0, 0);

			if (panelElement.Border.DrawLeft)
            {
				// A border side produces a line only when the pen colour has non-zero alpha and
				// the width is positive, so a fully transparent or zero-width border adds nothing
				// to the grid.
				if (panelElement.Border.PenColor.A > 0 && panelElement.Border.PenWidth > 0)
                {
					StiPdfPathLine line = new StiPdfPathLine(pdfPage);
					line.IsVertical = true;
					// The pen width is multiplied by the same ScaleCoefficient that is passed to
					// the child container, so border thickness scales with the panel contents.
					line.Pen = new Export.Pen.StiPdfPen(panelElement.Border.PenColor, panelElement.Border.PenWidth * Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient);
					line.Pen.Style = panelElement.Border.PenStyle;

                    panel.Add(line, 0, 0);
                }
			}

			if (panelElement.Border.DrawTop)
            {
				if (panelElement.Border.PenColor.A > 0 && panelElement.Border.PenWidth > 0)
                {
					StiPdfPathLine line = new StiPdfPathLine(pdfPage);
					line.IsVertical = false;
					line.Pen = new Export.Pen.StiPdfPen(panelElement.Border.PenColor, panelElement.Border.PenWidth * Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient);
					line.Pen.Style = panelElement.Border.PenStyle;

                    panel.Add(line, 0, 0);
                }
			}

			if (panelElement.Border.DrawBottom)
            {
				if (panelElement.Border.PenColor.A > 0 && panelElement.Border.PenWidth > 0)
                {
					StiPdfPathLine line = new StiPdfPathLine(pdfPage);
					line.IsVertical = false;
					line.Pen = new Export.Pen.StiPdfPen(panelElement.Border.PenColor, panelElement.Border.PenWidth * Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient);
					line.Pen.Style = panelElement.Border.PenStyle;

                    panel.Add(line, 1, 0);
                }
			}

			if (panelElement.Border.DrawRight)
            {
				if (panelElement.Border.PenColor.A > 0 && panelElement.Border.PenWidth > 0)
                {
					StiPdfPathLine line = new StiPdfPathLine(pdfPage);
					line.IsVertical = true;
					line.Pen = new Export.Pen.StiPdfPen(panelElement.Border.PenColor, panelElement.Border.PenWidth * Export.Services.Pdf.ExportToPdf.StiExportToPDF.ScaleCoefficient);
					line.HorizontalAlignment = StiLayoutHorizontalAlignment.Right;
					// The right border is aligned to the right of its cell and given a negative
					// right margin of one unit; the other three sides set no alignment or margin.
					line.Margin = new Properties.StiPadding(0, 0, -1, 0);
					line.Pen.Style = panelElement.Border.PenStyle;

                    panel.Add(line, 0, 0);
                }
			}

			panel.Add(panelContainer, 0, 0);
			return panel;
		}
    }

    internal class StiPdfPathLine : Path.StiPdfPathContent, IStiLayoutItem
    {
        public StiPdfPage Page { get; set; }
        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }
        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }
        public Properties.StiPadding Margin { get; set; }

        internal bool IsVertical { get; set; }

        /// <summary>
        /// Reports a fixed 1x1 size, so the span that is drawn comes from the rectangle passed to
        /// Arrange rather than from this measure.
        /// </summary>
        public StiSizeD Measure()
        {
			return new StiSizeD(1, 1);
		}

        /// <summary>
        /// Each call appends two points and adds the line to the page's drawing list again. For
        /// example, with a page height of 842 and a rectangle at X=10, Y=20, W=100, a horizontal
        /// line runs from (10, 822) to (110, 822). It lies along the top edge of the rectangle; a
        /// vertical line runs down the left edge.
        /// </summary>
        public void Arrange(StiRectangleD availableSpace)
        {
            if (!this.IsVertical)
            {
                this.Points.Add(new System.Drawing.PointF((float)availableSpace.X, (float)(this.Page.Height - availableSpace.Y)));
                this.Points.Add(new System.Drawing.PointF((float)(availableSpace.X + availableSpace.Width), (float)(this.Page.Height - availableSpace.Y)));
			}
            else if (this.IsVertical)
			{
                this.Points.Add(new System.Drawing.PointF((float)availableSpace.X, (float)(this.Page.Height - availableSpace.Y)));
                this.Points.Add(new System.Drawing.PointF((float)availableSpace.X, (float)(this.Page.Height - availableSpace.Y - availableSpace.Height)));
            }

			this.Page.ObjectDrawings.Add(this);
        }

        /// <summary>
        /// The page must be supplied because Arrange reads its Height and ObjectDrawings.
        /// </summary>
        internal StiPdfPathLine(StiPdfPage page) 
        {
            this.Page = page;
		}
    }
}
