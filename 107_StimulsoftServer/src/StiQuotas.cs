/*
 * Provides the single, lazily created queue for quota tasks. It inherits every operation from
 * StiQueue and only fixes the queue name "System-Quota-Tasks".
 */
using Stimulsoft.Server.Objects;
using System.Collections.Generic;

namespace Stimulsoft.Server
{
    internal class StiQuotas : StiQueue<StiTask>
    {
        #region Fields

        private static StiQuotas queue;

        #endregion


        #region Properties
        public static StiQuotas Queue
        {
            get
            {
                return queue ?? (queue = new StiQuotas());
            }
        }

        #endregion

        public override string Name
        {
            get
            {
                return "System-Quota-Tasks";
            }
        }
    }
}
