using System.Collections.Generic;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The result of a data query: one column per meter and rows of values in meter order.
    /// </summary>
    public class StiDataTable
    {
        #region Properties.Static
        /// <summary>
        /// The shared table that stands for "no data".
        /// </summary>
        public static StiDataTable NullTable { get; } = new StiDataTable();
        #endregion

        #region Properties
        public List<IStiMeter> Meters { get; }

        public List<object[]> Rows { get; }

        /// <summary>
        /// True when the table holds no rows.
        /// </summary>
        public bool IsEmpty => Rows.Count == 0;
        #endregion

        public StiDataTable() : this(new List<IStiMeter>(), new List<object[]>())
        {
        }

        public StiDataTable(List<IStiMeter> meters, List<object[]> rows)
        {
            this.Meters = meters;
            this.Rows = rows;
        }
    }
}
