using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of the series labels: it takes the colors of the chart style and makes the text of a label.
    /// </summary>
    public class StiSeriesLabelsCoreXF
    {
        #region Properties
        public StiSeriesLabels SeriesLabels { get; set; }
        #endregion

        #region Methods
        public void ApplyStyle(IStiChartStyle style)
        {
            if (style == null || !SeriesLabels.AllowApplyStyle) return;

            SeriesLabels.LabelColor = style.Core.SeriesLabelsColor;
            SeriesLabels.BorderColor = style.Core.SeriesLabelsBorderColor;
            SeriesLabels.Brush = style.Core.SeriesLabelsBrush;
        }

        /// <summary>
        /// Returns the text of the label of a value: the value (in the labels' format, else the series' one), its
        /// argument or the series title, as the value type says, between TextBefore and TextAfter.
        /// </summary>
        public string GetLabelText(IStiSeries series, double value, object argument, object tag = null, string seriesTitle = null, bool useLegendValueType = false)
        {
            var labels = SeriesLabels;
            var format = !string.IsNullOrEmpty(labels.Format) ? labels.Format : (series as StiSeries)?.Format;
            var valueText = FormatValue(value, format);
            var argumentText = argument?.ToString() ?? string.Empty;
            var title = seriesTitle ?? series.CoreTitle ?? string.Empty;

            string text;
            switch (labels.ValueType)
            {
                case StiSeriesLabelsValueType.Argument:
                    text = argumentText;
                    break;

                case StiSeriesLabelsValueType.Tag:
                    text = tag?.ToString() ?? string.Empty;
                    break;

                case StiSeriesLabelsValueType.SeriesTitle:
                    text = title;
                    break;

                case StiSeriesLabelsValueType.ValueArgument:
                    text = $"{valueText}{labels.ValueTypeSeparator}{argumentText}";
                    break;

                case StiSeriesLabelsValueType.ArgumentValue:
                    text = $"{argumentText}{labels.ValueTypeSeparator}{valueText}";
                    break;

                case StiSeriesLabelsValueType.SeriesTitleValue:
                    text = $"{title}{labels.ValueTypeSeparator}{valueText}";
                    break;

                case StiSeriesLabelsValueType.SeriesTitleArgument:
                    text = $"{title}{labels.ValueTypeSeparator}{argumentText}";
                    break;

                default:
                    text = valueText;
                    break;
            }
            return $"{labels.TextBefore}{text}{labels.TextAfter}";
        }

        /// <summary>
        /// Returns the color of the label of the value at index: the color of the first condition of the labels that
        /// the value meets, else the labels' color.
        /// </summary>
        public Color GetLabelColor(StiSeries series, int index)
        {
            foreach (StiChartCondition condition in SeriesLabels.Conditions)
            {
                if (series.IsTrue(condition, index)) return condition.Color;
            }
            return SeriesLabels.LabelColor;
        }

        /// <summary>
        /// Formats a value with a .NET format ("N2", "P0", "{0:C}"), or as it is.
        /// </summary>
        public static string FormatValue(double value, string format)
        {
            if (string.IsNullOrEmpty(format))
                return Math.Round(value, 10).ToString();

            try
            {
                return format.Contains("{0") ? string.Format(format, value) : value.ToString(format);
            }
            catch (FormatException)
            {
                return value.ToString();
            }
        }
        #endregion

        public StiSeriesLabelsCoreXF(StiSeriesLabels seriesLabels)
        {
            this.SeriesLabels = seriesLabels;
        }
    }
}
