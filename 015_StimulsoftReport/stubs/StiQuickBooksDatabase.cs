// Stand-in: the QuickBooks Online database, whose service (a cloud service with its own sign-in)
// is not reached here. The designer names it; it is not registered among the databases, and
// reading its data refuses.
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    public class StiQuickBooksDatabase : StiSqlDatabase
    {
        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiQuickBooksConnector(connectionString ?? ConnectionString);
        }

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("QuickBooks Online is not reached.");
        }

        public override PriviVelInformation GetDatabaseInformation(StiReport report)
        {
            throw new NotSupportedException("QuickBooks Online is not reached.");
        }
        #endregion
    }
}
