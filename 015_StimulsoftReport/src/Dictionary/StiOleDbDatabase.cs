using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An OLE DB data source of the dictionary. The connection goes through the OLE DB connector
    /// of the base layer, which uses the OLE DB provider of the framework.
    /// </summary>
    [TypeConverter(typeof(StiSqlDatabaseConverter))]
    public class StiOleDbDatabase : StiSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return StiOleDbConnector.Get(connectionString);
        }
        #endregion

        #region Constructors
        public StiOleDbDatabase()
        {
        }

        public StiOleDbDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }

        public StiOleDbDatabase(string name, string alias, string connectionString) : base(name, alias, connectionString)
        {
        }
        #endregion
    }
}
