#region Using

using System;
using System.Data;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiBusinessObjectSource data sources to registered objects: the table of the data source has
    /// a row for each object and a column for each property which the data source's columns name.
    /// </summary>
    public class StiBusinessObjectAdapterService : StiDataAdapterService
    {
        #region Methods
        public override Type[] GetDataTypes()
        {
            return new[] { typeof(object) };
        }

        public override Type GetDataSourceType()
        {
            return typeof(StiBusinessObjectSource);
        }

        public override string GetDataCategoryName(StiDataSource dataSource)
        {
            return (dataSource as StiDataStoreSource)?.NameInSource ?? string.Empty;
        }

        public override StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource)
        {
            var columns = new StiDataColumnsCollection();

            foreach (var property in StiBusinessObjectHelper.GetProperties(data?.Data))
                columns.Add(new StiDataColumn(property.Name, property.Name, property.Name, property.PropertyType));

            return columns;
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var nameInSource = (dataSource as StiDataStoreSource)?.NameInSource;
            var data = dictionary.DataStore[nameInSource];
            if (data == null) return;

            var properties = StiBusinessObjectHelper.GetProperties(data.Data);
            var dataColumns = dataSource.Columns.ToList().Where(c => !(c is StiCalcDataColumn)).ToList();
            if (dataColumns.Count > 0)
                properties = properties.Where(p => dataColumns.Any(c => string.Equals(c.NameInSource, p.Name, StringComparison.InvariantCultureIgnoreCase))).ToList();

            var table = new DataTable(dataSource.Name);
            foreach (var property in properties)
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);

            if (loadData)
            {
                table.BeginLoadData();
                foreach (var item in StiBusinessObjectHelper.GetItems(data.Data))
                {
                    var values = properties.Select(p => p.GetValue(item) ?? DBNull.Value).ToArray();
                    table.Rows.Add(values);
                }
                table.EndLoadData();
            }

            dataSource.DataTable = table;
        }

        #endregion
    }
}
