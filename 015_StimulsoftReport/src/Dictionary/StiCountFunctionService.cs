#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Counts the rows.
    /// </summary>
    public class StiCountFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private long count;
        #endregion

        #region Methods
        public override string ServiceName => "Count";

        public override bool RecureParam => false;

        protected override void Reset()
        {
            count = 0;
        }

        public override void CalcItem(object value)
        {
            count++;
        }

        public override object GetValue()
        {
            return count;
        }

        public override Type GetResultType()
        {
            return typeof(long);
        }
        #endregion
    }
}
