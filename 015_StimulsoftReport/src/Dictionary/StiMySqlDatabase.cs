using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// A MySQL database of the dictionary. The connection goes through the MySQL connector
    /// of the base layer, which uses the MySQL provider.
    /// </summary>
    [TypeConverter(typeof(StiSqlDatabaseConverter))]
    public class StiMySqlDatabase : StiSqlDatabase
    {
        #region Methods
        /// <summary>
        /// The MySql.Data connector, or the MySqlConnector one when only that driver is at hand.
        /// </summary>
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            var connector = StiMySqlConnector.Get(connectionString);
            if (connector.IsAvailable) return connector;

            var netConnector = new StiMySqlNetConnector(connectionString);
            return netConnector.IsAvailable ? netConnector : connector;
        }
        #endregion

        #region Constructors
        public StiMySqlDatabase()
        {
        }

        public StiMySqlDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }

        public StiMySqlDatabase(string name, string alias, string connectionString) : base(name, alias, connectionString)
        {
        }
        #endregion
    }
}
