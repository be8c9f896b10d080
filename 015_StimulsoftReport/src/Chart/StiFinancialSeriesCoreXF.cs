using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the candlestick and stock series: at each argument a line from the low to the high value and
    /// the open and close values as a body (candlesticks) or as ticks (stocks); a fall in the negative colors.
    /// </summary>
    public class StiFinancialSeriesCoreXF : StiAxisSeriesCoreXF
    {
        public override string LocalizedName => StiLocalization.Get("Chart", Series is StiStockSeries ? "Stock" : "Candlestick");

        public override void ApplyStyle(IStiChartStyle style, Color color)
        {
            if (Series is StiCandlestickSeries candle)
            {
                candle.Brush = new StiSolidBrush(color);
                candle.BorderColor = StiColorUtils.Dark(color, 50);
            }
            else if (Series is StiStockSeries stock)
                stock.LineColor = color;
        }

        public override object GetSeriesBrush()
        {
            return (Series as StiCandlestickSeries)?.Brush ?? (object)((StiStockSeries)Series).LineColor;
        }

        public override void GetValueRange(IStiSeries[] seriesArray, ref double min, ref double max)
        {
            foreach (StiFinancialSeries series in seriesArray)
            {
                foreach (var value in series.ValuesHigh.Concat(series.ValuesLow).Concat(series.ValuesOpen).Concat(series.ValuesClose).Where(v => v != null))
                {
                    min = Math.Min(min, value.Value);
                    max = Math.Max(max, value.Value);
                }
            }
        }

        public override void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray)
        {
            var core = (StiAxisAreaCoreXF)geom.Area.Core;
            foreach (StiFinancialSeries series in seriesArray)
            {
                var count = new[] { series.ValuesOpen.Length, series.ValuesClose.Length, series.ValuesHigh.Length, series.ValuesLow.Length }.Min();
                for (var index = 0; index < count; index++)
                {
                    if (series.ValuesOpen[index] == null || series.ValuesClose[index] == null || series.ValuesHigh[index] == null || series.ValuesLow[index] == null) continue;

                    var x = core.GetArgumentCoord(core.GetArgumentIndex(series, index));
                    var width = core.ArgumentSize * 0.5f;
                    geom.ChildGeoms.Add(new StiFinancialSeriesElementGeom(geom, series.ValuesClose[index].Value, index, series,
                        new RectangleF(x - width / 2, core.GetValueCoord(series.ValuesHigh[index].Value), width,
                            core.GetValueCoord(series.ValuesLow[index].Value) - core.GetValueCoord(series.ValuesHigh[index].Value)),
                        core.GetValueCoord(series.ValuesOpen[index].Value), core.GetValueCoord(series.ValuesClose[index].Value)));
                }
            }
        }

        public StiFinancialSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
