#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Sums the values as double.
    /// </summary>
    public class StiSumDoubleFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private double sum;
        #endregion

        #region Methods
        public override string ServiceName => "SumD";

        protected override void Reset()
        {
            sum = 0;
        }

        public override void CalcItem(object value)
        {
            if (!IsEmpty(value))
                sum += ToDouble(value);
        }

        public override object GetValue()
        {
            return sum;
        }

        public override Type GetResultType()
        {
            return typeof(double);
        }
        #endregion
    }
}
