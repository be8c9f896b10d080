using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge.Helpers
{
    /// <summary>
    /// Makes a gauge of the second version: its one scale and elements as its type asks (a full or half circle with
    /// a needle, a vertical or horizontal straight scale with a bar, a bullet with a bar and a marker), with three
    /// ranges when asked.
    /// </summary>
    public static class StiGaugeV2InitHelper
    {
        #region Properties
        /// <summary>
        /// Whether the designer opens the editor of the first version of the gauges.
        /// </summary>
        public static bool AllowOldEditor { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Whether the gauge is of the second version: it is in that mode and has the one scale its type makes.
        /// </summary>
        public static bool IsGaugeV2(StiGauge gauge)
        {
            return gauge.Mode == StiScaleMode.V2 && gauge.Scales.Count == 1;
        }

        /// <summary>
        /// The range a scale of the type starts with.
        /// </summary>
        public static void GetScaleMinMax(StiGaugeType type, out float minimum, out float maximum)
        {
            minimum = 0;
            maximum = 100;
        }

        public static void Init(StiGauge gauge, StiGaugeType type, bool addRanges = false, bool isStyleSample = false)
        {
            if (type == StiGaugeType.LinearWithRange || type == StiGaugeType.RadialWithRange)
                addRanges = true;

            if (type == StiGaugeType.LinearWithRange || type == StiGaugeType.LinearThermometer)
                type = StiGaugeType.Linear;

            if (type == StiGaugeType.Radial || type == StiGaugeType.RadialWithRing || type == StiGaugeType.RadialWithRange)
                type = StiGaugeType.FullCircular;

            gauge.Type = type;
            gauge.Mode = StiScaleMode.V2;
            gauge.Scales.Clear();

            GetScaleMinMax(type, out var minimum, out var maximum);
            var rangeBrushes = new[] { Color.FromArgb(236, 85, 66), Color.FromArgb(251, 177, 37), Color.FromArgb(143, 189, 65) };

            if (type == StiGaugeType.FullCircular || type == StiGaugeType.HalfCircular)
            {
                var half = type == StiGaugeType.HalfCircular;
                var scale = new StiRadialScale
                {
                    Minimum = minimum,
                    Maximum = maximum,
                    MajorInterval = (maximum - minimum) / 10,
                    MinorInterval = (maximum - minimum) / 50,
                    StartAngle = half ? 180 : 120,
                    SweepAngle = half ? 180 : 300,
                    Center = half ? new PointF(0.5f, 0.7f) : new PointF(0.5f, 0.5f),
                    Radius = half ? 0.9f : 0.75f,
                    StartWidth = 0.1f,
                    EndWidth = 0.1f
                };
                gauge.Scales.Add(scale);

                if (addRanges)
                {
                    var list = new StiRadialRangeList { Placement = StiPlacement.Overlay };
                    for (var index = 0; index < 3; index++)
                        list.Ranges.Add(new StiRadialRange { StartValue = minimum + (maximum - minimum) * index / 3, EndValue = minimum + (maximum - minimum) * (index + 1) / 3, Brush = new StiSolidBrush(rangeBrushes[index]) });
                    scale.Items.Add(list);
                }
                scale.Items.Add(new StiRadialTickMarkMajor { Placement = StiPlacement.Inside, Offset = 0.02f });
                scale.Items.Add(new StiRadialTickMarkMinor { Placement = StiPlacement.Inside, Offset = 0.02f });
                scale.Items.Add(new StiRadialTickLabelMajor { Placement = StiPlacement.Inside, Offset = 0.08f, Font = new Font("Arial", 8) });
                scale.Items.Add(new StiNeedle { ValueObj = (maximum - minimum) / 2 + minimum });
                return;
            }

            var vertical = type == StiGaugeType.Linear;
            var linear = new StiLinearScale
            {
                Minimum = minimum,
                Maximum = maximum,
                MajorInterval = (maximum - minimum) / 5,
                MinorInterval = (maximum - minimum) / 25,
                Orientation = vertical ? Orientation.Vertical : Orientation.Horizontal,
                RelativeHeight = 0.85f,
                StartWidth = type == StiGaugeType.Bullet ? 0.4f : 0.1f,
                EndWidth = type == StiGaugeType.Bullet ? 0.4f : 0.1f
            };
            gauge.Scales.Add(linear);

            if (addRanges)
            {
                var list = new StiLinearRangeList { Placement = StiPlacement.Overlay };
                for (var index = 0; index < 3; index++)
                    list.Ranges.Add(new StiLinearRange { StartValue = minimum + (maximum - minimum) * index / 3, EndValue = minimum + (maximum - minimum) * (index + 1) / 3, Brush = new StiSolidBrush(rangeBrushes[index]), StartWidth = linear.StartWidth, EndWidth = linear.EndWidth });
                linear.Items.Add(list);
            }
            linear.Items.Add(new StiLinearBar { ValueObj = (maximum - minimum) / 2 + minimum, StartWidth = linear.StartWidth / 2, EndWidth = linear.StartWidth / 2 });
            if (type == StiGaugeType.Bullet)
                linear.Items.Add(new StiLinearMarker { ValueObj = maximum * 0.75f, Placement = StiPlacement.Overlay });
            linear.Items.Add(new StiLinearTickMarkMajor());
            linear.Items.Add(new StiLinearTickLabelMajor { Font = new Font("Arial", 8), Offset = 0.06f });
        }
        #endregion
    }
}
