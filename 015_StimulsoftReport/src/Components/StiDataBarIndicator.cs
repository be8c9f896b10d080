using System.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the indicator that a data-bar condition puts on a text component: a bar of the value between the
    /// minimum and the maximum, from the zero line to the right for positive values and to the left for negative ones.
    /// </summary>
    public class StiDataBarIndicator : StiIndicator
    {
        public StiBrushType BrushType { get; set; } = StiBrushType.Gradient;

        public Color PositiveColor { get; set; } = Color.Green;

        public Color NegativeColor { get; set; } = Color.Red;

        public bool ShowBorder { get; set; }

        public Color PositiveBorderColor { get; set; } = Color.DarkGreen;

        public Color NegativeBorderColor { get; set; } = Color.DarkRed;

        /// <summary>
        /// Gets or sets the direction of the bar; Default follows the text's right-to-left option.
        /// </summary>
        public StiDataBarDirection Direction { get; set; } = StiDataBarDirection.Default;

        public float Value { get; set; }

        public float Minimum { get; set; }

        public float Maximum { get; set; } = 100;

        public int Padding { get; set; }

        public int CornerRadius { get; set; }

        public StiDataBarShape Shape { get; set; }
    }
}
