#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Calculates the average of the values weighted by the second values, as decimal.
    /// </summary>
    public class StiAvgWeightedDecimalFunctionService : StiTwoArgumentAggregateFunctionService
    {
        #region Fields
        private decimal sum;
        private decimal weights;
        #endregion

        #region Methods
        public override string ServiceName => "AvgWeighted";

        protected override void Reset()
        {
            sum = 0;
            weights = 0;
        }

        /// <summary>
        /// Takes the value of a row and its weight; a missing weight counts as 1.
        /// </summary>
        public override void CalcItem(object value, object weight)
        {
            if (IsEmpty(value)) return;

            var currentWeight = IsEmpty(weight) ? 1m : ToDecimal(weight);
            sum += ToDecimal(value) * currentWeight;
            weights += currentWeight;
        }

        public override object GetValue()
        {
            return weights == 0 ? 0m : sum / weights;
        }

        public override Type GetResultType()
        {
            return typeof(decimal);
        }
        #endregion
    }
}
