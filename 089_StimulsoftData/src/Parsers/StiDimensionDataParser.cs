using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Functions;

namespace Stimulsoft.Data.Parsers
{
    /// <summary>
    /// Reads the dimension values of a row: every meter whose expression is not an aggregate
    /// function is a dimension, and its expression names a column of the table.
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
        #endregion

        #region Methods
        /// <summary>
        /// Returns the row's values of the dimension columns in meter order; a dimension whose
        /// column is not in the table gives null.
        /// </summary>
        public object[] Calculate(object[] row)
        {
            return columnIndexes
                .Select(index => index == -1 ? null : row[index])
                .ToArray();
        }
        #endregion

        public StiDimensionDataParser(IStiAppDictionary dictionary, DataTable table, List<IStiMeter> meters)
        {
            this.Dictionary = dictionary;
            this.Table = table;
            this.Meters = meters;

            this.columnIndexes = meters
                .Where(m => !Funcs.IsMeasureFunction(m.Expression))
                .Select(m => m.Expression == null ? -1 : table.Columns.IndexOf(m.Expression.Trim()))
                .ToArray();
        }
    }
}
