using System.Data;
using Stimulsoft.Base;

namespace Stimulsoft.Data.Engine
{
    public static class StiDataPicker
    {
        #region Methods
        /// <summary>
        /// A copy of the table that the data source holds (GetDataTable(true)), with its columns named
        /// "Source.Column" as the engine names them; null when the source gives none.
        /// </summary>
        public static DataTable GetFromCache(IStiAppDataSource dataSource)
        {
            var table = dataSource?.GetDataTable(true)?.Copy();
            if (table == null)
                return null;

            table.TableName = dataSource.GetName();
            return DataTableHelper.AddTableNameToColumnNames(table);
        }
        #endregion
    }
}
