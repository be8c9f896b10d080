/*
 * Abstract base; each subclass reports its StiExportFormat through GetExportFormat.
 */
using Stimulsoft.Report.NetCore.Export;

namespace Stimulsoft.Report.NetCore.Export
{
    public abstract class StiExportSettings
    {
        public abstract StiExportFormat GetExportFormat();
    }
}
