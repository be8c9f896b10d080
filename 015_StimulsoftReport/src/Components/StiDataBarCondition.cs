using System.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A data bar condition of a component: a bar over the values of its column (brush, positive and negative colors
    /// and borders, direction, the minimum and maximum of the scale), as the web designers set it.
    /// </summary>
    public class StiDataBarCondition : StiBaseCondition
    {
        public StiBrushType BrushType { get; set; }
        public Color PositiveColor { get; set; }
        public Color NegativeColor { get; set; }
        public bool ShowBorder { get; set; }
        public Color PositiveBorderColor { get; set; }
        public Color NegativeBorderColor { get; set; }
        public StiDataBarDirection Direction { get; set; }
        public StiMinimumType MinimumType { get; set; }
        public float MinimumValue { get; set; }
        public StiMaximumType MaximumType { get; set; }
        public float MaximumValue { get; set; }
        public int Padding { get; set; }
        public int CornerRadius { get; set; }
        public StiDataBarTextPlacement TextPlacement { get; set; }
        public StiDataBarShape Shape { get; set; }

        public StiDataBarCondition(string column, StiBrushType brushType, Color positiveColor, Color negativeColor, bool showBorder,
            Color positiveBorderColor, Color negativeBorderColor, StiDataBarDirection direction,
            StiMinimumType minimumType, float minimumValue, StiMaximumType maximumType, float maximumValue)
        {
            this.Column = column;
            this.BrushType = brushType;
            this.PositiveColor = positiveColor;
            this.NegativeColor = negativeColor;
            this.ShowBorder = showBorder;
            this.PositiveBorderColor = positiveBorderColor;
            this.NegativeBorderColor = negativeBorderColor;
            this.Direction = direction;
            this.MinimumType = minimumType;
            this.MinimumValue = minimumValue;
            this.MaximumType = maximumType;
            this.MaximumValue = maximumValue;
        }

        public StiDataBarCondition(string column, StiBrushType brushType, Color positiveColor, Color negativeColor, bool showBorder,
            Color positiveBorderColor, Color negativeBorderColor, StiDataBarDirection direction,
            StiMinimumType minimumType, float minimumValue, StiMaximumType maximumType, float maximumValue,
            int padding, int cornerRadius, StiDataBarTextPlacement textPlacement, StiDataBarShape shape)
            : this(column, brushType, positiveColor, negativeColor, showBorder, positiveBorderColor, negativeBorderColor,
                direction, minimumType, minimumValue, maximumType, maximumValue)
        {
            this.Padding = padding;
            this.CornerRadius = cornerRadius;
            this.TextPlacement = textPlacement;
            this.Shape = shape;
        }
    }
}
