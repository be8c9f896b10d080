using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Specifies options which will be used for sending an e-mail.
    /// </summary>
    public class StiSendEmailAction : StiSchedulerAction
    {
        #region Properties
        /// <summary>
        /// Gets an ident of the current scheduler action.
        /// </summary>
        public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.SendEmailAction;

        /// <summary>
        /// Gets or sets a sender e-mail address.
        /// </summary>
        public string From { get; set; }

        /// <summary>
        /// Gets or sets an array of recipient e-mail addresses.
        /// </summary>
        public string[] To { get; set; }

        /// <summary>
        /// Gets or sets an e-mail subject.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets an e-mail body as plain text or HTML representation.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Gets or sets a set of item keys which should be sent as attachments.
        /// </summary>
        public string[] AttachmentItemKeys { get; set; }

        /// <summary>
        /// Gets or sets a strategy, which should be used while attaching the attachment items.
        /// </summary>
        [DefaultValue(StiMessageAttachmentDelivery.InAttachment)]
        public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The assignment keeps the runtime default in step with the DefaultValue attribute used by
        /// the serializer.
        /// </summary>
        public StiSendEmailAction()
        {
            AttachmentDelivery = StiMessageAttachmentDelivery.InAttachment;
        }
        #endregion

        #region Methods override
        /// <summary>
        /// Returns the list of items keys which will be used after current method executing.
        /// </summary>
        public override List<string> GetUsed()
        {
            // AttachmentItemKeys is an array, so it is copied to a list for ForEach. A null array
            // adds nothing, and the keys are not checked for emptiness.
            var used = base.GetUsed();
            AttachmentItemKeys?.ToList().ForEach(used.Add);
            return used;
        }
        #endregion
    }
}
