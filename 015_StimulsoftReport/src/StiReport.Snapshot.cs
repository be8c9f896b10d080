using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report
{
    public partial class StiReport
    {
        #region Methods.Snapshot
        /// <summary>
        /// Saves the report with its data (StiDataResourceHelper.SaveSnapshot: the rows of its data sources in a
        /// resource of the report, which its data sources then read), so that the template opens without its
        /// connections or registered data. The report itself is changed: callers save a clone, or a report they
        /// drop afterwards.
        /// </summary>
        public void SaveSnapshot(string path)
        {
            StiDataResourceHelper.SaveSnapshot(this);
            Save(path);
        }
        #endregion
    }
}
