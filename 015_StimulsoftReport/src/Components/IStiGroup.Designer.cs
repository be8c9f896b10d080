namespace Stimulsoft.Report.Components
{
    public interface IStiGroup
    {
        #region Properties
        /// <summary>
        /// Gets or sets an expression, allowing discovering a group index.
        /// </summary>
        /// <value>An expression, which discovers an index value.</value>

        StiGroupConditionExpression Condition { get; set; }
        StiGroupSortDirection SortDirection { get; set; }
        #endregion
    }
}
