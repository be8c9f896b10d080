#region Using

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Calculates the standard deviation of the values (sample).
    /// </summary>
    public class StiStDevFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private readonly List<double> values = new List<double>();
        #endregion

        #region Methods
        public override string ServiceName => "StDev";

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
            if (values.Count < 2) return 0d;

            var average = values.Average();
            return Math.Sqrt(values.Sum(v => (v - average) * (v - average)) / (values.Count - 1));
        }

        public override Type GetResultType()
        {
            return typeof(double);
        }
        #endregion
    }
}
