using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// A PostgreSQL database of the dictionary. The connection goes through the PostgreSQL connector
    /// of the base layer, which uses the Npgsql provider.
    /// </summary>
    [TypeConverter(typeof(StiSqlDatabaseConverter))]
    public class StiPostgreSQLDatabase : StiSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return StiPostgreSqlConnector.Get(connectionString);
        }
        #endregion

        #region Constructors
        public StiPostgreSQLDatabase()
        {
        }

        public StiPostgreSQLDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }

        public StiPostgreSQLDatabase(string name, string alias, string connectionString) : base(name, alias, connectionString)
        {
        }
        #endregion
    }
}
