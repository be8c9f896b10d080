/*
 * Builds one cached, joined DataTable from the report data sources that the report's components
 * use, and runs dimension and measure analyses over it. LoadData gathers distinct data source
 * names from components implementing IXUsedData, resolves them to data sources and their distinct
 * databases, connects, pulls each source's table and inner-joins the tables into the dataTable
 * field. Run first calls LoadDataIfRequired, which reloads only when no table exists or the hash
 * of the current name list differs from the one stored by the last load.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Report.Data
{
    public class XDataEngine
    {
        private StiReport report;
        private DataTable dataTable;
        /// <summary>
        /// Hash of the name list used by the last LoadData, compared in LoadDataIfRequired to
        /// detect that components now use different data sources.
        /// </summary>
        private int hashCode;

        public void LoadData()
        {
            // The previous table is released before loading, so a failed load never leaves a stale
            // table behind.
            this.DisposeDataTable();
            List<string> dataSourceNames = this.GetDataSourceNames();
            List<StiDataSource> dataSources = this.GetDataSources(dataSourceNames);
            List<PriviVel> databases = GetDatabases(dataSources);
            // Stored before connecting, so a failed load still records the name list it attempted.
            this.hashCode = this.GetDataSourcesHashCode(dataSourceNames);
            try
            {
                this.report.Dictionary.ConnectToDatabases(databases, true);
                // Each source is connected, its table taken, the source's own DataTable reference
                // cleared and the source disconnected; sources that yield no table are dropped
                // before the join.
                List<DataTable> tables = dataSources.Select<StiDataSource, DataTable>(delegate (StiDataSource d) {
                    d.Connect(true);
                    DataTable dataTable = d.GetDataTable();
                    d.DataTable = null;
                    d.Disconnect();
                    return dataTable;
                }).Where<DataTable>(t => t != null).ToList<DataTable>();
                this.dataTable = XTableJoinHelper.JoinInTables(tables, XDataJoinType.Inner);
            }
            catch
            {
                // The exception is swallowed and dataTable stays null, so the next Run attempts
                // the load again through LoadDataIfRequired.
                this.DisposeDataTable();
            }
            finally
            {
                // Runs on success and failure alike, releasing the database connections opened
                // above in these three steps.
                this.report.Dictionary.DisconnectingDatabases(databases);
                this.report.Dictionary.DisconnectingConnectionInDataStore();
                this.report.Dictionary.DisconnectedDatabases(databases);
            }
        }

        private void LoadDataIfRequired()
        {
            // Passing null makes the hash read the report's current components, not the list from
            // the last load.
            int num = this.GetDataSourcesHashCode(null);
            if ((this.dataTable == null) || (num != this.hashCode))
            {
                this.LoadData();
            }
        }

        public DataTable Run(List<XDimensionField> dimensions, List<XMeasureField> measures, List<XFilter> filters = null)
        {
            this.LoadDataIfRequired();
            return XAnalysis.RunAnalysis(this.dataTable, dimensions, measures, filters, XDataJoinType.Inner);
        }

        private static List<PriviVel> GetDatabases(List<StiDataSource> dataSources)
        {
            return dataSources.Select<StiDataSource, PriviVel>(d => d.GetDatabase()).Distinct<PriviVel>().ToList<PriviVel>();
        }

        private List<StiDataSource> GetDataSources(List<string> dataSourceNames)
        {
            dataSourceNames = dataSourceNames ?? this.GetDataSourceNames();
            return dataSourceNames.Select<string, StiDataSource>(n => this.report.Dictionary.DataSources[n]).Where<StiDataSource>(d => d != null).ToList<StiDataSource>();
        }

        private int GetDataSourcesHashCode(List<string> dataSourceNames = null)
        {
            dataSourceNames = dataSourceNames ?? this.GetDataSourceNames();
            if ((dataSourceNames == null) || (dataSourceNames.Count == 0))
            {
                return 0;
            }
            // Names are concatenated in list order, e.g. {"Orders","Customers"} hashes
            // "OrdersCustomers"; a reordered list gives another string and so a reload. A single
            // name aggregates to itself.
            return dataSourceNames.Aggregate<string>((x, y) => x + y).GetHashCode();
        }

        private List<string> GetDataSourceNames()
        {
            // Each name appears once even when several components use the same data source.
            return (from c in this.report.GetComponents().ToList()
                where c is IXUsedData
                from name in (c as IXUsedData).RetriveUsedDataSourceNames()
                select name).Distinct<string>().ToList<string>();
        }

        public void Dispose()
        {
            this.DisposeDataTable();
            // After this the engine cannot load again, since every name lookup reads the report.
            this.report = null;
        }

        private void DisposeDataTable()
        {
            if (this.dataTable != null)
            {
                this.dataTable.Dispose();
                this.dataTable = null;
            }
        }

        public XDataEngine(StiReport report)
        {
            this.report = report;
        }
    }
}
