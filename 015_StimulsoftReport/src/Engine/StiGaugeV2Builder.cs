using System;
using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Builds the rendered copy of a gauge: the needles, bars and markers get the values of their expressions;
    /// a gauge of the second version with a custom calculation takes the range of its scales from its Minimum and
    /// Maximum, an automatic one widens the range of its scales to hold its values.
    /// </summary>
    public class StiGaugeV2Builder : StiComponentV2Builder
    {
        #region Methods
        public override StiComponent InternalRender(StiComponent masterComp)
        {
            var gauge = (StiGauge)base.InternalRender(masterComp);
            RenderGauge((StiGauge)masterComp, gauge);
            return gauge;
        }

        public static void RenderGauge(StiGauge masterGauge, StiGauge gauge)
        {
            foreach (StiScaleBase scale in gauge.Scales)
            {
                foreach (StiGaugeElement element in scale.Items)
                {
                    if (element is StiNeedle needle && Evaluate(masterGauge, needle.Value?.Value) is float needleValue)
                        needle.ValueObj = needleValue;
                    else if (element is StiBarBase bar && Evaluate(masterGauge, bar.Value?.Value) is float barValue)
                        bar.ValueObj = barValue;
                    else if (element is StiMarkerBase marker && Evaluate(masterGauge, marker.Value?.Value) is float markerValue)
                        marker.ValueObj = markerValue;
                }

                if (gauge.Mode != StiScaleMode.V2) continue;

                if (gauge.CalculationMode == StiGaugeCalculationMode.Custom)
                {
                    scale.Minimum = (float)gauge.Minimum;
                    scale.Maximum = (float)gauge.Maximum;
                }
                else
                {
                    var values = scale.Items.Cast<StiGaugeElement>().Select(GetValue).Where(v => v != null).Select(v => v.Value).ToList();
                    if (values.Count > 0)
                    {
                        scale.Minimum = Math.Min(scale.Minimum, values.Min());
                        scale.Maximum = Math.Max(scale.Maximum, values.Max());
                    }
                }
            }
        }

        private static float? GetValue(StiGaugeElement element)
        {
            return (element as StiNeedle)?.ValueObj ?? (element as StiBarBase)?.ValueObj ?? (element as StiMarkerBase)?.ValueObj;
        }

        /// <summary>
        /// The value of an expression ({…} in a text, or a bare expression) as a number; null when there is none.
        /// </summary>
        private static object Evaluate(StiGauge gauge, string expression)
        {
            if (string.IsNullOrWhiteSpace(expression)) return null;

            expression = expression.Trim();
            var value = StiParser.ParseTextValue(expression.Contains("{") ? expression : "{" + expression + "}", gauge);
            var number = Chart.StiSeries.ToValue(value);
            return number == null ? null : (float)number.Value;
        }
        #endregion
    }
}
