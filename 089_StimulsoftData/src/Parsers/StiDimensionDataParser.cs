using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Expressions;
using Stimulsoft.Data.Functions;

namespace Stimulsoft.Data.Parsers
{
    /// <summary>
    /// Reads the dimension values of a row: every meter whose expression calls no aggregate
    /// function is a dimension; its expression names a column of the table or is evaluated on the row.
    /// </summary>
    public class StiDimensionDataParser
    {
        #region Properties
        public IStiAppDictionary Dictionary { get; }

        public DataTable Table { get; }

        public List<IStiMeter> Meters { get; }
        #endregion

        #region Fields
        private int[] columnIndexes;
        private StiExpressionEvaluator[] evaluators;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the row's values of the dimensions in meter order: the cell of the column that a
        /// dimension names, or the value of its expression on the row.
        /// </summary>
        public object[] Calculate(object[] row)
        {
            var values = new object[columnIndexes.Length];
            for (var index = 0; index < values.Length; index++)
                values[index] = evaluators[index] != null ? evaluators[index].Evaluate(row) : columnIndexes[index] == -1 ? null : row[columnIndexes[index]];

            return values;
        }
        #endregion

        public StiDimensionDataParser(IStiAppDictionary dictionary, DataTable table, List<IStiMeter> meters)
        {
            this.Dictionary = dictionary;
            this.Table = table;
            this.Meters = meters;

            this.columnIndexes = meters
                .Where(m => !Funcs.IsMeasureFunction(m.Expression))
                .Select(m => m.Expression == null ? -1 : table.Columns.IndexOf(Funcs.ToDataName(m.Expression)))
                .ToArray();

            // A dimension that names no column ("Year(Orders.Date)", "Orders.FirstName + ' ' + Orders.LastName") is
            // evaluated for each row.
            this.evaluators = meters
                .Where(m => !Funcs.IsMeasureFunction(m.Expression))
                .Select(m => string.IsNullOrWhiteSpace(m.Expression) || table.Columns.IndexOf(Funcs.ToDataName(m.Expression)) != -1
                    ? null : new StiExpressionEvaluator(m.Expression, table, dictionary))
                .ToArray();
        }
    }
}
