using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The colors of a gauge style: the back and border of the gauge, its scales, tick marks, tick labels,
    /// needles and bars.
    /// </summary>
    public class StiGaugeStyleCoreXF
    {
        #region Properties
        public virtual string LocalizedName => StiLocalization.Get("Chart", Name);

        public string Name { get; set; } = string.Empty;

        public virtual StiBrush Brush { get; set; } = new StiSolidBrush(Color.White);

        public virtual Color BorderColor { get; set; } = Color.FromArgb(150, 150, 150);

        public virtual StiBrush ScaleBrush { get; set; } = new StiSolidBrush(Color.FromArgb(234, 234, 234));

        public virtual StiBrush ScaleBorderBrush { get; set; } = new StiSolidBrush(Color.FromArgb(140, 140, 140));

        public virtual StiBrush TickMarkMajorBrush { get; set; } = new StiSolidBrush(Color.FromArgb(90, 90, 90));

        public virtual StiBrush TickLabelMajorTextBrush { get; set; } = new StiSolidBrush(Color.FromArgb(90, 90, 90));

        public virtual StiBrush NeedleBrush { get; set; } = new StiSolidBrush(Color.FromArgb(244, 152, 78));

        public virtual StiBrush NeedleCapBrush { get; set; } = new StiSolidBrush(Color.White);

        public virtual StiBrush BarBrush { get; set; } = new StiSolidBrush(Color.FromArgb(35, 154, 218));

        /// <summary>
        /// The text color of the gauge's tooltips, and the width of their border.
        /// </summary>
        public virtual Color ForeColor { get; set; } = Color.FromArgb(90, 90, 90);

        public virtual double BorderWidth { get; set; } = 1d;
        #endregion

        #region Methods
        /// <summary>
        /// Gives the gauge the back and border colors, and its scales and their elements their colors.
        /// </summary>
        public virtual void ApplyStyle(StiGauge gauge)
        {
            gauge.Brush = Clone(Brush);
            gauge.Border = gauge.Border != null ? (StiBorder)gauge.Border.Clone() : new StiBorder();
            gauge.Border.Color = BorderColor;

            foreach (StiScaleBase scale in gauge.Scales)
            {
                scale.Brush = Clone(ScaleBrush);
                scale.BorderBrush = Clone(ScaleBorderBrush);

                foreach (StiGaugeElement item in scale.Items)
                {
                    if (item is StiLinearTickLabelMajor || item is StiRadialTickLabelMajor)
                        ((StiTickLabelBase)item).TextBrush = Clone(TickLabelMajorTextBrush);

                    else if (item is StiLinearTickMarkMajor || item is StiRadialTickMarkMajor)
                    {
                        ((StiTickMarkBase)item).Brush = Clone(TickMarkMajorBrush);
                        ((StiTickMarkBase)item).BorderBrush = Clone(TickMarkMajorBrush);
                    }

                    else if (item is StiNeedle needle)
                    {
                        needle.Brush = Clone(NeedleBrush);
                        needle.CapBrush = Clone(NeedleCapBrush);
                        needle.CapBorderBrush = Clone(NeedleBrush);
                    }

                    else if (item is StiBarBase bar)
                        bar.Brush = Clone(BarBrush);
                }
            }
        }

        private static StiBrush Clone(StiBrush brush)
        {
            return brush?.Clone() as StiBrush;
        }

        public StiGaugeStyleCoreXF Clone()
        {
            return (StiGaugeStyleCoreXF)MemberwiseClone();
        }
        #endregion
    }
}
