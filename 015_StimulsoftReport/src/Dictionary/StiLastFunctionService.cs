#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Gives the last value.
    /// </summary>
    public class StiLastFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private object result;
        #endregion

        #region Methods
        public override string ServiceName => "Last";

        protected override void Reset()
        {
            result = null;
        }

        public override void CalcItem(object value)
        {
            result = value;
        }

        public override object GetValue()
        {
            return result;
        }

        public override Type GetResultType()
        {
            return typeof(object);
        }
        #endregion
    }
}
