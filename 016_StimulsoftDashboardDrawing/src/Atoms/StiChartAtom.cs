using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The chart of a chart element: Render makes the engine chart of the element's page with one series of the
    /// element's series type for each of its values (the values of the value's column of the data, the row numbers
    /// as arguments: the chart element holds no argument meters), Paint draws it over the location.
    /// </summary>
    public class StiChartAtom : StiElementAtom
    {
        #region Properties
        public StiChart Chart { get; private set; }

        protected StiChartElement ChartElement => Element as StiChartElement;
        #endregion

        #region Methods
        public override void Render()
        {
            Chart = new StiChart(new RectangleD(0, 0, Location.Width, Location.Height))
            {
                Page = (Element as StiComponent)?.Page
            };

            if (ChartElement == null || DataTable == null) return;

            foreach (var meter in ChartElement.Values)
            {
                var index = DataTable.Meters.IndexOf(meter);
                if (index < 0) continue;

                var series = ChartElement.GetChartSeries();
                series.Title = meter.Label;
                series.Values = DataTable.Rows.Select(r => ToDouble(index < r.Length ? r[index] : null)).ToArray();
                series.Arguments = Enumerable.Range(1, DataTable.Rows.Count).Cast<object>().ToArray();
                Chart.Series.Add(series);
            }
        }

        public override void Paint(Graphics g)
        {
            if (Chart?.Page == null) return;

            new StiChartGdiPainter().PaintChart(Chart, g, Location.ToRectangleF(), false);
        }

        public override void Dispose()
        {
            Chart = null;
        }

        private static double? ToDouble(object value)
        {
            if (value == null || value == DBNull.Value) return null;

            try
            {
                return Convert.ToDouble(value);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (InvalidCastException)
            {
                return null;
            }
        }
        #endregion

        public StiChartAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
