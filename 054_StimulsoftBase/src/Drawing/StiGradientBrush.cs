using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// This brush fills an area with a linear gradient from the start color to the end color.
    /// </summary>
    public class StiGradientBrush : StiBrush
    {
        #region Properties
        public override StiBrushIdent Ident => StiBrushIdent.Gradient;

        /// <summary>
        /// Gets or sets the starting color of the gradient.
        /// </summary>
        [StiSerializable]
        public Color StartColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the ending color of the gradient.
        /// </summary>
        [StiSerializable]
        public Color EndColor { get; set; } = Color.White;

        /// <summary>
        /// Gets or sets the angle, measured in degrees clockwise from the x-axis, of the gradient.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        public double Angle { get; set; }
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiGradientBrush brush && brush.StartColor == StartColor && brush.EndColor == EndColor && brush.Angle == Angle;
        }

        public override int GetHashCode()
        {
            return StartColor.GetHashCode() ^ EndColor.GetHashCode() ^ Angle.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiGradientBrush()
        {
        }

        public StiGradientBrush(Color startColor, Color endColor, double angle)
        {
            this.StartColor = startColor;
            this.EndColor = endColor;
            this.Angle = angle;
        }
        #endregion
    }
}
