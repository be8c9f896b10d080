using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the legend of the chart: a marker in the color of each series (of each value when the area colors each
    /// value) and its title, one under the other or side by side as the legend's direction says.
    /// </summary>
    public class StiLegendGeom : StiCellGeom
    {
        #region Fields
        private readonly List<SizeF> sizes = new List<SizeF>();
        #endregion

        #region Properties
        public StiLegend Legend { get; }

        /// <summary>
        /// The text and the brush of each item.
        /// </summary>
        public List<KeyValuePair<string, object>> Items { get; } = new List<KeyValuePair<string, object>>();

        private bool IsHorizontal => Legend.Direction == StiLegendDirection.LeftToRight || Legend.Direction == StiLegendDirection.RightToLeft;
        #endregion

        #region Methods
        /// <summary>
        /// Places the legend in the chart's rectangle and returns what is left for the area: an outside legend takes
        /// its room from the side it stands at, an inside one stands over the area.
        /// </summary>
        public RectangleF Place(RectangleF rect)
        {
            var markerWidth = Legend.MarkerVisible ? Legend.MarkerSize.Width + Legend.HorSpacing : 0;
            var itemHeight = sizes.Count > 0 ? sizes.Max(s => System.Math.Max(s.Height, Legend.MarkerSize.Height)) : 0;
            SizeF size;
            if (IsHorizontal)
                size = new SizeF(sizes.Sum(s => markerWidth + s.Width + Legend.HorSpacing * 2) + Legend.HorSpacing, itemHeight + Legend.VertSpacing * 2);
            else
                size = new SizeF(sizes.Max(s => s.Width) + markerWidth + Legend.HorSpacing * 2, sizes.Count * (itemHeight + Legend.VertSpacing) + Legend.VertSpacing);

            size.Width = System.Math.Min(size.Width, rect.Width);
            size.Height = System.Math.Min(size.Height, rect.Height);

            float x, y;
            switch (Legend.HorAlignment)
            {
                case StiLegendHorAlignment.LeftOutside:
                    x = rect.X;
                    break;
                case StiLegendHorAlignment.RightOutside:
                case StiLegendHorAlignment.Right:
                    x = rect.Right - size.Width;
                    break;
                case StiLegendHorAlignment.Center:
                    x = rect.X + (rect.Width - size.Width) / 2;
                    break;
                default:
                    x = rect.X;
                    break;
            }
            switch (Legend.VertAlignment)
            {
                case StiLegendVertAlignment.BottomOutside:
                case StiLegendVertAlignment.Bottom:
                    y = rect.Bottom - size.Height;
                    break;
                case StiLegendVertAlignment.Center:
                    y = rect.Y + (rect.Height - size.Height) / 2;
                    break;
                default:
                    y = rect.Y;
                    break;
            }

            var areaRect = rect;
            if (Legend.HorAlignment == StiLegendHorAlignment.LeftOutside)
            {
                areaRect.X += size.Width + Legend.HorSpacing;
                areaRect.Width -= size.Width + Legend.HorSpacing;
            }
            else if (Legend.HorAlignment == StiLegendHorAlignment.RightOutside)
                areaRect.Width -= size.Width + Legend.HorSpacing;
            else if (Legend.VertAlignment == StiLegendVertAlignment.TopOutside)
            {
                areaRect.Y += size.Height + Legend.VertSpacing;
                areaRect.Height -= size.Height + Legend.VertSpacing;
            }
            else if (Legend.VertAlignment == StiLegendVertAlignment.BottomOutside)
                areaRect.Height -= size.Height + Legend.VertSpacing;
            else
            {
                // An inside legend stands in the plot, clear of the axis labels.
                x += Legend.HorAlignment == StiLegendHorAlignment.Left ? 40 : 0;
                y += Legend.VertAlignment == StiLegendVertAlignment.Top ? 4 : 0;
            }

            ClientRectangle = new RectangleF(x, y, size.Width, size.Height);
            return areaRect;
        }

        public override void Draw(StiContext context)
        {
            var rect = ClientRectangle;
            if (Legend.ShowShadow)
                context.DrawCachedShadow(rect, StiShadowSides.All, context.Options.IsPrinting);
            context.FillRectangle(Legend.Brush, rect);
            context.DrawRectangle(new StiPenGeom(Legend.BorderColor), rect);

            var font = new StiFontGeom(Legend.Font);
            var itemHeight = sizes.Max(s => System.Math.Max(s.Height, Legend.MarkerSize.Height));
            var sf = context.GetGenericStringFormat();
            sf.LineAlignment = StringAlignment.Center;

            float x = rect.X + Legend.HorSpacing, y = rect.Y + Legend.VertSpacing;
            for (var index = 0; index < Items.Count; index++)
            {
                var itemX = x;
                if (Legend.MarkerVisible)
                {
                    var markerY = y + (itemHeight - Legend.MarkerSize.Height) / 2;
                    context.FillRectangle(Items[index].Value, itemX, markerY, Legend.MarkerSize.Width, Legend.MarkerSize.Height);
                    itemX += Legend.MarkerSize.Width + Legend.HorSpacing;
                }
                context.DrawString(Items[index].Key, font, Legend.LabelsColor, new RectangleF(itemX, y, sizes[index].Width + 2, itemHeight), sf);

                if (IsHorizontal)
                    x = itemX + sizes[index].Width + Legend.HorSpacing * 2;
                else
                    y += itemHeight + Legend.VertSpacing;
            }
        }
        #endregion

        public StiLegendGeom(StiLegend legend, RectangleF clientRectangle, StiContext context) : base(clientRectangle)
        {
            this.Legend = legend;

            var chart = legend.Chart;
            var seriesList = chart.Series.ToList();
            if (chart.Area != null && chart.Area.ColorEach && seriesList.Count > 0)
            {
                var series = seriesList[0];
                var count = series.Values.Length;
                for (var index = 0; index < count; index++)
                {
                    var argument = index < series.Arguments.Length ? series.Arguments[index] : null;
                    Items.Add(new KeyValuePair<string, object>(argument?.ToString() ?? (index + 1).ToString(), series.Core.GetElementBrush(index, count)));
                }
            }
            else
            {
                foreach (var series in seriesList.Where(s => s.ShowInLegend))
                    Items.Add(new KeyValuePair<string, object>(series.ToString(), series.Core.GetSeriesBrush()));
            }

            var font = new StiFontGeom(legend.Font);
            foreach (var item in Items)
                sizes.Add(context.MeasureString(item.Key ?? string.Empty, font));
        }
    }
}
