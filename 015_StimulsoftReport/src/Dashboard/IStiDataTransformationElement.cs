using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// An element whose data can be transformed (sorted, filtered, grouped) before it is shown: it holds the
    /// transformation's actions, filters and sorts.
    /// </summary>
    public interface IStiDataTransformationElement :
        IStiTransformActions,
        IStiTransformFilters,
        IStiTransformSorts
    {
        #region Methods
        /// <summary>
        /// True when the element transforms none of its data (no sorts, filters or actions).
        /// </summary>
        bool IsDefaultDataTransformation();
        #endregion
    }
}
