namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A component whose data can be filtered.
    /// </summary>
    public interface IStiFilter
    {
        #region Properties
        /// <summary>
        /// Gets or sets the filters of the data.
        /// </summary>
        StiFiltersCollection Filters { get; set; }

        /// <summary>
        /// Gets or sets how the filters are joined: all of them (And) or any of them (Or).
        /// </summary>
        StiFilterMode FilterMode { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the filters are in force.
        /// </summary>
        bool FilterOn { get; set; }
        #endregion
    }
}
