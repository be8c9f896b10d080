using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the table of the chart under its area: a header row with the arguments (of the first series), then a row
    /// a series with its color (MarkerVisible), its title and its values (in the format of the chart's labels),
    /// with the grid lines and the outline the table asks for.
    /// </summary>
    public class StiChartTableGeom : StiCellGeom
    {
        #region Properties
        public StiChartTable Table { get; }

        private readonly List<StiSeries> seriesList;
        private readonly float rowHeight;
        #endregion

        #region Methods
        /// <summary>
        /// Takes the rows of the table from the bottom of the rectangle of the chart and gives back the rest for the area.
        /// </summary>
        public RectangleF Place(RectangleF rect)
        {
            var height = Math.Min(rowHeight * (seriesList.Count + 1), rect.Height / 2);
            ClientRectangle = new RectangleF(rect.X, rect.Bottom - height, rect.Width, height);
            return new RectangleF(rect.X, rect.Y, rect.Width, rect.Height - height);
        }

        public override void Draw(StiContext context)
        {
            var rect = ClientRectangle;
            var font = new StiFontGeom(Table.Font);
            var sf = context.GetGenericStringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            var first = seriesList[0];
            var columns = first.Values.Length;
            var titleWidth = seriesList.Max(s => context.MeasureString(s.ToString(), font).Width) + (Table.MarkerVisible ? rowHeight : 0) + 4;
            titleWidth = Math.Min(titleWidth, rect.Width / 2);
            var columnWidth = columns == 0 ? 0 : (rect.Width - titleWidth) / columns;
            var pen = new StiPenGeom(Table.GridLineColor);
            void Line(float x1, float y1, float x2, float y2) =>
                context.DrawPath(pen, new List<StiSegmentGeom> { new StiLineSegmentGeom(x1, y1, x2, y2) }, rect);

            for (var column = 0; column < columns; column++)
            {
                var argument = column < first.Arguments.Length ? first.Arguments[column]?.ToString() : null;
                context.DrawString(argument ?? string.Empty, font, Table.TextColor, new RectangleF(rect.X + titleWidth + columnWidth * column, rect.Y, columnWidth, rowHeight), sf);
            }

            var labels = first.Chart?.SeriesLabels as StiSeriesLabels;
            for (var row = 0; row < seriesList.Count; row++)
            {
                var series = seriesList[row];
                var y = rect.Y + rowHeight * (row + 1);
                var x = rect.X + 2;
                if (Table.MarkerVisible)
                {
                    context.FillRectangle(series.Core.GetSeriesBrush(), x, y + rowHeight / 4, rowHeight / 2, rowHeight / 2);
                    x += rowHeight;
                }
                var titleFormat = context.GetGenericStringFormat();
                titleFormat.LineAlignment = StringAlignment.Center;
                context.DrawString(series.ToString(), font, Table.TextColor, new RectangleF(x, y, rect.X + titleWidth - x, rowHeight), titleFormat);

                for (var column = 0; column < columns && column < series.Values.Length; column++)
                {
                    var value = series.Values[column];
                    var text = value == null ? string.Empty : StiSeriesLabelsCoreXF.FormatValue(value.Value, !string.IsNullOrEmpty(labels?.Format) ? labels.Format : series.Format);
                    context.DrawString(text, font, Table.TextColor, new RectangleF(rect.X + titleWidth + columnWidth * column, y, columnWidth, rowHeight), sf);
                }
            }

            if (Table.GridLinesHor)
            {
                for (var row = 1; row <= seriesList.Count; row++)
                    Line(rect.X, rect.Y + rowHeight * row, rect.Right, rect.Y + rowHeight * row);
            }
            if (Table.GridLinesVert)
            {
                for (var column = 0; column < columns; column++)
                    Line(rect.X + titleWidth + columnWidth * column, rect.Y, rect.X + titleWidth + columnWidth * column, rect.Bottom);
            }
            if (Table.GridOutline)
                context.DrawRectangle(pen, rect);
        }
        #endregion

        public StiChartTableGeom(StiChartTable table, StiContext context) : base(RectangleF.Empty)
        {
            this.Table = table;
            this.seriesList = table.Chart.Series.Cast<StiSeries>().ToList();
            this.rowHeight = context.MeasureString("Wg", new StiFontGeom(table.Font)).Height + 4;
        }
    }
}
