using System;
using System.Data;
using System.Linq;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiDataTransformation data sources: their table holds the rows that the data engine makes of the
    /// sources they read, one table column a transformation column (named as the column).
    /// </summary>
    public class StiDataTransformationAdapterService : StiDataAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiDataTransformation);
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var transformation = dataSource as StiDataTransformation;
            if (transformation == null) return;

            var columns = transformation.Columns.ToList().OfType<StiDataTransformationColumn>().ToList();

            var table = new DataTable(dataSource.Name);
            foreach (var column in columns.Where(c => !table.Columns.Contains(c.Name)))
                table.Columns.Add(column.Name, typeof(object));

            if (loadData)
            {
                var data = transformation.RetrieveDataTable(StiDataRequestOption.All);
                var indexes = columns.Select(c => data.Meters.FindIndex(m => m == c)).ToList();

                foreach (var row in data.Rows)
                    table.Rows.Add(indexes.Select(i => i < 0 || row[i] == null ? DBNull.Value : row[i]).ToArray());
            }

            dataSource.DataTable = table;
        }
        #endregion
    }
}
