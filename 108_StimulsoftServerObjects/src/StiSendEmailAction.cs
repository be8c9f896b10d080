/*
 * Holds an email step's sender, recipients, subject, body and attachment item keys. GetUsed
 * reports the attachment keys so the owning scheduler's GetUsed can list them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public class StiSendEmailAction : StiSchedulerAction
	{
		#region Properties override
		public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.SendEmailAction;
		#endregion

		#region Properties
		public string From { get; set; }
		
		public string[] To { get; set; }

		public string Subject { get; set; }

		public string Body { get; set; }

		public string[] AttachmentItemKeys { get; set; }

        [DefaultValue(StiMessageAttachmentDelivery.Link)]
        public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }
		#endregion

		#region Methods.override
		public override List<string> GetUsed()
		{
			var keys = base.GetUsed();

			// The array is turned into a list only so ForEach can be used. A null array adds
			// nothing.
			if (AttachmentItemKeys != null)
				AttachmentItemKeys.ToList().ForEach(keys.Add);

			return keys;
		}
		#endregion

		#region Constructors
		public StiSendEmailAction()
        {
            // Sets the Link value that the DefaultValue attribute declares but does not assign.
            AttachmentDelivery = StiMessageAttachmentDelivery.Link;
        }
		#endregion
	}
}
