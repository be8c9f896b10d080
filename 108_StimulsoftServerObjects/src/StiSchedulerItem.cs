/*
 * Item that wraps a scheduler together with a state key.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiSchedulerItem : StiItem, IStiStateKey
    {
        [DefaultValue(null)]
        public string StateKey { get; set; }

        public override StiItemIdent Ident => StiItemIdent.SchedulerItem;

        [DefaultValue(null)]
        public StiScheduler Scheduler { get; set; }

        /// <summary>
        /// Keys used by the scheduler are appended to the base list, and a missing scheduler adds
        /// nothing.
        /// </summary>
        public override List<string> GetUsed()
        {
            var used = base.GetUsed();

            if (Scheduler != null) Scheduler.GetUsed().ForEach(used.Add);

            return used;
        }
    }
}
