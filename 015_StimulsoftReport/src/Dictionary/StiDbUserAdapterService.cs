#region Using

using System;
using System.Data;
using System.Globalization;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiDbUserSource data sources: reads their rows from the CSV text that the report keeps, each value
    /// turned into the type of its column.
    /// </summary>
    public class StiDbUserAdapterService : StiDataAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiDbUserSource);
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var userSource = dataSource as StiDbUserSource;
            if (userSource == null) return;

            var table = CreateEmptyTable(dataSource);
            if (loadData && !string.IsNullOrEmpty(userSource.DataEncrypted))
            {
                var data = Stimulsoft.Base.StiCsvHelper.ReadTable(dataSource.Name, userSource.DataEncrypted, ',');
                foreach (DataRow dataRow in data.Rows)
                {
                    var row = table.NewRow();
                    foreach (DataColumn column in table.Columns)
                    {
                        if (data.Columns.Contains(column.ColumnName))
                            row[column] = GetValue(dataRow[column.ColumnName] as string, column.DataType);
                    }
                    table.Rows.Add(row);
                }
            }

            dataSource.DataTable = table;
        }

        /// <summary>
        /// Opens the designer's form of the user source.
        /// </summary>
        public override bool Edit(StiDictionary dictionary, StiDataSource dataSource)
        {
            return StiDataEditorsHelper.Get().DbUserAdapterEdit(this, dictionary, dataSource);
        }

        /// <summary>
        /// Opens the designer's form of a new user source.
        /// </summary>
        public override bool New(StiDictionary dictionary, StiDataSource dataSource)
        {
            return StiDataEditorsHelper.Get().DbUserAdapterNew(this, dictionary, dataSource);
        }

        private static object GetValue(string text, Type type)
        {
            if (string.IsNullOrEmpty(text))
                return type == typeof(string) ? (object)text ?? DBNull.Value : DBNull.Value;

            if (type == typeof(string) || type == typeof(object)) return text;

            try
            {
                var baseType = Nullable.GetUnderlyingType(type) ?? type;
                return baseType == typeof(Guid) ? Guid.Parse(text) : Convert.ChangeType(text, baseType, CultureInfo.InvariantCulture);
            }
            catch
            {
                return DBNull.Value;
            }
        }
        #endregion
    }
}
