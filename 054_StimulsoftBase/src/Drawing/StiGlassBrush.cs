using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// This brush fills an area as glass: the upper half lighter than the lower half.
    /// </summary>
    public class StiGlassBrush : StiBrush
    {
        #region Properties
        public override StiBrushIdent Ident => StiBrushIdent.Glass;

        /// <summary>
        /// Gets or sets the main color of the brush.
        /// </summary>
        [StiSerializable]
        public Color Color { get; set; } = Color.Silver;

        /// <summary>
        /// Gets or sets a value indicating whether a hatch is drawn over the brush.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool DrawHatch { get; set; }

        /// <summary>
        /// Gets or sets how much lighter the upper half is, from 0 to 1.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0.2f)]
        public float Blend { get; set; } = 0.2f;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the color of the upper half: the main color lightened by Blend.
        /// </summary>
        public Color GetTopColor()
        {
            return StiColorUtils.Light(Color, (byte)(Blend * 255));
        }

        /// <summary>
        /// Returns the color of the lower half.
        /// </summary>
        public Color GetBottomColor()
        {
            return Color;
        }

        /// <summary>
        /// The lighter colour of the top half (the second colour of its hatch).
        /// </summary>
        public Color GetTopColorLight()
        {
            return StiColorUtils.Light(GetTopColor(), 64);
        }

        /// <summary>
        /// The lighter colour of the bottom half (the second colour of its hatch).
        /// </summary>
        public Color GetBottomColorLight()
        {
            return StiColorUtils.Light(GetBottomColor(), 64);
        }

        /// <summary>
        /// The top half of the rectangle, which takes the top colour.
        /// </summary>
        public RectangleF GetTopRectangle(RectangleF rect)
        {
            return new RectangleF(rect.X, rect.Y, rect.Width, rect.Height / 2);
        }

        /// <summary>
        /// The bottom half of the rectangle, which takes the bottom colour.
        /// </summary>
        public RectangleF GetBottomRectangle(RectangleF rect)
        {
            return new RectangleF(rect.X, rect.Y + rect.Height / 2, rect.Width, rect.Height - rect.Height / 2);
        }

        public override bool Equals(object obj)
        {
            return obj is StiGlassBrush brush && brush.Color == Color && brush.DrawHatch == DrawHatch && brush.Blend == Blend;
        }

        public override int GetHashCode()
        {
            return Color.GetHashCode() ^ DrawHatch.GetHashCode() ^ Blend.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiGlassBrush()
        {
        }

        public StiGlassBrush(Color color, bool drawHatch, float blend)
        {
            this.Color = color;
            this.DrawHatch = drawHatch;
            this.Blend = blend;
        }
        #endregion
    }
}
