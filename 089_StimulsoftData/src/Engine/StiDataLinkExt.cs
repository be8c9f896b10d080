using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Data.Engine
{
    public static class StiDataLinkExt
    {
        #region Methods
        /// <summary>
        /// Finds the first link between the table and one of the tables already processed, in
        /// either direction, whose columns on the processed side stand in the result table.
        /// Returns null when none does.
        /// </summary>
        public static StiDataLink GetRelation(List<DataTable> processTables, DataTable resultTable, DataTable table, List<StiDataLink> links)
        {
            if (links == null)
                return null;

            var processNames = processTables.Select(t => t.TableName).ToList();

            return links.FirstOrDefault(link =>
                (link.ChildTable == table.TableName && processNames.Contains(link.ParentTable) && HasColumns(resultTable, link.ParentColumns)) ||
                (link.ParentTable == table.TableName && processNames.Contains(link.ChildTable) && HasColumns(resultTable, link.ChildColumns)));
        }

        private static bool HasColumns(DataTable table, string[] columns)
        {
            return columns != null && columns.Length > 0 && columns.All(c => table.Columns.Contains(c));
        }
        #endregion
    }
}
