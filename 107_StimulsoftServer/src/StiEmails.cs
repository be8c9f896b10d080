/*
 * Provides the single, lazily created queue for email tasks. It inherits every operation from
 * StiQueue and only fixes the queue name "System-Email-Tasks".
 */
using Stimulsoft.Server.Objects;
using System.Collections.Generic;

namespace Stimulsoft.Server
{
    internal class StiEmails : StiQueue<StiTask>
    {
        #region Fields

        private static StiEmails queue;

        #endregion


        #region Properties
        public static StiEmails Queue
        {
            get
            {
                return queue ?? (queue = new StiEmails());
            }
        }

        #endregion

        public override string Name
        {
            get
            {
                return "System-Email-Tasks";
            }
        }
    }
}
