using System;
using System.Data;

namespace Stimulsoft.Base.Extensions
{
    public static class DataTableExt
    {
        /// <summary>
        /// Adds a column of the name and type and returns the table, so that the columns of a new table can be
        /// added one after another.
        /// </summary>
        public static DataTable AddColumn(this DataTable table, string name, Type type)
        {
            table.Columns.Add(name, type);
            return table;
        }
    }
}
