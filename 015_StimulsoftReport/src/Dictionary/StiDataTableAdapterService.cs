#region Using

using System;
using System.Data;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiDataTableSource data sources to registered DataTables, DataViews and tables of registered DataSets.
    /// </summary>
    public class StiDataTableAdapterService : StiDataAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiDataTableSource);
        }

        /// <summary>
        /// Returns the part of the name in source before the dot: the name of the registered data.
        /// </summary>
        public override Type[] GetDataTypes()
        {
            return new[] { typeof(DataSet), typeof(DataTable) };
        }

        public override string GetDataCategoryName(StiDataSource dataSource)
        {
            var nameInSource = (dataSource as StiDataStoreSource)?.NameInSource;
            if (string.IsNullOrEmpty(nameInSource)) return string.Empty;

            var index = nameInSource.IndexOf('.');
            return index == -1 ? nameInSource : nameInSource.Substring(0, index);
        }

        public override StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource)
        {
            var columns = new StiDataColumnsCollection();

            var table = FindTable(data, (dataSource as StiDataStoreSource)?.NameInSource);
            if (table == null) return columns;

            foreach (DataColumn column in table.Columns)
                columns.Add(new StiDataColumn(column.ColumnName, column.ColumnName, column.ColumnName, column.DataType));

            return columns;
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var nameInSource = (dataSource as StiDataStoreSource)?.NameInSource;
            DataTable table = null;

            foreach (StiData data in dictionary.DataStore)
            {
                table = FindTable(data, nameInSource);
                if (table != null) break;
            }

            if (table == null) return;

            dataSource.DataTable = loadData ? table : table.Clone();
        }

        /// <summary>
        /// Finds the table with the specified name in the registered data: the table itself, a table of a DataSet
        /// ("DataSetName.TableName" or "TableName") or the rows of a DataView.
        /// </summary>
        internal static DataTable FindTable(StiData data, string nameInSource)
        {
            if (data?.Data == null || string.IsNullOrEmpty(nameInSource)) return null;

            var dataName = data.Name ?? string.Empty;
            var isOwnName = string.Equals(dataName, nameInSource, StringComparison.InvariantCultureIgnoreCase);

            // A table of a data set answers its name through the data set too ("DataSetName.TableName").
            if (data.Data is DataTable table)
                return isOwnName || table.DataSet != null && nameInSource.EndsWith("." + dataName, StringComparison.InvariantCultureIgnoreCase) ? table : null;

            if (data.Data is DataView view)
                return isOwnName ? view.ToTable(view.Table?.TableName) : null;

            if (data.Data is DataSet dataSet)
            {
                var tableName = nameInSource;
                if (nameInSource.StartsWith(dataName + ".", StringComparison.InvariantCultureIgnoreCase))
                    tableName = nameInSource.Substring(dataName.Length + 1);

                return dataSet.Tables.Contains(tableName) ? dataSet.Tables[tableName] : null;
            }

            return null;
        }
        #endregion
    }
}
