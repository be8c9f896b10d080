#region Using

using System;
using System.Collections.Generic;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Counts the distinct values (empty values are skipped).
    /// </summary>
    public class StiCountDistinctFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private readonly HashSet<object> values = new HashSet<object>();
        #endregion

        #region Methods
        public override string ServiceName => "CountDistinct";

        protected override void Reset()
        {
            values.Clear();
        }

        public override void CalcItem(object value)
        {
            if (!IsEmpty(value))
                values.Add(value);
        }

        public override object GetValue()
        {
            return (long)values.Count;
        }

        public override Type GetResultType()
        {
            return typeof(long);
        }
        #endregion
    }
}
