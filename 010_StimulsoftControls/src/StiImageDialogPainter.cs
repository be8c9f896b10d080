using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Paints the picture place of the image dialogs (the image editors, the signature and report icon forms): its
    /// background and border, and the picture fitted into it, or a hint text where no picture is set.
    /// </summary>
    public static class StiImageDialogPainter
    {
        #region Methods
        /// <summary>
        /// Paints the place in the rectangle: the background, the picture (fitted into the place, else
        /// stretched; with the aspect ratio kept), the text where there is no picture (in the font given, else
        /// the control font), the border (rounded on request) in the color of the enabled or disabled state.
        /// </summary>
        public static void Paint(Rectangle rect, Graphics g, Image image = null, bool stretch = false, bool drawBorder = true,
            bool rounded = false, bool drawBackground = true, bool aspectRatio = true, string text = null, bool enabled = true, Font font = null)
        {
            var place = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            using (var path = rounded ? StiRoundedRectangleCreator.Create(place, StiUX.DefaultInputBoxCornerRadius, (float)StiScale.Factor) : null)
            {
                var state = g.Save();
                g.SmoothingMode = rounded ? SmoothingMode.AntiAlias : g.SmoothingMode;

                if (drawBackground)
                {
                    using (var brush = new SolidBrush(StiUX.BackgroundLight))
                    {
                        if (path != null) g.FillPath(brush, path);
                        else g.FillRectangle(brush, place);
                    }
                }

                if (image != null)
                    g.DrawImage(image, GetImageRect(place, image.Size, stretch, aspectRatio));

                else if (!string.IsNullOrEmpty(text))
                {
                    using (var brush = new SolidBrush(enabled ? StiUX.Foreground : StiUX.ButtonForegroundDisabled))
                    using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        g.DrawString(text, font ?? Control.DefaultFont, brush, place, format);
                }

                if (drawBorder)
                {
                    using (var pen = new Pen(enabled ? StiUX.ButtonBorder : StiUX.ButtonBorderDisabled))
                    {
                        if (path != null) g.DrawPath(pen, path);
                        else g.DrawRectangle(pen, place);
                    }
                }

                g.Restore(state);
            }
        }

        /// <summary>
        /// Paints the rounded picture place over the whole client area of the control.
        /// </summary>
        public static void PaintRoundedImagePlace(Control control, Graphics g, Image image, bool drawBackground, bool drawBorder, bool aspectRatio)
        {
            Paint(control.ClientRectangle, g, image, false, drawBorder, true, drawBackground, aspectRatio, null, control.Enabled, control.Font);
        }

        /// <summary>
        /// Returns the rectangle of the picture in the place, centred: a picture larger than the place (or any
        /// when stretched) is scaled to it, keeping its aspect ratio on request; a smaller one keeps its size.
        /// </summary>
        private static Rectangle GetImageRect(Rectangle place, Size size, bool stretch, bool aspectRatio)
        {
            if (size.Width <= 0 || size.Height <= 0) return place;

            var inner = Rectangle.Inflate(place, -2, -2);
            if (!stretch && size.Width <= inner.Width && size.Height <= inner.Height)
                return new Rectangle(inner.X + (inner.Width - size.Width) / 2, inner.Y + (inner.Height - size.Height) / 2, size.Width, size.Height);

            if (!aspectRatio) return inner;

            var factor = Math.Min((double)inner.Width / size.Width, (double)inner.Height / size.Height);
            var width = (int)(size.Width * factor);
            var height = (int)(size.Height * factor);
            return new Rectangle(inner.X + (inner.Width - width) / 2, inner.Y + (inner.Height - height) / 2, width, height);
        }
        #endregion
    }
}
