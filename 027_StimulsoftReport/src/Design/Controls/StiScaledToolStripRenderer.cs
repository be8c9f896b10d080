/*
 * A ToolStrip renderer that draws drop-down arrows and check marks itself at scaled sizes, and
 * skips images for StiScaledToolStripMenuItem items. Other items and other arrow kinds fall back
 * to the professional base renderer.
 */
using Stimulsoft.Base;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls
{
    public class StiScaledToolStripRenderer : ToolStripProfessionalRenderer
    {
        #region Methods.Override
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            // This is an exact type test, so subclasses of ToolStripDropDownButton get the base
            // arrow.
            if (e.Item.GetType() == typeof(ToolStripDropDownButton))
            {
                Graphics g = e.Graphics;
                Rectangle rectangle = e.ArrowRectangle;

                // The arrow is placed I5 in from the right edge of the arrow rectangle and just
                // above its vertical middle. It is a downward triangle 6 scaled units wide and 3
                // tall.
                rectangle.X = rectangle.Right - StiScaleUI.I5;
                rectangle.Y += (rectangle.Height / 2) - StiScaleUI.I1;

                var points = new List<Point>();
                points.Add(new Point(rectangle.Left, rectangle.Top));
                points.Add(new Point(rectangle.Left + StiScaleUI.I6, rectangle.Top));
                points.Add(new Point(rectangle.Left + StiScaleUI.I3, rectangle.Top + StiScaleUI.I3));

                g.FillPolygon(Brushes.Black, points.ToArray());
            }
            else
			{
				base.OnRenderArrow(e);
			}
        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            // A highlight frame is drawn around the image rectangle, and the tick starts 5 scaled
            // units in from its corner.
            Rectangle rect = e.ImageRectangle;
            e.Graphics.DrawRectangle(SystemPens.MenuHighlight, rect);
            rect.X += StiScaleUI.I5;
            rect.Y += StiScaleUI.I5;

            // The tick is two segments, down-right by 2 and then up-right to the top. It is drawn
            // a second time one pixel lower to make it 2 pixels thick.
            Point p1 = new Point(rect.X, rect.Y + StiScaleUI.I2);
            Point p2 = new Point(rect.X + StiScaleUI.I2, rect.Y + StiScaleUI.I4);
            Point p3 = new Point(rect.X + StiScaleUI.I6, rect.Y);
            e.Graphics.DrawLine(Pens.Black, p1, p2);
            e.Graphics.DrawLine(Pens.Black, p2, p3);

            p1.Y++;
            p2.Y++;
            p3.Y++;
            e.Graphics.DrawLine(Pens.Black, p1, p2);
            e.Graphics.DrawLine(Pens.Black, p2, p3);
        }

        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            // Returns without drawing any image for these items.
            if (e.Item is StiScaledToolStripMenuItem)
            {
                return;
            }
            base.OnRenderItemImage(e);
        }
        #endregion
    }
}
