#region Using

using System;
using System.Data;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Report.Data;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiODataSource data sources: reads the entity set or query of the data source from its OData database.
    /// </summary>
    public class StiODataAdapterService : StiDataAdapterService
    {
        #region Properties
        /// <summary>
        /// Gets a value indicating whether the data sources of the adapter are made without a connection: they read
        /// through one.
        /// </summary>
        public override bool IsObjectAdapter => false;
        #endregion

        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiODataSource);
        }

        public override string GetDataCategoryName(StiDataSource dataSource)
        {
            return (dataSource as StiDataStoreSource)?.NameInSource ?? string.Empty;
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var source = dataSource as StiODataSource;
            var database = source?.Dictionary != null ? source.GetDatabase() as StiODataDatabase : null;
            if (database == null) return;

            if (!loadData)
            {
                dataSource.DataTable = CreateEmptyTable(dataSource);
                return;
            }

            var query = string.IsNullOrWhiteSpace(source.SqlCommand) ? source.Name : source.SqlCommand;
            var items = database.GetItems(query);

            var dataSet = StiJsonToDataSetConverterV3.GetDataSet(items.ToString());
            var table = dataSet?.Tables.Count > 0 ? dataSet.Tables[0] : CreateEmptyTable(dataSource);
            table.TableName = source.Name;

            dataSource.DataTable = table;
        }
        #endregion
    }
}
