#region Using

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the most frequent value as long (the first of them when several are as frequent).
    /// </summary>
    public class StiModeIntFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private readonly List<long> values = new List<long>();
        #endregion

        #region Methods
        public override string ServiceName => "ModeI";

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

            return values.GroupBy(v => v).OrderByDescending(g => g.Count()).First().Key;
        }

        public override Type GetResultType()
        {
            return typeof(long);
        }
        #endregion
    }
}
