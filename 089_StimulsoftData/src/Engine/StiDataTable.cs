using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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

        #region Methods
        /// <summary>
        /// The data as a .NET table: a column per meter in meter order, named by its label (its key
        /// when it has none, with a number added to a name already used), of the type of its first
        /// value (object when it has none); null values are DBNull.
        /// </summary>
        public DataTable ToNetTable()
        {
            return ToNetTable(false, true, false);
        }

        /// <summary>
        /// As above, with the options of the viewers: useKeys names the columns by the meters' keys; useDBNull writes
        /// null values as DBNull (else null); objectColumns makes every column of type object (a grid then shows images
        /// and mixed values as they are).
        /// </summary>
        public DataTable ToNetTable(bool useKeys, bool useDBNull, bool objectColumns)
        {
            var table = new DataTable();

            for (var index = 0; index < Meters.Count; index++)
            {
                var name = (useKeys ? Meters[index]?.Key : Meters[index]?.Label ?? Meters[index]?.Key) ?? $"Column{index + 1}";
                var uniqueName = name;
                for (var number = 1; table.Columns.Contains(uniqueName); number++)
                    uniqueName = name + number;

                var value = Rows.Select(r => index < r.Length ? r[index] : null).FirstOrDefault(v => v != null && v != DBNull.Value);
                table.Columns.Add(uniqueName, objectColumns ? typeof(object) : value?.GetType() ?? typeof(object));
            }

            var empty = useDBNull ? DBNull.Value : null;
            foreach (var row in Rows)
                table.Rows.Add(Enumerable.Range(0, Meters.Count).Select(i => i < row.Length && row[i] != null ? row[i] : empty).ToArray());

            return table;
        }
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
