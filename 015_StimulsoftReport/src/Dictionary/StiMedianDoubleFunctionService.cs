#region Using

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the median of the values as double.
    /// </summary>
    public class StiMedianDoubleFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private readonly List<double> values = new List<double>();
        #endregion

        #region Methods
        public override string ServiceName => "MedianD";

        protected override void Reset()
        {
            values.Clear();
        }

        public override void CalcItem(object value)
        {
            if (!IsEmpty(value))
                values.Add(ToDouble(value));
        }

        public override object GetValue()
        {
            if (values.Count == 0) return (double)0;

            var sorted = values.OrderBy(v => v).ToList();
            var middle = sorted.Count / 2;
            return sorted.Count % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2;
        }

        public override Type GetResultType()
        {
            return typeof(double);
        }
        #endregion
    }
}
