/*
 * Draws a dashboard page with GDI. It requires a Graphics context and first fills the background,
 * white when the page brush is a transparent solid brush. It then shifts the origin by the left
 * and top margins and, while designing with the grid on, draws that grid as lines or dots. Child
 * components are painted next. In design mode the selected components are painted again, bands
 * first, and multi-selections get handle squares. A non-empty selection rectangle is drawn last.
 * The drawing order decides what covers what.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Print;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Painters
{
	public class StiDashboardGdiPainter : StiPageGdiPainter
	{
        public override void Paint(StiComponent comp, StiPaintEventArgs e)
        {
            // Later steps draw through e.Graphics, so any other kind of context is refused with an
            // exception before anything is drawn.
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            StiDashboard page = (StiDashboard)comp;
            // Without a report nothing is painted at all, not even the background.
            if (page.Report == null) return;

            // The list is cleared before painting, so the selection loops further down only see
            // entries added to it after this point in the same call.
            if (page.IsDesigning) 
                page.SelectedComponents.Clear();

            Graphics g = e.Graphics;
            StiUnit unit = page.Unit;
            double zoom = page.Zoom;

            #region Get page coordinates
            // Margins and sizes are converted from the page unit with ConvertToHInches, so all
            // later arithmetic uses one unit before being scaled by zoom.
            double left = unit.ConvertToHInches(page.Margins.Left);
            double top = unit.ConvertToHInches(page.Margins.Top);
            double right = unit.ConvertToHInches(page.Margins.Right);
            double bottom = unit.ConvertToHInches(page.Margins.Bottom);

            double width = unit.ConvertToHInches(page.DisplayRectangle.Width);
            double height = unit.ConvertToHInches(page.DisplayRectangle.Height);

            double pageWidth = unit.ConvertToHInches(page.Width);
            double pageHeight = unit.ConvertToHInches(page.Height);
            #endregion

            // A cancelled event skips only the background and the grid. Components and selection
            // marks are still painted afterwards.
            if (!e.Cancel)
            {
                RectangleD rect = e.ClipRectangle;
                // An empty clip rectangle leaves the current clip as it is. Otherwise the clip is
                // replaced by the event's rectangle.
                if (!rect.IsEmpty)
                {
                    g.ResetClip();
                    g.SetClip(e.ClipRectangle.ToRectangleF(), CombineMode.Replace);
                }

                if (!page.IsPrinting)
                {
                    // A solid transparent page brush is replaced by white. While designing only
                    // the clip rectangle is filled; otherwise the whole display area is filled
                    // from the origin, for example 800 wide at zoom 1.5 gives 1200.
                    if (page.Brush is StiSolidBrush && ((StiSolidBrush)page.Brush).Color == Color.Transparent)
                    {
                        if (page.IsDesigning)
                            StiDrawing.FillRectangle(g, Brushes.White, e.ClipRectangle);
                        else
                            StiDrawing.FillRectangle(g, Brushes.White, 0, 0, width * page.Zoom, height * page.Zoom);
                    }
                    else
                    {
                        if (page.IsDesigning)
                            StiDrawing.FillRectangle(g, page.Brush, e.ClipRectangle);
                        else
                            StiDrawing.FillRectangle(g, page.Brush, 0, 0, width * page.Zoom, height * page.Zoom);
                    }
                    // The margin offset is truncated to whole pixels, for example a left of 30 at
                    // zoom 1.25 gives 37.5 and so 37. The translation stays for the rest of the
                    // method, and it is applied only when not printing.
                    g.TranslateTransform((float)(int)(left * page.Zoom), (float)(int)(top * page.Zoom));

                    #region Draw Grid
                    if (page.IsDesigning && page.Report.Info.ShowGrid)
                    {
                        // The dashboard grid size goes through the same unit conversion as the
                        // page sizes, so it can be multiplied by zoom like them.
                        double gridSize = unit.ConvertToHInches(page.DashboardGridSize);
                        
                        if (page.Report.Info.GridMode == StiGridMode.Lines)
                        {
                            using (Pen standPen = new Pen(StiColorUtils.Dark(Color.Gainsboro, 30)))
                            {
                                double pos = 0;
                                double right2 = pageWidth * zoom;
                                double step = gridSize * zoom;
                                int iCount = 0;

                                #region Draw vertical lines
                                pos = 0;
                                while (pos < right2)
                                {
                                    // Lines alternate between the darker pen and plain Gainsboro.
                                    // With a step of 20 at zoom 1, the lines at 0 and 40 are dark
                                    // and the line at 20 is light.
                                    if ((iCount & 1) == 0)
                                        StiDrawing.DrawLine(g, standPen, pos, 0, pos, pageHeight * zoom);
                                    else
                                        StiDrawing.DrawLine(g, Pens.Gainsboro, pos, 0, pos, pageHeight * zoom);

                                    iCount++;
                                    pos += step;
                                }
                                #endregion

                                #region Draw horizontal lines
                                double bottom2 = pageHeight * zoom;
                                step = gridSize * zoom;
                                // The counter is reset so the first horizontal line is also dark,
                                // just like the first vertical one.
                                iCount = 0;
                                pos = 0;
                                while (pos < bottom2)
                                {
                                    if ((iCount & 1) == 0)
                                        StiDrawing.DrawLine(g, standPen, 0, pos, pageWidth * zoom, pos);
                                    else
                                        StiDrawing.DrawLine(g, Pens.Gainsboro, 0, pos, pageWidth * zoom, pos);

                                    iCount++;
                                    pos += step;
                                }
                                #endregion
                            }
                        }
                        
                        if (page.Report.Info.GridMode == StiGridMode.Dots)
                        {
                            // One row of dots is built in a bitmap one pixel high, and that row is
                            // then stamped at every vertical step. The width gets one extra pixel
                            // so a position rounded up to the page width still fits.
                            using (Bitmap bmp = new Bitmap((int)(pageWidth * zoom) + 1, 1))
                            {
                                #region Draw horizontal dots line
                                int imageWidth = bmp.Width;
                                double right2 = pageWidth * zoom;
                                double step = gridSize * zoom;
                                double posD = 0;
                                while (posD < right2)
                                {
                                    int pos = (int)Math.Round(posD);
                                    // Positions are rounded and checked against the bitmap width,
                                    // so a dot that would round past the right edge is dropped.
                                    if (pos < imageWidth) bmp.SetPixel(pos, 0, StiColorUtils.Dark(Color.Gainsboro, 30));
                                    posD += step;
                                }
                                #endregion

                                #region Draw vertical dots line
                                double bottom2 = pageHeight * zoom;
                                posD = 0;
                                while (posD < bottom2)
                                {
                                    // The vertical position is truncated to whole pixels before
                                    // the row is stamped.
                                    g.DrawImage(bmp, 0, (int)posD);
                                    posD += step;
                                }
                                #endregion
                            }
                        }
                    }
                    #endregion
                }
            }

            // Components are painted after the background and grid, so they cover them.
            PaintComponents(page, e);

            int index;

            #region Selected
            // Painting selected bands before the other selected components leaves those components
            // on top wherever the two overlap.
            if (page.IsDesigning)
            {
                // Paint bands first
                for (index = 0; index < page.SelectedComponents.Count; index++)
                {
                    StiComponent comp1 = page.SelectedComponents[index] as StiComponent;
                    if (comp1 is StiBand) comp1.Paint(e);
                }

                // And then paint all other components
                for (index = 0; index < page.SelectedComponents.Count; index++)
                {
                    StiComponent comp1 = page.SelectedComponents[index] as StiComponent;
                    if (!(comp1 is StiBand)) comp1.Paint(e);
                }
                
                #region Paint selection rectangles
                StiComponentsCollection components = page.GetSelectedComponents();
                // Handles appear only when more than one component is selected. Each one gets
                // eight 3 by 3 gray squares centered on its corners and edge midpoints; a
                // rectangle at 10,20 sized 100 by 50 has its midpoints at 60 and 45.
                if (components.Count > 1)
                {
                    for (int indexComp = 0; indexComp < components.Count; indexComp++)
                    {
                        StiComponent component = components[indexComp];
                        if (component.IsSelected)
                        {
                            RectangleD rect = component.GetPaintRectangle();
                            double centerX = rect.X + rect.Width / 2;
                            double centerY = rect.Y + rect.Height / 2;

                            StiDrawing.FillRectangle(g, Brushes.Gray, rect.X - 1, rect.Y - 1, 3, 3);
                            StiDrawing.FillRectangle(g, Brushes.Gray, rect.X - 1, centerY - 1, 3, 3);
                            StiDrawing.FillRectangle(g, Brushes.Gray, centerX - 1, rect.Y - 1, 3, 3);

                            StiDrawing.FillRectangle(g, Brushes.Gray, rect.Right - 1, rect.Y - 1, 3, 3);
                            StiDrawing.FillRectangle(g, Brushes.Gray, rect.Right - 1, centerY - 1, 3, 3);

                            StiDrawing.FillRectangle(g, Brushes.Gray, rect.Right - 1, rect.Bottom - 1, 3, 3);
                            StiDrawing.FillRectangle(g, Brushes.Gray, centerX - 1, rect.Bottom - 1, 3, 3);
                            StiDrawing.FillRectangle(g, Brushes.Gray, rect.X - 1, rect.Bottom - 1, 3, 3);
                        }
                    }
                }

                #endregion
            }
            #endregion
            
            // The selection rectangle is drawn whether or not the page is being designed, as long
            // as it is not empty.
            if (!page.SelectedRectangle.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(75, Color.Blue)))
                using (Pen pen = new Pen(Color.DimGray))
                {
                    pen.DashStyle = DashStyle.Dash;
                    RectangleD rect = page.SelectedRectangle;
                    // The rectangle is scaled by zoom and then converted from the page unit. It is
                    // filled with blue at alpha 75 and outlined with a dashed dim gray pen.
                    rect.X *= zoom;
                    rect.Y *= zoom;
                    rect.Width *= zoom;
                    rect.Height *= zoom;
                    rect = page.Page.Unit.ConvertToHInches(rect);
                    RectangleF rectf = rect.ToRectangleF();
                    g.FillRectangle(brush, rectf);
                    g.DrawRectangle(pen, rectf.X, rectf.Y, rectf.Width, rectf.Height);
                }
            }
        }
	}
}
