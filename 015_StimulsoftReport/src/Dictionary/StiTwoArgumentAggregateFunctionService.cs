namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of the aggregate functions which take two values of each row (for example a value and its weight).
    /// </summary>
    public abstract class StiTwoArgumentAggregateFunctionService : StiAggregateFunctionService
    {
        #region Methods
        /// <summary>
        /// Takes the two values of one row.
        /// </summary>
        public abstract void CalcItem(object value, object value2);

        /// <summary>
        /// Takes one value of a row; the second value is missing.
        /// </summary>
        public override void CalcItem(object value)
        {
            CalcItem(value, null);
        }
        #endregion
    }
}
