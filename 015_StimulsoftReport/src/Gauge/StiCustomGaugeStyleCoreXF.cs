using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The colors of a custom gauge style: those of its report gauge style (back, border, major tick labels),
    /// else those of the first style.
    /// </summary>
    public class StiCustomGaugeStyleCoreXF : StiGaugeStyleCoreXF
    {
        #region Properties
        public string ReportStyleName { get; set; }

        private StiGaugeStyle reportGaugeStyle;
        /// <summary>
        /// The report's gauge style whose colors this style takes.
        /// </summary>
        public StiGaugeStyle ReportGaugeStyle
        {
            get
            {
                return reportGaugeStyle;
            }
            set
            {
                reportGaugeStyle = value;
                if (value != null)
                    ReportStyleName = value.Name;
            }
        }

        public override string LocalizedName => string.IsNullOrEmpty(ReportStyleName) ? base.LocalizedName : ReportStyleName;

        public override StiBrush Brush
        {
            get => reportGaugeStyle?.Brush ?? base.Brush;
            set => base.Brush = value;
        }

        public override Color BorderColor
        {
            get => reportGaugeStyle?.BorderColor ?? base.BorderColor;
            set => base.BorderColor = value;
        }

        public override StiBrush TickLabelMajorTextBrush
        {
            get => reportGaugeStyle?.TickLabelMajorTextBrush ?? base.TickLabelMajorTextBrush;
            set => base.TickLabelMajorTextBrush = value;
        }
        #endregion
    }
}
