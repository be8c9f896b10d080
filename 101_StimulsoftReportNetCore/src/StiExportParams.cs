/*
 * Export request values: target file name, export format, its settings, and whether to open the
 * result after export.
 */
using System;
using Microsoft.AspNetCore.Http;
using Stimulsoft.Report.NetCore.Export;

namespace Stimulsoft.Report.NetCore
{
    public class StiExportParams
    {
        public string FileName { get; set; }

        public StiExportFormat Format { get; set; }

        public StiExportSettings Settings { get; set; }

        public Boolean OpenAfterExport { get; set; }
    }
}
