#region Using

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Sums the distinct values as decimal.
    /// </summary>
    public class StiSumDistinctDecimalFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private readonly HashSet<decimal> values = new HashSet<decimal>();
        #endregion

        #region Methods
        public override string ServiceName => "SumDistinct";

        protected override void Reset()
        {
            values.Clear();
        }

        public override void CalcItem(object value)
        {
            if (!IsEmpty(value))
                values.Add(ToDecimal(value));
        }

        public override object GetValue()
        {
            return values.Sum();
        }

        public override Type GetResultType()
        {
            return typeof(decimal);
        }
        #endregion
    }
}
