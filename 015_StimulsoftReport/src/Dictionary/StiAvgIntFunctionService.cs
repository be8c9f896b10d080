#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Calculates the average of the values as long.
    /// </summary>
    public class StiAvgIntFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private long sum;
        private long count;
        #endregion

        #region Methods
        public override string ServiceName => "AvgI";

        protected override void Reset()
        {
            sum = 0;
            count = 0;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            sum += ToLong(value);
            count++;
        }

        public override object GetValue()
        {
            return count == 0 ? 0L : sum / count;
        }

        public override Type GetResultType()
        {
            return typeof(long);
        }
        #endregion
    }
}
