/*
 * Pairs a data column expression with an optional series and a series type, which defaults to
 * ClusteredColumn. The constructors build the expression from a string or from a data cell.
 */
using Stimulsoft.Report.Chart;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Data.Functions;
using System.Data;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    public class StiDataColumnMeter
    {
        public string DataColumn { get; set; } = string.Empty;

        public StiSeries Series { get; set; }

        public StiChartSeriesType SeriesType { get; set; } = StiChartSeriesType.ClusteredColumn;

        /// <summary>
        /// Wraps this instance in a new one-item list.
        /// </summary>
        public List<StiDataColumnMeter> ToList()
        {
            return new List<StiDataColumnMeter> { this };
        }

        public StiDataColumnMeter()
        {
        }

        public StiDataColumnMeter(string expression)
        {
            DataColumn = expression;
        }

        /// <summary>
        /// For a StiDataColumn named Total in source Orders, the result is "Orders.Total"; any
        /// other cell goes through Funcs.ToExpression with its name.
        /// </summary>
        public StiDataColumnMeter(Stimulsoft.Base.IStiAppDataCell cell)
        {
            var column = cell as StiDataColumn;
            if (column != null)
                DataColumn = $"{column.DataSource.Name}.{column.Name}";
            else
                DataColumn = Funcs.ToExpression(cell.GetName());
        }
    }
}
