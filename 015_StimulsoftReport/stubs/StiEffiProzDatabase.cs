// Stand-in: the EffiProz database, whose data provider no registry serves. The Silverlight designer's EffiProz
// connection editor makes one to name the connection's type in its test request; it is not registered among the
// databases, and reading its data refuses.
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    public class StiEffiProzDatabase : StiSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            throw new NotSupportedException("The EffiProz data provider is not available.");
        }

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("The EffiProz data provider is not available.");
        }
        #endregion
    }
}
