using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Adapter for ZenmezaHttpDataSource. It finds the owning ZenmezaHttpDatabase by name and
    /// delegates column discovery and data loading to a ZenmezaHttpConnector.
    /// </summary>
    public class ZenmezaHttpAdapterService : StiNoSqlAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(ZenmezaHttpDataSource);
        }

        /// <summary>
        /// Always asks for schema only, so the designer's column list never depends on the caller
        /// choosing a retrieve mode.
        /// </summary>
        public override StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource)
        {
            return GetColumnsFromData(data, dataSource, CommandBehavior.SchemaOnly);
        }

        public override StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource, CommandBehavior retrieveMode)
        {
            var columns = new StiDataColumnsCollection();
            var source = dataSource as ZenmezaHttpDataSource;

            // The match ignores case. Only the first database with that name is taken, and if it
            // is not a ZenmezaHttpDatabase the cast gives null.
            var database = dataSource.Dictionary.Databases.Cast<PriviVel>()
                .FirstOrDefault(d => d.Name.ToLowerInvariant() == source.NameInSource.ToLowerInvariant()) as ZenmezaHttpDatabase;

            // If no matching database is found, an empty collection is returned rather than an
            // exception thrown.
            if (database == null) return columns;

            var connector = CreateConnector(database.ConnectionString);
            // Columns are looked up by the source's Name, as is the data when it is loaded.
            var dataColumns = connector.GetColumns(source.Name);

            dataColumns.ForEach(column => columns.Add(new StiDataColumn(column.Name, column.Type)));

            return columns;
        }

        public override StiDataParametersCollection GetParametersFromData(StiData data, StiDataSource dataSource)
        {
            return new StiDataParametersCollection();
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            // Disconnects before either branch, so a source whose database is missing is left
            // disconnected.
            StiDataLeader.Disconnect(dataSource);
            if (!loadData)
            {
                // Without loading, the source still gets a table, just one with no columns or
                // rows.
                dataSource.DataTable = new DataTable();
                return;
            }

            var httpBase = dataSource as ZenmezaHttpDataSource;

            // Unlike column discovery, this match also requires the type, so a same-named database
            // of another kind is skipped.
            var database = dictionary.Databases.Cast<PriviVel>()
                .FirstOrDefault(x => x is ZenmezaHttpDatabase && x.Name.ToLowerInvariant() == httpBase.NameInSource.ToLowerInvariant()) as ZenmezaHttpDatabase;

            if (database == null) return;

            var connector = (ZenmezaHttpConnector)CreateConnector(database.ConnectionString);

            dataSource.DataTable = connector.GetDataTable(httpBase.Name);
        }

        public override StiNoSqlDataConnector CreateConnector(string connectionString = null)
        {
            return new ZenmezaHttpConnector(connectionString);
        }
        #endregion
    }
}
