using System.Data;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects and disconnects data sources through their adapters.
    /// </summary>
    public static class StiDataLeader
    {
        #region Methods
        /// <summary>
        /// Connects the data source to its data through its adapter.
        /// </summary>
        public static void Connect(StiDataSource dataSource, bool loadData)
        {
            dataSource?.Connect(loadData);
        }

        /// <summary>
        /// Connects the data source to its data (state true; with or without loading the rows) or disconnects it
        /// (state false), as the forms that view data call it.
        /// </summary>
        public static void Connect(StiDataSource dataSource, bool state, bool loadData)
        {
            if (state)
                Connect(dataSource, loadData);
            else
                Disconnect(dataSource);
        }

        /// <summary>
        /// Registers the data of the connection in the dictionary (with or without loading the rows).
        /// </summary>
        public static void RegData(PriviVel database, StiDictionary dictionary, bool loadData)
        {
            database?.RegData(dictionary, loadData);
        }

        /// <summary>
        /// Disconnects the data source from its data through its adapter.
        /// </summary>
        public static void Disconnect(StiDataSource dataSource)
        {
            if (dataSource == null) return;

            var adapter = dataSource.GetDataAdapter();
            if (adapter != null)
                adapter.DisconnectData(dataSource);
            else
                dataSource.DataTable = null;
        }

        /// <summary>
        /// Returns the columns of the data source as the adapter reads them from its data with the specified behaviour.
        /// </summary>
        public static StiDataColumnsCollection GetColumnsFromData(StiDataAdapterService adapter, StiData data, StiDataSource dataSource, CommandBehavior retrieveMode)
        {
            return adapter.GetColumnsFromData(data, dataSource, retrieveMode);
        }

        /// <summary>
        /// Returns the tables that the dBase reader reads as the options say.
        /// </summary>
        public static DataSet GetDataSet(Stimulsoft.Base.StiDBaseConnector connector, Stimulsoft.Base.StiDBaseOptions options)
        {
            return connector.GetDataSet(options);
        }
        #endregion
    }
}
