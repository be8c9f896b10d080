#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Sums the values as long.
    /// </summary>
    public class StiSumIntFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private long sum;
        #endregion

        #region Methods
        public override string ServiceName => "SumI";

        protected override void Reset()
        {
            sum = 0;
        }

        public override void CalcItem(object value)
        {
            if (!IsEmpty(value))
                sum += ToLong(value);
        }

        public override object GetValue()
        {
            return sum;
        }

        public override Type GetResultType()
        {
            return typeof(long);
        }
        #endregion
    }
}
