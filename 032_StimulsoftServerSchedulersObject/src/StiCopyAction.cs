using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Specifies options which will be used for copying a item.
    /// </summary>
    public class StiCopyAction : StiSchedulerAction
    {
        #region Properties
        /// <summary>
        /// Gets an ident of the current scheduler action.
        /// </summary>
        public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.CopyAction;

        /// <summary>
        /// Gets or sets a strategy, which should be used while attaching the current item to an e-mail.
        /// </summary>
        [DefaultValue(StiMessageAttachmentDelivery.InAttachment)]
        public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }

        /// <summary>
        /// Gets or sets a set of item keys which should be copied.
        /// </summary>
        public List<string> ItemKeys { get; set; }

        /// <summary>
        /// Gets or sets a destination item key where will be stored the new item(s).
        /// </summary>
        public string DestinationItemKey { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The assignment matches the DefaultValue attribute, so a serializer that omits default
        /// values restores the same value on load.
        /// </summary>
        public StiCopyAction()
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
            var used = base.GetUsed();
            // The destination is listed before the copied items; an empty destination key is
            // skipped.
            if (!StiKeyHelper.IsEmptyKey(DestinationItemKey))
                used.Add(DestinationItemKey);
            // Source keys are not filtered for emptiness, unlike the destination key.
            ItemKeys?.ForEach(used.Add);
            return used;
        }
        #endregion
    }
}
