/*
 * Manifest for a file item, carrying report parameters and an export set alongside the inherited
 * source state keys.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiFileManifest : StiItemManifest
    {
        public List<StiReportParameter> Parameters { get; set; }

        public StiExportSet ExportSet { get; set; }
    }
}
