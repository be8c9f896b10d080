using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// This brush fills an area with one color.
    /// </summary>
    public class StiSolidBrush : StiBrush
    {
        #region Properties
        public override StiBrushIdent Ident => StiBrushIdent.Solid;

        /// <summary>
        /// Gets or sets the color of the brush.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the color of the brush.")]
        public Color Color { get; set; } = Color.Transparent;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiSolidBrush brush && brush.Color == Color;
        }

        public override int GetHashCode()
        {
            return Color.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiSolidBrush()
        {
        }

        public StiSolidBrush(Color color)
        {
            this.Color = color;
        }
        #endregion
    }
}
