/*
 * Report template item that uses the mrt file extension. It carries a sharing level and expiry, a
 * state key, a refresh mode that defaults to Always, cache and content settings, and a list of
 * attached item keys. CanAttach decides which items may be attached, and GetUsed reports every
 * attached key as used.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiReportTemplateItem : StiResourceItem, IStiAttachedItems, IStiSharedItem, IStiStateKey
    {
        [DefaultValue(null)]
        public string StateKey { get; set; }

        [DefaultValue(StiShareLevel.Private)]
        public StiShareLevel ShareLevel { get; set; }

        [DefaultValue(null)]
        public DateTime? ShareExpires { get; set; }

        public override StiItemIdent Ident => StiItemIdent.ReportTemplateItem;

        [DefaultValue(0)]
        public int SubmissionsCount { get; set; }

        [DefaultValue(StiRefreshFrequency.Always)]
        public StiRefreshFrequency RefreshFrequency { get; set; } = StiRefreshFrequency.Always;

        [DefaultValue(null)]
        public List<string> AttachedItems { get; set; }

        [DefaultValue(StiReportCacheMode.On)]
        public StiReportCacheMode CacheMode { get; set; } = StiReportCacheMode.On;

        [DefaultValue(StiItemContentType.Uncategorized)]
        public StiItemContentType ContentType { get; set; } = StiItemContentType.Uncategorized;

        /// <summary>
        /// A constant that is kept out of both table and JSON storage.
        /// </summary>
        [StiIgnoreTableField]
        [JsonIgnore]
        public bool AllowMultiple => true;

        /// <summary>
        /// Templates, data sources and data elements are always accepted. File items qualify when
        /// they are Image, Zip, Sta or Rms files, or when they are flagged as data sources.
        /// Anything else is rejected, including null.
        /// </summary>
        public bool CanAttach(StiItem item)
        {
            if (item is StiReportTemplateItem || item is StiDataSourceItem || item is StiDataElementItem)
                return true;

            if (item is StiFileItem fileItem)
                if (fileItem.FileType == StiFileType.Image ||
                    fileItem.FileType == StiFileType.Zip ||
                    fileItem.FileType == StiFileType.Sta ||
                    fileItem.FileType == StiFileType.Rms ||
                    fileItem.IsDataSource)
                    return true;

            return false;
        }

        public override List<string> GetUsed()
        {
            var used = base.GetUsed();

            // Keys are copied as stored, with no key-format check and with duplicates kept.
            if (AttachedItems != null)
                AttachedItems.ForEach(used.Add);

            return used;
        }

        public override string GetFileExtension()
        {
            return "mrt";
        }

        /// <summary>
        /// Sets ShareLevel to Private explicitly, matching its declared default.
        /// </summary>
        public StiReportTemplateItem()
        {
            ShareLevel = StiShareLevel.Private;
        }
    }
}
