#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the least value as long.
    /// </summary>
    public class StiMinIntFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private long? result;
        #endregion

        #region Methods
        public override string ServiceName => "MinI";

        protected override void Reset()
        {
            result = null;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            var current = ToLong(value);
            if (result == null || current < result.Value)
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
