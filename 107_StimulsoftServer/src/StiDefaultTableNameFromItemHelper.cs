/*
 * Chooses a table name for an item: a fixed name for CSV and dBase sources, and the caller's name
 * in every other case.
 */
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    static class StiDefaultTableNameFromItemHelper
    {
        /// <summary>
        /// When checkTableName is true, a non-empty tableName is returned as is; when false, CSV
        /// and dBase sources always get the fixed name. For example, a CSV file item with
        /// checkTableName true returns "Orders" for "Orders", but "CSV-Table" for null. Other file
        /// types return tableName unchanged, even when it is null.
        /// </summary>
        internal static string GetTableName(StiItem item, bool checkTableName, string tableName = null)
        {
            //1 wenn leer, immer per item ermitteln

            if (string.IsNullOrEmpty(tableName) || !checkTableName)
            {
                #region 1. File
                if (item is StiFileItem)
                {
                    Objects.StiFileItem fileItem = item as Objects.StiFileItem;
                    if (fileItem.FileType == StiFileType.CSV)
                        return "CSV-Table";
                    if (fileItem.FileType == StiFileType.DBase)
                        return "DBase-Table";
                }

                #endregion

                #region 2. Dbfile in datasource

                // For a data source item, the file type is read from its file data source rather
                // than from a file item.
                Objects.StiDataSourceItem dataSourceItem = item as Objects.StiDataSourceItem;
                if (dataSourceItem != null && dataSourceItem.DataSource is Objects.StiFileDataSource)
                {
                    var fileDatasource = dataSourceItem.DataSource as Objects.StiFileDataSource;

                    if (fileDatasource.FileType == StiFileType.CSV)
                        return "CSV-Table";
                    if (fileDatasource.FileType == StiFileType.DBase)
                        return "DBase-Table";
                }

                #endregion
            }

            return tableName;

        }
    }
}
