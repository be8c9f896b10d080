/*
 * Pairs a column expression with a chart series type, which defaults to clustered column, and an
 * optional series. The constructors derive the expression either from a plain string or from an
 * app data cell. ToList wraps this one instance in a new single-item list.
 */
using System.Collections.Generic;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base;
using Stimulsoft.Data.Functions;

namespace ObtaFen.Chart
{
    public class StiDataColumnMeter
    {
        public string DataColumn { get; set; } = string.Empty;

        public StiChartSeriesType SeriesType { get; set; } = StiChartSeriesType.ClusteredColumn;

        public StiSeries Series { get; set; }

        public List<StiDataColumnMeter> ToList()
        {
            return new List<StiDataColumnMeter> { this };
        }

        public StiDataColumnMeter()
        {
        }

        public StiDataColumnMeter(string expression)
        {
            this.DataColumn = expression;
        }

        /// <summary>
        /// For a dictionary column the expression is source name, a dot, then column name. For
        /// example, source Orders with column Total gives "Orders.Total". Any other cell has its
        /// name converted by Funcs.ToExpression.
        /// </summary>
        public StiDataColumnMeter(IStiAppDataCell cell)
        {
            if (cell is StiDataColumn column)
                this.DataColumn = column.DataSource.Name + "." + column.Name;
            else
                this.DataColumn = Funcs.ToExpression(cell.GetName());
        }
    }
}
