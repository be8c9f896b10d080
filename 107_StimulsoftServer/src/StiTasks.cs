/*
 * Provides the single, lazily created queue for general tasks. It inherits every operation from
 * StiQueue and only fixes the queue name "System-Tasks".
 */
using Stimulsoft.Server.Objects;
using System.Collections.Generic;

namespace Stimulsoft.Server
{
    internal class StiTasks : StiQueue<StiTask>
    {
        #region Fields

        private static StiTasks queue;

        #endregion


        #region Properties
        public static StiTasks Queue
        {
            get
            {
                return queue ?? (queue = new StiTasks());
            }
        }

        #endregion

        public override string Name
        {
            get
            {
                return "System-Tasks";
            }
        }
    }
}
