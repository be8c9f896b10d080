namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Considered in the Interaction Editor during filters creation.
    /// </summary>
    public enum StiFilterItem
    {
        #region Fields
        Argument = 0,
        Value = 1,
        ValueEnd = 2,
        Expression = 3,
        ValueOpen = 4,
        ValueClose = 5,
        ValueLow = 6,
        ValueHigh = 7,
        Tooltip = 8,
        Target = 9,
        /// <summary>
        /// The name other versions give Argument (an alias): the column of the item, as the chart's argument
        /// column and a data filter on a column.
        /// </summary>
        Column = Argument,
        #endregion
    }
}
