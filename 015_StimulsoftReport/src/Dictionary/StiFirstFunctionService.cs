#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Gives the first value.
    /// </summary>
    public class StiFirstFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private object result;
        private bool hasValue;
        #endregion

        #region Methods
        public override string ServiceName => "First";

        protected override void Reset()
        {
            result = null;
            hasValue = false;
        }

        public override void CalcItem(object value)
        {
            if (hasValue) return;

            result = value;
            hasValue = true;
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
