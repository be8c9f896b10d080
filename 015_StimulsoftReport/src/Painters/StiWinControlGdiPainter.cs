using System;
using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the component that shows a Windows Forms control: the control drawn into a bitmap of the size
    /// of the component, then the border (of a component that has one).
    /// </summary>
    public class StiWinControlGdiPainter : StiComponentGdiPainter
    {
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var winControl = component;
            var border = (component as IStiBorder)?.Border;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && (border == null || !border.Topmost))
                return;

            if (e.DrawBorderFormatting)
                winControl.InvokePainting(winControl, e);

            var rect = winControl.GetPaintRectangle();
            if (!e.Cancel && rect.Width >= 1 && rect.Height >= 1 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
            {
                float zoom = winControl.Page != null ? (float)winControl.Page.Zoom : 1f;
                if (e.DrawBorderFormatting)
                {
                    using (var control = GetControl(winControl))
                    {
                        if (control != null)
                        {
                            var size = winControl.Report != null ? winControl.Report.Unit.ConvertToHInches(winControl.ClientRectangle) : winControl.ClientRectangle;
                            control.Size = new Size(Math.Max(1, (int)size.Width), Math.Max(1, (int)size.Height));
                            using (var bmp = new Bitmap(control.Width, control.Height))
                            {
                                control.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                                e.Graphics.DrawImage(bmp, rect.ToRectangleF());
                            }
                        }
                    }
                }
                PaintBorder(winControl, e.Graphics, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                winControl.InvokePainted(winControl, e);
        }

        /// <summary>
        /// Makes the control that the component shows.
        /// </summary>
        protected virtual System.Windows.Forms.Control GetControl(StiComponent component)
        {
            return ((StiWinControl)component).GetControl();
        }
    }
}
