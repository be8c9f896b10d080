/*
 * Event data for an account message: title, text, icon, button, an untyped build object and a
 * renewal URL, all with internal setters so only this assembly fills them.
 */
using System;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Base
{
    public class StiAccountMessageEventArgs : EventArgs
    {
        #region Properties
        internal StiNotice Title { get; set; }

        internal StiNotice Message { get; set; }

        internal StiAccountMessageIcon Icon { get; set; }

        internal StiAccountMessageButton Button { get; set; }

        /// <summary>
        /// Typed as object, so readers must cast it.
        /// </summary>
        internal object Build { get; set; }

        internal string ActionRenewUrl { get; set; }
        #endregion
    }
}
