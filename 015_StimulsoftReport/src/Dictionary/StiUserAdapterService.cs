#region Using

using System;
using System.Data;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiUserSource data sources: fills their table with the rows which their events give.
    /// </summary>
    public class StiUserAdapterService : StiDataAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiUserSource);
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var userSource = dataSource as StiUserSource;
            if (userSource == null) return;

            var table = CreateEmptyTable(dataSource);
            if (loadData)
            {
                var columns = table.Columns.Cast<DataColumn>().ToList();
                var count = userSource.InvokeGetCount();
                for (var index = 0; index < count; index++)
                    table.Rows.Add(columns.Select(c => userSource.InvokeGetValue(index, c.ColumnName) ?? DBNull.Value).ToArray());
            }

            dataSource.DataTable = table;
        }
        #endregion
    }
}
