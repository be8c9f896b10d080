// Stand-in: the Sybase Advantage Database Server database, whose data provider no registry serves. The
// connection picker names it (it warns about the provider when it is picked); it is not registered among the
// databases, and reading its data refuses.
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    public class StiSybaseAdsDatabase : StiSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            throw new NotSupportedException("The Sybase Advantage data provider is not available.");
        }

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("The Sybase Advantage data provider is not available.");
        }
        #endregion
    }
}
