using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base of the painters that draw a component onto a System.Drawing.Graphics: the viewer,
    /// printing and the image export use them.
    /// </summary>
    public abstract class StiGdiPainter : StiPainter
    {
        #region Methods
        /// <summary>
        /// Returns the component drawn by Paint onto a bitmap of its size at the zoom: the page is
        /// painted at that zoom for the time of the call, and the component is moved to the origin.
        /// </summary>
        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var page = component.Page;
            double oldZoom = page != null ? page.Zoom : 1d;

            try
            {
                if (page != null)
                    page.Zoom = zoom;

                var rect = component.GetPaintRectangle();
                int width = Math.Max(1, (int)Math.Ceiling(rect.Width));
                int height = Math.Max(1, (int)Math.Ceiling(rect.Height));

                var bmp = new Bitmap(width, height);
                using (var g = Graphics.FromImage(bmp))
                {
                    // Formats without transparency get a white ground.
                    if (format != StiExportFormat.ImagePng && format != StiExportFormat.None)
                        g.Clear(Color.White);

                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.TranslateTransform(-(float)rect.X, -(float)rect.Y);

                    Paint(component, new StiPaintEventArgs(g, RectangleD.Empty));
                }
                return bmp;
            }
            finally
            {
                if (page != null)
                    page.Zoom = oldZoom;
            }
        }
        #endregion
    }
}
