using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the containers: the brush, then the components of the container, then the
    /// border on top.
    /// </summary>
    public class StiContainerGdiPainter : StiComponentGdiPainter
    {
        #region Methods
        /// <summary>
        /// Paints each component of the container with the Gdi painter of its type, or by its own
        /// Paint when its type names no painter.
        /// </summary>
        public virtual void PaintComponents(StiContainer container, StiPaintEventArgs e)
        {
            if (container == null || !e.DrawChilds)
                return;

            foreach (StiComponent component in container.Components)
            {
                var painter = GetPainter(component.GetType(), StiGuiMode.Gdi);
                if (painter != null)
                    painter.Paint(component, e);
                else
                    component.Paint(e);
            }
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var container = (StiContainer)component;

            // A pass that only draws topmost borders skips containers whose border is not topmost,
            // but their components are still visited.
            bool skipSelf = !e.DrawBorderFormatting && e.DrawTopmostBorderSides && !container.Border.Topmost;

            if (e.DrawBorderFormatting)
                container.InvokePainting(container, e);

            if (!e.Cancel)
            {
                var g = e.Graphics;
                var rect = container.GetPaintRectangle();

                bool visible = (container.Enabled || container.IsDesigning) && rect.Width > 0 && rect.Height > 0 &&
                    (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle));

                if (visible && !skipSelf && e.DrawBorderFormatting)
                    StiDrawing.FillRectangle(g, container.Brush, rect);

                if (container.Enabled || container.IsDesigning)
                    PaintComponents(container, e);

                if (visible && !skipSelf)
                {
                    var zoom = container.Page != null ? (float)container.Page.Zoom : 1f;
                    PaintBorder(container, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
                }
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                container.InvokePainted(container, e);
        }
        #endregion
    }
}
