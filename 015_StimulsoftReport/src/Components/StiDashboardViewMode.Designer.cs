namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Specifies the dashboard view mode.
    /// </summary>
    public enum StiDashboardViewMode
    {
        #region Fields
        /// <summary>
        /// The desktop view.
        /// </summary>
        Desktop = 0,
        
        /// <summary>
        /// The mobile view.
        /// </summary>
        Mobile = 1
        #endregion
    }
}
