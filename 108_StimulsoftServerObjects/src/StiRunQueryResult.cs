/*
 * Result of running a query. Failure carries a notice, given directly or built from a message, and
 * success carries a DataSet.
 */
using Stimulsoft.Base;
using System.Data;

namespace Stimulsoft.Server.Objects
{
    public class StiRunQueryResult : StiResult
    {
        #region Methods
        public static StiRunQueryResult MakeWrong(StiNotice notice) => new StiRunQueryResult { ResultSuccess = false, ResultNotice = notice };

        public static StiRunQueryResult MakeWrong(string message) => StiRunQueryResult.MakeWrong(StiNotice.Create(message));

        public static StiRunQueryResult MakeFine(DataSet dataSet)
        {
            // A null dataSet is replaced with an empty DataSet, so this factory never yields a
            // null ResultDataSet.
            return new StiRunQueryResult { ResultSuccess = true, ResultDataSet = dataSet ?? new DataSet() };
        }
        #endregion

        #region Properties
        public DataSet ResultDataSet { get; set; }
        #endregion
    }
}
