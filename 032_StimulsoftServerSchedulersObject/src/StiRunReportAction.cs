using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Reports.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Specifies options which will be used for running a report.
    /// </summary>
    public class StiRunReportAction : StiSchedulerAction
    {
        #region Properties
        /// <summary>
        /// Gets an ident of the current scheduler action.
        /// </summary>
        public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.RunReportAction;

        /// <summary>
        /// Gets or sets a strategy, which should be used while attaching the current item to an e-mail.
        /// </summary>
        [DefaultValue(StiMessageAttachmentDelivery.InAttachment)]
        public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }

        /// <summary>
        /// Gets or sets a report template item key.
        /// </summary>
        public string ReportTemplateItemKey { get; set; }

        /// <summary>
        /// Gets or sets a destination item key where will be stored the new item(s).
        /// </summary>
        public string DestinationItemKey { get; set; }

        /// <summary>
        /// Gets or sets export settings which described how we should export a document.
        /// </summary>
        public StiExportSet ExportSet { get; set; }

        /// <summary>
        /// Gets or sets a file item name which will be used as the main output file.
        /// </summary>
        public string FileItemName { get; set; }

        /// <summary>
        /// Gets or sets a value which allows replacing the item with the same key but with new content.
        /// </summary>
        [DefaultValue(true)]
        public bool OverwriteIfExists { get; set; }

        /// <summary>
        /// Gets or sets report parameters.
        /// </summary>
        public List<StiReportParameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets e-mail settings which described how to send results to contact lists.
        /// </summary>
        [DefaultValue(null)]
        public StiContactListEmailSet ContactListEmailSet { get; set; }

        /// <summary>
        /// Gets or sets the time by which the result expires.
        /// </summary>
        public System.DateTime? ResultExpires { get; set; }

        /// <summary>
        /// Gets or sets for the general output format of a report template.
        /// </summary>
        [DefaultValue(StiFileType.Report)]
        public StiFileType? ResultType { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// These assignments match the DefaultValue attributes, so a serializer that leaves out
        /// default values rebuilds the same object. ResultType is nullable, but a new action starts
        /// as Report, not null.
        /// </summary>
        public StiRunReportAction()
        {
            AttachmentDelivery = StiMessageAttachmentDelivery.InAttachment;
            OverwriteIfExists = true;
            ResultType = StiFileType.Report;
        }
        #endregion

        #region Methods override
        /// <summary>
        /// Returns the list of items keys which will be used after current method executing.
        /// </summary>
        public override List<string> GetUsed()
        {
            // Only the template and destination keys are reported. Parameters, export settings and
            // contact list settings add no keys here.
            var used = base.GetUsed();
            // Empty keys are skipped so that an unset template does not add an entry.
            if (!StiKeyHelper.IsEmptyKey(ReportTemplateItemKey))
                used.Add(ReportTemplateItemKey);
            if (!StiKeyHelper.IsEmptyKey(DestinationItemKey))
                used.Add(DestinationItemKey);
            return used;
        }
        #endregion
    }
}
