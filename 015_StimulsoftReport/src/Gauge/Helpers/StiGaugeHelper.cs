using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge.Helpers
{
    /// <summary>
    /// Makes the gauges of the first version that the designer places: a round one with ticks, labels and a needle,
    /// a straight one with ticks, labels and a bar.
    /// </summary>
    public static class StiGaugeHelper
    {
        public static void DefaultRadialGauge(StiGauge gauge, StiReport report)
        {
            gauge.Mode = StiScaleMode.V1;
            gauge.Scales.Clear();

            var scale = new StiRadialScale { Maximum = 100, MajorInterval = 10, MinorInterval = 2 };
            scale.Items.Add(new StiRadialTickMarkMajor { Placement = StiPlacement.Inside });
            scale.Items.Add(new StiRadialTickMarkMinor { Placement = StiPlacement.Inside });
            scale.Items.Add(new StiRadialTickLabelMajor { Placement = StiPlacement.Outside });
            scale.Items.Add(new StiNeedle());
            gauge.Scales.Add(scale);
        }

        public static void DefaultLinearGauge(StiGauge gauge, StiReport report)
        {
            gauge.Mode = StiScaleMode.V1;
            gauge.Scales.Clear();

            var scale = new StiLinearScale { Maximum = 100, MajorInterval = 20, MinorInterval = 5 };
            scale.Items.Add(new StiLinearTickMarkMajor());
            scale.Items.Add(new StiLinearTickMarkMinor());
            scale.Items.Add(new StiLinearTickLabelMajor { Offset = 0.06f });
            scale.Items.Add(new StiLinearBar { Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(35, 154, 218)) });
            gauge.Scales.Add(scale);
        }
    }
}
