using Stimulsoft.Base;
using System.Collections.Generic;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Specifies options which will be used for deleting an item.
    /// </summary>
    public class StiDeleteAction : StiSchedulerAction
    {
        #region Properties
        /// <summary>
        /// Gets an ident of the current scheduler action.
        /// </summary>
        public override StiSchedulerActionIdent Ident => StiSchedulerActionIdent.DeleteAction;

        /// <summary>
        /// Gets or sets a set of item keys which should be deleted.
        /// </summary>
        public List<string> ItemKeys { get; set; }
        #endregion

        #region Methods override
        /// <summary>
        /// Returns the list of items keys which will be used after current method executing.
        /// </summary>
        public override List<string> GetUsed()
        {
            // ItemKeys may be null, which contributes nothing; keys are added as given, so
            // duplicates or empty keys are kept.
            var used = base.GetUsed();
            ItemKeys?.ForEach(used.Add);
            return used;
        }
        #endregion
    }
}
