/*
 * Resource item for a report template, identified as ReportTemplate and saved with the "mrt"
 * extension. It holds the keys of attached items, which CanAttach limits by kind and GetUsed adds
 * to the base list of used keys. It also carries a refresh frequency, a state key and sharing
 * settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using Stimulsoft.Server.Data.Objects;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportTemplateItem : StiResourceItem, IStiAttachedItems, IStiStateKey, IStiSharedItem
    {		
        public override StiItemIdent Ident
        {
            get
            {
                return StiItemIdent.ReportTemplate;
            }
        }

        [DefaultValue(StiRefreshFrequency.Day)]
        public StiRefreshFrequency RefreshFrequency { get; set; }

        public string StateKey { get; set; }

        public List<string> AttachedItems { get; set; }

        /// <summary>
        /// Always true. The attributes keep this computed flag out of JSON and mark it
        /// StiIgnoreTableField.
        /// </summary>
        [StiIgnoreTableField]
        [JsonIgnore]
        public bool AllowMultiple
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Accepts other templates, data source items and data element items. A file item is
        /// accepted only when it is an image, metafile, shape or Unknow file, or when it is flagged
        /// IsDataSource. Everything else, including null, gives false.
        /// </summary>
        public bool CanAttach(StiItem item)
		{
			if (item is StiReportTemplateItem || item is StiDataSourceItem || item is StiDataElementItem)
				return true;

			StiFileItem fileItem = item as StiFileItem;

			if (fileItem != null)
			{
				if (fileItem.FileType == StiFileType.Image 
					|| fileItem.FileType == StiFileType.Metafile
					|| fileItem.FileType == StiFileType.Shape 
					|| fileItem.FileType == StiFileType.Unknow
					|| fileItem.IsDataSource)
					return true;
			}

			return false;
		}

        [DefaultValue(StiShareLevel.None)]
        public StiShareLevel ShareLevel { get; set; }

        [DefaultValue(null)]
        public DateTime? ShareExpires { get; set; }

        /// <summary>
        /// Appends the attached keys to the base list as they are, with no removal of duplicates; a
        /// null AttachedItems adds nothing.
        /// </summary>
        public override List<string> GetUsed()
        {
            var list = base.GetUsed();
            if (AttachedItems != null) AttachedItems.ForEach(list.Add);
            return list;
        }

        public override string GetFileExtension()
        {
            return "mrt";
        }

        public StiReportTemplateItem()
        {
            this.ShareLevel = StiShareLevel.None;
            // The constructor sets Manual, so new templates start with that value regardless of
            // the DefaultValue attribute.
            this.RefreshFrequency = StiRefreshFrequency.Manual;
        }
    }
}
