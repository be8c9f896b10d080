#region Using

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the most frequent value as double (the first of them when several are as frequent).
    /// </summary>
    public class StiModeDoubleFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private readonly List<double> values = new List<double>();
        #endregion

        #region Methods
        public override string ServiceName => "ModeD";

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

            return values.GroupBy(v => v).OrderByDescending(g => g.Count()).First().Key;
        }

        public override Type GetResultType()
        {
            return typeof(double);
        }
        #endregion
    }
}
