/*
 * Contract for anything that exposes a title object that can be read and replaced.
 */
namespace Stimulsoft.Report.Dashboard
{
	public interface IStiTitleElement
	{
        #region Properties
        public IStiTitle Title
        {
            get;
            set;
        }
        #endregion
    }
}
