/*
 * Immutable pairing of a DataTable and a DataColumn, both set once in the constructor and exposed
 * as readonly fields.
 */
using System.Data;

namespace Stimulsoft.Server.Objects
{
    public sealed class StiFixedColumnInfo
    {
        public readonly DataTable Table;
        public readonly DataColumn FixedColumn;

        public StiFixedColumnInfo(DataTable table, DataColumn fixedColumn)
        {
            this.Table = table;
            this.FixedColumn = fixedColumn;
        }
    }
}
