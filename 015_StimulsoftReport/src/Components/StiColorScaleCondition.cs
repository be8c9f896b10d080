using System.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A color scale condition of a component: the colors of the minimum, middle and maximum of the values of its
    /// column (two or three colors, ScaleType), as the web designers set it.
    /// </summary>
    public class StiColorScaleCondition : StiBaseCondition
    {
        public StiColorScaleType ScaleType { get; set; }
        public Color MinimumColor { get; set; }
        public Color MidColor { get; set; }
        public Color MaximumColor { get; set; }
        public StiMinimumType MinimumType { get; set; }
        public float MinimumValue { get; set; }
        public StiMidType MidType { get; set; }
        public float MidValue { get; set; }
        public StiMaximumType MaximumType { get; set; }
        public float MaximumValue { get; set; }

        public StiColorScaleCondition(string column, StiColorScaleType scaleType, Color minimumColor, Color midColor, Color maximumColor,
            StiMinimumType minimumType, float minimumValue, StiMidType midType, float midValue, StiMaximumType maximumType, float maximumValue)
        {
            this.Column = column;
            this.ScaleType = scaleType;
            this.MinimumColor = minimumColor;
            this.MidColor = midColor;
            this.MaximumColor = maximumColor;
            this.MinimumType = minimumType;
            this.MinimumValue = minimumValue;
            this.MidType = midType;
            this.MidValue = midValue;
            this.MaximumType = maximumType;
            this.MaximumValue = maximumValue;
        }
    }
}
