namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for MariaDB, which speaks the MySQL protocol, through the MySql.Data driver;
    /// StiMariaDbMySqlNetConnector is the same with the MySqlConnector driver.
    /// </summary>
    public class StiMariaDbConnector : StiMySqlConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.MariaDbDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.MariaDbDataSource;

        public override string Name => "MariaDB";
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return StiDataOptions.SampleConnectionString.MariaDb;
        }

        /// <summary>
        /// The MySql.Data and MySqlConnector drivers.
        /// </summary>
        public override StiDataConnector[] GetFamilyConnectors()
        {
            return new StiDataConnector[]
            {
                new StiMariaDbConnector(ConnectionString),
                new StiMariaDbMySqlNetConnector(ConnectionString)
            };
        }
        #endregion

        #region Methods.static
        public new static StiMariaDbConnector Get(string connectionString = null)
        {
            return new StiMariaDbConnector(connectionString);
        }
        #endregion

        #region Constructors
        public StiMariaDbConnector(string connectionString = null) : base(connectionString)
        {
        }
        #endregion
    }
}
