/*
 * Renders an infographics table from the table's ExportData: first a header row of dimension and
 * measure captions, then striped data rows. StiInfographicsTableGdiPainter draws straight onto a
 * GDI+ Graphics, both for Paint and for GetImage, which renders into a bitmap at a temporary zoom.
 * StiGdiTableContext lays out the same grid but appends rectangle, text and image geoms to Geoms
 * instead of drawing. Both take columns in the order dimensions then measures, index ColumnsWidth
 * and Alignments by that position, and key ExportData.Data by the dimension or measure object
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Images;
using System.Linq;
using Stimulsoft.Base.Context;
using Brushes = System.Drawing.Brushes;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;

namespace Stimulsoft.Report.Painters
{
	public class StiInfographicsTableGdiPainter : StiComponentGdiPainter
	{
		public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
		{
		    // Sets the report's Info.Zoom to the requested zoom so that GetPaintRectangle returns
		    // the scaled size, and puts the old zoom back after drawing.
		    var table = component as StiInfographicsTable;
            var prevZoom = table.Report.Info.Zoom;
            table.Report.Info.Zoom = zoom;
            var rect = table.GetPaintRectangle();
            // The bitmap starts at the origin, so the rectangle is moved to 0,0 and keeps only its
            // scaled size.
            rect.X = 0;
            rect.Y = 0;

            // Adds two pixels in each direction after truncation, so a 100.6 by 50.2 rectangle
            // gives a 102 by 52 bitmap.
            int width = (int)rect.Width + 2;
            int height = (int)rect.Height + 2;

            var image = new Bitmap(width, height);

            using (var graph = Graphics.FromImage(image))
            {
                graph.PageUnit = GraphicsUnit.Pixel;
                rect.X = 0;
                rect.Y = 0;
                var r = rect.ToRectangleF();
                this.Draw(table, graph, r);
            }

            table.Report.Info.Zoom = prevZoom;

            return image;
        }

        /// <summary>
        /// Keeps the text after the last dot of a column path, so "Orders.Customer.Name" gives
        /// "Name". A name with no dot comes back whole, and null or empty gives an empty caption.
        /// </summary>
        private string GetCaption(string column)
        {
            if (string.IsNullOrEmpty(column))
                return string.Empty;

            int index = column.LastIndexOf(".");
            if (index == -1)
                return column;

            return column.Substring(index + 1);
        }

        /// <summary>
        /// Draws nothing when ExportData is null or when the table has no dimensions and no
        /// measures.
        /// </summary>
        private void Draw(StiInfographicsTable table, Graphics g, RectangleF rect)
        {
            var exportData = table.ExportData;
            if (exportData == null) return;

            // selectedColumns and headers are filled in step, so position i holds both the key
            // into ExportData.Data and that column's caption.
            var selectedColumns = new List<object>();
            var headers = new List<string>();

            foreach (StiDimension dimension in table.Dimensions)
            {
                headers.Add(this.GetCaption(dimension.Column));
                selectedColumns.Add(dimension);
            }

            foreach (StiMeasure measure in table.Measures)
            {
                headers.Add(this.GetCaption(measure.Column));
                selectedColumns.Add(measure);
            }

            if (selectedColumns.Count == 0)
                return;

            // The caller's smoothing, compositing and text-rendering settings are saved here and
            // restored after the rows, so the shared Graphics is left with its own settings.
            var prevSmoothingMode = g.SmoothingMode;
            var prevCompositigQuality = g.CompositingQuality;
            var prevTextRenderingHint = g.TextRenderingHint;

            g.CompositingQuality = CompositingQuality.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            var brushHeader = new SolidBrush(ColorTranslator.FromHtml("#f8f8f8"));
            // headerHeight is also used as the height of every data row.
            var headerHeight = 36f;
            var font = new Font("Arial", 10f);
            var brush = new SolidBrush(Color.Black);
            float x = rect.Left;
            float y = rect.Top;

            #region Draw Header

            // Each header cell gets a fill of its full ColumnsWidth, while the text sits in a
            // rectangle inset 3 pixels on each side. x then advances by the full width: a width of
            // 100 puts the text at x+3 across 94 and the next column at x+100. The loop stops once
            // x passes rect.Right, so the last column drawn may overhang the right edge.
            for (var index = 0; index < headers.Count; index++)
            {
                var rectHeader = new RectangleF(x, y, (float)exportData.ColumnsWidth[index], headerHeight);
                g.FillRectangle(brushHeader, rectHeader);

                rectHeader.X += 3;
                rectHeader.Width -= 6;

                var strFormat = new StringFormat
                {
                    Alignment = exportData.Alignments[index],
                    LineAlignment = StringAlignment.Center
                };
                
                g.DrawString(headers[index], font, brush, rectHeader, strFormat);
                strFormat.Dispose();

                x += rectHeader.Width + 6;
                if (x > rect.Right) break;
            }

            y += headerHeight;

            #endregion

            var defaultBoxBrush = new SolidBrush(Color.White);
            var evenRowBrush = new SolidBrush(Color.FromArgb(255, 250, 250, 250));

            // The row count comes from the first selected column's array, and rows before
            // ExportData.StartRow are skipped.
            var rowsCount = table.ExportData.Data[selectedColumns[0]].Length;
            for (var row = table.ExportData.StartRow; row < rowsCount; row++)
            {
                x = rect.Left;
                var rectRow = new RectangleF(x, y, rect.Width, headerHeight);
                // Rows with odd indices (1, 3, ...) get the 250-grey fill and even ones get white,
                // each strip spanning the whole rectangle width.
                var rowBrush = row % 2 != 0 ? evenRowBrush : defaultBoxBrush;
                g.FillRectangle(rowBrush, rectRow);

                for (var col = 0; col < selectedColumns.Count; col++)
                {
                    var rectData = new RectangleF(x, y, (float)exportData.ColumnsWidth[col], headerHeight);
                    var cellValue = table.ExportData.Data[selectedColumns[col]][row];
                    var data = cellValue == null ? string.Empty : cellValue.ToString();

                    rectData.X += 3;
                    rectData.Width -= 6;
                    // When the cell value yields an image, it is drawn in place of the text.
                    // CheckImage takes both the image and its rectangle by ref, so what is drawn
                    // is whatever it leaves in them.
                    var img = cellValue.GetImageFromObject();
                    if (img != null)
                    {
                        var imgRect = rectData;
                        StiTableImageGeom.CheckImage(ref img, ref imgRect);
                        g.DrawImage(img, imgRect);
                    }
                    else
                    {
                        var strFormat = new StringFormat
                        {
                            Alignment = exportData.Alignments[col],
                            LineAlignment = StringAlignment.Center
                        };
                        g.DrawString(data, font, brush, rectData, strFormat);
                        strFormat.Dispose();
                    }


                    x += rectData.Width + 6;
                    if (x > rect.Right) break;
                }

                y += headerHeight;
                // A row is drawn whenever its top lies within the rectangle, so the last row may
                // run past Bottom.
                if (y > rect.Bottom) break;
            }

            g.TextRenderingHint = prevTextRenderingHint;
            g.CompositingQuality = prevCompositigQuality;
            g.SmoothingMode = prevSmoothingMode;

            brushHeader.Dispose();
            brush.Dispose();
        }

		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			// Only a System.Drawing.Graphics context is accepted; any other context throws.
			if (!(e.Context is Graphics)) 
				throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

			var badge = component as StiInfographicsTable;

			badge.InvokePainting(badge, e);

			if (!e.Cancel)
			{
				// Disabled tables are still painted while the report is being designed.
				if (badge.Enabled || badge.IsDesigning)
				{
					var g = e.Graphics;

					var rect = badge.GetPaintRectangle();

					if ((rect.Width > 0) && (rect.Height > 0))
					{
						// An empty clip rectangle is treated as no clipping, so the table is
						// drawn. Otherwise it is drawn only when it overlaps the clip.
						if (e.ClipRectangle.IsEmpty ||
							(rect.IntersectsWith(e.ClipRectangle)))
						{
						    this.Draw(badge, g, new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height));

                            // Markers are painted only when the component is not highlighted and
                            // its border does not cover all four sides.
                            if ((badge.HighlightState == StiHighlightState.Hide) && (badge.Border.Side != StiBorderSides.All))
						    {
							    this.PaintMarkers(badge, g, rect);
						    }
                        }
					}

                    // Quick buttons and events are painted even when the table itself was skipped
                    // for zero size or falling outside the clip.
                    this.PaintQuickButtons(badge, e.Graphics);
                    this.PaintEvents(badge, e.Graphics, rect);
				}
			}
			// Cancel is reset before Painted is raised, so Painted handlers always see it false.
			e.Cancel = false;
			badge.InvokePainted(badge, e);
        }
    }

    /// <summary>
    /// Collects the table's grid as geoms in Geoms for later output, following the same column
    /// order, insets and row striping as the painter's Draw.
    /// </summary>
    public class StiGdiTableContext : StiTableContext
    {
        private Graphics graphics;
        private StiInfographicsTable table;

        private string GetCaption(string column)
        {
            if (string.IsNullOrEmpty(column))
                return string.Empty;

            int index = column.LastIndexOf(".");
            if (index == -1)
                return column;

            return column.Substring(index + 1);
        }

        public override void Render(RectangleF rect)
        {
            var exportData = table.ExportData;
            if (exportData == null) return;

            // Colours are kept as plain Color values here, because the rectangle geoms take a
            // Color rather than a brush.
            var defaultBoxBrush = ColorTranslator.FromHtml("#f8f8f8");
            var headerHeight = 36f;
            var selectedColumns = new List<object>();
            var headers = new List<string>();

            foreach (StiDimension dimension in table.Dimensions)
            {
                headers.Add(this.GetCaption(dimension.Column));
                selectedColumns.Add(dimension);
            }

            foreach (StiMeasure measure in table.Measures)
            {
                headers.Add(this.GetCaption(measure.Column));
                selectedColumns.Add(measure);
            }

            if (selectedColumns.Count == 0)
                return;

            var font = new Font("Arial", 10f);
            var brush = new StiSolidBrush(Color.Black);
            float x = rect.Left;
            float y = rect.Top;

            #region Draw Header

            // Each header cell adds a full-width rectangle geom, then a text geom inset 3 pixels
            // on each side; x advances by the column width.
            for (var index = 0; index < headers.Count; index++)
            {
                var rectHeader = new RectangleF(x, y, (float)exportData.ColumnsWidth[index], headerHeight);
                this.Geoms.Add(new StiTableRectangleGeom(defaultBoxBrush, rectHeader));

                rectHeader.X += 3;
                rectHeader.Width -= 6;
                
                this.Geoms.Add(new StiTableTextGeom(headers[index], new StiFontGeom(font), brush, rectHeader, exportData.Alignments[index]));

                x += rectHeader.Width + 6;
                if (x > rect.Right) break;
            }

            y += headerHeight;

            #endregion

            var defaultBoxBrush1 = Color.White;
            var oddRowBrush = Color.FromArgb(255, 250, 250, 250);
            
            // As in the painter, rows run from StartRow up to the length of the first selected
            // column's array.
            var rowsCount = table.ExportData.Data[selectedColumns[0]].Length;
            for (var row = table.ExportData.StartRow; row < rowsCount; row++)
            {
                x = rect.Left;
                var rectRow = new RectangleF(x, y, rect.Width, headerHeight);
                var rowBrush = row % 2 != 0 ? oddRowBrush : defaultBoxBrush1;
                this.Geoms.Add(new StiTableRectangleGeom(rowBrush, rectRow));

                for (var col = 0; col < selectedColumns.Count; col++)
                {
                    var rectData = new RectangleF(x, y, (float)exportData.ColumnsWidth[col], headerHeight);
                    var cellValue = table.ExportData.Data[selectedColumns[col]][row];
                    var data = cellValue == null ? string.Empty : cellValue.ToString();

                    rectData.X += 3;
                    rectData.Width -= 6;

                    // Image cells add an image geom after CheckImage has had the chance to change
                    // the image and its rectangle.
                    var img = cellValue.GetImageFromObject();
                    if (img != null)
                    {
                        var imgRect = rectData;
                        StiTableImageGeom.CheckImage(ref img, ref imgRect);
                        this.Geoms.Add(new StiTableImageGeom(img, imgRect));
                    }
                    else
                    {
                        this.Geoms.Add(new StiTableTextGeom(data, new StiFontGeom(font), brush, rectData, exportData.Alignments[col]));
                    }
                    
                    x += rectData.Width + 6;
                    if (x > rect.Right) break;
                }

                y += headerHeight;
                // Like the painter, this compares against Bottom, so a rectangle with a nonzero
                // Top clips at the same point.
                if (y > rect.Bottom) return;
            }
        }
        
        /// <summary>
        /// Both values are held for later Render calls, which read all of their data from the
        /// table.
        /// </summary>
        public StiGdiTableContext(Graphics graphics, StiInfographicsTable table)
        {
            this.graphics = graphics;
            this.table = table;
        }
    }
}
