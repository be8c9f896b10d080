#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Calculates the average of the values as a date.
    /// </summary>
    public class StiAvgDateFunctionService : StiAggregateFunctionService
    {
        #region Fields
        private decimal ticks;
        private long count;
        #endregion

        #region Methods
        public override string ServiceName => "AvgDate";

        protected override void Reset()
        {
            ticks = 0;
            count = 0;
        }

        public override void CalcItem(object value)
        {
            if (IsEmpty(value)) return;

            ticks += ToDateTime(value).Ticks;
            count++;
        }

        public override object GetValue()
        {
            if (count == 0) return null;

            return new DateTime((long)(ticks / count));
        }

        public override Type GetResultType()
        {
            return typeof(DateTime);
        }
        #endregion
    }
}
