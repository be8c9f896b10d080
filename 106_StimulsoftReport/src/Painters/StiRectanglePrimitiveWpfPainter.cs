/*
 * Paints rectangle primitives with WPF. Paint checks the context and raises Painting; unless a
 * handler cancels, and when the primitive is enabled or being designed, it draws the outline
 * through PaintPrimitive, then event and condition marks inside the primitive's paint rectangle,
 * before raising Painted. PaintPrimitive first draws a gold selection highlight with handles, then
 * the sides chosen by the four side flags, sending the Double style through a border helper.
 * GetImage renders the drawing into an offscreen DrawingVisual and converts it to a bitmap, while
 * PaintSelection draws the designer's eight resize dots.
 */
using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using System.Windows;
using System.Windows.Media;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	#region StiPainter.WpfPainters.StiRectanglePrimitiveWpfPainter (Component="StiRectanglePrimitive")
	/// <summary>
	/// Paints objects of the StiRectanglePrimitive type in the Wpf style.
	/// </summary>
	public class StiRectanglePrimitiveWpfPainter : StiLinePrimitiveWpfPainter
	{
        #region Methods
        /// <summary>
        /// Paints the primitive.
        /// </summary>
        /// <param name="primitive">Painting primitive.</param>
        /// <param name="dc">Drawing context.</param>
        /// <param name="rect">Painting rectangle.</param>
        protected virtual void PaintPrimitive(StiRectanglePrimitive primitive, DrawingContext dc, System.Windows.Rect rect)
        {
            #region StiHighlightState.Select || StiHighlightState.OnOtherPageSelected

            // The gold highlight appears for a selected primitive or one selected on another page,
            // and is skipped while components are being moved in the designer.
            if ((primitive.HighlightState == StiHighlightState.Selected) ||
                (primitive.HighlightState == StiHighlightState.OnOtherPageSelected))
            {
                if (!primitive.Report.Info.IsComponentsMoving)
                {
                    // Gold at alpha 150, 3 wide with round caps; the eight dots at the corners and
                    // side midpoints are added only when this primitive itself is selected.
                    var color = Colors.Gold;
                    color.A = 150;
                    Pen pen = new Pen(new SolidColorBrush(color), 3);
                    pen.StartLineCap = PenLineCap.Round;
                    pen.EndLineCap = PenLineCap.Round;

                    StiWpfDrawing.DrawRectangle(dc, null, pen, rect);

                    if (primitive.IsSelected)
                    {
                        double size = 3;
                        DrawSelectedDot(dc, rect.X, rect.Y, size);
                        DrawSelectedDot(dc, rect.Right, rect.Y, size);
                        DrawSelectedDot(dc, rect.X, rect.Bottom, size);
                        DrawSelectedDot(dc, rect.Right, rect.Bottom, size);

                        DrawSelectedDot(dc, rect.X + rect.Width / 2, rect.Y, size);
                        DrawSelectedDot(dc, rect.Right, rect.Y + rect.Height / 2, size);
                        DrawSelectedDot(dc, rect.X + rect.Width / 2, rect.Bottom, size);
                        DrawSelectedDot(dc, rect.X, rect.Y + rect.Height / 2, size);
                    }
                }
            }
            #endregion

            // For ordinary styles the pen uses the primitive's color, Size as its width, and a
            // dash pattern taken from Style.
            Pen stimulsoftPen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(primitive.Color)), primitive.Size);
            stimulsoftPen.DashStyle = StiPenHelper.GetPenStyle(primitive.Style);

            #region Double
            // The Double style builds a border holding only the sides whose flags are set and lets
            // the border helper paint it.
            if (primitive.Style == Stimulsoft.Base.Drawing.StiPenStyle.Double)
            {
                StiBorder border = new StiBorder();
                border.Color = primitive.Color;
                border.Style = StiPenStyle.Double;
                border.Side = StiBorderSides.None;
                if (primitive.TopSide) border.Side |= StiBorderSides.Top;
                if (primitive.LeftSide) border.Side |= StiBorderSides.Left;
                if (primitive.BottomSide) border.Side |= StiBorderSides.Bottom;
                if (primitive.RightSide) border.Side |= StiBorderSides.Right;

                StiBorderHelper.Paint(border, dc, rect);
            }
            #endregion

            #region Draw sides
            else if (primitive.TopSide && primitive.LeftSide && primitive.BottomSide && primitive.RightSide)
            {
                // With all four side flags set, one rectangle is drawn.
                StiWpfDrawing.DrawRectangle(dc, null, stimulsoftPen, rect);
            }
            else
            {
                // Otherwise each set flag draws its own line along that edge of rect, so with no
                // flags nothing is drawn here.
                if (primitive.TopSide)
                {
                    StiWpfDrawing.DrawLine(dc, stimulsoftPen, new Point(rect.X, rect.Y), new Point(rect.Right, rect.Y));
                }

                if (primitive.BottomSide)
                {
                    StiWpfDrawing.DrawLine(dc, stimulsoftPen, new Point(rect.X, rect.Bottom), new Point(rect.Right, rect.Bottom));
                }

                if (primitive.LeftSide)
                {
                    StiWpfDrawing.DrawLine(dc, stimulsoftPen, new Point(rect.X, rect.Y), new Point(rect.X, rect.Bottom));
                }

                if (primitive.RightSide)
                {
                    StiWpfDrawing.DrawLine(dc, stimulsoftPen, new Point(rect.Right, rect.Y), new Point(rect.Right, rect.Bottom));
                }
            }
            #endregion
        }
        #endregion

        #region  IStiPaintToGraphics

        /// <summary>
        /// Renders the primitive into a bitmap sized to its paint rectangle, passing
        /// UseCurrentZoomForDrawDrop as GetPaintRectangle's second argument.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var shape = component as StiRectanglePrimitive;

            var isReal = StiComponentWpfPainter.UseCurrentZoomForDrawDrop;
            var r = shape.GetPaintRectangle(true, isReal);
            Rect rect = new Rect(r.X, r.Y, r.Width, r.Height);

            // Fractional sizes round up so the bitmap holds the whole shape: a 10.3 by 5 rect
            // gives an 11 by 5 image.
            var width = (int)rect.Width;
            var height = (int)rect.Height;
            if (width < rect.Width) width++;
            if (height < rect.Height) height++;

            var drawingVisual = new DrawingVisual();
            var dc = drawingVisual.RenderOpen();
            // The translation moves drawing done in component coordinates (the primitive below
            // and Paint) into the bitmap's origin.
            dc.PushTransform(new TranslateTransform(-rect.Left, -rect.Top));

            // The outline is drawn here only for a positive width and height; Paint is then called
            // with an empty clip rectangle and applies its own checks and events.
            if (rect.Width > 0 && rect.Height > 0)
            {
                PaintPrimitive(shape, dc, rect);
            }
           
            var e = new Stimulsoft.Report.Events.StiPaintEventArgs(dc, Stimulsoft.Base.Drawing.RectangleD.Empty);
            this.Paint(component, e);
            dc.Pop();

            // The context is closed before StiImageHelper rasterizes the visual, since a
            // DrawingVisual's content is committed on Close.
            dc.Close();
            return Report.Wpf.StiImageHelper.GetImage(drawingVisual, width, height);
        }
        #endregion

		
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
		    if (!(e.Context is DrawingContext)) throw new System.Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

		    var primitive = component as StiRectanglePrimitive;
		    primitive.InvokePainting(primitive, e);

            // A Painting handler can set Cancel to skip all drawing; Cancel is then cleared so
            // Painted is still raised.
            if (!e.Cancel)
            {
                // Disabled primitives are still drawn in the designer.
                if (primitive.Enabled || primitive.IsDesigning)
                {
                    var dc = e.Context as DrawingContext;
                    var r = primitive.GetPaintRectangle(true, false);
                    Rect rect = new Rect(r.X, r.Y, r.Width, r.Height);
                    // A zero or negative size skips drawing entirely, including event and
                    // condition marks.
                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        this.PaintPrimitive(primitive, dc, rect);
                        this.PaintEvents(primitive, dc, rect);
                        this.PaintConditions(primitive, dc, rect);
                    }
                }
            }
            e.Cancel = false;
            primitive.InvokePainted(primitive, e);
		}

        /// <summary>
        /// Paint the cells, which are covered with object (does not cover completely!).
        /// </summary>
        /// <param name="component">Component, which need to be painted.</param>
        /// <param name="e">Arguments of painting.</param>
        public override void PaintSelection(StiComponent component, StiPaintEventArgs e)
        {
            DrawingContext dc = e.Context as DrawingContext;

            // Handles are drawn only in the designer, for a selected component that is not being
            // moved; the dots are red when the component is Locked and dim gray otherwise.
            if (component.IsDesigning && component.IsSelected && !(component.Report.Info.IsComponentsMoving))
            {
                var r = component.GetPaintRectangle(true, false);
                Rect rect = new Rect(r.X, r.Y, r.Width, r.Height);
                var globalizedPen = component.Locked ?
                    new Pen(Brushes.Red, 1) :
                    new Pen(Brushes.DimGray, 1);

                // Linked components get larger dots, 3.5 instead of 2.5, at the corners and at the
                // midpoints of the four sides.
                double size = 2.5;
                if (component.Linked) size = 3.5;
                DrawDot(dc, globalizedPen, rect.X, rect.Y, size);
                DrawDot(dc, globalizedPen, rect.Right, rect.Y, size);
                DrawDot(dc, globalizedPen, rect.X, rect.Bottom, size);
                DrawDot(dc, globalizedPen, rect.Right, rect.Bottom, size);

                DrawDot(dc, globalizedPen, rect.X + rect.Width / 2, rect.Y, size);
                DrawDot(dc, globalizedPen, rect.Right, rect.Y + rect.Height / 2, size);
                DrawDot(dc, globalizedPen, rect.X + rect.Width / 2, rect.Bottom, size);
                DrawDot(dc, globalizedPen, rect.X, rect.Y + rect.Height / 2, size);
            }
        }
	}
	#endregion
}
