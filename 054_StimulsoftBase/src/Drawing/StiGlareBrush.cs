using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// This brush fills an area with a gradient shaped as a bell around the focus point.
    /// </summary>
    public class StiGlareBrush : StiBrush
    {
        #region Properties
        public override StiBrushIdent Ident => StiBrushIdent.Glare;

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

        /// <summary>
        /// Gets or sets the center of the gradient, from 0 to 1.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0.5f)]
        public float Focus { get; set; } = 0.5f;

        /// <summary>
        /// Gets or sets how fast the colors fall off from the focus, from 0 to 1.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1f)]
        public float Scale { get; set; } = 1f;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiGlareBrush brush && brush.StartColor == StartColor && brush.EndColor == EndColor 
                && brush.Angle == Angle && brush.Focus == Focus && brush.Scale == Scale;
        }

        public override int GetHashCode()
        {
            return StartColor.GetHashCode() ^ EndColor.GetHashCode() ^ Angle.GetHashCode() ^ Focus.GetHashCode() ^ Scale.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiGlareBrush()
        {
        }

        public StiGlareBrush(Color startColor, Color endColor, double angle, float focus, float scale)
        {
            this.StartColor = startColor;
            this.EndColor = endColor;
            this.Angle = angle;
            this.Focus = focus;
            this.Scale = scale;
        }
        #endregion
    }
}
