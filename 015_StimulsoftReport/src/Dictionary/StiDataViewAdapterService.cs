#region Using

using System;
using System.Data;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiDataTableSource data sources to registered DataViews (the rows of the view, as the table adapter
    /// reads them); the designer names it among the adapters of data registered in code.
    /// </summary>
    public class StiDataViewAdapterService : StiDataTableAdapterService
    {
        #region Methods
        public override Type[] GetDataTypes()
        {
            return new[] { typeof(DataView) };
        }
        #endregion
    }
}
