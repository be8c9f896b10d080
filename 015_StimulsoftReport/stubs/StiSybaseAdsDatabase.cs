// Stand-in: the Sybase Advantage Database Server database, whose data provider no registry serves. The
// connection picker names it (it warns about the provider when it is picked); it is not registered among the
// databases, and reading its data refuses. Its connection string is built in 043's Sybase ADS connection editor,
// whose helper stands in the designer assembly and is found by name.
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    public class StiSybaseAdsDatabase : StiSqlDatabase
    {
        #region Consts
        private const string HelperTypeName = "Stimulsoft.Database.Connection.StiSybaseAdsConnectionHelper, Stimulsoft.Report.Design";
        #endregion

        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return StiSybaseAdsConnector.Get(connectionString);
        }

        public override bool CanEditConnectionString => true;

        public override string EditConnectionString(string connectionString)
        {
            return (string)Type.GetType(HelperTypeName, true).GetMethod("EditConnectionString").Invoke(null, new object[] { connectionString });
        }

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("The Sybase Advantage data provider is not available.");
        }
        #endregion
    }
}
