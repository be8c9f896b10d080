/*
 * Stores a mailing definition. A data item and table name supply data, and the message fields hold
 * recipients, subject and body. An attachment is described by item key, name, file type, export
 * set and report parameters, and an optional copy target is set through AlsoCopyTo with its item
 * key and name.
 */
using Stimulsoft.Base;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiMailingItem : StiItem
    {
        public override StiItemIdent Ident => StiItemIdent.MailingItem;

        [DefaultValue(null)]
        public string DataItemKey { get; set; }

        [DefaultValue(null)]
        public string DataTableName { get; set; }

        [DefaultValue(null)]
        public string[] MessageTo { get; set; }

        [DefaultValue(null)]
        public string MessageSubject { get; set; }

        [DefaultValue(null)]
        public string MessageBody { get; set; }

        /// <summary>
        /// The attachment type defaults to Html.
        /// </summary>
        [DefaultValue(StiFileType.Html)]
        public StiFileType MessageAttachmentType { get; set; } = StiFileType.Html;

        [DefaultValue(null)]
        public string MessageAttachmentItemKey { get; set; }

        [DefaultValue(null)]
        public string MessageAttachmentName { get; set; }

        [DefaultValue(null)]
        public StiExportSet MessageAttachmentExportSet { get; set; }

        [DefaultValue(null)]
        public List<StiReportParameter> MessageAttachmentParameters { get; set; }

        [DefaultValue(false)]
        public bool AlsoCopyTo { get; set; }

        public string AlsoCopyToItemKey { get; set; }

        [DefaultValue(null)]
        public string AlsoCopyToItemName { get; set; }

        /// <summary>
        /// Each of the three keys is added only when StiKeyHelper.IsEmptyKey rejects it. With all
        /// three set, the list gains three entries after the base list's, in the order data,
        /// attachment, copy target.
        /// </summary>
        public override List<string> GetUsed()
        {
            var used = base.GetUsed();

            if (!StiKeyHelper.IsEmptyKey(DataItemKey))
                used.Add(DataItemKey);

            if (!StiKeyHelper.IsEmptyKey(MessageAttachmentItemKey))
                used.Add(MessageAttachmentItemKey);

            if (!StiKeyHelper.IsEmptyKey(AlsoCopyToItemKey))
                used.Add(AlsoCopyToItemKey);

            return used;
        }
    }
}
