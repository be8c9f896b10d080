using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the areas with axes. It gathers the arguments of the series (the categories, in the order they
    /// come, or a range of numbers for scatter series) and the range of their values, rounds that range to steps
    /// the labels can show, leaves room for the labels and titles of the axes, and gives the series cores the
    /// places of the arguments and values in the plot.
    /// </summary>
    public class StiAxisAreaCoreXF : StiAreaCoreXF
    {
        #region Properties
        public StiAxisArea AxisArea => (StiAxisArea)Area;

        public bool IsHorizontal => AxisArea.IsHorizontal;

        public override string LocalizedName => StiLocalization.Get("Chart", Area.GetType().Name);

        /// <summary>
        /// The arguments of the area, one a category.
        /// </summary>
        public List<object> Arguments { get; } = new List<object>();

        public bool NumericArguments { get; private set; }

        /// <summary>
        /// The range of the numeric arguments (scatter series).
        /// </summary>
        public StiAxisInfoXF ArgumentInfo { get; private set; } = new StiAxisInfoXF();

        public StiAxisInfoXF ValueInfo => ((StiAxis)AxisArea.YAxis).Info;

        public RectangleF PlotRect { get; private set; }

        /// <summary>
        /// The width (the height for bars) of the room of one argument.
        /// </summary>
        public float ArgumentSize => Arguments.Count == 0 ? 0 : (IsHorizontal ? PlotRect.Height : PlotRect.Width) / Arguments.Count;
        #endregion

        #region Methods.Coordinates
        /// <summary>
        /// The index among the area's arguments of the argument of a value of the series.
        /// </summary>
        public int GetArgumentIndex(IStiSeries series, int pointIndex)
        {
            var index = Arguments.IndexOf(GetArgumentKey(series as StiSeries, pointIndex));
            return index < 0 ? pointIndex : index;
        }

        /// <summary>
        /// The middle of the room of an argument: across the plot for columns, down it for bars.
        /// </summary>
        public float GetArgumentCoord(int index)
        {
            var reverse = IsHorizontal ? AxisArea.ReverseVert : AxisArea.ReverseHor;
            var position = (index + 0.5f) * ArgumentSize;
            if (IsHorizontal)
                return reverse ? PlotRect.Bottom - position : PlotRect.Top + position;
            return reverse ? PlotRect.Right - position : PlotRect.Left + position;
        }

        /// <summary>
        /// The place of a value: up the plot for columns, to the right for bars.
        /// </summary>
        public float GetValueCoord(double value)
        {
            var info = ValueInfo;
            var share = (float)((value - info.Minimum) / info.Range);
            if (IsHorizontal)
                return AxisArea.ReverseHor ? PlotRect.Right - share * PlotRect.Width : PlotRect.Left + share * PlotRect.Width;
            return AxisArea.ReverseVert ? PlotRect.Top + share * PlotRect.Height : PlotRect.Bottom - share * PlotRect.Height;
        }

        /// <summary>
        /// The place of a numeric argument (scatter series), along the plot.
        /// </summary>
        public float GetNumericArgumentCoord(double argument)
        {
            var share = (float)((argument - ArgumentInfo.Minimum) / ArgumentInfo.Range);
            return PlotRect.Left + share * PlotRect.Width;
        }

        /// <summary>
        /// The base of the columns: zero, or the edge of the range when zero is outside it.
        /// </summary>
        public float GetBaseCoord()
        {
            var info = ValueInfo;
            return GetValueCoord(Math.Max(info.Minimum, Math.Min(info.Maximum, 0)));
        }

        private static object GetArgumentKey(StiSeries series, int index)
        {
            var argument = series != null && index < series.Arguments.Length ? series.Arguments[index] : null;
            return argument?.ToString() ?? (index + 1).ToString();
        }
        #endregion

        #region Methods
        protected override void PrepareInfo(RectangleF rect)
        {
            var seriesList = GetSeries();
            Arguments.Clear();
            NumericArguments = seriesList.Any(s => s.Core is StiAxisSeriesCoreXF core && core.IsNumericArguments);

            double min = double.MaxValue, max = double.MinValue;
            double argMin = double.MaxValue, argMax = double.MinValue;
            foreach (var group in GetSeriesGroups(seriesList))
                ((StiAxisSeriesCoreXF)group[0].Core).GetValueRange(group, ref min, ref max);

            foreach (StiSeries series in seriesList)
            {
                // A financial series may hold its points in its open values alone (the dashboards' charts).
                var count = series is StiFinancialSeries financial ? Math.Max(series.Values.Length, financial.ValuesOpen.Length) : series.Values.Length;
                for (var index = 0; index < count; index++)
                {
                    var key = GetArgumentKey(series, index);
                    if (!Arguments.Contains(key)) Arguments.Add(key);

                    var number = StiSeries.ToValue(index < series.Arguments.Length ? series.Arguments[index] : index + 1);
                    if (number != null)
                    {
                        argMin = Math.Min(argMin, number.Value);
                        argMax = Math.Max(argMax, number.Value);
                    }
                }
            }

            var yAxis = (StiAxis)AxisArea.YAxis;
            if (min > max)
            {
                min = 0;
                max = 1;
            }
            if (yAxis.StartFromZero)
            {
                min = Math.Min(min, 0);
                max = Math.Max(max, 0);
            }
            var length = IsHorizontal ? rect.Width : rect.Height;
            SetRange(ValueInfo, yAxis.Range, min, max, length);

            if (NumericArguments)
            {
                if (argMin > argMax)
                {
                    argMin = 0;
                    argMax = 1;
                }
                ArgumentInfo = new StiAxisInfoXF();
                SetRange(ArgumentInfo, ((StiAxis)AxisArea.XAxis).Range, argMin, argMax, rect.Width);
            }
        }

        /// <summary>
        /// Rounds the range out to whole steps (1, 2, 2.5 or 5 times a power of ten) of about one step every 50 points
        /// of the axis, unless the axis gives its range.
        /// </summary>
        private static void SetRange(StiAxisInfoXF info, IStiAxisRange range, double min, double max, float length)
        {
            if (range != null && !range.Auto && range.Maximum > range.Minimum)
            {
                min = range.Minimum;
                max = range.Maximum;
            }
            if (max - min < 1e-10)
            {
                max = min + 1;
            }

            var count = Math.Max(2, Math.Min(10, (int)(length / 50)));
            var rough = (max - min) / count;
            var magnitude = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            var normalized = rough / magnitude;
            var step = (normalized <= 1 ? 1 : normalized <= 2 ? 2 : normalized <= 2.5 ? 2.5 : normalized <= 5 ? 5 : 10) * magnitude;

            info.Step = step;
            if (range != null && !range.Auto && range.Maximum > range.Minimum)
            {
                info.Minimum = min;
                info.Maximum = max;
            }
            else
            {
                info.Minimum = Math.Floor(min / step + 1e-9) * step;
                info.Maximum = Math.Ceiling(max / step - 1e-9) * step;
            }
            if (info.Maximum <= info.Minimum) info.Maximum = info.Minimum + step;
        }

        /// <summary>
        /// The series of the area gathered by the kind of their core: each group is drawn by one core, so that the
        /// columns of several series stand side by side and stacked series add up.
        /// </summary>
        private static List<IStiSeries[]> GetSeriesGroups(List<IStiSeries> seriesList)
        {
            return seriesList.Where(s => s.Core is StiAxisSeriesCoreXF)
                .GroupBy(s => s.Core.GetType())
                .Select(g => g.ToArray()).ToList();
        }

        public override StiCellGeom Render(StiContext context, RectangleF rect)
        {
            PrepareInfo(rect);

            var xAxis = (StiAxis)AxisArea.XAxis;
            var yAxis = (StiAxis)AxisArea.YAxis;
            var argumentAxis = IsHorizontal ? yAxis : xAxis;
            var valueAxis = IsHorizontal ? xAxis : yAxis;
            var valueLabels = GetValueLabels(valueAxis);
            var argumentLabels = NumericArguments ? GetNumberLabels(ArgumentInfo, xAxis) : Arguments.Select(a => Format(xAxis, a)).ToList();

            // The room of the labels and titles: at the left the labels of the vertical axis, at the bottom those
            // of the horizontal one.
            var leftLabels = IsHorizontal ? argumentLabels : valueLabels.Select(l => l.Value).ToList();
            var bottomLabels = IsHorizontal ? valueLabels.Select(l => l.Value).ToList() : argumentLabels;
            var leftAxis = IsHorizontal ? argumentAxis : valueAxis;
            var bottomAxis = IsHorizontal ? valueAxis : argumentAxis;

            // The opposite axes (the top and the right one) show the labels of the bottom and the left axis.
            var topAxis = (StiAxis)AxisArea.XTopAxis;
            var rightAxis = (StiAxis)AxisArea.YRightAxis;
            var topVisible = topAxis != null && topAxis.Visible;
            var rightVisible = rightAxis != null && rightAxis.Visible;

            var left = leftAxis.Visible ? MaxSize(context, leftAxis, leftLabels).Width + leftAxis.Ticks.Length + 4 + TitleSize(context, leftAxis) : 0;
            var bottom = bottomAxis.Visible ? MaxSize(context, bottomAxis, bottomLabels).Height + bottomAxis.Ticks.Length + 4 + TitleSize(context, bottomAxis) : 0;
            var top = topVisible ? MaxSize(context, topAxis, bottomLabels).Height + topAxis.Ticks.Length + 4 + TitleSize(context, topAxis)
                : MaxSize(context, leftAxis, leftLabels).Height / 2 + 2;
            var right = rightVisible ? MaxSize(context, rightAxis, leftLabels).Width + rightAxis.Ticks.Length + 4 + TitleSize(context, rightAxis)
                : MaxSize(context, bottomAxis, bottomLabels).Width / 2 + 2;

            PlotRect = new RectangleF(rect.X + left, rect.Y + top, Math.Max(1, rect.Width - left - right), Math.Max(1, rect.Height - top - bottom));
            if (PlotRect.Height > 1 && (IsHorizontal ? PlotRect.Width : PlotRect.Height) != (IsHorizontal ? rect.Width : rect.Height))
                PrepareInfo(PlotRect);

            var leftPositions = IsHorizontal ? Enumerable.Range(0, Arguments.Count).Select(i => GetArgumentCoord(i)).ToList() : valueLabels.Select(l => GetValueCoord(l.Key)).ToList();
            var bottomPositions = IsHorizontal ? valueLabels.Select(l => GetValueCoord(l.Key)).ToList()
                : NumericArguments ? GetNumbers(ArgumentInfo).Select(GetNumericArgumentCoord).ToList()
                : Enumerable.Range(0, Arguments.Count).Select(i => GetArgumentCoord(i)).ToList();

            var areaGeom = new StiAxisAreaGeom(AxisArea, PlotRect, this, valueLabels.Select(l => l.Key).ToList()) { RightPositions = leftPositions };
            areaGeom.CreateChildGeoms();

            RenderStripsAndLines(areaGeom, true);
            foreach (var group in GetSeriesGroups(GetSeries()))
                group[0].Core.RenderSeries(context, PlotRect, areaGeom, group);
            RenderStripsAndLines(areaGeom, false);

            foreach (StiSeries series in GetSeries())
                RenderTrendLines(areaGeom, series);

            if (leftAxis.Visible)
                areaGeom.ChildGeoms.Add(new StiAxisGeom(leftAxis, this, true, rect, leftPositions, leftLabels));

            if (bottomAxis.Visible)
                areaGeom.ChildGeoms.Add(new StiAxisGeom(bottomAxis, this, false, rect, bottomPositions, bottomLabels));

            if (rightVisible)
                areaGeom.ChildGeoms.Add(new StiAxisGeom(rightAxis, this, true, rect, leftPositions, leftLabels, true));

            if (topVisible)
                areaGeom.ChildGeoms.Add(new StiAxisGeom(topAxis, this, false, rect, bottomPositions, bottomLabels, true));

            return areaGeom;
        }

        /// <summary>
        /// Adds the strips and constant lines of the chart drawn behind the series (or over them): horizontal ones at
        /// values of the value axis, vertical ones at arguments (their names, or numbers for scatter series).
        /// </summary>
        private void RenderStripsAndLines(StiAxisAreaGeom geom, bool behind)
        {
            var chart = Area.Chart as StiChart;
            if (chart == null) return;

            foreach (StiStrips strip in chart.Strips)
            {
                if (!strip.Visible || strip.ShowBehind != behind) continue;
                var atArgument = strip.Orientation == StiStrips.StiOrientation.Vertical;
                var from = GetAxisCoord(strip.MinValue, atArgument);
                var to = GetAxisCoord(strip.MaxValue, atArgument);
                if (from == null || to == null) continue;

                var rect = atArgument != IsHorizontal
                    ? RectangleF.FromLTRB(Math.Min(from.Value, to.Value), PlotRect.Top, Math.Max(from.Value, to.Value), PlotRect.Bottom)
                    : RectangleF.FromLTRB(PlotRect.Left, Math.Min(from.Value, to.Value), PlotRect.Right, Math.Max(from.Value, to.Value));
                geom.ChildGeoms.Add(new StiStripsGeom(strip, RectangleF.Intersect(rect, PlotRect)));
            }

            foreach (StiConstantLines line in chart.ConstantLines)
            {
                if (!line.Visible || line.ShowBehind != behind) continue;
                var atArgument = line.Orientation == StiConstantLines.StiOrientation.Vertical;
                var coord = GetAxisCoord(line.AxisValue, atArgument);
                if (coord == null) continue;

                var points = atArgument != IsHorizontal
                    ? new[] { new PointF(coord.Value, PlotRect.Top), new PointF(coord.Value, PlotRect.Bottom) }
                    : new[] { new PointF(PlotRect.Left, coord.Value), new PointF(PlotRect.Right, coord.Value) };
                geom.ChildGeoms.Add(new StiConstantLinesGeom(line, points, PlotRect));
            }
        }

        /// <summary>
        /// The place of a value typed for a strip or a constant line: at an argument (its name, or its number for
        /// scatter series), else along the value axis.
        /// </summary>
        private float? GetAxisCoord(string text, bool atArgument)
        {
            if (atArgument && !NumericArguments)
            {
                var index = Arguments.IndexOf(text);
                return index < 0 ? null : GetArgumentCoord(index);
            }
            var value = StiSeries.ToValue(text);
            if (value == null) return null;
            return atArgument ? GetNumericArgumentCoord(value.Value) : GetValueCoord(value.Value);
        }

        /// <summary>
        /// Adds the trend lines of the series: each fitted to its values against their arguments (their numbers for
        /// scatter series, else their places 0, 1, 2…) and drawn across the plot.
        /// </summary>
        private void RenderTrendLines(StiAxisAreaGeom geom, StiSeries series)
        {
            if (series.TrendLines.Count == 0 || IsHorizontal) return;

            var x = new List<double>();
            var y = new List<double>();
            for (var index = 0; index < series.Values.Length; index++)
            {
                var argument = NumericArguments ? StiSeries.ToValue(index < series.Arguments.Length ? series.Arguments[index] : index + 1) : GetArgumentIndex(series, index);
                if (series.Values[index] == null || argument == null) continue;
                x.Add(argument.Value);
                y.Add(series.Values[index].Value);
            }
            if (x.Count < 2) return;

            foreach (StiTrendLine trendLine in series.TrendLines)
            {
                var fit = trendLine.Fit(x.ToArray(), y.ToArray());
                if (fit == null) continue;

                var points = new List<PointF>();
                var from = NumericArguments ? ArgumentInfo.Minimum : -0.5;
                var to = NumericArguments ? ArgumentInfo.Maximum : Arguments.Count - 0.5;
                for (var step = 0; step <= 50; step++)
                {
                    var argument = from + (to - from) * step / 50;
                    var value = fit(argument);
                    if (double.IsNaN(value) || double.IsInfinity(value)) continue;
                    value = Math.Max(ValueInfo.Minimum, Math.Min(ValueInfo.Maximum, value));
                    var coordX = NumericArguments ? GetNumericArgumentCoord(argument) : PlotRect.Left + (float)((argument + 0.5) * ArgumentSize);
                    points.Add(new PointF(coordX, GetValueCoord(value)));
                }
                if (points.Count > 1) geom.ChildGeoms.Add(new StiTrendLineGeom(trendLine, points, PlotRect));
            }
        }

        private List<KeyValuePair<double, string>> GetValueLabels(StiAxis axis)
        {
            return GetNumbers(ValueInfo).Select(v => new KeyValuePair<double, string>(v, Format(axis, v))).ToList();
        }

        private static List<string> GetNumberLabels(StiAxisInfoXF info, StiAxis axis)
        {
            return GetNumbers(info).Select(v => Format(axis, v)).ToList();
        }

        private static List<double> GetNumbers(StiAxisInfoXF info)
        {
            var list = new List<double>();
            for (var value = info.Minimum; value <= info.Maximum + info.Step / 1000; value += info.Step)
                list.Add(Math.Round(value, 10));
            return list;
        }

        private static string Format(StiAxis axis, object value)
        {
            var labels = axis.Labels;
            var text = value is double number ? StiSeriesLabelsCoreXF.FormatValue(number, labels.Format) : value?.ToString();
            return $"{labels.TextBefore}{text}{labels.TextAfter}";
        }

        private static SizeF MaxSize(StiContext context, StiAxis axis, List<string> labels)
        {
            var font = new StiFontGeom(axis.Labels.Font);
            var size = SizeF.Empty;
            foreach (var label in labels)
            {
                var labelSize = context.MeasureString(label ?? string.Empty, font);
                size = new SizeF(Math.Max(size.Width, labelSize.Width), Math.Max(size.Height, labelSize.Height));
            }
            return size;
        }

        private static float TitleSize(StiContext context, StiAxis axis)
        {
            return string.IsNullOrEmpty(axis.Title.Text) ? 0 : context.MeasureString(axis.Title.Text, new StiFontGeom(axis.Title.Font)).Height + 2;
        }
        #endregion

        /// <summary>
        /// Hides the axes, grid lines and interlacing of the area, as the small pictures of charts show it.
        /// </summary>
        public void SwitchOff()
        {
            var area = this.Area as StiAxisArea;
            if (area == null) return;

            if (area.XAxis != null) area.XAxis.Visible = false;
            if (area.YAxis != null) area.YAxis.Visible = false;
            if (area.XTopAxis != null) area.XTopAxis.Visible = false;
            if (area.YRightAxis != null) area.YRightAxis.Visible = false;

            if (area.GridLinesHor != null) area.GridLinesHor.Visible = false;
            if (area.GridLinesHorRight != null) area.GridLinesHorRight.Visible = false;
            if (area.GridLinesVert != null) area.GridLinesVert.Visible = false;

            if (area.InterlacingHor != null) area.InterlacingHor.Visible = false;
            if (area.InterlacingVert != null) area.InterlacingVert.Visible = false;
        }

        public StiAxisAreaCoreXF(IStiArea area) : base(area)
        {
        }
    }
}
