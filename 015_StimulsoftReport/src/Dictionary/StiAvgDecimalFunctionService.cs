#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Calculates the average of the values as decimal.
    /// </summary>
    public class StiAvgDecimalFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private decimal sum;
        private long count;
        #endregion

        #region Methods
        public override string ServiceName => "Avg";

        protected override void Reset()
        {
            sum = 0;
            count = 0;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            sum += ToDecimal(value);
            count++;
        }

        public override object GetValue()
        {
            return count == 0 ? 0 : sum / count;
        }

        public override Type GetResultType()
        {
            return typeof(decimal);
        }
        #endregion
    }
}
