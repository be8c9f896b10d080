/*
 * Holds the settings for a step that runs a report: template and destination keys, export
 * settings, file name, overwrite flag, parameters, email set, result expiry and result type.
 * GetUsed reports only the template and destination keys. The constructor applies the Link, true
 * and Pdf defaults that the attributes merely describe.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
	public class StiRunReportAction : StiSchedulerAction
	{
		#region Properties override
		public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.RunReportAction;
		#endregion

		#region Properties
        [DefaultValue(StiMessageAttachmentDelivery.Link)]
		public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }

        public string ReportTemplateItemKey { get; set; }
		
        public string DestinationItemKey { get; set; }

		public StiExportSet ExportSet { get; set; }

		public string FileItemName { get; set; }

        [DefaultValue(true)]
        public bool OverwriteIfExists { get; set; }

		public List<StiReportParameter> Parameters { get; set; }

		[DefaultValue(null)]
		public StiContactListEmailSet ContactListEmailSet { get; set; }

	    public DateTime? ResultExpires { get; set; }

	    [DefaultValue(StiFileType.Pdf)]
        public StiFileType? ResultType { get; set; }
		#endregion

		#region Methods.override
		public override List<string> GetUsed()
		{
			var keys = base.GetUsed();

			// The template key comes first, then the destination, and each is skipped when empty.
			// An action with neither key set adds nothing to the base list.
			if (!Base.StiKeyHelper.IsEmptyKey(ReportTemplateItemKey))
				keys.Add(ReportTemplateItemKey);

			if (!Base.StiKeyHelper.IsEmptyKey(DestinationItemKey))
				keys.Add(DestinationItemKey);

			return keys;
		}
		#endregion

		#region Constructors
		public StiRunReportAction()
        {
            AttachmentDelivery = StiMessageAttachmentDelivery.Link;
            OverwriteIfExists = true;
            // ResultType is nullable and can be set to null later. A new action starts at Pdf.
            ResultType = StiFileType.Pdf;
        }
		#endregion
	}
}
