#region Using

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the median of the values as long.
    /// </summary>
    public class StiMedianIntFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private readonly List<long> values = new List<long>();
        #endregion

        #region Methods
        public override string ServiceName => "MedianI";

        protected override void Reset()
        {
            values.Clear();
        }

        public override void CalcItem(object value)
        {
            if (!IsEmpty(value))
                values.Add(ToLong(value));
        }

        public override object GetValue()
        {
            if (values.Count == 0) return (long)0;

            var sorted = values.OrderBy(v => v).ToList();
            var middle = sorted.Count / 2;
            return sorted.Count % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2;
        }

        public override Type GetResultType()
        {
            return typeof(long);
        }
        #endregion
    }
}
