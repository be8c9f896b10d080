using System.Collections.Generic;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Specifies options which will be used for running a mailing.
    /// </summary>
    public class StiRunMailingAction : StiSchedulerAction
    {
        #region Properties
        /// <summary>
        /// Gets an ident of the current scheduler action.
        /// </summary>
        public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.RunMailingAction;

        /// <summary>
        /// Gets or sets a mailing item key.
        /// </summary>
        public string MailingItemKey { get; set; }
        #endregion

        #region Methods override
        /// <summary>
        /// Returns the list of items keys which will be used after current method executing.
        /// </summary>
        public override List<string> GetUsed()
        {
            // An empty mailing key adds nothing.
            var used = base.GetUsed();
            if (!StiKeyHelper.IsEmptyKey(MailingItemKey))
                used.Add(MailingItemKey);
            return used;
        }
        #endregion
    }
}
