using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Draws a blurred shadow of a rectangle with rounded corners: layers of translucent rounded
    /// rectangles, each smaller than the one before, build up the blur over the radius.
    /// </summary>
    public class StiShadowGraphics
    {
        #region Properties
        /// <summary>
        /// Gets or sets the color of the shadow at its darkest.
        /// </summary>
        public Color Color { get; set; } = Color.FromArgb(100, Color.Black);
        #endregion

        #region Methods
        /// <summary>
        /// Draws the shadow of the rectangle, blurred over the radius.
        /// </summary>
        public void DrawShadow(Graphics g, RectangleF rect, float radius)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            int steps = Math.Max(1, (int)Math.Ceiling(radius));
            int alpha = Math.Max(1, Color.A / steps);

            var prevMode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            using (var brush = new SolidBrush(Color.FromArgb(alpha, Color)))
            {
                for (int step = 0; step < steps; step++)
                {
                    float inflate = radius - step;
                    var layer = RectangleF.Inflate(rect, inflate, inflate);
                    if (layer.Width <= 0 || layer.Height <= 0)
                        break;

                    using (var path = StiRoundedRectangleCreator.Create(layer, Math.Max(1f, inflate)))
                        g.FillPath(brush, path);
                }
            }

            g.SmoothingMode = prevMode;
        }
        #endregion
    }
}
