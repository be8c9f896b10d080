#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the least value as double.
    /// </summary>
    public class StiMinDoubleFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private double? result;
        #endregion

        #region Methods
        public override string ServiceName => "MinD";

        protected override void Reset()
        {
            result = null;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            var current = ToDouble(value);
            if (result == null || current < result.Value)
                result = current;
        }

        public override object GetValue()
        {
            return result ?? 0;
        }

        public override Type GetResultType()
        {
            return typeof(double);
        }
        #endregion
    }
}
