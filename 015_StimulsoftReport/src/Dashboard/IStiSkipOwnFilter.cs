/*
 * A read-only flag telling whether an element may skip its own filter.
 */
namespace Stimulsoft.Report.Dashboard
{
	public interface IStiSkipOwnFilter
	{
        #region Properties
        public bool AllowSkipOwnFilter { get; }
        #endregion
    }
}
