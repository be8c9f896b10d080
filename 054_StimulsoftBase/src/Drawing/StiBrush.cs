using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The base class for all brushes of the report components.
    /// </summary>
    [JsonConverter(typeof(StiBrushJsonConverter))]
    // The editor's base type by its name: .NET, where the engine runs too, has no UITypeEditor in System.Drawing.
    [Editor("Stimulsoft.Base.Drawing.Design.StiBrushEditor, Stimulsoft.Report.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public abstract class StiBrush : ICloneable
    {
        #region ICloneable
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the ID of the brush; the JSON converter uses it to create the brush of the right type.
        /// </summary>
        [Browsable(false)]
        public abstract StiBrushIdent Ident { get; }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Returns the main color of the brush; an empty or unknown brush gives Transparent.
        /// </summary>
        public static Color ToColor(StiBrush brush)
        {
            switch (brush)
            {
                case StiSolidBrush solid:
                    return solid.Color;

                case StiGradientBrush gradient:
                    return StiColorUtils.MixingColors(gradient.StartColor, gradient.EndColor, 127);

                case StiGlareBrush glare:
                    return StiColorUtils.MixingColors(glare.StartColor, glare.EndColor, 127);

                case StiGlassBrush glass:
                    return glass.Color;

                case StiHatchBrush hatch:
                    return hatch.ForeColor;

                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Returns true when the brush fills nothing: null, empty, or of a transparent color.
        /// </summary>
        public static bool IsTransparent(StiBrush brush)
        {
            if (brush == null || brush is StiEmptyBrush)
                return true;

            if (brush is StiHatchBrush hatch)
                return hatch.ForeColor.A == 0 && hatch.BackColor.A == 0;

            if (brush is StiGradientBrush gradient)
                return gradient.StartColor.A == 0 && gradient.EndColor.A == 0;

            if (brush is StiGlareBrush glare)
                return glare.StartColor.A == 0 && glare.EndColor.A == 0;

            return ToColor(brush).A == 0;
        }

        /// <summary>
        /// Draws the brush into an image of the given size (the sample that the brush editors show).
        /// </summary>
        public Image GetImage(int width, int height)
        {
            var image = new Bitmap(width, height);
            using (var g = Graphics.FromImage(image))
            using (var gdiBrush = GetBrush(this, new RectangleF(0, 0, width, height)))
            {
                g.FillRectangle(gdiBrush, 0, 0, width, height);
            }
            return image;
        }

        /// <summary>
        /// Creates the GDI+ brush which fills the rectangle the way the specified brush does.
        /// </summary>
        public static Brush GetBrush(StiBrush brush, RectangleF rect)
        {
            switch (brush)
            {
                case StiSolidBrush solid:
                    return new SolidBrush(solid.Color);

                case StiGradientBrush gradient:
                    return new LinearGradientBrush(GetGradientRect(rect), gradient.StartColor, gradient.EndColor, (float)gradient.Angle);

                case StiGlareBrush glare:
                    {
                        var gdiBrush = new LinearGradientBrush(GetGradientRect(rect), glare.StartColor, glare.EndColor, (float)glare.Angle);
                        gdiBrush.SetSigmaBellShape(glare.Focus, glare.Scale);
                        return gdiBrush;
                    }

                case StiGlassBrush glass:
                    {
                        var gdiBrush = new LinearGradientBrush(GetGradientRect(rect), glass.Color, glass.Color, 90f);
                        gdiBrush.InterpolationColors = new ColorBlend
                        {
                            Colors = new[] { glass.GetTopColor(), glass.GetTopColor(), glass.GetBottomColor(), glass.GetBottomColor() },
                            Positions = new[] { 0f, 0.5f, 0.5f, 1f }
                        };
                        return gdiBrush;
                    }

                case StiHatchBrush hatch:
                    return new HatchBrush(hatch.Style, hatch.ForeColor, hatch.BackColor);

                default:
                    return new SolidBrush(Color.Transparent);
            }
        }

        public static Brush GetBrush(StiBrush brush, RectangleD rect)
        {
            return GetBrush(brush, rect.ToRectangleF());
        }

        private static RectangleF GetGradientRect(RectangleF rect)
        {
            // GDI+ cannot build a gradient over an empty rectangle.
            if (rect.Width < 1) rect.Width = 1;
            if (rect.Height < 1) rect.Height = 1;
            return rect;
        }
        #endregion
    }
}
