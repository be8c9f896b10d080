#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the greatest time span.
    /// </summary>
    public class StiMaxTimeFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private TimeSpan? result;
        #endregion

        #region Methods
        public override string ServiceName => "MaxTime";

        protected override void Reset()
        {
            result = null;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            var current = ToTimeSpan(value);
            if (result == null || current > result.Value)
                result = current;
        }

        public override object GetValue()
        {
            return result;
        }

        public override Type GetResultType()
        {
            return typeof(TimeSpan);
        }
        #endregion
    }
}
