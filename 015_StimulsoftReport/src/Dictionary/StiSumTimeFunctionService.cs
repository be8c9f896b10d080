#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Sums the values as time spans.
    /// </summary>
    public class StiSumTimeFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private TimeSpan sum;
        #endregion

        #region Methods
        public override string ServiceName => "SumTime";

        protected override void Reset()
        {
            sum = TimeSpan.Zero;
        }

        public override void CalcItem(object value)
        {
            if (!IsEmpty(value))
                sum += ToTimeSpan(value);
        }

        public override object GetValue()
        {
            return sum;
        }

        public override Type GetResultType()
        {
            return typeof(TimeSpan);
        }
        #endregion
    }
}
