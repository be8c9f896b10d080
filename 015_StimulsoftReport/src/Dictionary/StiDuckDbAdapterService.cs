#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects the data sources of DuckDB databases; the SQL adapter does the work over the DuckDB connector.
    /// </summary>
    public class StiDuckDbAdapterService : StiSqlAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiDuckDbSource);
        }
        #endregion
    }
}
