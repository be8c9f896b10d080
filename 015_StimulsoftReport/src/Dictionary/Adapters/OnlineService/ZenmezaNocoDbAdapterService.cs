using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base.Data.Connectors.OnlineServices;

namespace Stimulsoft.Report.Dictionary.Adapters.OnlineService
{
    /// <summary>
    /// Adapter for ZenmezaNocoDbDataSource. It finds the owning ZenmezaNocoDatabase by name and
    /// hands column discovery and loading to ZenmezaNocoDbConnector.
    /// </summary>
    public class ZenmezaNocoDbAdapterService : StiNoSqlAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(ZenmezaNocoDbDataSource);
        }

        public override StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource)
        {
            // Always schema only, so discovering columns does not depend on a caller-chosen
            // retrieve mode.
            return GetColumnsFromData(data, dataSource, CommandBehavior.SchemaOnly);
        }

        public override StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource, CommandBehavior retrieveMode)
        {
            var columns = new StiDataColumnsCollection();
            var source = dataSource as ZenmezaNocoDbDataSource;

            // The match ignores case and takes only the first database with that name. If that one
            // is not a ZenmezaNocoDatabase, the cast gives null.
            var database = dataSource.Dictionary.Databases.Cast<PriviVel>()
                .FirstOrDefault(d => d.Name.ToLowerInvariant() == source.NameInSource.ToLowerInvariant()) as ZenmezaNocoDatabase;

            // When no matching database exists, an empty column collection is returned and nothing
            // is thrown.
            if (database == null) return columns;

            var connector = CreateConnector(database.ConnectionString);
            // Columns are looked up by Name, as is the data when it is loaded.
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
            // Disconnects first, so a source is left disconnected even when its database cannot be
            // found.
            StiDataLeader.Disconnect(dataSource);
            if (!loadData)
            {
                // Without loading, the source still receives a table, just one with no columns or
                // rows.
                dataSource.DataTable = new DataTable();
                return;
            }

            var httpBase = dataSource as ZenmezaNocoDbDataSource;

            // This match also checks the type, so a same-named database of another kind is
            // skipped.
            var database = dictionary.Databases.Cast<PriviVel>()
                .FirstOrDefault(x => x is ZenmezaNocoDatabase && x.Name.ToLowerInvariant() == httpBase.NameInSource.ToLowerInvariant()) as ZenmezaNocoDatabase;

            if (database == null) return;

            var connector = (ZenmezaNocoDbConnector)CreateConnector(database.ConnectionString);

            dataSource.DataTable = connector.GetDataTable(httpBase.Name);
        }

        public override StiNoSqlDataConnector CreateConnector(string connectionString = null)
        {
            return new ZenmezaNocoDbConnector(connectionString);
        }
        #endregion
    }
}
