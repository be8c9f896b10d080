#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Sums the values as decimal.
    /// </summary>
    public class StiSumDecimalFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private decimal sum;
        #endregion

        #region Methods
        public override string ServiceName => "Sum";

        protected override void Reset()
        {
            sum = 0;
        }

        public override void CalcItem(object value)
        {
            if (!IsEmpty(value))
                sum += ToDecimal(value);
        }

        public override object GetValue()
        {
            return sum;
        }

        public override Type GetResultType()
        {
            return typeof(decimal);
        }
        #endregion
    }
}
