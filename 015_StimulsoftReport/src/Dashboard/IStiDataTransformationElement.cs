namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// An element whose data can be transformed (sorted, filtered, grouped) before it is shown.
    /// </summary>
    public interface IStiDataTransformationElement
    {
        #region Methods
        /// <summary>
        /// True when the element transforms none of its data (no sorts, filters or actions).
        /// </summary>
        bool IsDefaultDataTransformation();
        #endregion
    }
}
