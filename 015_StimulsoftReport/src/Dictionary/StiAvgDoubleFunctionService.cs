#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Calculates the average of the values as double.
    /// </summary>
    public class StiAvgDoubleFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private double sum;
        private long count;
        #endregion

        #region Methods
        public override string ServiceName => "AvgD";

        protected override void Reset()
        {
            sum = 0;
            count = 0;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            sum += ToDouble(value);
            count++;
        }

        public override object GetValue()
        {
            return count == 0 ? 0 : sum / count;
        }

        public override Type GetResultType()
        {
            return typeof(double);
        }
        #endregion
    }
}
