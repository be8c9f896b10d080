namespace Stimulsoft.Report.NetCore.DataAdapters
{
    /// <summary>
    /// The base of the data adapters that answer the client's GetReportData requests: it tests the connection
    /// or runs the query, and picks the adapter of the connection's type.
    /// </summary>
    public abstract class StiDataAdapter
    {
        #region Properties

        public virtual StiConnectionType Type => StiConnectionType.Undefined;

        public StiConnectionParams Connection { get; }

        #endregion

        #region Methods

        public abstract StiDataResult Test();

        public abstract StiDataResult Execute();

        protected StiDataResult CreateResult()
        {
            return new StiDataResult
            {
                ConnectionType = Type,
                ConnectionName = Connection.Name
            };
        }

        public static StiDataAdapter Get(StiConnectionParams connection)
        {
            switch (connection.Type)
            {
                case StiConnectionType.XML:
                    return new StiXMLDataAdapter(connection);

                case StiConnectionType.JSON:
                    return new StiJSONDataAdapter(connection);

                case StiConnectionType.MySQL:
                    return new StiMySQLDataAdapter(connection);

                case StiConnectionType.MSSQL:
                    return new StiMSSQLDataAdapter(connection);

                case StiConnectionType.Firebird:
                    return new StiFirebirdDataAdapter(connection);

                case StiConnectionType.PostgreSQL:
                    return new StiPostgreSQLDataAdapter(connection);
            }

            return null;
        }

        #endregion

        protected StiDataAdapter(StiConnectionParams connection)
        {
            this.Connection = connection;
        }
    }
}
