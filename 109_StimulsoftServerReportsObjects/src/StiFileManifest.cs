/*
 * Item manifest that also carries a list of report parameters and an export set.
 */
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiFileManifest : StiItemManifest
    {
        public List<StiReportParameter> Parameters { get; set; }

        public StiExportSet ExportSet { get; set; }
    }
}
