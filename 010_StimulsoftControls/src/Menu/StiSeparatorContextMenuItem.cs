/*
 * Paints a fixed-size menu separator by filling its area with a light or dark background and
 * drawing a horizontal line through the middle. Dark mode comes from the parent StiContextMenu
 * first, then from the owning StiContextMenuItem, and is false if neither applies.
 */
#region Using
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Controls.Win;
#endregion

namespace Stimulsoft.Controls.Menu
{
	[ToolboxItem(false)]
    public class StiSeparatorContextMenuItem : ToolStripMenuItem
    {
        #region Properties
        public bool IsDarkMode
        {
            get
            {
                if (Parent is StiContextMenu)
                    return (Parent as StiContextMenu).IsDarkMode;

                if (OwnerItem is StiContextMenuItem)
                    return ((OwnerItem as StiContextMenuItem).IsDarkMode);

                return false;
            }
        }
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graph = e.Graphics;				

            // The width comes from Owner.Width rather than ContentRectangle, so the fill spans the
            // owner's whole width. Inflate then grows each side by StiScaleUI.I3; with 3 the
            // rectangle moves 3 left and becomes 6 wider, covering the edges.
            Rectangle rectangle = new Rectangle(
                ContentRectangle.X, 
                ContentRectangle.Y, 
                Owner.Width, 
                ContentRectangle.Height);
            rectangle.Inflate(StiScaleUI.I3, StiScaleUI.I3);
            
            PaintBackground(graph, rectangle);
            PaintSeparator(graph, rectangle);
        }
        private void PaintSeparator(Graphics g, Rectangle rect)
        {
            Color color = StiColor.Get("888888");
            using (var pen = new Pen(color))
            { 
                // The line starts 20 scaled units in from the left edge, stops StiScaleUI.I2 short
                // of the right edge and sits at the vertical midpoint.
                g.DrawLine(pen, rect.X + StiScaleUI.XXI(20), rect.Y + rect.Height / 2, 
                    rect.Right - StiScaleUI.I2, rect.Y + rect.Height / 2);
            }
        }
        private void PaintBackground(Graphics g, Rectangle rect)
        {
            Color color = StiColor.Get("ffffff");

            if (IsDarkMode)
                color = StiColor.Get("2b2b2b");

            using (var brush = new SolidBrush(color))
            { 
                g.FillRectangle(brush, rect); 
            }
        }
        #endregion        

        #region Constructors
        public StiSeparatorContextMenuItem()
        {            
            // AutoSize is turned off so the Width and Height set here are kept.
            AutoSize = false;
            Width = StiScaleUI.XXI(500);
            Height = StiScaleUI.I10;
        }
        #endregion
    }
}
