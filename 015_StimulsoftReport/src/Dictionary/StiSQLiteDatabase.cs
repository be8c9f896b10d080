using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// A SQLite database of the dictionary. The connection goes through the SQLite connector
    /// of the base layer, which uses the Microsoft.Data.Sqlite provider.
    /// </summary>
    [TypeConverter(typeof(StiSqlDatabaseConverter))]
    public class StiSQLiteDatabase : StiSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return StiSqLiteConnector.Get(connectionString);
        }
        #endregion

        #region Constructors
        public StiSQLiteDatabase()
        {
        }

        public StiSQLiteDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }

        public StiSQLiteDatabase(string name, string alias, string connectionString) : base(name, alias, connectionString)
        {
        }
        #endregion
    }
}
