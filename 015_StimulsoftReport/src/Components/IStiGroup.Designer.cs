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

        /// <summary>
        /// The report of the group (the condition editor builds its column tree from it).
        /// </summary>
        StiReport Report { get; }
        #endregion
    }
}
