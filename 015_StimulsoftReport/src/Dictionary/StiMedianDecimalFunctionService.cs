#region Using

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the median of the values as decimal.
    /// </summary>
    public class StiMedianDecimalFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private readonly List<decimal> values = new List<decimal>();
        #endregion

        #region Methods
        public override string ServiceName => "Median";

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
            if (values.Count == 0) return (decimal)0;

            var sorted = values.OrderBy(v => v).ToList();
            var middle = sorted.Count / 2;
            return sorted.Count % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2;
        }

        public override Type GetResultType()
        {
            return typeof(decimal);
        }
        #endregion
    }
}
