using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Data.Extensions
{
    /// <summary>
    /// Reads the rows of a table as arrays of their values.
    /// </summary>
    public static class StiDataTableExt
    {
        #region Methods
        public static IEnumerable<object[]> AsEnumerableArray(this DataTable table)
        {
            return table == null
                ? Enumerable.Empty<object[]>()
                : table.Rows.Cast<DataRow>().Select(r => r.ItemArray);
        }
        #endregion
    }
}
