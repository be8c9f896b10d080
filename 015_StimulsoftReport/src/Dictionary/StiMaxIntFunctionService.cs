#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the greatest value as long.
    /// </summary>
    public class StiMaxIntFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private long? result;
        #endregion

        #region Methods
        public override string ServiceName => "MaxI";

        protected override void Reset()
        {
            result = null;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            var current = ToLong(value);
            if (result == null || current > result.Value)
                result = current;
        }

        public override object GetValue()
        {
            return result ?? 0;
        }

        public override Type GetResultType()
        {
            return typeof(long);
        }
        #endregion
    }
}
