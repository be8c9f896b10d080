/*
 * Report manifest holding the engine type, a group key, compile and pagination flags that may be
 * null, a blocks flag and the report parameters.
 */
using Stimulsoft.Report;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiReportManifest : StiItemManifest, IStiReportManifest
    {
        [DefaultValue(StiEngineType.EngineV2)]
        public StiEngineType? EngineType { get; set; }

        public string GroupKey { get; set; }

        public bool? IsCompiled { get; set; }

        [DefaultValue(false)]
        public bool IsBlocks { get; set; }

        public bool? Pagination { get; set; }

        public List<StiReportParameter> Parameters { get; set; }
    }
}
