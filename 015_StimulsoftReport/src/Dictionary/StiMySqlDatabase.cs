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
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return StiMySqlConnector.Get(connectionString);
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
