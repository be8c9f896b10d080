using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// This brush fills an area with a hatch pattern of two colors.
    /// </summary>
    public class StiHatchBrush : StiBrush
    {
        #region Properties
        public override StiBrushIdent Ident => StiBrushIdent.Hatch;

        /// <summary>
        /// Gets or sets the color of the hatch lines.
        /// </summary>
        [StiSerializable]
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the color of the space between the hatch lines.
        /// </summary>
        [StiSerializable]
        public Color BackColor { get; set; } = Color.White;

        /// <summary>
        /// Gets or sets the hatch pattern.
        /// </summary>
        [StiSerializable]
        [DefaultValue(HatchStyle.BackwardDiagonal)]
        [JsonConverter(typeof(StringEnumConverter))]
        public HatchStyle Style { get; set; } = HatchStyle.BackwardDiagonal;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiHatchBrush brush && brush.ForeColor == ForeColor && brush.BackColor == BackColor && brush.Style == Style;
        }

        public override int GetHashCode()
        {
            return ForeColor.GetHashCode() ^ BackColor.GetHashCode() ^ Style.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiHatchBrush()
        {
        }

        public StiHatchBrush(HatchStyle style, Color foreColor, Color backColor)
        {
            this.Style = style;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
        }
        #endregion
    }
}
