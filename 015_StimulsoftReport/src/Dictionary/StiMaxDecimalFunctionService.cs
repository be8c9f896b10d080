#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the greatest value as decimal.
    /// </summary>
    public class StiMaxDecimalFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private decimal? result;
        #endregion

        #region Methods
        public override string ServiceName => "Max";

        protected override void Reset()
        {
            result = null;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            var current = ToDecimal(value);
            if (result == null || current > result.Value)
                result = current;
        }

        public override object GetValue()
        {
            return result ?? 0;
        }

        public override Type GetResultType()
        {
            return typeof(decimal);
        }
        #endregion
    }
}
