#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the first string in ordinal order.
    /// </summary>
    public class StiMinStrFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private string result;
        #endregion

        #region Methods
        public override string ServiceName => "MinStr";

        protected override void Reset()
        {
            result = null;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            var current = value.ToString();
            if (result == null || string.CompareOrdinal(current, result) < 0)
                result = current;
        }

        public override object GetValue()
        {
            return result;
        }

        public override Type GetResultType()
        {
            return typeof(string);
        }
        #endregion
    }
}
