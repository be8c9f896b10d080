#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Calculates the average of the values as a time span.
    /// </summary>
    public class StiAvgTimeFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private long ticks;
        private long count;
        #endregion

        #region Methods
        public override string ServiceName => "AvgTime";

        protected override void Reset()
        {
            ticks = 0;
            count = 0;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            ticks += ToTimeSpan(value).Ticks;
            count++;
        }

        public override object GetValue()
        {
            return count == 0 ? TimeSpan.Zero : TimeSpan.FromTicks(ticks / count);
        }

        public override Type GetResultType()
        {
            return typeof(TimeSpan);
        }
        #endregion
    }
}
