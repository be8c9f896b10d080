/*
 * Item manifest for a report template, with engine type, group key, compile, blocks and pagination
 * flags, and its parameters.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportManifest : StiItemManifest, IStiReportManifest
    {
        [DefaultValue(StiEngineType.New)]
        public StiEngineType? EngineType { get; set; }

        public string GroupKey { get; set; }

        /// <summary>
        /// IsCompiled and Pagination are nullable, so null can stand for "not specified".
        /// </summary>
        public bool? IsCompiled { get; set; }

        [DefaultValue(false)]
        public bool IsBlocks { get; set; }

        public bool? Pagination { get; set; }

        public List<StiReportParameter> Parameters { get; set; }
    }
}
