using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An ODBC data source of the dictionary. The connection goes through the ODBC connector
    /// of the base layer, which uses the ODBC provider of the framework.
    /// </summary>
    [TypeConverter(typeof(StiSqlDatabaseConverter))]
    public class StiOdbcDatabase : StiSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return StiOdbcConnector.Get(connectionString);
        }
        #endregion

        #region Constructors
        public StiOdbcDatabase()
        {
        }

        public StiOdbcDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }

        public StiOdbcDatabase(string name, string alias, string connectionString) : base(name, alias, connectionString)
        {
        }
        #endregion
    }
}
