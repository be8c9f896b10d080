/*
 * Holds the settings of a mailing item: where recipient data comes from, the message fields, which
 * item to attach and how to export it, and an optional further item referenced by the AlsoCopyTo
 * fields.
 */
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Reports.Objects
{
	public class StiMailingItem : StiItem
	{		
		#region Properties
		public override StiItemIdent Ident
        {
            get
            {
                return StiItemIdent.Mailing;
            }
        }
        public string DataItemKey { get; set; }
        public string DataTableName { get; set; }
        public string[] MessageTo { get; set; }
        public string MessageSubject { get; set; }
        public string MessageBody { get; set; }
        public string MessageAttachmentItemKey { get; set; }
        public string MessageAttachmentName { get; set; }
        [System.ComponentModel.DefaultValue(StiFileType.Pdf)]
        public StiFileType MessageAttachmentType { get; set; }  
        /// <summary>
        /// May be null; StiExportSetHelper.Allow accepts a null set for any file type.
        /// </summary>
        public StiExportSet MessageAttachmentExportSet { get; set; }
        public List<StiReportParameter> MessageAttachmentParameters { get; set; }
        public bool AlsoCopyTo { get; set; }
        public string AlsoCopyToItemKey { get; set; }
        public string AlsoCopyToItemName { get; set; }
        #endregion Properties


        #region Methods
        /// <summary>
        /// Starts from the base list and appends each of the three item keys that StiKeyHelper does
        /// not report as empty. Keys are added without a duplicate check, so one key referenced
        /// twice appears twice.
        /// </summary>
        public override List<string> GetUsed()
		{
			var keys = base.GetUsed();

            if (!StiKeyHelper.IsEmptyKey(DataItemKey))
                keys.Add(DataItemKey);
            if (!StiKeyHelper.IsEmptyKey(MessageAttachmentItemKey))
                keys.Add(MessageAttachmentItemKey);
            if (!StiKeyHelper.IsEmptyKey(AlsoCopyToItemKey))
                keys.Add(AlsoCopyToItemKey);

			return keys;
		}
        #endregion Methods
    }
}
