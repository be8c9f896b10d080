#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds the latest date.
    /// </summary>
    public class StiMaxDateFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private DateTime? result;
        #endregion

        #region Methods
        public override string ServiceName => "MaxDate";

        protected override void Reset()
        {
            result = null;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            var current = ToDateTime(value);
            if (result == null || current > result.Value)
                result = current;
        }

        public override object GetValue()
        {
            return result;
        }

        public override Type GetResultType()
        {
            return typeof(DateTime);
        }
        #endregion
    }
}
