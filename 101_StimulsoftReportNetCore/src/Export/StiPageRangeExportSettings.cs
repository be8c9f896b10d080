/*
 * Abstract layer adding a page range to StiExportSettings; GetExportFormat stays abstract.
 */
using Stimulsoft.Report.NetCore.Export;

namespace Stimulsoft.Report.NetCore.Export
{
    public abstract class StiPageRangeExportSettings : StiExportSettings
    {
        #region Properties
        /// <summary>
        /// Every instance gets its own new StiPagesRange, so it starts non-null.
        /// </summary>
        public StiPagesRange PageRange { get; set; } = new StiPagesRange();
        #endregion
    }
}
