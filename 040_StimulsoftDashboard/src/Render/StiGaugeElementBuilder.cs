using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Visuals.Gauge;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Gauge;
using StiGaugeElement = Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement;
using Stimulsoft.Report.Gauge.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Dashboard.Render
{
    /// <summary>
    /// Turns the rows of a gauge element's data into gauges of the engine, one for each series: the scale of the element's
    /// type runs from the element's minimum to its maximum (from the data's Min and Max where the element takes them from
    /// the data), its needles and bars point at the value, a marker at the target.
    /// </summary>
    internal class StiGaugeElementBuilder : StiElementBuilder
    {
        #region Methods
        public IEnumerable<StiGaugeIteration> Render(StiGaugeElement element, SizeD size, StiDataTable dataTable)
        {
            var prevCulture = StiCultureHelper.Set(element?.Report);
            try
            {
                var valueIndex = GetMeterIndex<StiValueGaugeMeter>(dataTable);
                var targetIndex = GetMeterIndex<StiTargetGaugeMeter>(dataTable);
                var seriesIndex = GetMeterIndex<StiSeriesGaugeMeter>(dataTable);
                var minIndex = GetMeterIndex<StiMinGaugeMeter>(dataTable);
                var maxIndex = GetMeterIndex<StiMaxGaugeMeter>(dataTable);
                var seriesKeys = GetSeriesKeys(dataTable, seriesIndex, GetSeriesKeysLimitCount(element)).ToList();
                var count = seriesKeys.Count;

                return seriesKeys.Select(seriesKey =>
                {
                    var value = GetValue(dataTable, valueIndex, seriesIndex, count, seriesKey, false);
                    var target = GetNullableValue(dataTable, targetIndex, seriesIndex, count, seriesKey);
                    var fromData = element.CalculationMode == StiGaugeCalculationMode.MinMax && minIndex != -1 && maxIndex != -1;
                    var minimum = fromData ? GetValue(dataTable, minIndex, seriesIndex, count, seriesKey, false) : element.GetMinimumValue();
                    var maximum = fromData ? GetValue(dataTable, maxIndex, seriesIndex, count, seriesKey, false) : element.GetMaximumValue();

                    return new StiGaugeIteration
                    {
                        Series = GetSeries(dataTable, seriesIndex, seriesKey, element.Report),
                        Value = value,
                        Target = target,
                        Gauge = CreateGauge(element, size, value, target, minimum, maximum)
                    };
                }).ToList();
            }
            finally
            {
                StiCultureHelper.Restore(prevCulture);
            }
        }

        private static StiGauge CreateGauge(StiGaugeElement element, SizeD size, decimal value, decimal? target, decimal minimum, decimal maximum)
        {
            var gauge = new StiGauge
            {
                Page = element.Page,
                Width = size.Width,
                Height = size.Height
            };
            StiGaugeV2InitHelper.Init(gauge, element.Type);

            foreach (StiScaleBase scale in gauge.Scales)
            {
                var factor = maximum > minimum ? (float)(maximum - minimum) / (scale.Maximum - scale.Minimum) : 1f;
                scale.Minimum = (float)minimum;
                scale.Maximum = maximum > minimum ? (float)maximum : (float)minimum + 1;
                scale.MajorInterval *= factor;
                scale.MinorInterval *= factor;

                foreach (var item in scale.Items)
                {
                    if (item is StiMarkerBase marker)
                        marker.ValueObj = (float)(target ?? value);
                    else if (item is StiIndicatorBase indicator)
                        indicator.ValueObj = (float)value;
                }
            }
            return gauge;
        }

        private static int GetMeterIndex<T>(StiDataTable table)
        {
            if (table == null) return -1;
            var meter = table.Meters.FirstOrDefault(m => m is T);
            return meter == null ? -1 : table.Meters.IndexOf(meter);
        }
        #endregion
    }
}
