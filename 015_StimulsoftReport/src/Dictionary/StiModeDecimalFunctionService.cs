#region Using

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the most frequent value as decimal (the first of them when several are as frequent).
    /// </summary>
    public class StiModeDecimalFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private readonly List<decimal> values = new List<decimal>();
        #endregion

        #region Methods
        public override string ServiceName => "Mode";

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

            return values.GroupBy(v => v).OrderByDescending(g => g.Count()).First().Key;
        }

        public override Type GetResultType()
        {
            return typeof(decimal);
        }
        #endregion
    }
}
